using System;
using System.ComponentModel;
using System.Drawing;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// The colors, font, blend and alpha used to draw a part of the ButtonBar. Empty values are
	/// taken from the style it is combined with.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ButtonBarFormatStyle
	{
		private Color backColor = Color.Empty;
		private Color backColorGradient = Color.Empty;
		private Color foreColor = Color.Empty;
		private Color blendColor = Color.Empty;
		private Font font = null;
		private float blend = -1f;
		private int alpha = -1;
		private AlphaMode backColorAlphaMode = AlphaMode.Empty;
		private AlphaMode foreColorAlphaMode = AlphaMode.Empty;
		private SolidBrush foreBrush = null;

		internal event EventHandler Changed;

		private void OnChanged()
		{
			if (this.foreBrush != null)
			{
				this.foreBrush.Dispose();
				this.foreBrush = null;
			}
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}

		public Color BackColor
		{
			get { return this.backColor; }
			set { this.backColor = value; this.OnChanged(); }
		}

		[Description("The second color of a gradient background.")]
		public Color BackColorGradient
		{
			get { return this.backColorGradient; }
			set { this.backColorGradient = value; this.OnChanged(); }
		}

		public Color ForeColor
		{
			get { return this.foreColor; }
			set { this.foreColor = value; this.OnChanged(); }
		}

		[Description("The color mixed into the back and fore colors by the Blend percentage.")]
		public Color BlendColor
		{
			get { return this.blendColor; }
			set { this.blendColor = value; this.OnChanged(); }
		}

		[DefaultValue(null)]
		public Font Font
		{
			get { return this.font; }
			set { this.font = value; this.OnChanged(); }
		}

		[DefaultValue(-1f), Description("The percentage (0 to 1) of BlendColor to use; -1 takes the ButtonBar's DefaultBlend.")]
		public float Blend
		{
			get { return this.blend; }
			set
			{
				if (value != -1f && (value < 0f || value > 1f))
					throw new ArgumentOutOfRangeException();
				this.blend = value;
				this.OnChanged();
			}
		}

		[DefaultValue(-1)]
		public int Alpha
		{
			get { return this.alpha; }
			set
			{
				if (value < -1 || value > 255)
					throw new ArgumentOutOfRangeException();
				this.alpha = value;
				this.OnChanged();
			}
		}

		[DefaultValue(AlphaMode.Empty)]
		public AlphaMode BackColorAlphaMode
		{
			get { return this.backColorAlphaMode; }
			set { this.backColorAlphaMode = value; this.OnChanged(); }
		}

		[DefaultValue(AlphaMode.Empty)]
		public AlphaMode ForeColorAlphaMode
		{
			get { return this.foreColorAlphaMode; }
			set { this.foreColorAlphaMode = value; this.OnChanged(); }
		}

		/// <summary>
		/// Sets the alpha level and the background and foreground alpha modes together.
		/// </summary>
		internal void SetValues(int alpha, AlphaMode backMode, AlphaMode foreMode)
		{
			this.alpha = alpha;
			this.backColorAlphaMode = backMode;
			this.foreColorAlphaMode = foreMode;
			this.OnChanged();
		}

		/// <summary>
		/// True when any value differs from its default.
		/// </summary>
		public bool ShouldSerialize()
		{
			return !this.backColor.IsEmpty || !this.backColorGradient.IsEmpty || !this.foreColor.IsEmpty
				|| !this.blendColor.IsEmpty || this.font != null || this.blend != -1f || this.alpha != -1
				|| this.backColorAlphaMode != AlphaMode.Empty || this.foreColorAlphaMode != AlphaMode.Empty;
		}

		public void Reset()
		{
			this.backColor = Color.Empty;
			this.backColorGradient = Color.Empty;
			this.foreColor = Color.Empty;
			this.blendColor = Color.Empty;
			this.font = null;
			this.blend = -1f;
			this.alpha = -1;
			this.backColorAlphaMode = AlphaMode.Empty;
			this.foreColorAlphaMode = AlphaMode.Empty;
			this.OnChanged();
		}

		/// <summary>
		/// Returns this style overlaid with the set values of another one. When the other style
		/// sets nothing, this same object is returned and no new style is made.
		/// </summary>
		internal ButtonBarFormatStyle Combine(ButtonBarFormatStyle style)
		{
			if (style == null || !style.ShouldSerialize())
				return this;

			ButtonBarFormatStyle result = new ButtonBarFormatStyle();
			result.backColor = style.backColor.IsEmpty ? this.backColor : style.backColor;
			result.backColorGradient = style.backColorGradient.IsEmpty ? this.backColorGradient : style.backColorGradient;
			result.foreColor = style.foreColor.IsEmpty ? this.foreColor : style.foreColor;
			result.blendColor = style.blendColor.IsEmpty ? this.blendColor : style.blendColor;
			result.font = style.font == null ? this.font : style.font;
			result.blend = style.blend == -1f ? this.blend : style.blend;
			result.alpha = style.alpha == -1 ? this.alpha : style.alpha;
			result.backColorAlphaMode = style.backColorAlphaMode == AlphaMode.Empty ? this.backColorAlphaMode : style.backColorAlphaMode;
			result.foreColorAlphaMode = style.foreColorAlphaMode == AlphaMode.Empty ? this.foreColorAlphaMode : style.foreColorAlphaMode;
			return result;
		}

		/// <summary>
		/// Frees the drawing objects a combined style made.
		/// </summary>
		internal void Release()
		{
			if (this.foreBrush != null)
			{
				this.foreBrush.Dispose();
				this.foreBrush = null;
			}
			this.Changed = null;
		}

		/// <summary>
		/// A color mixed with BlendColor by the blend percentage and given the alpha of its mode:
		/// Transparent gives no color, UseAlpha the Alpha level, Opaque the color itself.
		/// </summary>
		private Color Resolve(Color color, AlphaMode mode)
		{
			if (color.IsEmpty)
				return color;
			if (this.blend > 0f && !this.blendColor.IsEmpty)
			{
				float b = this.blend;
				color = Color.FromArgb(
					(int)(color.R + (this.blendColor.R - color.R) * b),
					(int)(color.G + (this.blendColor.G - color.G) * b),
					(int)(color.B + (this.blendColor.B - color.B) * b));
			}
			if (mode == AlphaMode.Transparent)
				return Color.Transparent;
			if (mode == AlphaMode.UseAlpha && this.alpha != -1)
				return Color.FromArgb(this.alpha, color);
			return color;
		}

		internal Color GetBackColor()
		{
			return this.Resolve(this.backColor, this.backColorAlphaMode);
		}

		internal Color GetBackColorGradient()
		{
			return this.Resolve(this.backColorGradient, this.backColorAlphaMode);
		}

		internal Brush GetForeBrush()
		{
			if (this.foreBrush == null)
				this.foreBrush = new SolidBrush(this.Resolve(this.foreColor, this.foreColorAlphaMode));
			return this.foreBrush;
		}

		public override string ToString()
		{
			return String.Empty;
		}
	}
}
