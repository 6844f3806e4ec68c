/*
 * Supplies accessibility support for the day view: fixed accessible roles for its kinds of UI
 * element, a search that gathers descendant elements of a given type, a translation of
 * AccessibleSelection flags into calls on an ISelectionManager, and lookups of the main, heading,
 * day-area and scroll bar elements. The lookups walk the element tree under the control's UI
 * element on every access. Each result therefore reflects the tree as it stands at that moment,
 * and it can be null when the element is absent.
 */
using System;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinScrollBar;

// .Net base classes
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.Runtime.Serialization.Formatters.Soap;

// resources
using System.Resources;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraDayView : UltraScheduleControlBase, IUltraLicensedComponent, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner
	{
		#region Nested Classes

		internal partial class DayViewAccessibleObject : UltraControlBase.UltraControlAccessibleObject
		{
			#region Static Fields

			/// <summary>
			/// Time slots and appointments both report the Cell role, while day, group and
			/// all-day-area containers report Grouping.
			/// </summary>
			internal static readonly AccessibleRole AccessibleRole_TimeSlotUIElement = AccessibleRole.Cell;
			internal static readonly AccessibleRole AccessibleRole_AppointmentUIElement = AccessibleRole.Cell;
			internal static readonly AccessibleRole AccessibleRole_AllDayEventAreaDayUIElement = AccessibleRole.Grouping;
			internal static readonly AccessibleRole AccessibleRole_DayUIElement = AccessibleRole.Grouping;
			internal static readonly AccessibleRole AccessibleRole_GroupColumnHeaderUIElementBase = AccessibleRole.ColumnHeader;
			internal static readonly AccessibleRole AccessibleRole_GroupUIElement = AccessibleRole.Grouping;
			internal static readonly AccessibleRole AccessibleRole_Office2007MoreItemsIndicatorUIElement = AccessibleRole.Indicator;

			#endregion // Static Fields

			#region Internal Static Methods

			#region GetDescendantUIElements

			/// <summary>
			/// Fills the list in depth-first order, adding each child before visiting its own
			/// descendants; the caller must pass a non-null list, since matches are added to it
			/// directly.
			/// </summary>
			internal static void GetDescendantUIElements( UIElement parentElement, System.Type typeofDescendant, ref ArrayList list, bool recursive )
			{
				if ( parentElement == null || typeofDescendant == null )
					return;

				UIElementsCollection childElements = parentElement == null ? null : parentElement.ChildElements;
				for ( int i = 0, count = childElements == null ? 0 : childElements.Count; i < count; i++ )
				{
					UIElement childElement = childElements[ i ];
					// A match is the exact type or any type derived from it, so asking for a base
					// type also collects every subclass element.
					if ( childElement.GetType() == typeofDescendant || childElement.GetType().IsSubclassOf( typeofDescendant ) )
						list.Add( childElement );

					// Recursion continues below matched elements too, so a match nested inside
					// another match is also listed.
					if ( recursive )
						GetDescendantUIElements( childElement, typeofDescendant, ref list, true );
				}
			}

			#endregion // GetDescendantUIElements

			#region ProcessSelection

			/// <summary>
			/// Selects, unselects or pivots an item based on the <see cref="AccessibleSelection"/> flags.
			/// </summary>
			internal static void ProcessSelection( ISelectionManager selectionManager, ISelectableItem selectableItem, System.Windows.Forms.AccessibleSelection flags )
			{
				if ( selectionManager == null || selectableItem == null )
					return;

				if ( flags == AccessibleSelection.None )
					return;

				// ExtendSelection asks for the range from the pivot to this item rather than the
				// item alone.
				bool forceSelectAllInPivotRange = ( flags & AccessibleSelection.ExtendSelection ) == AccessibleSelection.ExtendSelection;

				// For non-grid selectable items, always forceSelectInAllinPivotRange
				// when adding to the selection.
				//
				if ( selectableItem is SelectableTimeSlot ||
					selectableItem is VisibleDay )
				{
					// For a time slot or visible day, AddSelection also becomes a range request:
					// AddSelection alone on a time slot ends in SelectRange, while on any other
					// item it ends in SelectItem with false.
					forceSelectAllInPivotRange = forceSelectAllInPivotRange || ( flags & AccessibleSelection.AddSelection ) == AccessibleSelection.AddSelection;
				}

				// TakeSelection always acts on the single item; AddSelection or RemoveSelection
				// act on the single item only when no range was requested.
				bool selectItem = ( flags & AccessibleSelection.TakeSelection ) == AccessibleSelection.TakeSelection ||
					( ! forceSelectAllInPivotRange && ( flags & ( AccessibleSelection.AddSelection | AccessibleSelection.RemoveSelection ) ) != 0 );
				bool pivotItem = ( flags & AccessibleSelection.TakeFocus ) == AccessibleSelection.TakeFocus;
				bool unselectItem = ( flags & AccessibleSelection.RemoveSelection ) == AccessibleSelection.RemoveSelection;

				// A single-item action wins over a range, so TakeSelection combined with
				// ExtendSelection selects just this item and pivots without a range.
				if ( selectItem )
					forceSelectAllInPivotRange = false;

				// Pivot item...
				//
				if ( pivotItem )
					selectionManager.SetPivotItem( selectableItem, forceSelectAllInPivotRange );

				// Select item...
				//
				if ( selectItem )
				{
					// RemoveSelection turns the single-item action into an unselect, whether it
					// arrived with TakeSelection or on its own.
					if ( unselectItem )
						selectionManager.UnselectItem( selectableItem, true );
					else
						selectionManager.SelectItem( selectableItem, ( flags & AccessibleSelection.TakeSelection ) == AccessibleSelection.TakeSelection );

					// Returning here keeps a single-item action from also falling through into the
					// range branch.
					return;
				}

				// Select all in pivot range...
				//
				if ( forceSelectAllInPivotRange )
				{
					// The false argument is passed through to the range call; above, only a
					// TakeSelection select clears the existing selection.
					if ( unselectItem )
						selectionManager.UnselectRange( selectableItem, false );
					else
						selectionManager.SelectRange( selectableItem, false );
				}
			}

			#endregion // ProcessSelection

			#endregion // Internal Static Methods

			#region Properties
			/// <summary>
			/// The vertical bar is sought among direct children of the control's UI element, the
			/// horizontal one among direct children of the main element. Only that one level is
			/// checked, and the first child with the requested orientation is returned, or null if
			/// there is none.
			/// </summary>
			internal UltraWinScrollBar.ScrollBarUIElement GetScrollBarUIElement( Orientation orientation )
			{
				UIElement parentElement = null;

				if (  orientation == Orientation.Vertical )
					parentElement = this.dayView.ControlUIElement;
				else
					parentElement = this.MainElement;

				if ( parentElement == null )
					return null;

				UIElementsCollection childElements = parentElement == null ? null : parentElement.ChildElements;
				for ( int i = 0, count = childElements == null ? 0 : childElements.Count; i < count; i++ )
				{
					UltraWinScrollBar.ScrollBarUIElement scrollBarElement = childElements[ i ] as UltraWinScrollBar.ScrollBarUIElement;

					if ( scrollBarElement != null && scrollBarElement.Orientation == orientation )
						return scrollBarElement;
				}

				return null;
			}

		
			/// <summary>
			/// Found by a descendant search from the control's UI element on each read; null when
			/// no such element exists in the tree.
			/// </summary>
			internal Infragistics.Win.UltraWinSchedule.DayView.MainUIElement MainElement
			{
				get { return ((UIElement)this.dayView.ControlUIElement).GetDescendant( typeof( Infragistics.Win.UltraWinSchedule.DayView.MainUIElement ) ) as Infragistics.Win.UltraWinSchedule.DayView.MainUIElement; }
			}

			internal Infragistics.Win.UltraWinSchedule.DayView.HeadingAreaUIElement HeadingAreaElement
			{
				get { return ((UIElement)this.dayView.ControlUIElement).GetDescendant( typeof( Infragistics.Win.UltraWinSchedule.DayView.HeadingAreaUIElement ) ) as Infragistics.Win.UltraWinSchedule.DayView.HeadingAreaUIElement; }
			}

			internal Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement DayAreaElement
			{
				get { return ((UIElement)this.dayView.ControlUIElement).GetDescendant( typeof( Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement ) ) as Infragistics.Win.UltraWinSchedule.DayView.DayAreaUIElement; }
			}
			
			internal UltraWinScrollBar.ScrollBarUIElement VerticalScrollBarElement
			{
				get { return this.GetScrollBarUIElement( Orientation.Vertical ); }
			}

			internal UltraWinScrollBar.ScrollBarUIElement HorizontalScrollBarElement
			{
				get { return this.GetScrollBarUIElement( Orientation.Horizontal ); }
			}
			#endregion // Properties
		}

		#endregion // Nested Classes
	}
}
