// Stand-in for Janus.Windows.EditControls (Janus Systems): the button, check box, group box,
// combo box (items with a text and a value) and progress bar the forms are built from, over the
// framework's own Windows Forms controls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Janus.Windows.UI;
using Janus.Windows.UI.Dock;

namespace Janus.Windows.EditControls
{
    public enum FrameStyle { Full, Top }

    public enum ButtonStyle { Button, DropDownButton }

    public enum ComboStyle { DropDown, DropDownList }

    /// <summary>Title font and background of a UIGroupBox.</summary>
    public class UIFormatStyle
    {
        public TriState FontBold = TriState.Empty;
        public float FontSize;
        public Color BackColor = Color.Empty;
        public Color BackColorGradient = Color.Empty;
        public BackgroundGradientMode BackgroundGradientMode = BackgroundGradientMode.None;
    }

    /// <summary>A panel framed as a group, its title (image and text) at the top.</summary>
    public class UIGroupBox : Panel, ISupportInitialize
    {
        private UIFormatStyle formatStyle = new UIFormatStyle();
        private FrameStyle frameStyle = FrameStyle.Full;
        private Color borderColor = SystemColors.ControlDark;
        private Image image, iconImage;
        private Icon icon;

        public UIGroupBox()
        {
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        public UIFormatStyle FormatStyle { get { return this.formatStyle; } }
        public FrameStyle FrameStyle { get { return this.frameStyle; } set { this.frameStyle = value; this.Invalidate(); } }
        public Color BorderColor { get { return this.borderColor; } set { this.borderColor = value; this.Invalidate(); } }
        public Image Image { get { return this.image; } set { this.image = value; this.Invalidate(); } }
        public Icon Icon
        {
            get { return this.icon; }
            set
            {
                this.icon = value;
                this.iconImage = value == null ? null : value.ToBitmap();
                this.Invalidate();
            }
        }
        /// <summary>
        /// Only stored: nothing in this stub reads it, so the group box is drawn the same in every
        /// style, unlike Janus, where the visual style sets the control's look.
        /// </summary>
        public PanelVisualStyle VisualStyle;

        void ISupportInitialize.BeginInit() { this.SuspendLayout(); }
        void ISupportInitialize.EndInit() { this.ResumeLayout(false); }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = this.ClientRectangle;
            if (r.Width <= 0 || r.Height <= 0)
                return;
            if (!this.formatStyle.BackColor.IsEmpty)
            {
                if (this.formatStyle.BackgroundGradientMode == BackgroundGradientMode.None || this.formatStyle.BackColorGradient.IsEmpty)
                {
                    using (SolidBrush b = new SolidBrush(this.formatStyle.BackColor))
                        g.FillRectangle(b, r);
                }
                else
                {
                    float angle = this.formatStyle.BackgroundGradientMode == BackgroundGradientMode.Vertical ? 90f : 0f;
                    using (LinearGradientBrush b = new LinearGradientBrush(r, this.formatStyle.BackColor, this.formatStyle.BackColorGradient, angle))
                        g.FillRectangle(b, r);
                }
            }
            FontStyle fs = this.formatStyle.FontBold == TriState.True ? FontStyle.Bold : this.Font.Style;
            float size = this.formatStyle.FontSize > 0 ? this.formatStyle.FontSize : this.Font.Size;
            using (Font font = new Font(this.Font.FontFamily, size, fs))
            using (Pen pen = new Pen(this.borderColor))
            {
                Image img = this.image == null ? this.iconImage : this.image;
                int x = 6, titleEnd = 6, height = 0;
                if (img != null)
                {
                    g.DrawImage(img, x, 0, img.Width, img.Height);
                    titleEnd += img.Width + 2;
                    height = img.Height;
                }
                if (this.Text.Length > 0)
                {
                    Size ts = TextRenderer.MeasureText(g, this.Text, font);
                    TextRenderer.DrawText(g, this.Text, font, new Point(titleEnd, 0), this.ForeColor);
                    titleEnd += ts.Width;
                    height = Math.Max(height, ts.Height);
                }
                int mid = height / 2;
                bool title = titleEnd > x;
                int right = r.Right - 1, bottom = r.Bottom - 1;
                if (this.frameStyle == FrameStyle.Top)
                {
                    g.DrawLine(pen, title ? titleEnd + 2 : 0, mid, right, mid);
                    return;
                }
                if (title)
                    g.DrawLine(pen, 0, mid, x - 2, mid);
                g.DrawLine(pen, title ? titleEnd + 2 : 0, mid, right, mid);
                g.DrawLine(pen, 0, mid, 0, bottom);
                g.DrawLine(pen, right, mid, right, bottom);
                g.DrawLine(pen, 0, bottom, right, bottom);
            }
        }
    }

    /// <summary>A push button; any style but Standard is drawn flat.</summary>
    public class UIButton : Button
    {
        private Janus.Windows.UI.VisualStyle visualStyle;
        private ButtonStyle buttonStyle;
        private Icon icon;

