using System;
namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// 用于菜单树封装的对象
    /// </summary>
    public class BaseObj
    {
        //ID号
        private int id;
        //类型描述
        private string desc = "";
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="id">calss id</param>
        /// <param name="desc">class desc</param>
        public BaseObj(int id, String desc)
        {
            // Values are stored as passed; a null desc replaces the empty default.
            this.id = id;
            this.desc = desc;
        }
        /// <summary>
        /// 描述
        /// </summary>
        public string Desc
        {
            // Starts as an empty string only when the constructor is given one; a null passed in
            // stays null.
            get { return desc; }
            set { desc = value; }
        }
        /// <summary>
        /// ID号
        /// </summary>
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

    }


}
