using System.Collections.Generic;
using Telrilin.DesktopManager.Framework.Domain;
using Telrilin.DesktopManager.Framework.Media.ImportExport;

namespace Telrilin.DesktopManager.Media
{
    /// <summary>
    /// Exports a phone folder of a media page into a PC folder: the page's items that lie in that
    /// folder (all of them for the "All" entry, whose FolderId is empty) are copied through the
    /// photo/video cache under tempFolder, with ExportFilesForm's progress window.
    /// </summary>
    public class ExportForm : ExportFilesForm
    {
        public ExportForm(string path, IList<BaseMedia> medias, FolderUtil folder, string tempFolder)
            : base(path, InFolder(medias, folder), tempFolder)
        {
        }

        private static IList<BaseMedia> InFolder(IList<BaseMedia> medias, FolderUtil folder)
        {
            List<BaseMedia> result = new List<BaseMedia>();
            if (medias == null)
            {
                return result;
            }
            foreach (BaseMedia media in medias)
            {
                if (folder == null || string.IsNullOrEmpty(folder.FolderId)
                    || (media.Path != null && media.Path.StartsWith(folder.FolderId)))
                {
                    result.Add(media);
                }
            }
            return result;
        }
    }
}
