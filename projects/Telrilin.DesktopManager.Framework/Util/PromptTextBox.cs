using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// A text box that shows PromptString in grey while it is empty and does not have the focus.
    /// The prompt is only drawn; Text stays empty.
    /// </summary>
    public class PromptTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private string promptString = "";

        [Category("Appearance"), DefaultValue("")]
        public string PromptString
        {
            get { return promptString; }
            set
            {
                promptString = value ?? "";
                this.Invalidate();
            }
        }

        private bool IsPromptShown
        {
            get { return promptString.Length > 0 && this.TextLength == 0 && !this.Focused; }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && IsPromptShown)
            {
                using (Graphics g = this.CreateGraphics())
                {
                    DrawPrompt(g);
                }
            }
        }

        private void DrawPrompt(Graphics g)
        {
            TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis;
            if (!this.Multiline)
            {
                flags |= TextFormatFlags.SingleLine;
            }
            if (this.TextAlign == HorizontalAlignment.Right)
            {
                flags |= TextFormatFlags.Right;
            }
            else if (this.TextAlign == HorizontalAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            Rectangle bounds = this.ClientRectangle;
            bounds.Inflate(-1, 0);
            TextRenderer.DrawText(g, promptString, this.Font, bounds, SystemColors.GrayText, flags);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Invalidate();
        }
    }
}
