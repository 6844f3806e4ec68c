// Stand-in (the schedule's missing OwnerHeaderUIElement): the header that names an owner above its column
// (month/week view: MonthViewSingle.OwnerHeaderUIElement) or group (day view looks for the base type);
// written from its callers in the UltraWinSchedule source.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Header element that shows an owner's name; the owner is its primary context.
	/// </summary>
	public partial class OwnerHeaderUIElement : UIElement
	{
		public OwnerHeaderUIElement( UIElement parent, Owner owner, int visiblePosition ) : base( parent )
		{
			this.Initialize( owner, visiblePosition );
		}

		private Owner owner;
		private int visiblePosition = -1;

		/// <summary>Sets the owner and visible position (and the primary context).</summary>
		public void Initialize( Owner owner, int visiblePosition )
		{
			this.owner = owner;
			this.visiblePosition = visiblePosition;
			this.PrimaryContext = owner;
		}

		/// <summary>The owner shown.</summary>
		public Owner Owner { get { return this.owner; } }

		/// <summary>The visible position of the owner.</summary>
		public int VisiblePosition { get { return this.visiblePosition; } }

		/// <summary>The area the owner's name is drawn in.</summary>
		protected virtual Rectangle TextRect
		{
			get { return this.RectInsideBorders; }
		}

		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			if ( this.owner != null )
				drawParams.DrawString( this.owner.NameResolved, this.TextRect );
		}
	}
}

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// The month/week view's owner header: the owner's name, with a drop-down button (owners shown
	/// separately and navigated by drop down) or scroll buttons at the first and last columns.
	/// </summary>
	public partial class OwnerHeaderUIElement : Infragistics.Win.UltraWinSchedule.OwnerHeaderUIElement
	{
		public OwnerHeaderUIElement( UIElement parent, Owner owner, int visiblePosition ) : base( parent, owner, visiblePosition )
		{
		}

		private UltraMonthViewSingleBase Control2
		{
			get { return this.Control as UltraMonthViewSingleBase; }
		}

		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingleBase control = this.Control2;
			if ( control != null )
				control.ResolveOwnerHeaderAppearance( this.Owner, ref appearance, ref requestedProps );
		}

		protected override Rectangle TextRect
		{
			get
			{
				Rectangle rect = this.RectInsideBorders;
				foreach ( UIElement child in this.ChildElements )
				{
					if ( child.Rect.Left > rect.Left + rect.Width / 2 )
						rect.Width = Math.Max( 0, child.Rect.Left - rect.Left );
					else
						rect = Rectangle.FromLTRB( Math.Min( child.Rect.Right, rect.Right ), rect.Top, rect.Right, rect.Bottom );
				}
				return rect;
			}
		}

		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			UltraMonthViewSingleBase control = this.Control2;
			if ( control == null )
				return;

			Rectangle rect = this.RectInsideBorders;
			int size = Math.Min( rect.Height - OwnerHeaderScrollButtonUIElement.PADDING * 2, OwnerHeaderScrollButtonUIElement.MAX_HEIGHT );
			if ( size <= 0 )
				return;

			int top = rect.Top + ( rect.Height - size ) / 2;
			OwnerNavigationStyle navigation = control.OwnerNavigationStyle;

			if ( control.OwnerDisplayStyle == OwnerDisplayStyle.Separate &&
				( navigation == OwnerNavigationStyle.DropDown || navigation == OwnerNavigationStyle.DropDownAndScrollbar ) )
			{
				OwnerHeaderDropDownButtonUIElement button = UIElement.ExtractExistingElement( oldElements, typeof( OwnerHeaderDropDownButtonUIElement ), true ) as OwnerHeaderDropDownButtonUIElement;
				if ( button == null )
					button = new OwnerHeaderDropDownButtonUIElement( this );

				button.Rect = new Rectangle( rect.Right - size - OwnerHeaderScrollButtonUIElement.PADDING, top, size, size );
				this.ChildElements.Add( button );
			}
			else if ( navigation == OwnerNavigationStyle.ScrollButtons )
			{
				if ( this.VisiblePosition == 0 )
					this.AddScrollButton( oldElements, ScrollButton.Left, new Rectangle( rect.Left + OwnerHeaderScrollButtonUIElement.PADDING, top, size, size ) );

				if ( this.VisiblePosition == control.VisibleOwnerCountResolved - 1 )
					this.AddScrollButton( oldElements, ScrollButton.Right, new Rectangle( rect.Right - size - OwnerHeaderScrollButtonUIElement.PADDING, top, size, size ) );
			}
		}

		private void AddScrollButton( UIElementsCollection oldElements, ScrollButton type, Rectangle rect )
		{
			OwnerHeaderScrollButtonUIElement button = null;
			if ( oldElements != null )
			{
				foreach ( UIElement old in oldElements )
				{
					OwnerHeaderScrollButtonUIElement candidate = old as OwnerHeaderScrollButtonUIElement;
					if ( candidate != null && candidate.ScrollButtonType == type )
					{
						button = candidate;
						break;
					}
				}
			}

			if ( button == null )
				button = new OwnerHeaderScrollButtonUIElement( this, type );
			else
				oldElements.Remove( button );

			button.VerifyEnabledState();
			button.Rect = rect;
			this.ChildElements.Add( button );
		}

		/// <summary>
		/// Drops down the list of the visible owners under the button's rect; the owner picked is
		/// scrolled into this column.
		/// </summary>
		internal void DoDropDown( Rectangle rect )
		{
			UltraMonthViewSingleBase control = this.Control2;
			if ( control == null )
				return;

			VisibleOwnersCollection owners = control.CalendarInfo.VisibleOwners;
			ContextMenuStrip menu = new ContextMenuStrip();

			for ( int i = 0; i < owners.Count; i++ )
			{
				Owner owner = owners[i];
				if ( owner == null )
					continue;

				int index = i;
				ToolStripMenuItem item = new ToolStripMenuItem( owner.NameResolved );
				item.Checked = owner == this.Owner;
				item.Click += delegate { control.HorizontalScrollPos = index - this.VisiblePosition; };
				menu.Items.Add( item );
			}

			menu.Closed += delegate { menu.BeginInvoke( new MethodInvoker( menu.Dispose ) ); };
			menu.Show( control, new Point( rect.Left, rect.Bottom ) );
		}
	}
}