        public UIButton()
        {
            this.TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        public Icon Icon
        {
            get { return this.icon; }
            set
            {
                this.icon = value;
                if (value != null && this.Image == null)
                    this.Image = value.ToBitmap();
            }
        }

        public ButtonStyle ButtonStyle
        {
            get { return this.buttonStyle; }
            set { this.buttonStyle = value; this.Invalidate(); }
        }

        public Janus.Windows.UI.VisualStyle VisualStyle
        {
            get { return this.visualStyle; }
            set
            {
                this.visualStyle = value;
                this.FlatStyle = value == Janus.Windows.UI.VisualStyle.Standard ? FlatStyle.Standard : FlatStyle.Flat;
                this.FlatAppearance.BorderColor = SystemColors.ControlDark;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.buttonStyle != ButtonStyle.DropDownButton)
                return;
            int x = this.Width - 12, y = this.Height / 2 - 1;
            using (SolidBrush b = new SolidBrush(this.Enabled ? this.ForeColor : SystemColors.GrayText))
                e.Graphics.FillPolygon(b, new Point[] { new Point(x, y), new Point(x + 6, y), new Point(x + 3, y + 3) });
        }
    }

    /// <summary>A check box; any style but Standard is drawn flat.</summary>
    public class UICheckBox : CheckBox
    {
        private Janus.Windows.UI.VisualStyle visualStyle;

        public Janus.Windows.UI.VisualStyle VisualStyle
        {
            get { return this.visualStyle; }
            set
            {
                this.visualStyle = value;
                this.FlatStyle = value == Janus.Windows.UI.VisualStyle.Standard ? FlatStyle.Standard : FlatStyle.Flat;
            }
        }
    }

    /// <summary>A progress bar.</summary>
    public class UIProgressBar : ProgressBar
    {
        /// <summary>
        /// Only stored: this progress bar draws as the plain framework bar whatever the style,
        /// unlike Janus, where the visual style sets the look.
        /// </summary>
        public Janus.Windows.UI.VisualStyle VisualStyle;
    }

    /// <summary>An entry of a UIComboBox: the text shown and the value it stands for.</summary>
    public class UIComboBoxItem
    {
        private string text;
        private object value;

        public UIComboBoxItem(string text, object value)
        {
            this.text = text;
            this.value = value;
        }

        public object Value { get { return this.value; } }

        public override string ToString()
        {
            return this.text;
        }
    }

    /// <summary>The entries of a UIComboBox.</summary>
    public class UIComboBoxItemCollection
    {
        private ComboBox.ObjectCollection items;

        internal UIComboBoxItemCollection(ComboBox.ObjectCollection items)
        {
            this.items = items;
        }

        public int Count { get { return this.items.Count; } }
        public UIComboBoxItem this[int index] { get { return (UIComboBoxItem)this.items[index]; } }

        public UIComboBoxItem Add(string text, object value)
        {
            UIComboBoxItem item = new UIComboBoxItem(text, value);
            this.items.Add(item);
            return item;
        }

        public void Clear()
        {
            this.items.Clear();
        }
    }

    /// <summary>A combo box whose entries carry a value beside their text.</summary>
    public class UIComboBox : ComboBox
    {
        private UIComboBoxItemCollection items;

        public UIComboBox()
        {
            this.items = new UIComboBoxItemCollection(base.Items);
        }

        public new UIComboBoxItemCollection Items { get { return this.items; } }
        /// <summary>
        /// Only stored: nothing here reads it, so the combo box looks the same in every style,
        /// unlike Janus.
        /// </summary>
        public Janus.Windows.UI.VisualStyle VisualStyle;

        public new UIComboBoxItem SelectedItem
        {
            get { return base.SelectedItem as UIComboBoxItem; }
        }

        /// <summary>The value of the selected entry; setting it selects the first entry holding it.</summary>
        public new object SelectedValue
        {
            get { return this.SelectedItem == null ? null : this.SelectedItem.Value; }
            set
            {
                for (int i = 0; i < this.items.Count; i++)
                {
                    if (Object.Equals(this.items[i].Value, value))
                    {
                        this.SelectedIndex = i;
                        return;
                    }
                }
                this.SelectedIndex = -1;
            }
        }

        public ComboStyle ComboStyle
        {
            get { return this.DropDownStyle == ComboBoxStyle.DropDownList ? ComboStyle.DropDownList : ComboStyle.DropDown; }
            set { this.DropDownStyle = value == ComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public Janus.Windows.UI.BorderStyle BorderStyle
        {
            get { return this.FlatStyle == FlatStyle.Flat ? Janus.Windows.UI.BorderStyle.Flat : Janus.Windows.UI.BorderStyle.Default; }
            set { this.FlatStyle = value == Janus.Windows.UI.BorderStyle.Flat ? FlatStyle.Flat : FlatStyle.Standard; }
        }
    }
}
