namespace Infragistics.Win.Pager
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	/// <summary>
	/// The Control used to display the content of the UltraPager.
	/// </summary>
	[ToolboxItem(false)]
	[Designer(typeof(UltraPagerContentControl.UltraPagerContentControlDesigner), typeof(IDesigner))]
	public class UltraPagerContentControl : System.Windows.Forms.Control, System.ComponentModel.ISupportInitialize
	{
		/// <summary>
		/// The pager scrolls vertically until Orientation is set, so Position and MaxScrollPosition
		/// are measured along the height by default.
		/// </summary>
		private const System.Windows.Forms.Orientation OrientationDefault = System.Windows.Forms.Orientation.Vertical;
		private const int PositionDefault = 0;

		/// <summary>
		/// Offset in pixels of the child along the scroll axis; 0 shows the child's top or left
		/// edge. OnLayout clamps it to the range 0 to MaxScrollPosition.
		/// </summary>
		private int position = PositionDefault;
		/// <summary>
		/// Cached by OnLayout through SetMaxScrollPosition, which never stores a negative value.
		/// </summary>
		private int maxScrollPosition = 0;
		private System.Windows.Forms.Orientation orientation = OrientationDefault;
		private System.Windows.Forms.Control controlToScroll;

		#region Public Properties

		#region MaxScrollPosition

		/// <summary>
		/// How far the child can be scrolled, e.g. a child 300 pixels tall in a 120 pixel high
		/// client gives 180. Returns 0 while there is no child, even if an older value is still
		/// cached.
		/// </summary>
		public int MaxScrollPosition
		{
			get
			{
				// If we don't have a child control, there is no point in returning
				// a scroll position.
				//
				if ( !this.HasChildren )
					return 0;

				return this.maxScrollPosition;
			}
		}
		#endregion //MaxScrollPosition

		#region Orientation

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				// If there's no change, just return.
				//
				if ( this.orientation == value )
					return;

				this.orientation = value;

				// Re-perform the layout for this control since the value of this property
				// affects the layout of the child control.
				//
				this.PerformLayout( );

				this.OnOrientationChanged( EventArgs.Empty );
			}
		}
		#endregion //Orientation

		#region Position

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		internal int Position
		{
			get { return this.position; }
			set
			{
				// If there's no change, just return.
				//
				if ( this.position == value )
					return;

				// Callers may store an out-of-range value here; the layout pass below clamps it
				// and writes the clamped value back.
				this.position = value;

				// Re-perform the layout for this child control since the value of this property
				// affects the layout of the child control.
				//
				this.PerformLayout( );

				this.OnPositionChanged( EventArgs.Empty );
			}
		}
		#endregion //Position

		#region ControlToScroll

		internal System.Windows.Forms.Control ControlToScroll
		{
			get { return this.controlToScroll; }
		}
		#endregion //ControlToScroll

		#endregion // Public Properties

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="UltraPagerContentControl"/>
		/// </summary>
		public UltraPagerContentControl( )
		{
			// Disable the regular control painting because we will do it here.
			//
			this.SetStyle( ControlStyles.ContainerControl | ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
				ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true );

			// Remove the selectable style so that we don't get the "wrong" click behavior.
			//
			this.SetStyle( ControlStyles.Selectable, false );
		}
		#endregion //Constructor

		#region Private/Internal Methods

		#region PaintTransparentBackground

		/// <summary>
		/// Paints the parent's background and foreground into this control's area so a transparent
		/// BackColor shows what lies behind it.
		/// </summary>
		private void PaintTransparentBackground( Graphics g, Rectangle clipRectangle )
		{
			// The getter returns a copy of the transform, so it can be restored after each
			// translation and must be disposed here.
			Matrix transform = g.Transform;

			// Translate the clip rectangle into the coordinates of the parent.
			//
			Rectangle parentClipRect = clipRectangle;
			// The clip rectangle is in this control's coordinates; the parent expects its own, so
			// it is shifted by this control's location.
			parentClipRect.X += this.Left;
			parentClipRect.Y += this.Top;

			PaintEventArgs parentArgs = new PaintEventArgs( g, parentClipRect );

			// Let the parent paint its background and foreground behind this control.
			//
			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaintBackground( this.Parent, parentArgs );
			// The transform is reset between the two calls because each one appends the same
			// translation; without the reset the parent's foreground would be offset twice.
			g.Transform = transform;

			g.TranslateTransform( -this.Left, -this.Top, MatrixOrder.Append );
			this.InvokePaint( this.Parent, parentArgs );
			g.Transform = transform;

			transform.Dispose( );
		}
		#endregion //PaintTransparentBackground

		#region GetMaxScrollPosition

		/// <summary>
		/// Computes the scroll range for any control without changing any state. It follows the
		/// same rule as OnLayout, e.g. a 500 pixel wide child in a 200 pixel wide client gives 300,
		/// and a child that fits gives 0.
		/// </summary>
		internal int GetMaxScrollPosition( System.Windows.Forms.Control control )
		{
			if ( null == control )
				return 0;

			bool vertical = this.Orientation == Orientation.Vertical;

			int childLength = vertical ? control.Height : control.Width;

			if ( vertical )
				return Math.Max( 0, childLength - this.ClientSize.Height );

			return Math.Max( 0, childLength - this.ClientSize.Width );
		}
		#endregion //GetMaxScrollPosition

		#region SetControlToScroll

		private void SetControlToScroll( System.Windows.Forms.Control ctrl )
		{
			if ( this.controlToScroll == ctrl )
				return;

			this.controlToScroll = ctrl;

			this.OnControlToScrollChanged( EventArgs.Empty );
		}
		#endregion //SetControlToScroll

		#region SetMaxScrollPosition

		private void SetMaxScrollPosition( int maxScrollPosition )
		{
			// A child smaller than the client gives a negative difference; it is stored as 0 so
			// that no scrolling is possible.
			maxScrollPosition = Math.Max( 0, maxScrollPosition );

			// Raises MaxScrollPositionChanged only on a real change, since OnLayout calls this on
			// every layout pass.
			if ( maxScrollPosition == this.maxScrollPosition )
				return;

			this.maxScrollPosition = maxScrollPosition;

			this.OnMaxScrollPositionChanged( EventArgs.Empty );
		}
		#endregion //SetMaxScrollPosition

		#endregion //Private/Internal Methods

		#region Events

		#region PositionChanged

		internal event EventHandler PositionChanged;
		internal void OnPositionChanged( EventArgs e )
		{
			if ( null != this.PositionChanged )
				this.PositionChanged( this, EventArgs.Empty );
		}
		#endregion //PositionChanged

		#region OrientationChanged

		internal event EventHandler OrientationChanged;
		internal void OnOrientationChanged( EventArgs e )
		{
			if ( null != this.OrientationChanged )
				this.OrientationChanged( this, EventArgs.Empty );
		}
		#endregion //OrientationChanged

		#region ControlToScrollChanged

		internal event EventHandler ControlToScrollChanged;
		internal void OnControlToScrollChanged( EventArgs e )
		{
			if ( null != this.ControlToScrollChanged )
				this.ControlToScrollChanged( this, EventArgs.Empty );
		}
		#endregion //ControlToScrollChanged

		#region MaxScrollPositionChanged

		internal event EventHandler MaxScrollPositionChanged;
		internal void OnMaxScrollPositionChanged( EventArgs e )
		{
			if ( null != this.MaxScrollPositionChanged )
				this.MaxScrollPositionChanged( this, EventArgs.Empty );
		}
		#endregion //MaxScrollPositionChanged

		#endregion // Events

		#region Base class overrides

		#region CreateControlsInstance

		// --------------------------------------
		[ComVisible(false)]
		private class UltraPagerContentControlCollection : Control.ControlCollection
		{
			public UltraPagerContentControlCollection( UltraPagerContentControl owner )
				: base ( owner )
			{
			}

			/// <summary>
			/// Throws ArgumentException when a second control is added, because layout and
			/// scrolling only handle Controls[0].
			/// </summary>
			public override void Add(Control value)
			{
				// only allow one control.
				if (this.Count > 0)
					throw new ArgumentException( "Only 1 control can be contained." );

				base.Add(value);
			}
			public override void Remove(Control value)
			{
				base.Remove( value );
			}
		}
		// --------------------------------------

		protected override Control.ControlCollection CreateControlsInstance( )
		{
			return new UltraPagerContentControlCollection( this );
		}
		#endregion //CreateControlsInstance

		#region OnControlAdded

		protected override void OnControlAdded(ControlEventArgs e)
		{
			this.SetControlToScroll( e.Control );

			base.OnControlAdded(e);
		}
		#endregion //OnControlAdded

		#region OnControlRemoved

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			// Clearing ControlToScroll before resetting Position means listeners see no child by
			// the time PositionChanged fires.
			this.SetControlToScroll( null );

			// Clear out the value of these properties if someone just went and deleted the
			// content control from under us.
			//
			this.Position = PositionDefault;

			base.OnControlRemoved(e);
		}
		#endregion //OnControlRemoved

		#region OnLayout

		protected override void OnLayout(LayoutEventArgs levent)
		{
			// Reposition and/or resize the child control.
			//
			if ( this.HasChildren && this.IsHandleCreated )
			{
				Control ctrl = this.ControlToScroll;

				// HasChildren is already true inside this block, so this always falls through and
				// uses the first child even when ControlToScroll was set.
				if ( null == ctrl && false == this.HasChildren )
					return;
				else
					ctrl = this.Controls[0];

				// Are we scrolling vertically.
				//
				bool vertical = (this.Orientation == Orientation.Vertical ) ;

				Size client = this.ClientSize;

				// Get the size of the child control.
				//
				Size childSize = ctrl.Size;

				// Get the length of the child control.
				//
				int childLength = vertical ? childSize.Height : childSize.Width;

				// Calculate the dimensions of the child rectangle.
				//
				Rectangle childRect = new Rectangle( Point.Empty, childSize );

				// Based on the orientation, set the dimension and position of the
				// child rectangle.
				//
				if ( vertical )
				{
					this.SetMaxScrollPosition( childLength - client.Height );

					// Clamps the offset to 0 through childLength - client.Height and negates it to
					// move the child up. For example, with position 250, a 300 pixel child and a
					// 120 pixel client, Y becomes -180.
					childRect.Y = -Math.Max( 0, Math.Min ( this.position, childLength - client.Height ) );
				}
				else
				{
					this.SetMaxScrollPosition( childLength - client.Width );

					childRect.X = -Math.Max( 0, Math.Min ( this.position, childLength - client.Width ) );
				}

				// Adjust the rectangle to achieve the necessary alignment.
				//
				if ( vertical )
				{
					// Centres the child across the scroll axis; only the cross-axis coordinate
					// changes, the scroll offset set above is kept.
					DrawUtility.AdjustHAlign( Infragistics.Win.HAlign.Center, ref childRect, this.DisplayRectangle );
				}
				else
				{
					DrawUtility.AdjustVAlign( Infragistics.Win.VAlign.Middle, ref childRect, this.DisplayRectangle );
				}

				// Writes the clamped offset back into Position. This fires PositionChanged and
				// calls PerformLayout again, but the second pass finds no change and does not
				// recurse further.
				if ( vertical )
					this.Position = Math.Max( 0, -childRect.Y );
				else
					this.Position = Math.Max( 0, -childRect.X );

				ctrl.Location = childRect.Location;

				// Covers a child that was added before the handle existed, so ControlToScroll is
				// still set once layout runs.
				if ( null == this.ControlToScroll )
					this.SetControlToScroll( ctrl );
			}

			base.OnLayout (levent);
		}
		#endregion //OnLayout

		#region OnPaint
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
		{
			// The parent is painted first so that the control's own painting in base.OnPaint draws
			// over it.
			this.PaintTransparentBackground( pe.Graphics, pe.ClipRectangle );
			
			base.OnPaint(pe);
		}
		#endregion //OnPaint

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}
		#endregion //Dispose

		#endregion // Base class overrides

		#region ISupportInitialize

		void ISupportInitialize.BeginInit()
		{
		}
		void ISupportInitialize.EndInit()
		{
			// Layout is deferred until initialization ends so the child is placed using the final
			// size and orientation.
			this.PerformLayout();
		}

		#endregion // ISupportInitialize

		#region UltraPagerContentControlDesigner

		/// <summary>
		/// Designer for the <see cref="UltraPagerContentControl"/>.
		/// </summary>
		public class UltraPagerContentControlDesigner : ParentControlDesigner
		{
			#region Constructor

			/// <summary>
			/// Initializes a new <see cref="UltraPagerContentControlDesigner"/>
			/// </summary>
			public UltraPagerContentControlDesigner( )
			{
			}
			#endregion //Constructor

			#region Selection service

			/// <summary>
			/// Keeps the content control out of the designer selection, so clicking it selects its
			/// child or the pager instead. It runs on SelectionChanged, after the new selection
			/// takes effect.
			/// </summary>
			private void OnDesignerSelectionChanging( object sender, EventArgs e )
			{
				if ( null == this.Control )
					return;

				ISelectionService selectionService = this.GetService( typeof( ISelectionService ) ) as ISelectionService;
				ICollection selectedComponents = null != selectionService ? selectionService.GetSelectedComponents( ) : null;

				if ( null == selectedComponents )
					return;

				// Is the content control part of the selection?
				//
				bool containsControl = false;
				foreach ( object component in selectedComponents )
				{
					if ( component == (object)this.Control )
					{
						containsControl = true;
						break;
					}
				}

				if ( !containsControl )
					return;

				// Take the content control out of the selection and select the parent instead
				// if nothing else remains.
				//
				ArrayList newSelection = new ArrayList( selectedComponents );

				for ( int i = newSelection.Count - 1; i >= 0; i-- )
				{
					if ( newSelection[i] == (object)this.Control )
						newSelection.RemoveAt( i );
				}

				// If the content control was the only item selected, the selection moves to the
				// parent so it does not end up empty.
				if ( newSelection.Count == 0 && null != this.Control.Parent )
					newSelection.Add( this.Control.Parent );

				selectionService.SetSelectedComponents( newSelection, SelectionTypes.Replace );
			}

			private void HookSelectionService( )
			{
				ISelectionService selectionService = this.GetService( typeof( ISelectionService ) ) as ISelectionService;

				if ( null != selectionService )
					selectionService.SelectionChanged += new EventHandler( this.OnDesignerSelectionChanging );
			}

			private void UnhookSelectionService( )
			{
				ISelectionService selectionService = this.GetService( typeof( ISelectionService ) ) as ISelectionService;

				if ( null != selectionService )
					selectionService.SelectionChanged -= new EventHandler( this.OnDesignerSelectionChanging );
			}
			#endregion //Selection service

			#region Base class overrides

			public override void Initialize( IComponent component )
			{
				base.Initialize( component );

				this.HookSelectionService( );

				this.DrawGrid = false;
			}

			/// <summary>
			/// Rejects a second child at design time, matching the single-control rule enforced by
			/// the control collection.
			/// </summary>
			public override bool CanParent( ControlDesigner controlDesigner )
			{
				// Only one child control is allowed.
				//
				if ( this.Control.HasChildren )
					return false;

				return base.CanParent( controlDesigner );
			}

			public override bool CanParent( System.Windows.Forms.Control control )
			{
				// Only one child control is allowed.
				//
				if ( this.Control.HasChildren )
					return false;

				return base.CanParent( control );
			}

			protected override void OnDragOver( DragEventArgs de )
			{
				base.OnDragOver( de );

				// Shows a "no drop" cursor once a child exists, so the user sees the drop would be
				// refused.
				if ( this.Control.HasChildren )
					de.Effect = DragDropEffects.None;
			}

			protected override bool DrawGrid
			{
				get { return false; }
				set { base.DrawGrid = value; }
			}

			protected override bool EnableDragRect
			{
				get { return false; }
			}

			protected override void Dispose( bool disposing )
			{
				if ( disposing )
					this.UnhookSelectionService( );

				base.Dispose( disposing );
			}

			/// <summary>
			/// Double-clicking the content control runs the parent's default action, e.g. creating
			/// its event handler, rather than one for the inner control.
			/// </summary>
			public override void DoDefaultAction( )
			{
				// Pass the default action on to the designer of the parent control.
				//
				System.Windows.Forms.Control parent = this.Control.Parent;

				if ( null != parent )
				{
					IDesignerHost host = this.GetService( typeof( IDesignerHost ) ) as IDesignerHost;
					ControlDesigner parentDesigner = null != host ? host.GetDesigner( parent ) as ControlDesigner : null;

					if ( null != parentDesigner )
					{
						parentDesigner.DoDefaultAction( );
						return;
					}
				}

				base.DoDefaultAction( );
			}
			#endregion //Base class overrides
		}
		#endregion //UltraPagerContentControlDesigner
	}
}
