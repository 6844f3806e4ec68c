using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Control element of the month popup
	/// </summary>
	public class MonthPopupControlUIElement : Infragistics.Win.ControlUIElementBase
	{
		/// <summary>
		/// Creates a new MonthPopupControlUIElement that is contained by the specified element.
		/// </summary>
		/// <param name="owningControl"></param>
		/// <param name="ultraControl"></param>
		public MonthPopupControlUIElement( UltraMonthPopupControl owningControl, IUltraControl ultraControl ) : base( owningControl, ultraControl )
		{
		}

		/// <summary>
		/// The owning UltraMonthPopupControl
		/// </summary>
		public UltraMonthPopupControl MonthPopupControl
		{
			get
			{
				return (UltraMonthPopupControl)this.Control;
			}
		}

		#region BorderStyle

		/// <summary>
		/// BorderStyle
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.MonthPopupControl.MonthViewMulti.BorderStyleMonthPopupResolved;
			}
		}
		#endregion

		#region InitContainerAppearance
		/// <summary>
		/// Called to initialize the appearance for this element.
		/// </summary>
		/// <param name="appearance">An AppearanceData object that should be initialized by the implementing element.</param>
		/// <param name="requestedProps">A flag specifying which properties are being requested.</param>
		protected override void InitAppearance(ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps)
		{
			this.MonthPopupControl.MonthViewMulti.ResolveMonthPopupAppearance(ref appearance, ref requestedProps);
		}
		#endregion

		#region PositionChildElements

		/// <summary>
		/// Called to position child elements. Derived classes should override this method and
		/// use the ChildElements collection's Add method to add new child elements
		/// since this method will not be called if you manually specify the Rect
		/// of each child element.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Existing items are taken from the old collection and reused; a new element is
			// created only when none remains or the extracted one is disposed.
			UIElementsCollection orig = childElementsCollection;
			childElementsCollection = null;

			Rectangle rect = this.RectInsideBorders;
			int itemCount = this.MonthPopupControl.ItemCount;

			Size size = this.MonthPopupControl.GetItemSize();

			for ( int i = 0; i < itemCount; i++ )
			{
				MonthPopupItemUIElement item = (MonthPopupItemUIElement)UIElement.ExtractExistingElement( orig, typeof(MonthPopupItemUIElement), true );
				if ( item == null || item.Disposed )
				{
					item = new MonthPopupItemUIElement( this, this.MonthPopupControl, i );
				}
				else
					item.Reset( i );

				// Items are stacked from the top with no gap, so the seven heights fill the area
				// that GetRequiredSize reserves.
				item.Rect = new Rectangle( rect.Location, size );

				rect.Y += size.Height;
					
				this.ChildElements.Add( item );
				
			}
		}
		#endregion

		/// <summary>
		/// Gets the UIRole for this element.
		/// </summary>
		/// <remarks>
		/// <p class="body"><b>Note</b> The Role specified for the UIElement must be a Child Role of the Role specified at UIRole property of its associated container.
		/// If the Role is not a Child Role of a container, it will not be resolved even if specified.
		/// </p>
		/// </remarks>
        /// <seealso cref="Infragistics.Win.AppStyling.UIRole"/>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraMonthViewMultiBase monthViewMulti = this.MonthPopupControl.MonthViewMulti;
                UltraMonthViewMultiBaseRole monthViewMultiRole = monthViewMulti != null ? monthViewMulti.ComponentRole as UltraMonthViewMultiBaseRole : null;

                // No styling role is returned when there is no calendar or its role is not a month
                // view role.
                return monthViewMultiRole != null ? monthViewMultiRole.GetRole(MonthViewMultiBaseApplicationStylingRole.MonthViewMultiMonthPopup) : null;
            } 
        }
	}
}
