/*
 * Fetches images over HTTP, builds preview and product-page links from an item identifier, and
 * runs a signed artist search against a remote item-search service. ArtistTracks builds the query,
 * has SignedRequestHelper sign it with the class's key constants and endpoint, then passes the
 * signed URL to Fetch. Fetch downloads the XML reply and fills the caller's ref arguments. Play
 * reads ThemeManager.AssociateTag and Buy hands a URL to the shell; GetThemeImage is independent
 * of the others. Failures come back as null or false rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Net;
using System.Drawing;
using Amazon.Infrastructure.Requests;
using System.Drawing.Imaging;
using System.Xml;
using System.Globalization;
using System.Diagnostics;

namespace Amazon.Infrastructure.Themes
{
    /// <summary>
    /// Stateless helper; every member is static and shares only the constant strings below.
    /// </summary>
    public class ThemeUtil
    {
        private const string MY_AWS_ACCESS_KEY_ID = "YOUR_AWS_ACCESS_KEY_ID";
        private const string MY_AWS_SECRET_KEY = "YOUR_AWS_SECRET_KEY";
        private const string DESTINATION = "ecs.amazonaws.com";
        private const string NAMESPACE = "http://webservices.amazon.com/AWSECommerceService/2010-11-01";
        /// <summary>
        /// Placeholder {0} takes the associate tag and {1} the item identifier, both formatted with
        /// the invariant culture in Play.
        /// </summary>
        private const string previewUriTemplate =
               "http://www.amazon.com/gp/dmusic/aws/sampleTrack.html"
               + "?clientid={0}&ASIN={1}";
        private const string buyUriTemplate =
               "http://www.amazon.com/gp/product/{0}";

        /// <summary>
        /// 获取amzaon上面定制的图片信息
        /// </summary>
        /// <param name="uri">url</param>
        /// <returns></returns>
        public static System.Drawing.Image GetThemeImage(Uri uri)
        {
            try
            {

                // Any failure from here on, whether network, HTTP status or image decoding, ends
                // in the catch block and returns null.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                request.UserAgent = "";

                HttpWebResponse res = (HttpWebResponse)request.GetResponse();

                Stream s = res.GetResponseStream();
                // The response is copied into memory and that copy stays open with the image,
                // since an image built by Image.FromStream can need its source stream later.
                MemoryStream ms = new MemoryStream();
                s.CopyTo(ms);
                // CopyTo leaves the memory stream positioned at its end, so it is rewound;
                // otherwise Image.FromStream would read no data and throw.
                ms.Position = 0;
                Image image = Image.FromStream(ms);
                s.Close();
                res.Close();
                return image;

            }
            catch
            {
                // Callers must check for null, because no exception escapes this method.
                return null;
            }
        }

        /// <summary>
        /// 亚马逊音乐(播放选中)
        /// </summary>
        /// <param name="asin">作品唯一标示</param>
        /// <returns></returns>
        static public Uri Play(string asin)
        {
            Uri uri;
            // The result of TryCreate is ignored; if the formatted text is not a valid absolute
            // URI, uri is left null and that null is returned.
            Uri.TryCreate(
                                  string.Format(
                                      CultureInfo.InvariantCulture,
                                      previewUriTemplate,
                                      ThemeManager.AssociateTag,
                                      asin
                                      ),
                                  UriKind.Absolute,
                                  out uri
                                  );
            return uri;
        }

        /// <summary>
        /// 购买曲目
        /// </summary>
        /// <param name="asin">作品唯一标识</param>
        public static void Buy(string asin)
        {   
            string uri = string.Format(
                                   CultureInfo.InvariantCulture,
                                   buyUriTemplate,
                                   asin);
            // Starts the default handler for the URL text, which is normally the browser; nothing
            // is returned and errors from Process.Start are not caught here.
            Process.Start(uri);
        }

        /// <summary>
        /// 请求亚马逊数据
        /// </summary>
        /// <param name="name">艺术家名称</param>
        /// <param name="page">请求的页码</param>
        /// <param name="totalCount">返回数据总数</param>
        /// <param name="pageCount">返回每一页数据个数</param>
        /// <param name="tracks">返回的数据对象</param>
        /// <returns></returns>
        public static bool ArtistTracks(string name,int page,ref int totalCount, ref int pageCount,ref List<ThemeManager.BaseTrack> tracks)
        {
            // The access key, secret and host come from the class constants, so every search is
            // signed with the same credentials.
            SignedRequestHelper helper = new SignedRequestHelper( MY_AWS_ACCESS_KEY_ID,
             MY_AWS_SECRET_KEY,
            DESTINATION);
            // The artist name is percent-escaped, and the page number goes in as
            // given; the signing helper receives this query string exactly as built.
            string Request = "Service=AWSECommerceService&Version=2010-11-01&Operation=ItemSearch&Artist=" + Uri.EscapeDataString(name) + "&SearchIndex=Music&ResponseGroup=ItemAttributes&ItemPage=" + page;
            // Sign returns the complete request URL that Fetch downloads.
            String requestUrl = helper.Sign(Request);
            return Fetch(requestUrl, ref totalCount, ref pageCount, ref tracks);
        }

        /// <summary>
        /// 从亚马逊加载数据
        /// </summary>
        /// <param name="url">加载Url</param>
        /// <param name="totalCount">返回的数据总数</param>
        /// <param name="pageCount">返回每页的数据个数</param>
        /// <param name="tracks">返回数据对象</param>
        /// <returns></returns>
        private static bool Fetch(string url, ref int totalCount, ref int pageCount, ref List<ThemeManager.BaseTrack> tracks)
        {
            // Stays false unless parsing reaches the end, so both error paths below return false.
            bool flag = false;
            try
            {
                WebRequest webRequest = WebRequest.Create(url);
                WebResponse webResponse = webRequest.GetResponse();
                XmlDocument xmlResponse = new XmlDocument();
                // With no resolver, loading the reply never fetches external DTDs or entities.
                xmlResponse.XmlResolver = null;
                try
                {
                    xmlResponse.Load(webResponse.GetResponseStream());
                }
                finally
                {
                    // The response is closed even if the XML fails to load; a load failure then
                    // falls through to the outer catch and returns false.
                    webResponse.Close();
                }
                // Any Message element in the service namespace counts as an error, and the method
                // returns false before the counts or tracks are touched.
                XmlNodeList queryErrorNodes = xmlResponse.GetElementsByTagName("Message", NAMESPACE);
                if (queryErrorNodes != null && queryErrorNodes.Count > 0)
                {
                    return flag;
                }
                try
                {
                    // If either element is missing, indexing [0] throws and the method returns
                    // false; if its text is not a number, TryParse sets the count to 0.
                    int.TryParse(xmlResponse.GetElementsByTagName("TotalResults")[0].FirstChild.Value, out totalCount);
                    int.TryParse(xmlResponse.GetElementsByTagName("TotalPages")[0].FirstChild.Value, out pageCount);
                    // Tracks are appended to the caller's list, not replacing it, so repeated
                    // calls for further pages accumulate results.
                    foreach (XmlNode itemNode in xmlResponse.GetElementsByTagName("Item"))
                    {
                        ThemeManager.BaseTrack track = new ThemeManager.BaseTrack();
                        foreach (XmlNode subNode in itemNode.ChildNodes)
                        {
                            if ("ASIN".Equals(subNode.Name))
                            {
                                track.ASIN = subNode.InnerXml;
                            }
                            else if ("DetailPageURL".Equals(subNode.Name))
                            {
                                track.DetailPage = subNode.InnerXml;
                            }
                            else if ("ItemAttributes".Equals(subNode.Name))
                            {
                                // A new artist list is created for each ItemAttributes block, so
                                // several Artist elements in one item are all kept in order.
                                track.Artist = new List<string>();
                                string formatString = "";
                                foreach (XmlNode orNode in subNode.ChildNodes)
                                {
                                    if ("Binding".Equals(orNode.Name))
                                    {
                                        track.Binding = orNode.InnerXml;
                                    }
                                    if ("Artist".Equals(orNode.Name))
                                    {
                                        track.Artist.Add(orNode.InnerXml);
                                    }
                                    else if ("Publisher".Equals(orNode.Name))
                                    {
                                        track.Publisher = orNode.InnerXml;
                                    }
                                    else if ("Title".Equals(orNode.Name))
                                    {
                                        track.Title = orNode.InnerXml;
                                    }
                                    else if ("ProductGroup".Equals(orNode.Name))
                                    {
                                        track.Group = orNode.InnerXml;
                                    }
                                    else if ("NumberOfDiscs".Equals(orNode.Name))
                                    {
                                        track.NumberOfDiscs = orNode.InnerXml;
                                    }
                                    else if ("ReleaseDate".Equals(orNode.Name))
                                    {
                                        track.ReleaseDate = orNode.InnerXml;
                                    }
                                    else if ("Format".Equals(orNode.Name))
                                    {
                                        // Each Format value is followed by a bar, so "CD" then
                                        // "Import" builds "CD|Import|".
                                        formatString = formatString + orNode.InnerXml + '|';
                                    }
                                    else if ("RunningTime".Equals(orNode.Name))
                                    {
                                        // Non-numeric running-time text makes Convert.ToUInt32
                                        // throw; the inner catch then swallows it and the method
                                        // returns false.
                                        track.Duration = Convert.ToUInt32(orNode.InnerXml);
                                    }
                                }
                                // Trimming removes the trailing bar, turning "CD|Import|" into
                                // "CD|Import"; with no Format elements the result is the empty
                                // string.
                                track.Format = formatString.Trim('|');
                            }
                        }
                        // If a later item throws, the tracks already added stay in the list even
                        // though the method returns false.
                        tracks.Add(track);
                    }
                    flag = true;
                }
                catch
                {
                }
            }
            catch (Exception)
            {
            }
            // True only when every item was parsed without an exception; the counts and list may
            // still have been partly filled on a false result.
            return flag;
        }


    }
}
