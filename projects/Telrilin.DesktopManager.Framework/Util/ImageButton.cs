using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// A picture that acts as a button: it shows NormalImage, HoverImage while the mouse is over
    /// it, DownImage while pressed and DisableImage while disabled. An image left null falls back
    /// to HoverImage (for the pressed state) and then to NormalImage.
    /// </summary>
    public class ImageButton : PictureBox, IButtonControl
    {
        private Image normalImage;
        private Image hoverImage;
        private Image downImage;
        private Image disableImage;
        private DialogResult dialogResult = DialogResult.None;
        private bool isHover = false;
        private bool isDown = false;

        public ImageButton()
        {
            this.Cursor = Cursors.Hand;
        }

        [Category("Appearance"), DefaultValue(null)]
        public Image NormalImage
        {
            get { return normalImage; }
            set { normalImage = value; ShowImage(); }
        }

        [Category("Appearance"), DefaultValue(null)]
        public Image HoverImage
        {
            get { return hoverImage; }
            set { hoverImage = value; ShowImage(); }
        }

        [Category("Appearance"), DefaultValue(null)]
        public Image DownImage
        {
            get { return downImage; }
            set { downImage = value; ShowImage(); }
        }

        [Category("Appearance"), DefaultValue(null)]
        public Image DisableImage
        {
            get { return disableImage; }
            set { disableImage = value; ShowImage(); }
        }

        /// <summary>
        /// Given to the parent form when clicked, as a Button's DialogResult is.
        /// </summary>
        [Category("Behavior"), DefaultValue(DialogResult.None)]
        public DialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            if (this.Enabled && this.Visible)
            {
                OnClick(EventArgs.Empty);
            }
        }

        private void ShowImage()
        {
            Image image = normalImage;
            if (!this.Enabled)
            {
                image = disableImage ?? normalImage;
            }
            else if (isDown)
            {
                image = downImage ?? hoverImage ?? normalImage;
            }
            else if (isHover)
            {
                image = hoverImage ?? normalImage;
            }
            if (this.Image != image)
            {
                this.Image = image;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (dialogResult != DialogResult.None)
            {
                Form form = this.FindForm();
                if (form != null)
                {
                    form.DialogResult = dialogResult;
                }
            }
            base.OnClick(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            isHover = true;
            ShowImage();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            isHover = false;
            isDown = false;
            ShowImage();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isDown = true;
                ShowImage();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            isDown = false;
            ShowImage();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            if (!this.Enabled)
            {
                isHover = false;
                isDown = false;
            }
            ShowImage();
            base.OnEnabledChanged(e);
        }
    }
}
