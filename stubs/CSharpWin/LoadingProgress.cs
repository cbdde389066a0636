// Stand-in for CSharpWin's LoadingProgress control: a spinner drawn in OnPaint whose spokes
// rotate on a Timer between Start() and Stop(). Written from the project's call sites only.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CSharpWin
{
    /// <summary>How LoadingProgress draws each spoke.</summary>
    public enum LoadingProgressStyle
    {
        /// <summary>Each spoke is a line from the inner to the outer radius.</summary>
        Spokes,
        /// <summary>Each spoke is a dot on a circle.</summary>
        CircleLayerLoader
    }

    /// <summary>
    /// A spinner. SpokeNumber spokes sit around the centre; while running, the leading spoke is
    /// drawn in ForeColor and the ones behind it fade into BaseColor, and every RotationSpeed
    /// milliseconds the lead moves on by one spoke. A ring RingThickness pixels wide is drawn in
    /// BaseColor around the spokes (none when 0). When stopped, every spoke is drawn in BaseColor.
    /// </summary>
    public class LoadingProgress : UserControl
    {
        private readonly Timer timer;
        private Color baseColor = Color.Gray;
        private int ringThickness = 1;
        private int rotationSpeed = 80;
        private int spokeNumber = 12;
        private int spokeThickness = 2;
        private LoadingProgressStyle style = LoadingProgressStyle.Spokes;
        private int position;

        public LoadingProgress()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw, true);
            timer = new Timer();
            timer.Interval = rotationSpeed;
            timer.Tick += new EventHandler(OnTimerTick);
        }

        /// <summary>Colour of the ring and of the spokes at rest.</summary>
        public Color BaseColor
        {
            get { return baseColor; }
            set { baseColor = value; Invalidate(); }
        }

        /// <summary>Pen width of the ring around the spokes, in pixels; 0 draws no ring.</summary>
        [DefaultValue(1)]
        public int RingThickness
        {
            get { return ringThickness; }
            set { ringThickness = Math.Max(0, value); Invalidate(); }
        }

        /// <summary>Milliseconds between two steps of the rotation (at least 1).</summary>
        [DefaultValue(80)]
        public int RotationSpeed
        {
            get { return rotationSpeed; }
            set
            {
                rotationSpeed = Math.Max(1, value);
                timer.Interval = rotationSpeed;
            }
        }

        /// <summary>Number of spokes around the circle (at least 1).</summary>
        [DefaultValue(12)]
        public int SpokeNumber
        {
            get { return spokeNumber; }
            set { spokeNumber = Math.Max(1, value); position %= spokeNumber; Invalidate(); }
        }

        /// <summary>Pen width of each spoke, in pixels (at least 1).</summary>
        [DefaultValue(2)]
        public int SpokeThickness
        {
            get { return spokeThickness; }
            set { spokeThickness = Math.Max(1, value); Invalidate(); }
        }

        [DefaultValue(LoadingProgressStyle.Spokes)]
        public LoadingProgressStyle Style
        {
            get { return style; }
            set { style = value; Invalidate(); }
        }

        /// <summary>True between Start() and Stop().</summary>
        [Browsable(false)]
        public bool IsRunning
        {
            get { return timer.Enabled; }
        }

        /// <summary>Index of the leading spoke; it moves on by one each step.</summary>
        [Browsable(false)]
        public int Position
        {
            get { return position; }
        }

        public void Start()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Start));
                return;
            }
            timer.Start();
            Invalidate();
        }

        public void Stop()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(Stop));
                return;
            }
            timer.Stop();
            Invalidate();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            position = (position + 1) % spokeNumber;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int size = Math.Min(ClientSize.Width, ClientSize.Height);
            if (size <= 4)
                return;
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PointF centre = new PointF(ClientSize.Width / 2f, ClientSize.Height / 2f);
            float outer = size / 2f - Math.Max(spokeThickness, ringThickness) - 1;
            float inner = outer / 2f;
            if (outer <= 1)
                return;

            if (ringThickness > 0 && baseColor.A > 0)
            {
                using (Pen ring = new Pen(baseColor, ringThickness))
                {
                    float r = outer + ringThickness / 2f;
                    g.DrawEllipse(ring, centre.X - r, centre.Y - r, 2 * r, 2 * r);
                }
            }

            bool running = timer.Enabled;
            for (int i = 0; i < spokeNumber; i++)
            {
                // Spoke i lies i steps clockwise from the top; "behind" counts how far it trails
                // the leading spoke, so the colour fades from ForeColor to BaseColor behind it.
                int behind = (position - i + spokeNumber) % spokeNumber;
                Color color = running ? Blend(ForeColor, baseColor, (float)behind / spokeNumber) : baseColor;
                if (color.A == 0)
                    continue;
                double angle = 2 * Math.PI * i / spokeNumber - Math.PI / 2;
                float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                if (style == LoadingProgressStyle.CircleLayerLoader)
                {
                    float r = (inner + outer) / 2f;
                    float dot = Math.Max(spokeThickness * 1.5f, 2f);
                    using (Brush b = new SolidBrush(color))
                    {
                        g.FillEllipse(b, centre.X + r * cos - dot, centre.Y + r * sin - dot, 2 * dot, 2 * dot);
                    }
                }
                else
                {
                    using (Pen p = new Pen(color, spokeThickness))
                    {
                        p.StartCap = LineCap.Round;
                        p.EndCap = LineCap.Round;
                        g.DrawLine(p, centre.X + inner * cos, centre.Y + inner * sin,
                            centre.X + outer * cos, centre.Y + outer * sin);
                    }
                }
            }
        }

        /// <summary>Mixes a (at t = 0) into b (at t = 1), channel by channel.</summary>
        private static Color Blend(Color a, Color b, float t)
        {
            return Color.FromArgb(
                (int)(a.A + (b.A - a.A) * t),
                (int)(a.R + (b.R - a.R) * t),
                (int)(a.G + (b.G - a.G) * t),
                (int)(a.B + (b.B - a.B) * t));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Stop();
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
