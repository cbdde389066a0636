/*
 * Builds an XML call document that names a class and a method, and serializes the method's
 * arguments by reflection. GenCommond writes the XML declaration and the call element, then passes
 * the argument array to ParseParameters. ParseParameters writes one element per argument, named
 * after the argument's runtime type. ParseParameters and ParseParametersForNoList call each other
 * for arrays, lists and list-typed properties, so the handler alternates with each nesting level,
 * and only ParseParameters wraps list items in a List element. If writing one element throws, the
 * exception is caught and the remaining elements are still written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Telrilin.DesktopManager.Framework.Domain;
using System.Reflection;

namespace Telrilin.DesktopManager.Framework.Command
{
	public class CommondFactory
	{
		/// <summary>
		/// CDATA delimiters go around strings and property values so characters such as &lt; or
		/// &amp; in them are not read as markup. Value-type arguments are written without them.
		/// </summary>
		static string xmlValueBegin = "<![CDATA[";
		static string xmlValueEnd = "]]>";

		/// <summary>
		/// Example: GenCommond("Player", "Play", 5, "x") gives the declaration, then &lt;call
		/// method="Player@Play"&gt;, a newline, "&lt;Int32&gt;5&lt;/Int32&gt;
		/// &lt;String&gt;&lt;![CDATA[x]]&gt;&lt;/String&gt; ", another newline and &lt;/call&gt;.
		/// With no arguments, the call element holds just two newlines.
		/// </summary>
		public static string GenCommond(string className, string methodName, params object[] paramValue)
		{
			StringBuilder strBuilder = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			strBuilder.Append("\n");
			strBuilder.Append("<call method=\"" + className + "@" + methodName + "\">");
			strBuilder.Append("\n");
			if (paramValue != null && paramValue.Length > 0)
			{
				strBuilder.Append(ParseParameters(paramValue));
			}

			strBuilder.Append("\n");
			strBuilder.Append("</call>");
			return strBuilder.ToString();
		}

		/// <summary>
		/// <remarks> This method is to generate string for no List item</remarks>
		/// </summary>
		/// <param name="paramValue"></param>
		/// <returns></returns>
		private static string ParseParametersForNoList(object[] paramValue)
		{
			// Uses the same type dispatch as ParseParameters but writes no List wrapper. Arrays,
			// list items and list properties go back through ParseParameters, which is how the
			// nesting alternates.
			StringBuilder strBuilder = new StringBuilder();
			if (paramValue != null && paramValue.Length > 0)
			{
				for (int i = 0; i < paramValue.Length; i++)
				{
					try
					{
						if (paramValue[i].GetType().IsValueType)
						{
							strBuilder.Append("<" + paramValue[i].GetType().Name + ">" + paramValue[i] + "</" + paramValue[i].GetType().Name + "> ");
						}
						else if (paramValue[i].GetType().FullName.Equals("System.String"))
						{
							strBuilder.Append("<" + paramValue[i].GetType().Name + ">" + xmlValueBegin + paramValue[i] + xmlValueEnd + "</" + paramValue[i].GetType().Name + "> ");
						}
						else if (paramValue[i].GetType().BaseType.FullName.Equals("System.Array"))
						{
							strBuilder.Append("<Array>");
							strBuilder.Append(ParseParameters((object[])paramValue[i]));
							strBuilder.Append("</Array> ");
						}
						else if (paramValue[i].GetType().Name == "List`1" || paramValue[i].GetType().Name == "FilteredBindingList`1")
						{
							Type type = paramValue[i].GetType().GetGenericArguments()[0];

							if (type.FullName.Equals("Telrilin.DesktopManager.Framework.Domain.BasePaarung"))
							{
								IList<BasePaarung> objectList = (IList<BasePaarung>)paramValue[i];
								foreach (BasePaarung item in objectList)
								{
									strBuilder.Append(ParseParameters(new object[] { item }));
								}
							}

							if (type.FullName.Equals("Telrilin.DesktopManager.Framework.Domain.Organization"))
							{
								IList<Organization> objectList = (IList<Organization>)paramValue[i];
								foreach (Organization item in objectList)
								{
									strBuilder.Append(ParseParameters(new object[] { item }));
								}
							}

							if (type.FullName.Equals("Telrilin.DesktopManager.Framework.Domain.AudioPlaylistMember"))
							{
								IList<AudioPlaylistMember> objectList = (IList<AudioPlaylistMember>)paramValue[i];
								foreach (AudioPlaylistMember item in objectList)
								{
									strBuilder.Append(ParseParameters(new object[] { item }));
								}
							}
						}
						else
						{
							// Any other object becomes an element named after its type, holding
							// one child element per public property returned by GetProperties.
							strBuilder.Append("<" + paramValue[i].GetType().Name + ">");
							object obj = paramValue[i];

							foreach (PropertyInfo p in obj.GetType().GetProperties())
							{
								if (p.PropertyType.FullName == "System.DateTime")//如果时间类型，格式化为xml可识别属性
								{
									if (p.GetValue(obj, null) != null)
									{
										strBuilder.Append("<" + p.Name + ">" + xmlValueBegin + ((System.DateTime)p.GetValue(obj, null)).ToString("yyyy-MM-dd HH:mm:ss") + xmlValueEnd + "</" + p.Name + ">");
									}
								}
								else if (p.PropertyType.Name == "IList`1" || p.PropertyType.Name == "FilteredBindingList`1")
								{
									strBuilder.Append("<" + p.Name + ">");

									strBuilder.Append(ParseParameters(new object[] { p.GetValue(obj, null) }));

									strBuilder.Append("</" + p.Name + ">");
								}
								else if (p.GetValue(obj, null) != null)
								{
									strBuilder.Append("<" + p.Name + ">" + xmlValueBegin + p.GetValue(obj, null).ToString() + xmlValueEnd + "</" + p.Name + ">");
								}
							}
							strBuilder.Append("</" + paramValue[i].GetType().Name + ">");
						}
					}
					catch
					{

					}
				}
			}
			return strBuilder.ToString();
		}
		/// <summary>
		/// Serializes the top-level arguments for GenCommond. Each argument is handled on its own
		/// and the elements are concatenated; a null or empty array returns an empty string.
		/// </summary>
		private static string ParseParameters(object[] paramValue)
		{
			StringBuilder strBuilder = new StringBuilder();
			if (paramValue != null && paramValue.Length > 0)
			{
				for (int i = 0; i < paramValue.Length; i++)
				{
					try
					{
						// Value types are tested first, so DateTime, enums and other structs are
						// written with plain ToString here. The yyyy-MM-dd format below applies
						// only to DateTime properties of objects. A null argument throws on
						// GetType, and the catch skips it.
						if (paramValue[i].GetType().IsValueType)
						{
							strBuilder.Append("<" + paramValue[i].GetType().Name + ">" + paramValue[i] + "</" + paramValue[i].GetType().Name + "> ");
						}
						else if (paramValue[i].GetType().FullName.Equals("System.String"))
						{
							strBuilder.Append("<" + paramValue[i].GetType().Name + ">" + xmlValueBegin + paramValue[i] + xmlValueEnd + "</" + paramValue[i].GetType().Name + "> ");
						}
						else if (paramValue[i].GetType().BaseType.FullName.Equals("System.Array"))
						{
							// Elements of an array go through ParseParametersForNoList. For
							// example, new object[] { 1, "a" } becomes <Array><Int32>1</Int32>
							// <String><![CDATA[a]]></String> </Array> followed by a space.
							strBuilder.Append("<Array>");
							strBuilder.Append(ParseParametersForNoList((object[])paramValue[i]));
							strBuilder.Append("</Array> ");
						}
						else if (paramValue[i].GetType().Name == "List`1" || paramValue[i].GetType().Name == "FilteredBindingList`1")
						{
							Type type = paramValue[i].GetType().GetGenericArguments()[0];

							if (type.FullName.Equals("Telrilin.DesktopManager.Framework.Domain.BasePaarung"))
							{
								// Each recognised list becomes a List element with one child per
								// item. The generic argument is matched by exact full name, so a
								// list whose item type is a class derived from one of these four
								// matches no branch and writes nothing.
								strBuilder.Append("<List>");
								IList<BasePaarung> objectList = (IList<BasePaarung>)paramValue[i];
								foreach (BasePaarung item in objectList)
								{
									strBuilder.Append(ParseParametersForNoList(new object[] { item }));
								}
								strBuilder.Append("</List>");
							}

							if (type.FullName.Equals("Telrilin.DesktopManager.Framework.Domain.Organization"))
							{
								strBuilder.Append("<List>");
								IList<Organization> objectList = (IList<Organization>)paramValue[i];
								foreach (Organization item in objectList)
								{
									strBuilder.Append(ParseParametersForNoList(new object[] { item }));
								}
								strBuilder.Append("</List>");
							}

							if (type.FullName.Equals("Telrilin.DesktopManager.Framework.Domain.AudioPlaylistMember"))
							{
								strBuilder.Append("<List>");
								IList<AudioPlaylistMember> objectList = (IList<AudioPlaylistMember>)paramValue[i];
								foreach (AudioPlaylistMember item in objectList)
								{
									strBuilder.Append(ParseParametersForNoList(new object[] { item }));
								}
								strBuilder.Append("</List>");
							}

							if (type.FullName.Equals("Telrilin.DesktopManager.Framework.Domain.BaseObj"))
							{
								strBuilder.Append("<List>");
								IList<BaseObj> objectList = (IList<BaseObj>)paramValue[i];
								foreach (BaseObj item in objectList)
								{
									strBuilder.Append(ParseParametersForNoList(new object[] { item }));
								}
								strBuilder.Append("</List>");
							}
						}
						else
						{
							strBuilder.Append("<" + paramValue[i].GetType().Name + ">");
							object obj = paramValue[i];
							foreach (PropertyInfo p in obj.GetType().GetProperties())
							{
								// The value is written inside CDATA as year-month-day, then a
								// 24-hour time with seconds.
								if (p.PropertyType.FullName == "System.DateTime")//如果时间类型，格式化为xml可识别属性
								{
									if (p.GetValue(obj, null) != null)
									{
										strBuilder.Append("<" + p.Name + ">" + xmlValueBegin + ((System.DateTime)p.GetValue(obj, null)).ToString("yyyy-MM-dd HH:mm:ss") + xmlValueEnd + "</" + p.Name + ">");
									}
								}
								else if (p.PropertyType.Name == "IList`1" || p.PropertyType.Name == "FilteredBindingList`1")
								{
									// The list value is handed to ParseParametersForNoList, so its
									// items appear directly inside the property element with no
									// List wrapper.
									strBuilder.Append("<" + p.Name + ">");

									strBuilder.Append(ParseParametersForNoList(new object[] { p.GetValue(obj, null) }));
									strBuilder.Append("</" + p.Name + ">");
								}
								else if (p.GetValue(obj, null) != null)
								{
									strBuilder.Append("<" + p.Name + ">" + xmlValueBegin + p.GetValue(obj, null).ToString() + xmlValueEnd + "</" + p.Name + ">");
								}
							}
							// The closing tag uses the same runtime type name as the opening tag,
							// so an object whose properties are all null still produces an empty,
							// balanced element.
							strBuilder.Append("</" + paramValue[i].GetType().Name + ">");
						}
					}
					catch
					{

					}
				}
			}
			return strBuilder.ToString();
		}
	}
}
