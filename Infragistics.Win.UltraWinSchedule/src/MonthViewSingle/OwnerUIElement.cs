using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// UIElement that represents the column of a single owner.
	/// </summary>
	public class OwnerUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the OwnerUIElement class.
		/// </summary>
		/// <param name="parent">The parent UIElement.</param>
		/// <param name="owner">The owner.</param>
		/// <param name="visiblePosition">The visible position of the owner.</param>
		public OwnerUIElement( UIElement parent, Owner owner, int visiblePosition ) : base( parent )
		{
			// Sets the state of the control.
			// 
			this.Initialize( owner, visiblePosition );
		}
		#endregion // Constructor

		#region Initialize

		/// <summary>
		/// Sets the owner, visible position and primary context values.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <param name="visiblePosition">The visible position of the owner.</param>
		public void Initialize( Owner owner, int visiblePosition )
		{
			// An element can be reused for a different owner or position on each layout pass, so
			// both values and the primary context are reset here.
			this.owner = owner;
			this.visiblePosition = visiblePosition;

			// Setting the owner as primary context lets descendants find it through
			// GetContext(typeof(Owner)).
			this.PrimaryContext = owner;
		}
		#endregion // Initialize

		#region Owner

		private Owner owner = null;

		/// <summary>
		/// The owner
		/// </summary>
		public Owner Owner
		{
			get
			{
				return this.owner;
			}
		}
		#endregion // Owner

		#region UltraMonthViewSingleBase

		private UltraMonthViewSingleBase ultraMonthViewSingleBase = null;

		/// <summary>
		/// Returns the control as a UltraMonthViewSingleBase.
		/// </summary>
		public UltraMonthViewSingleBase UltraMonthViewSingleBase
		{
			get
			{
				if (null == this.ultraMonthViewSingleBase)
					this.ultraMonthViewSingleBase = this.Control as UltraMonthViewSingleBase;

				return this.ultraMonthViewSingleBase;
			}
		}
		#endregion // UltraMonthViewSingleBase

		#region VisiblePosition

		private int visiblePosition = -1;

		/// <summary>
		/// Returns the visible position of the owner.
		/// </summary>
		public int VisiblePosition
		{
			get
			{
				return this.visiblePosition;
			}
		}
		#endregion // VisiblePosition

		#region BorderStyle
		
		/// <summary>
		/// Returns the element's border style. Value is based on the BorderStyle (of the same type) resolved
		/// by UltraMonthViewSingleBase.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				// Only the Office2007 view style draws a solid border around each owner column.
				bool applyOffice2007ViewStyle = this.UltraMonthViewSingleBase.ViewStyleResolved == ViewStyle.Office2007;

				if (!applyOffice2007ViewStyle)
					return UIElementBorderStyle.None;

				return UIElementBorderStyle.Solid;
			}
		}
		#endregion // BorderStyle

		#region PositionChildElements
		
		/// <summary>
		/// Positions child elements by calculating and setting their Rect properties.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// The old children are taken aside so that matching elements can be pulled out and
			// reused. Anything left unextracted is dropped.
			UIElementsCollection oldElements = this.childElementsCollection;
			this.childElementsCollection = null;

			Rectangle rect = this.RectInsideBorders;
			int heightSpentAboveWeek = 0;

			int totalWidthSpentOnWeekNumbers = 0;

			// Children are stacked top to bottom: owner header, then day-of-week header, then the
			// week area. Each step returns the height it used, and that height offsets the next
			// step.
			int addedWidth = this.AddOwnerHeaderUIElement(oldElements, rect);
			heightSpentAboveWeek += addedWidth;

			Rectangle tmpRect = rect;
			tmpRect.Y += heightSpentAboveWeek;
			addedWidth = this.AddDayOfWeekHeaderAreaUIElement( oldElements, tmpRect );
			heightSpentAboveWeek += addedWidth;

			tmpRect = rect;
			tmpRect.Y += heightSpentAboveWeek;
			tmpRect.Height -= heightSpentAboveWeek;
			// The pre-week area takes the remaining height below the headers and returns the width
			// it used. That width shifts the month or week area to the right.
			addedWidth = this.AddPreWeekAreaUIElement( oldElements, tmpRect );
			totalWidthSpentOnWeekNumbers += addedWidth;

			// Create the month or week area element and position it to the right 
			// of the week numbers UIElement.
			UIElement newElement = null;		

			// A month view gets a MonthAreaUIElement and a week view gets a WeekAreaUIElement. Any
			// other control type leaves newElement null, and the Rect assignment below then
			// throws.
			if ( this.UltraMonthViewSingleBase is UltraMonthViewSingle )
			{
				MonthAreaUIElement monthAreaUIElement = UIElement.ExtractExistingElement( oldElements, typeof(MonthAreaUIElement), true ) as MonthAreaUIElement;
				if (null == monthAreaUIElement)
					monthAreaUIElement = new MonthAreaUIElement(this);
				
				newElement = monthAreaUIElement;
			}
			else if (this.UltraMonthViewSingleBase is UltraWeekView)
			{
				UltraWeekView weekView = this.UltraMonthViewSingleBase as UltraWeekView;

				Infragistics.Win.UltraWinSchedule.WeekView.WeekAreaUIElement weekAreaUIElement = UIElement.ExtractExistingElement( oldElements, typeof( Infragistics.Win.UltraWinSchedule.WeekView.WeekAreaUIElement ), true ) as Infragistics.Win.UltraWinSchedule.WeekView.WeekAreaUIElement;
				if (null == weekAreaUIElement)
					weekAreaUIElement = new Infragistics.Win.UltraWinSchedule.WeekView.WeekAreaUIElement( this, weekView.VisibleWeek );

				newElement = weekAreaUIElement;
			}
			
			// For example, a rect of width 300 with a 20-pixel pre-week area and 40 pixels of
			// headers gives an area at X+20, Y+40 with width 280.
			Rectangle itemRect = rect;
			itemRect.X += totalWidthSpentOnWeekNumbers;
			itemRect.Y += heightSpentAboveWeek;
			itemRect.Width -= totalWidthSpentOnWeekNumbers;
			itemRect.Height -= heightSpentAboveWeek;
			newElement.Rect = itemRect;
			this.ChildElements.Add(newElement);
		}
		#endregion // PositionChildElements

		#region InitAppearance
		
		/// <summary>
		/// Resolves appearance object that should be used to display this object. Override to force base on specific context objects.
		/// </summary>
		/// <param name="appearance">Initialized with values from the most significant source (in terms of specifying value for the specific property) that has a value specified.</param>
		/// <param name="requestedProps">Indicates the specific values that need to be retrieved. Can be set to 'not required' by derived classes to indicate properties which are resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// In the Office 2007 style the owner appearance is used, otherwise the
			// owner header appearance.
			//
			UltraMonthViewSingleBase ownerControl = this.UltraMonthViewSingleBase;

			// Office2007 uses the owner appearance and every other view style uses the owner
			// header appearance.
			if ( ownerControl.ViewStyleResolved == ViewStyle.Office2007 )
                ownerControl.ResolveOwnerAppearance( this.Owner , ref appearance, ref requestedProps );
			else
				ownerControl.ResolveOwnerHeaderAppearance( this.Owner, ref appearance, ref requestedProps );
		}
		#endregion // InitAppearance

		#region AddOwnerHeaderUIElement

		private int AddOwnerHeaderUIElement( UIElementsCollection oldElements, Rectangle rect )
		{
			// When headers are hidden this returns 0, so the next elements start at the top of the
			// column.
			if ( !this.UltraMonthViewSingleBase.ShowOwnerHeaderResolved )
				return 0;

			OwnerHeaderUIElement oldElement = UIElement.ExtractExistingElement( oldElements, typeof( OwnerHeaderUIElement ), true ) as OwnerHeaderUIElement;

			// A reused header is re-initialized because the owner and position for this column can
			// change between layouts.
			if ( null == oldElement )
				oldElement = new OwnerHeaderUIElement( this, owner, visiblePosition );
			else
				oldElement.Initialize( owner, visiblePosition );

			int headerHeight = this.UltraMonthViewSingleBase.OwnerHeaderHeight;
			
			Rectangle headerRect = rect;
			headerRect.Height = headerHeight;

			oldElement.Rect = headerRect;
			this.ChildElements.Add( oldElement );

			return headerHeight;
		}
		#endregion // AddOwnerHeaderUIElement

		#region AddDayOfWeekHeaderAreaUIElement

		private int AddDayOfWeekHeaderAreaUIElement( UIElementsCollection oldElements, Rectangle rect )
		{
			// Day-of-week headers exist only for the month view. The week view gets 0 height here.
			if ( !( this.UltraMonthViewSingleBase is UltraMonthViewSingle ) )
				return 0;

			UltraMonthViewSingle ownerControl = this.UltraMonthViewSingleBase as UltraMonthViewSingle;

			if ( !ownerControl.DayOfWeekHeadersVisible )
				return 0;

			Rectangle headerRect = ownerControl.GetGenericDayOfWeekHeaderRect();
			// Only the height of the control's generic header rectangle is used. Position and
			// width come from this column.
			headerRect = new Rectangle( rect.Left, rect.Top, rect.Width, headerRect.Height );
			DayOfWeekHeaderAreaUIElement dayOfWeekHeaderAreaUIElement = this.GetDayOfWeekHeaderAreaUIElement( oldElements );
			dayOfWeekHeaderAreaUIElement.Rect = headerRect;
			this.ChildElements.Add( dayOfWeekHeaderAreaUIElement as UIElement );

			return headerRect.Height;
		}
		#endregion // AddDayOfWeekHeaderAreaUIElement

		#region AddPreWeekAreaUIElement

		private int AddPreWeekAreaUIElement( UIElementsCollection oldElements, Rectangle rect )
		{
			UltraMonthViewSingle ownerControl = this.UltraMonthViewSingleBase as UltraMonthViewSingle;

			if ( null == ownerControl )
				return 0;

			ViewStyle viewStyle = ownerControl.ViewStyleResolved;

			// For Office 2007 view style, allow all other owners other than the first visible owner
			// to display pre-week area.
			//
			if (ViewStyle.Office2007 != viewStyle 
				&& 0 != this.visiblePosition )
				return 0;

			if ( !ownerControl.WeekHeadersVisibleResolved )
				return 0;

			int preWeekWidth = ownerControl.GetPreWeekAreaWidth();
			
			rect.Width = preWeekWidth;
			PreWeekAreaUIElement preWeekAreaUIElement = this.GetPreWeekAreaUIElement( oldElements );
			preWeekAreaUIElement.Rect = rect;
			this.ChildElements.Add( preWeekAreaUIElement as UIElement );

			return preWeekWidth;
		}
		#endregion // AddPreWeekAreaUIElement

		#region GetDayOfWeekHeaderAreaUIElement

		private DayOfWeekHeaderAreaUIElement GetDayOfWeekHeaderAreaUIElement( UIElementsCollection oldElements )
		{
			DayOfWeekHeaderAreaUIElement dayOfWeekHeaderAreaUIElement = UIElement.ExtractExistingElement( oldElements, typeof( DayOfWeekHeaderAreaUIElement ), true ) as DayOfWeekHeaderAreaUIElement;

			if ( null == dayOfWeekHeaderAreaUIElement )
				dayOfWeekHeaderAreaUIElement = new DayOfWeekHeaderAreaUIElement( this );

			return dayOfWeekHeaderAreaUIElement;
		}
		#endregion // GetDayOfWeekHeaderAreaUIElement
		
		#region GetPreWeekAreaUIElement

		private PreWeekAreaUIElement GetPreWeekAreaUIElement( UIElementsCollection oldElements )
		{
			PreWeekAreaUIElement preWeekAreaUIElement = UIElement.ExtractExistingElement( oldElements, typeof( PreWeekAreaUIElement ), true ) as PreWeekAreaUIElement;
			
			if ( null == preWeekAreaUIElement )
				preWeekAreaUIElement = new PreWeekAreaUIElement( this );

			return preWeekAreaUIElement;
		}
		#endregion // GetPreWeekAreaUIElement

		#region IsAccessibleElement

		/// <summary>
		/// Returns true if element support the accessibility object.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}
		#endregion // IsAccessibleElement

		#region AccessibilityInstance

		private AccessibleObject accessibleObject = null;

		/// <summary>
		/// Returns the accessibility instance.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				if (null == this.accessibleObject)
				{
					UltraMonthViewSingleBase ultraMonthViewSingle = this.Control as UltraMonthViewSingleBase;

					if (null != ultraMonthViewSingle)
						this.accessibleObject = ultraMonthViewSingle.CreateAccessibilityInstance(this);
					else
						return new OwnerAccessibleObject(this).AccessibleObject;
				}

				return this.accessibleObject;
			}
		}
		#endregion // AccessibilityInstance

		#region OwnerAccessibleObject
		
		/// <summary>
		/// Encapsulates a OwnerAccessibleObject object. Provides information about an element 
		/// that is used by client applications.
		/// </summary>
		public class OwnerAccessibleObject : UltraMonthViewSingleBase.OwnerAccessibleObjectBase
		{
			/// <summary>
			/// Initializes the OwnerAccessibleObject.
			/// </summary>
			/// <param name="ownerUIElement">The owner UIElement.</param>
			public OwnerAccessibleObject(OwnerUIElement ownerUIElement) : base(ownerUIElement)
			{
			}
		}
		#endregion // OwnerAccessibleObject

		#region UIRole

		/// <summary>
		/// Returns the UIRole set on the UltraScheduleControlBase's ScheduleRole role or null it has not been set.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// The <b>UIRole</b> property returns the <see cref="Role"/> currently associated with the specific <see cref="UltraScheduleControlUIElementBase"/>-derived UI element. The value returned 
		/// is determined by the virtual <see cref="UltraScheduleControlRoleBase.GetRole"/> method. Note that the <b>UIRole</b> property will return null if no Role has been 
		/// associated with the current instance via the instance's "Role" property.
		/// </para>
		/// </remarks>
		/// <seealso cref="UltraScheduleControlRoleBase.GetRole"/>
		/// <seealso cref="ScheduleControlBaseApplicationStylingRole"/>
		/// <seealso cref="UltraScheduleControlRoleBase"/>
		/// <seealso cref="AssociatedRoleProperty"/>
		/// <seealso cref="RolePropertyBase"/>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get 
			{
				// Get the role using our new mechanism and return it
				UltraScheduleControlBase ultraScheduleControlBase = this.Control as UltraScheduleControlBase;
				UltraScheduleControlRoleBase roleBase = ultraScheduleControlBase != null ? ultraScheduleControlBase.ScheduleControlRole : null;

				ScheduleControlBaseApplicationStylingRole role = ScheduleControlBaseApplicationStylingRole.ScheduleOwner;

				return roleBase.GetRole( role );
			}
		}
		#endregion //UIRole
	}
}
