namespace Janus.Windows.ButtonBar
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	[ToolboxItem(false)]
	[Designer(typeof(Janus.Windows.ButtonBar.Design.ContainerDesigner))]
	public class ButtonBarContainerControl : Panel
	{
		#region Fields

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Indicates the ButtonBar control that host the group container.
		/// </summary>
		internal ButtonBar buttonBar = null;
		/// <summary>
		/// Indicates the ButtonBarGroup associated with the parent container of this group container..
		/// </summary>
		internal ButtonBarGroup group = null;
		/// <summary>
		/// Indicates if the group container should notify the group about the bounds changing.
		/// </summary>
		internal bool layoutEnabled = true;
		/// <summary>
		/// Used to paint the background.
		/// </summary>
		internal Brush brush = null;
		internal bool isBuild = false;

		#endregion

		#region Constructor and Destructor

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ButtonBarContainerControl()
		{
			// The control does all of its own painting with double buffering, and ResizeRedraw
			// repaints the whole area on every resize.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			this.InitializeComponent();
		}

		/// <summary>
		/// This constructor links the container to its owner and group. The public constructor
		/// leaves both null, and then OnPaint draws nothing.
		/// </summary>
		internal ButtonBarContainerControl(ButtonBar owner, ButtonBarGroup group)
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);

			this.InitializeComponent();

			this.buttonBar = owner;
			this.group = group;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the ButtonBar control to which the group container belongs.
		/// </summary>
		public ButtonBar ButtonBar
		{
			get { return this.buttonBar; }
		}

		/// <summary>
		/// Gets the ButtonBarGroup object in which this group container is draw.
		/// </summary>
		public ButtonBarGroup Group
		{
			get { return this.group; }
		}

		#endregion

		#region Events

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
		}

		/// <summary>
		/// Left empty so the background is not erased before OnPaint, which does all the drawing
		/// through the owning ButtonBar.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			bool handled = false;

			if (this.buttonBar != null)
			{
				// An owner-drawn handler can set Handled to suppress the default drawing.
				// Otherwise the ButtonBar draws into this control's client rectangle, limited to
				// the clip rectangle.
				if (this.buttonBar.IsOwnerDrawn(OwnerDrawnArea.GroupBackground))
				{
					DrawButtonBarAreaEventArgs args = new DrawButtonBarAreaEventArgs(e.Graphics, this.buttonBar, ButtonBarArea.GroupBackground, this.buttonBar.State, this.group);
					this.buttonBar.OnPaintAreaBackground(args);
					handled = args.Handled;
				}
                
				if (!handled)
					this.buttonBar.DrawButtonBar(e.Graphics, this.ClientRectangle, e.ClipRectangle);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Clears the group's Container flag and re-lays out the bar before the container goes
			// away. This runs whether or not disposing is true.
			if (this.group != null && this.group.Container)
			{
				this.group.Container = false;
				this.ButtonBar.ResetLayout();
			}

			// Moves focus back to the bar when the focus is inside this container, so the focus
			// does not stay in a control that is being disposed.
			if (this.ContainsFocus && this.buttonBar != null)
			{
				this.buttonBar.Focus();
			}

			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

            base.Dispose(disposing);
		}

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
	}
}
