/*
 * A DataGridView text column that also stores an image. Its cells are cloned from a
 * TextAndImageCell template. Setting Image widens the default cell style's left padding to the
 * image width, and the stored size is exposed to the assembly through ImageSize.
 */
using System.Windows.Forms;
using System.Drawing;


namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// 可以添加图片
    /// </summary>
    public class TextAndImageColumn : DataGridViewTextBoxColumn
    {
        private Image imageValue;
        private Size imageSize;

        /// <summary>
        /// Every cell this column creates for new rows is cloned from this template.
        /// </summary>
        public TextAndImageColumn()
        {
            this.CellTemplate = new TextAndImageCell();
        }

        /// <summary>
        /// base.Clone copies only DataGridViewColumn state. The private image fields are copied
        /// here, and the clone shares the same Image instance.
        /// </summary>
        public override object Clone()
        {
            TextAndImageColumn c = base.Clone() as TextAndImageColumn;
            c.imageValue = this.imageValue;
            c.imageSize = this.imageSize;
            return c;
        }

        public Image Image
        {
            get
            {
                return this.imageValue;
            }
            set
            {
                // Setting null clears the stored image size.
                if (this.Image != value)
                {
                    this.imageValue = value;
                    this.imageSize = value != null ? value.Size : Size.Empty;
                    if (this.InheritedStyle != null)
                    {
                        // Only the left padding changes, to the image width, and the inherited
                        // top, right and bottom are kept. A 16×16 image gives left padding 16.
                        // This step is skipped while InheritedStyle is null.
                        Padding inheritedPadding = this.InheritedStyle.Padding;
                        this.DefaultCellStyle.Padding = new Padding(imageSize.Width, inheritedPadding.Top, inheritedPadding.Right, inheritedPadding.Bottom);
                    }
                }
            }
        }

        private TextAndImageCell TextAndImageCellTemplate
        {
            get
            {
                return this.CellTemplate as TextAndImageCell;
            }
        }

        /// <summary>
        /// The size recorded when Image was last set, or Size.Empty when no image is set.
        /// </summary>
        internal Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
        }

    }
}
