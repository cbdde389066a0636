using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// The cell of a TextAndImageColumn: draws the text as usual, then the column's image at the
    /// left edge, centred in height. The column widens the left padding so the text starts right of
    /// the image.
    /// </summary>
    public class TextAndImageCell : DataGridViewTextBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
                cellStyle, advancedBorderStyle, paintParts);

            TextAndImageColumn column = this.OwningColumn as TextAndImageColumn;
            if (column == null || column.Image == null)
            {
                return;
            }
            GraphicsContainer container = graphics.BeginContainer();
            graphics.SetClip(cellBounds);
            Size size = column.ImageSize;
            graphics.DrawImage(column.Image, new Rectangle(cellBounds.X, cellBounds.Y + (cellBounds.Height - size.Height) / 2, size.Width, size.Height));
            graphics.EndContainer(container);
        }
    }
}
