using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Janus.Windows.ButtonBar
{
	/// <summary>
	/// Represents a navigation control.
	/// </summary>
	[LicenseProvider(typeof(ButtonBarLicenseProvider))]
	[Designer(typeof(Janus.Windows.ButtonBar.Design.ButtonBarDesigner))]
	[DefaultProperty("Groups"), DefaultEvent("ItemClick")]
	public partial class ButtonBar : System.Windows.Forms.Control, JNSK, ISupportInitialize, Janus.Windows.Common.Layouts.IJanusXmlLayoutsSupport, Janus.Windows.Common.IJanusControl
	{
		#region Events

		/// <summary>
		/// Keys for the control's event handler list. Each event needs its own object instance so
		/// that its handlers are stored apart from the others.
		/// </summary>
		private static readonly object EventGroupAdded = new object();
		private static readonly object EventGroupRemoved = new object();
		private static readonly object EventControlAdded = new object();
		private static readonly object EventControlRemoved = new object();
		private static readonly object EventCustomizeItem = new object();
		private static readonly object EventCustomizeMenuItem = new object();
		private static readonly object EventDrawItem = new object();
		private static readonly object EventDrawControl = new object();
		private static readonly object EventDrawMenu = new object();
		private static readonly object EventDrawGroup = new object();
		private static readonly object EventDrawArea = new object();

		#endregion

		#region HoverGroupFormatStyle property

		/// <summary>
		/// Indicates the ButtonBarFormatStyle object used to draw the groups' header when the mouse is over.
		/// </summary>
		[Description("The ButtonBarFormatStyle object used to draw the groups' header in the ButtonBar control when the mouse is over them.")]
		[TypeConverter(typeof(ExpandableObjectConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ButtonBarFormatStyle HoverGroupFormatStyle
		{
			get { return this.hoverGroupFormatStyle; }
		}

		/// <summary>
		/// Gets a value indicating if the group hover style property should be serialized.
		/// </summary>
		public bool ShouldSerializeHoverGroupFormatStyle()
		{
			return this.hoverGroupFormatStyle.ShouldSerialize();
		}

		/// <summary>
		/// Resets the group hover style to the default properties.
		/// </summary>
		public void ResetHoverGroupFormatStyle()
		{
			// Resets and repaints only when the style differs from its defaults, so resetting an
			// unchanged style causes no redraw.
			if (this.hoverGroupFormatStyle.ShouldSerialize())
			{
				this.hoverGroupFormatStyle.Reset();
				// Passing true also repaints child controls, which includes the group containers.
				this.Invalidate(true);
			}
		}

		/// <summary>
		/// Builds a hover style from the current Alpha and the resolved background and foreground
		/// alpha modes, then copies the control's current back and fore colors into it.
		/// </summary>
		private ButtonBarFormatStyle CreateDefaultHoverGroupFormatStyle()
		{
			ButtonBarFormatStyle style = new ButtonBarFormatStyle();
			style
				.SetValues(this.alpha, this.AlphaModeBackground, this.AlphaModeForeground);

			style.BackColor = this.BackColor;
			style.ForeColor = this.ForeColor;

			return style;
		}

		#endregion

		#region Alpha properties

		/// <summary>
		/// Specifies the level of alpha (transparency) which use to draw the objects in the ButtonBar control.
		/// </summary>
		[Description("Specifies the level of alpha (transparency) used to draw the objects in the ButtonBar control."),
		DefaultValue(-1)]
		public int Alpha
		{
			get { return this.alpha; }
			set
			{
				// The accepted range is -1 to 255, and -1 is the default. For example, 256 or -2
				// throws.
				if (value < -1 || value > 255)
					throw new ArgumentOutOfRangeException();
				// Setting the same value again does not repaint.
				if (value != this.alpha)
				{
					this.alpha = value;
					this.Invalidate();
				}

			}
		}

		/// <summary>
		/// Specifyies the level of alpha which use to draw the objects in the ButtonBar control.
		/// </summary>
		[Description("Specifies the level of alpha to use in the ButtonBar control."),
		DefaultValue(AlphaMode.Opaque)]
		public AlphaMode AlphaMode
		{
			get { return this.alphaMode; }
			set
			{
				if (!Enum.IsDefined(typeof(AlphaMode), value)) throw new InvalidEnumArgumentException();
				// Empty is rejected here because AlphaMode is the value that BackColorAlphaMode
				// and ForeColorAlphaMode fall back to when they are Empty.
				if (value == AlphaMode.Empty) throw new ArgumentException();
				if (this.alphaMode != value)
				{
					this.alphaMode = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Specifies the level of alpha (transparency) to use in the background.
		/// </summary>
		[Description("Specifies the level of alpha (transparency) to use in the background."), DefaultValue(AlphaMode.Empty)]
		public AlphaMode BackColorAlphaMode
		{
			get { return this.backColorAlphaMode; }
			set
			{
				if (!Enum.IsDefined(typeof(AlphaMode), value)) throw new InvalidEnumArgumentException();
				// Empty is accepted here and means AlphaModeBackground uses AlphaMode instead.
				if (value != this.backColorAlphaMode)
				{
					this.backColorAlphaMode = value;
					this.Invalidate();
				}
			}
		}

		private void backColor_Changed(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Specifyies the level of alpha (transparency) to use in the foreground.
		/// </summary>
		[Description("Specifyies the level of alpha (transparency) to use in the foreground."), DefaultValue(AlphaMode.Empty)]
		public AlphaMode ForeColorAlphaMode
		{
			get { return this.foreColorAlphaMode; }
			set
			{
				if (!Enum.IsDefined(typeof(AlphaMode), value)) throw new InvalidEnumArgumentException();
				if (this.foreColorAlphaMode != value)
				{
					this.foreColorAlphaMode = value;
					this.Invalidate();
				}
			}
		}

		private AlphaMode AlphaModeBackground
		{
			get
			{
				// The background mode wins when it is set. For example, BackColorAlphaMode Empty
				// with AlphaMode Opaque gives Opaque, while BackColorAlphaMode set to any other
				// mode gives that mode.
				if (this.backColorAlphaMode != AlphaMode.Empty)
					return this.backColorAlphaMode;
				else
					return this.alphaMode;
			}
		}

		private AlphaMode AlphaModeForeground
		{
			get
			{
				// The same fallback rule as AlphaModeBackground, applied to ForeColorAlphaMode.
				if (this.foreColorAlphaMode != AlphaMode.Empty)
					return this.foreColorAlphaMode;
				else
					return this.alphaMode;
			}
		}

		#endregion
	}
}
