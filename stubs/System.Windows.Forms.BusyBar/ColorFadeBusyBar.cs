// Stand-in for the ColorFadeBusyBar control (System.Windows.Forms.BusyBar library): a bar in which
// a band fading from Color2 to ForeColor and back moves while the work runs, its text on top.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.BusyBar
{
    public class ColorFadeBusyBar : Control
    {
        private Timer timer = new Timer();
        private int position, direction = 1;
        private Color color2 = SystemColors.Control;
        private Color textColor = SystemColors.ControlText;
        private Border3DStyle borderStyle3D = Border3DStyle.SunkenOuter;
        private int fadeLength = -1, stepSize = 5;
        private bool pingPong, showBorder = true;

        public ColorFadeBusyBar()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            this.timer.Interval = 50;
            this.timer.Tick += new EventHandler(this.timer_Tick);
        }

        public Color Color2 { get { return this.color2; } set { this.color2 = value; this.Invalidate(); } }
        public Color TextColor { get { return this.textColor; } set { this.textColor = value; this.Invalidate(); } }
        public Border3DStyle BorderStyle3D { get { return this.borderStyle3D; } set { this.borderStyle3D = value; this.Invalidate(); } }
        public bool ShowBorder { get { return this.showBorder; } set { this.showBorder = value; this.Invalidate(); } }
        /// <summary>Width of the band; -1 makes it a third of the bar.</summary>
        public int FadeLength { get { return this.fadeLength; } set { this.fadeLength = value; } }
        /// <summary>True: the band bounces between the ends; false: it runs off the right and comes back on the left.</summary>
        public bool PingPong { get { return this.pingPong; } set { this.pingPong = value; } }
        public int StepSize { get { return this.stepSize; } set { this.stepSize = value; } }
        public int StepTimeout { get { return this.timer.Interval; } set { this.timer.Interval = Math.Max(1, value); } }

        private int BandLength
        {
            get { return this.fadeLength > 0 ? this.fadeLength : Math.Max(1, this.Width / 3); }
        }

        public void Start()
        {
            this.position = -this.BandLength;
            this.direction = 1;
            this.timer.Start();
            this.Invalidate();
        }

        public void Stop()
        {
            this.timer.Stop();
            this.Invalidate();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            int length = this.BandLength;
            this.position += this.stepSize * this.direction;
            if (this.pingPong)
            {
                if (this.position + length >= this.Width || this.position <= 0)
                    this.direction = -this.direction;
            }
            else if (this.position > this.Width)
                this.position = -length;
            this.Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Shown at once: the caller may keep the UI thread busy while it works.
            this.Invalidate();
            this.Update();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = this.ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
                return;
            using (SolidBrush back = new SolidBrush(this.BackColor))
                g.FillRectangle(back, r);
            if (this.timer.Enabled)
            {
                int half = Math.Max(1, this.BandLength / 2);
                Rectangle left = new Rectangle(this.position, 0, half, r.Height);
                Rectangle right = new Rectangle(this.position + half, 0, half, r.Height);
                using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(left.X - 1, 0, half + 1, r.Height), this.color2, this.ForeColor, 0f))
                    g.FillRectangle(b, left);
                using (LinearGradientBrush b = new LinearGradientBrush(new Rectangle(right.X - 1, 0, half + 1, r.Height), this.ForeColor, this.color2, 0f))
                    g.FillRectangle(b, right);
            }
            if (this.showBorder)
                ControlPaint.DrawBorder3D(g, r, this.borderStyle3D);
            TextRenderer.DrawText(g, this.Text, this.Font, r, this.textColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
