using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Telrilin.DesktopManager.Framework.Util
{
    /// <summary>
    /// Draws the tick box of a list's column 0 from the lists' own values, "1" ticked and anything
    /// else unticked. Mono's check-box cell ticks only a true or a CheckState value.
    /// </summary>
    public class CheckColumnPainter
    {
        public static void CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex != 0 || e.RowIndex < 0)
            {
                return;
            }
            e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
            Size box = CheckBoxRenderer.GetGlyphSize(e.Graphics, CheckBoxState.UncheckedNormal);
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.CellBounds.X + (e.CellBounds.Width - box.Width) / 2, e.CellBounds.Y + (e.CellBounds.Height - box.Height) / 2),
                "1".Equals(e.Value) ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            e.Handled = true;
        }
    }
}
