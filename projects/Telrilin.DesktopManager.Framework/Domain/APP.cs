using System;
using System.Collections.Generic;

namespace Telrilin.DesktopManager.Framework.Domain
{
    /// <summary>
    /// App record loaded from the app library, with display helpers.
    /// </summary>
    public class App
    {
        public IList<BasePaarung> Email { get; set; }
        /// <summary>
        /// Neither the readers nor anything else in this class sets this, so it stays false unless
        /// a caller sets it.
        /// </summary>
        private bool isSystem;
        /// <summary>
        /// 软件名称
        /// </summary>
        private string _name = "";
        /// <summary>
        /// 包名
        /// </summary>
        private string _packageName = "";
        /// <summary>
        /// 版本号
        /// </summary>
        private string _version = "";
        /// <summary>
        /// File path to base APK
        /// </summary>
        private string _sourceDir = "";
        /// <summary>
        /// Data directory of this package
        /// </summary>
        private string _dataDir = "";
        /// <summary>
        /// 元数据
        /// </summary>
        private string _metaData = "";
        /// <summary>
        /// 软件描述
        /// </summary>
        private string _description = "";
        /// <summary>
        /// 软件大小
        /// </summary>
        private long _size;
        /// <summary>
        /// 软件文件大小(带单位)
        /// </summary>
        private string _sizeDisplay;
        /// <summary>
        /// 软件更新时间
        /// </summary>
        private DateTime _updateTime = DateTime.Today;


        /// <summary>
        /// 软件名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 包名
        /// </summary>
        public string PackageName
        {
            get { return _packageName; }
            set { _packageName = value; }
        }

        /// <summary>
        /// 版本号
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// File path to base APK
        /// </summary>
        public string SourceDir
        {
            get { return _sourceDir; }
            set { _sourceDir = value; }
        }
        /// <summary>
        /// Data directory of this package
        /// </summary>
        public string DataDir
        {
            get { return _dataDir; }
            set { _dataDir = value; }
        }
        /// <summary>
        /// 元数据
        /// </summary>
        public string MetaData
        {
            get { return _metaData; }
            set { _metaData = value; }
        }
        /// <summary>
        /// 软件描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// 软件大小
        /// </summary>
        public long Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// 大小(带单位)
        /// </summary>
        public string SizeDisplay
        {
            // Each branch requires the whole-unit quotient to be under 1024. Example: 1536 bytes
            // gives "1.50 KB" and 1048576 gives "1.00 MB". Sizes of 1024 GB and up match no branch
            // and return the previous cached text, which is null the first time.
            get
            {
                if (_size == 0)
                {
                    _sizeDisplay = "";
                }
                else if (_size < 1024)
                {
                    _sizeDisplay = _size + " byte";
                }
                else if (_size / 1024 < 1024)
                {
                    // "{0:F}" formats with two decimals in the current culture, so the decimal
                    // separator varies by locale.
                    _sizeDisplay = String.Format("{0:F}", ((double)_size) / 1024) + " KB";
                }
                else if (_size / 1024 / 1024 < 1024)
                {
                    _sizeDisplay = String.Format("{0:F}", ((double)_size) / 1024 / 1024) + " MB";
                }
                else if (_size / 1024 / 1024 / 1024 < 1024)
                {
                    _sizeDisplay = String.Format("{0:F}", ((double)_size) / 1024 / 1024 / 1024) + " GB";
                }
                return _sizeDisplay;
            }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return _updateTime; }
            set { _updateTime = value; }
        }
        /// <summary>
        /// 是否为系统应用
        /// </summary>
        public bool IsSystem
        {
            get
            {
                return isSystem;
            }
            set
            {
                isSystem = value;
            }
        }
    }
}
