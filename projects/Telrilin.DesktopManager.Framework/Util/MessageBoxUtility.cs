using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// Thin wrappers over MessageBox.Show; every call blocks until the user closes the box, so call
    /// them from the UI thread.
    /// </summary>
    public class MessageBoxUtility
    {
        /// <summary>
        /// Shows a Message box with the specified message
        /// </summary>
        public static void Show(string message)
        {
            // Without a caption argument the box uses the fixed "Brinovan" title, as do the warning
            // and error variants.
            MessageBox.Show(message, "Brinovan");
        }

        /// <summary>
        /// Shows a Message box with the specified message and caption
        /// </summary>
        public static void Show(string message, string caption)
        {
            MessageBox.Show(message, caption);
        }

        /// <summary>
        /// Shows a Message box with the specified message as a Warning( ! )
        /// </summary>
        public static void ShowWarn(string message)
        {
            MessageBox.Show(message, "Brinovan", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Shows a Message box with the specified message as an Error(X)
        /// </summary>
        public static void ShowError(string message)
        {
            // MessageBoxIcon.Hand is the same value as MessageBoxIcon.Error, so this shows the red
            // X icon.
            MessageBox.Show(message, "Brinovan", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
