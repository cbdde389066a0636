using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telrilin.AudioPlayer
{
    /// <summary>
    /// A slim slider: a bar in BackColor filled up to Value in a darker shade, with a round knob in
    /// ForeColor. Clicking or dragging on it sets Value. ValueChanged is raised whenever Value
    /// changes, whether the user or the code changed it.
    /// </summary>
    public class MyTrack : Control
    {
        private double minimum = 0;
        private double maximum = 100;
        private double value = 0;
        private bool isDragging = false;

        public event EventHandler ValueChanged;

        public MyTrack()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// The lowest value. Raising it above Maximum raises Maximum too; Value is kept in range.
        /// </summary>
        [DefaultValue(0D)]
        public double Minimum
        {
            get { return minimum; }
            set
            {
                minimum = value;
                if (maximum < minimum)
                {
                    maximum = minimum;
                }
                Value = this.value;
                Invalidate();
            }
        }

        /// <summary>
        /// The highest value. Lowering it below Minimum lowers Minimum too; Value is kept in range.
        /// </summary>
        [DefaultValue(100D)]
        public double Maximum
        {
            get { return maximum; }
            set
            {
                maximum = value;
                if (minimum > maximum)
                {
                    minimum = maximum;
                }
                Value = this.value;
                Invalidate();
            }
        }

        /// <summary>The position, kept between Minimum and Maximum.</summary>
        [DefaultValue(0D)]
        public double Value
        {
            get { return value; }
            set
            {
                double v = Math.Max(minimum, Math.Min(maximum, value));
                if (v != this.value)
                {
                    this.value = v;
                    Invalidate();
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            EventHandler handler = ValueChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>The bar, inside the padding, with room for half a knob at each end.</summary>
        private Rectangle BarBounds
        {
            get
            {
                Rectangle r = ClientRectangle;
                int knob = KnobSize;
                return new Rectangle(r.Left + Padding.Left + knob / 2, r.Top + Padding.Top,
                    Math.Max(1, r.Width - Padding.Horizontal - knob), Math.Max(1, r.Height - Padding.Vertical));
            }
        }

        private int KnobSize
        {
            get { return Math.Max(4, ClientRectangle.Height - 1); }
        }

        private int ValueToX(Rectangle bar)
        {
            double range = maximum - minimum;
            double ratio = range <= 0 ? 0 : (value - minimum) / range;
            return bar.Left + (int)Math.Round(ratio * bar.Width);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bar = BarBounds;
            int x = ValueToX(bar);
            using (Brush back = new SolidBrush(BackColor))
            using (Brush fill = new SolidBrush(ControlPaint.Dark(BackColor, 0.2f)))
            using (Pen border = new Pen(ControlPaint.Dark(BackColor)))
            {
                e.Graphics.FillRectangle(back, bar);
                e.Graphics.FillRectangle(fill, bar.Left, bar.Top, x - bar.Left, bar.Height);
                e.Graphics.DrawRectangle(border, bar.Left, bar.Top, bar.Width - 1, bar.Height - 1);
            }
            int knob = KnobSize;
            Rectangle knobBounds = new Rectangle(x - knob / 2, (ClientRectangle.Height - knob) / 2, knob, knob);
            using (Brush brush = new SolidBrush(ForeColor))
            using (Pen pen = new Pen(ControlPaint.Dark(BackColor, 0.5f)))
            {
                e.Graphics.FillEllipse(brush, knobBounds);
                e.Graphics.DrawEllipse(pen, knobBounds);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                isDragging = true;
                Capture = true;
                SetValueFromX(e.X);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (isDragging)
            {
                SetValueFromX(e.X);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (isDragging)
            {
                isDragging = false;
                Capture = false;
            }
        }

        private void SetValueFromX(int x)
        {
            Rectangle bar = BarBounds;
            double ratio = Math.Max(0, Math.Min(1, (x - bar.Left) / (double)bar.Width));
            Value = minimum + ratio * (maximum - minimum);
        }
    }
}
