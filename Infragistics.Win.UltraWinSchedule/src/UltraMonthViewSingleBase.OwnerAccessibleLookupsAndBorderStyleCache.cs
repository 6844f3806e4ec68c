/*
 * Adds two private lookups to the owner element's accessible object, plus a small cache of border
 * styles for the month view control. Each lookup casts the control of ownerUIElement to
 * UltraMonthViewSingleBase and forwards the request to that control, so the accessible object
 * holds no scroll button or activities objects of its own. The cache keeps a day border style and
 * a control border style, both starting at Default, and Reset sets both back to Default.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Win;
using Infragistics.Win.Misc;
using InfragisticsWin = Infragistics.Win;
using System.Diagnostics;
using System.Security.Permissions;
using System.Runtime.Serialization.Formatters;

namespace Infragistics.Win.UltraWinSchedule
{ 
	#region UltraMonthViewSingleBase

	public abstract partial class UltraMonthViewSingleBase : UltraScheduleControlBase, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner
	{
		/// <summary>
		/// Accessible Object for OwnerUIElement
		/// </summary>
		/// <seealso cref="Infragistics.Win.UltraWinSchedule.MonthViewSingle.OwnerUIElement"/>
		public partial class OwnerAccessibleObjectBase : UIElementAccessibleObject
		{
			#region Methods

			#region GetOwnerHeaderScrollButtonAccessibleObject

			/// <summary>
			/// Returns the MonthViewSingleBase OwnerHeaderScrollButtonAccessibleObject from the ownerUIElement
			/// </summary>
			/// <param name="previous">The previous scroll button.</param>
			private AccessibleObject GetOwnerHeaderScrollButtonAccessibleObject(bool previous)
			{
				// The 'as' cast gives null instead of throwing when the element belongs to another
				// control type, and the check below handles that case.
				UltraMonthViewSingleBase monthViewSingleBase = ownerUIElement.Control as UltraMonthViewSingleBase;
				if (monthViewSingleBase == null)
				{
					// Signals the unexpected case in debug builds. In release builds only the null
					// return remains, so callers must accept null.
					Debug.Assert(false);
					return null;
				}

				// The previous flag is passed through unchanged, so the control decides which of
				// the two scroll buttons is returned.
				return monthViewSingleBase.GetOwnerHeaderScrollButtonAccessibleObject(previous);
			}

			#endregion //GetOwnerHeaderScrollButtonAccessibleObject

			#region GetActivitiesAccessibleObject

			/// <summary>
			/// Returns the MonthViewSingleBase ActivitiesAccessibleObject from the ownerUIElement
			/// </summary>
			private AccessibleObject GetActivitiesAccessibleObject()
			{
				UltraMonthViewSingleBase monthViewSingleBase = ownerUIElement.Control as UltraMonthViewSingleBase;
				if (monthViewSingleBase == null)
				{
					Debug.Assert(false);
					return null;
				}

				return monthViewSingleBase.ActivitiesAccessibleObject;
			}
			#endregion //GetActivitiesAccessibleObject

			#endregion
		}

		#region MonthViewSingleBaseBorderStyleCache private class

		/// <summary>
		/// Both fields are public and mutable, so any code holding a reference can change them
		/// between calls to Reset.
		/// </summary>
		internal class MonthViewSingleBaseBorderStyleCache
		{
			public UIElementBorderStyle borderStyleDay = UIElementBorderStyle.Default;

			public UIElementBorderStyle borderStyleControl = UIElementBorderStyle.Default;

			/// <summary>
			/// Resets all elements to their uninitialized values.
			/// </summary>
			public virtual void Reset()	
			{
				this.borderStyleControl = UIElementBorderStyle.Default;
				this.borderStyleDay = UIElementBorderStyle.Default;
			}
		}

		#endregion // MonthViewSingleBaseBorderStyleCache private class
	}
	#endregion // UltraMonthViewSingleBase
}
