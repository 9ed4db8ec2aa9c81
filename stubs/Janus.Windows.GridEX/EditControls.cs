// Stand-in for the edit boxes of Janus.Windows.GridEX.EditControls (Janus Systems): a text box
// (EditBox) and a number box (NumericEditBox) whose Value is read from its text by its ValueType.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public enum NumericEditValueType { Integer, Double }

    /// <summary>What a box holding no number gives: no value (DBNull) or zero.</summary>
    public enum NumericEditNullBehavior { Empty, MinValue }
}

namespace Janus.Windows.GridEX.EditControls
{
    /// <summary>A text box inside a scrollable frame.</summary>
    public class EditBox : UserControl
    {
        protected TextBox box = new TextBox();
        private Janus.Windows.GridEX.BorderStyle borderStyle;
        private Janus.Windows.GridEX.TextAlignment textAlignment;

        public EditBox()
        {
            this.box.Dock = DockStyle.Fill;
            this.box.TextChanged += new EventHandler(this.box_TextChanged);
            this.Controls.Add(this.box);
        }

        private void box_TextChanged(object sender, EventArgs e)
        {
            this.OnTextChanged(e);
        }

        public override string Text
        {
            get { return this.box.Text; }
            set { this.box.Text = value; }
        }

        public bool Multiline { get { return this.box.Multiline; } set { this.box.Multiline = value; } }
        public int MaxLength { get { return this.box.MaxLength; } set { this.box.MaxLength = value; } }
        public Janus.Windows.GridEX.VisualStyle VisualStyle;

        public new Janus.Windows.GridEX.BorderStyle BorderStyle
        {
            get { return this.borderStyle; }
            set
            {
                this.borderStyle = value;
                this.box.BorderStyle = value == Janus.Windows.GridEX.BorderStyle.Flat ? System.Windows.Forms.BorderStyle.FixedSingle : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }

        public Janus.Windows.GridEX.TextAlignment TextAlignment
        {
            get { return this.textAlignment; }
            set
            {
                this.textAlignment = value;
                this.box.TextAlign = value == Janus.Windows.GridEX.TextAlignment.Center ? HorizontalAlignment.Center
                    : value == Janus.Windows.GridEX.TextAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            }
        }

        public new bool Focus()
        {
            return this.box.Focus();
        }
    }

    /// <summary>A box for a number: only digits (and, for Double, a sign and the decimal separator) can be typed.</summary>
    public class NumericEditBox : EditBox
    {
        private NumericEditValueType valueType = NumericEditValueType.Double;
        private NumericEditNullBehavior nullBehavior = NumericEditNullBehavior.MinValue;
        private bool buttonEnabled;

        public NumericEditBox()
        {
            this.box.KeyPress += new KeyPressEventHandler(this.box_KeyPress);
        }

        public NumericEditValueType ValueType { get { return this.valueType; } set { this.valueType = value; } }
        public NumericEditNullBehavior NullBehavior { get { return this.nullBehavior; } set { this.nullBehavior = value; } }
        /// <summary>This stand-in has no drop-down button; the setting is kept.</summary>
        public bool ButtonEnabled { get { return this.buttonEnabled; } set { this.buttonEnabled = value; } }

        private void box_KeyPress(object sender, KeyPressEventArgs e)
        {
            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool allowed = Char.IsDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar == '-'
                || (this.valueType == NumericEditValueType.Double && separator.IndexOf(e.KeyChar) >= 0);
            e.Handled = !allowed;
        }

        /// <summary>The number in the text, as an int or a double by ValueType; a text that holds no number gives DBNull or zero by NullBehavior.</summary>
        public object Value
        {
            get
            {
                string text = this.Text.Trim();
                int i;
                double d;
                if (this.valueType == NumericEditValueType.Integer && int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out i))
                    return i;
                if (this.valueType == NumericEditValueType.Double && double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out d))
                    return d;
                if (this.nullBehavior == NumericEditNullBehavior.Empty)
                    return DBNull.Value;
                return this.valueType == NumericEditValueType.Integer ? (object)0 : (object)0.0;
            }
            set
            {
                this.Text = value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }
    }
}
