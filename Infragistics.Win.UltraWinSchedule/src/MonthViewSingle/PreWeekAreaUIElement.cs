using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using System.Drawing;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// UIElement that contains the week number elements displayed before the weeks.
	/// </summary>
	public class PreWeekAreaUIElement : UIElement
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the PreWeekAreaUIElement class.
		/// </summary>
		/// <param name="parent">The parent element of this PreWeekAreaUIElement.</param>
		public PreWeekAreaUIElement( UIElement parent ) : base( parent )
		{
		}
		#endregion // Constructor

		#region DrawBackColor
		
		/// <summary>
		/// Draws this element's BackColor.
		/// </summary>
		/// <param name="drawParams">Reference to the params (includes a Graphics object) to use when drawing.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// Don't paint the backcolor to avoid the 2007 style overdrawing shading issues.
		}
		#endregion // DrawBackColor

		#region PositionChildElements
		
		/// <summary>
		/// Positions child elements by calculating and setting their Rect properties.
		/// </summary>
		protected override void PositionChildElements( )
		{
			// Week number elements are never reused; they are rebuilt on every layout.
			if ( null != this.childElementsCollection )
				this.childElementsCollection.Clear();

			this.AddWeekNumberUIElements();
		}
		#endregion // PositionChildElements
		
		#region AddWeekNumberUIElements

		private void AddWeekNumberUIElements()
		{
			// The cast assumes the control is an UltraMonthViewSingle. OwnerUIElement only creates
			// this area for that control type.
			UltraMonthViewSingle control = (UltraMonthViewSingle) this.Control;
			ViewStyle viewStyle = control.ViewStyleResolved;
			bool applyOffice2007ViewStyle = ViewStyle.Office2007 == viewStyle;
			int numWeeks = control.VisibleWeeks;

			// With zero or negative visible weeks no rows are added, which also avoids dividing by
			// zero below.
			if ( numWeeks < 1 )
				return;

			Rectangle rect = this.RectInsideBorders;
			int width = rect.Width;
			// The height is scaled by 10 and then divided back by 10, which gives the same result
			// as whole-number division. For example, 100/6 gives 16.
			int height = ( rect.Height * 10 / numWeeks );
			height /= 10;						// Round off for accuracy.
			int top = rect.Top;

			DateTime date = control.GetFirstVisibleDayAsDateTime();

			for (int index = 0; index < numWeeks; index++)
			{
				// get a new ui element.
				bool isLastRow = index == numWeeks-1;
				if ( isLastRow )
					height = rect.Height - height * (numWeeks-1 );	// to make up for any round off errors above.
				
				// Each row starts 7 days after the previous one, beginning at the first visible
				// day.
				int weekNumber = control.CalendarInfo.GetWeek( date ).WeekNumber;
				WeekNumberUIElement baseWeekNumberArea = new WeekNumberUIElement(this, weekNumber, date, index);

				Rectangle newRect = rect;
				newRect.Y = top;
				newRect.Width = width;
				newRect.Height = height;

				// For Office2007 style, position next to the dayofweek header.
				// -----------------------------------------------------------------------------------------
				if ( applyOffice2007ViewStyle )
				{
					// In Office2007, each week-number cell starts below the day header for that
					// week, which is why the height is taken per date.
					int preWeekHeaderHeight = control.GetDayHeaderHeight( date );
					
					newRect.X += 3;
					newRect.Y += preWeekHeaderHeight;
					newRect.Height -= preWeekHeaderHeight;

					// We want to merge borders with the next one but if that merged border goes
					// below the bottom, it will get clipped so we need to make the rect extend
					// a little bit so that the bottom innermost border starts at the bottom.
					// Also this has the same effect of merging the borders with the last row.
					//
					newRect.Y -= 1;

					// For the last one we don't want overshoot the bottom since that will affect
					// the date cell height.
					//
					if ( !isLastRow )
						newRect.Height += 1;
				}
				// -----------------------------------------------------------------------------------------
				
				baseWeekNumberArea.Rect = newRect;
					
				// add it to the collection
				this.ChildElements.Add(baseWeekNumberArea as UIElement);
				top += height;

				// goto the first day in the following week
				date = date.AddDays(7);
			}
		}

		/// <summary>
		/// Returns true if we can merge an adjacent border between this element and the
		/// left element.
		/// </summary>
		/// <returns>True will be returned if the borders can be merged between adjacent uielements.</returns>
		internal bool CanMergeAdjacentBorders( )
		{ 
			// If we merge the adjacent borders, then the PreWeekAreaUIElement no longer draws the
			// border. The edges element that is to the right for the preweek area does that. So
			// if the resolved border style is any of those that can be merged then return
			// true.
			//
			UltraMonthViewSingle objUTWA = (UltraMonthViewSingle) this.Control;

			// Only Dashed, Dotted and Solid borders can be merged. Any other resolved style keeps
			// its own border.
			UIElementBorderStyle borderStyle = objUTWA.BorderStyleWeekNumberResolved;

			switch ( borderStyle )
			{
				case UIElementBorderStyle.Dashed:
				case UIElementBorderStyle.Dotted:
				case UIElementBorderStyle.Solid:
					return true;
			}

			return false;
		}
		#endregion // AddWeekNumberUIElements
	}
}
