using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// Asks for a folder on the PC. After ShowDialog returns OK, Path holds the chosen folder.
    /// </summary>
    public class FolderDialog
    {
        /// <summary>
        /// The chosen folder; set it before ShowDialog to start there.
        /// </summary>
        public string Path { get; set; }

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Choose a folder:";
                dialog.ShowNewFolderButton = true;
                if (!string.IsNullOrEmpty(Path))
                {
                    dialog.SelectedPath = Path;
                }
                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (string.IsNullOrEmpty(dialog.SelectedPath))
                    {
                        return DialogResult.Cancel;
                    }
                    Path = dialog.SelectedPath;
                }
                return result;
            }
        }
    }
}
