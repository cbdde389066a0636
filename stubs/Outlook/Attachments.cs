// Stand-in for Outlook's object model: an item's attachments. An attachment keeps the path of the
// file it was made from; SaveAsFile copies that file.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Outlook
{
    public class Attachments : IEnumerable
    {
        internal readonly List<Attachment> List = new List<Attachment>();

        public IEnumerator GetEnumerator()
        {
            return List.ToArray().GetEnumerator();
        }
    }

    public class Attachment
    {
        private readonly string path;

        internal Attachment(string path, string displayName)
        {
            this.path = path;
            DisplayName = displayName;
        }

        public string DisplayName { get; set; }

        public void SaveAsFile(string path)
        {
            File.Copy(this.path, path, true);
        }
    }
}
