/*
 * A first-in, first-out list of transfer entries. BasicQueue carries a position, an ID, a path and
 * a local path. Queue keeps the entries in a List in insertion order, adds at the end and reads or
 * removes at index 0. Pop and GetTop return null instead of throwing when the queue is empty, so
 * callers must check for null; Pop removes the head, GetTop only looks at it.
 */
using System.Collections.Generic;

namespace Telrilin.DesktopManager.Framework.Domain
{
    public class BasicQueue
    {
        private int position;
        private int id;
        private string path;
        private string localPath;

        public BasicQueue()
        {

        }

        public BasicQueue(int position, int id, string path, string localPath)
        {
            this.position = position;
            this.id = id;
            this.path = path;
            this.localPath = localPath;
        }
        /// <summary>
        /// Sets both paths to null, so only position and ID carry data for an entry built this way.
        /// </summary>
        public BasicQueue(int position, int id)
        {
            this.position = position;
            this.id = id;
            this.path = null;
            this.localPath = null;
        }
        /// <summary>
        /// 队列中的位置属性
        /// </summary>
        public int Position
        {
            get{return position;}
            set{position = value;}
        }
        /// <summary>
        /// 图片重本地存储位置查询得到的ID
        /// </summary>
        public int ID
        {
            get{return id;}
            set{id = value;}
        }
        /// <summary>
        /// 图片文件路径
        /// </summary>
        public string Path
        {
            get{return path;}
            set{path = value;}
        }
        /// <summary>
        /// 当原生路径值为SD卡的位置时，定义本地的图片位置的属性
        /// </summary>
        public string LocalPath
        {
            get{return localPath;}
            set{localPath = value;}
        }
    }
    /// <summary>
    /// 该类定义了传输的文件对象的置队列的类
    /// </summary>
    public class Queue
    {
        /// <summary>
        /// Created in the constructor; Clear empties it but keeps the same list instance.
        /// </summary>
        private List<BasicQueue> source;

        public Queue()
        {
            this.source = new List<BasicQueue>();
        }

        public int Count
        {
            get{return source.Count;}
        }
        /// <summary>
        /// 清空队列中的图片
        /// </summary>
        public void Clear()
        {
            source.Clear();
        }

        /// <summary>
        /// 将要传输的文件对象保存至队列中
        /// </summary>
        public void Append(BasicQueue path)
        {
            // The constructor already creates the list and nothing here sets it to null, so this
            // branch only matters if source were ever nulled.
            if (source == null)
            {
                source = new List<BasicQueue>();
            }
            // Neither duplicates nor null entries are rejected; a null entry later comes back from
            // Pop like a real one.
            source.Add(path);
        }
        /// <summary>
        /// 弹出最上边的文件对象
        /// </summary>
        public BasicQueue Pop()
        {
            BasicQueue TopPath = null;
            if (Count > 0)
            {
                TopPath = source[0];
                // RemoveAt(0) shifts every remaining element down one slot, so each Pop costs time
                // proportional to the queue length.
                source.RemoveAt(0);
            }
            return TopPath;
        }
        /// <summary>
        /// 获取最前边的文件对象
        /// </summary>
        public BasicQueue GetTop()
        {
            BasicQueue TopPath = null;
            if (Count > 0)
            {
                TopPath = source[0];
            }
            return TopPath;
        }
    }
}
