using System;
using System.Collections;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel.UIState;

namespace TalraBex.Pagination
{
	/// <summary>
	/// Comparer that compares two Control Item Assignments, with regard to the order they are to be displayed.
	/// </summary>
	public class CIAComparer : IComparer
	{
		#region Construction and Finalisation
		/// <summary>
		/// Default constructor for the CIA Comparer
		/// </summary>
		/// <remarks>This comparer only works with Control Item Assignments.</remarks>
		public CIAComparer()
		{
		}
		#endregion
		
		#region Operations
		/// <summary>
		/// Implement the Icomparer compare method to control the order of display of CIAs.
		/// </summary>
		/// <param name="x">Object to be compared.</param>
		/// <param name="y">Object to be compared to.</param>
		/// <returns>0 if the objects are equivalent, 1 if the first object is to be displayed before the second, -1 otherwise</returns>
		public int Compare(object x, object y)
		{
			// The same error text is used whichever argument is not a control item assignment.
			if (!(x is ControlItemAssignment))
				throw new DataModelException(eExceptionSeverity.Error, LocalEncryptedStringTable.CNST_CIACOMPARER_X_NOT_CIA);
			if (!(y is ControlItemAssignment))
				throw new DataModelException(eExceptionSeverity.Error, LocalEncryptedStringTable.CNST_CIACOMPARER_X_NOT_CIA);

			// Sort order is by page (number) first - this allows us to sort columns in grids within certain limits.
			int lCompare = ((ControlItemAssignment)x).PageNumber.CompareTo(((ControlItemAssignment)y).PageNumber);
			if (lCompare == 0)
			{
				eControlType xt = ((ControlItemAssignment)x).ControlType;
				eControlType yt = ((ControlItemAssignment)y).ControlType;

				// HEADER Text is the same as unmanaged text in that it should be displayed first
				if (xt == eControlType.PageHeader && yt != eControlType.PageHeader)
					lCompare = 1;
				if (xt != eControlType.PageHeader && yt == eControlType.PageHeader)
					lCompare = -1;

				if (lCompare == 0)
				{
					if (xt == eControlType.Timeline && yt != eControlType.Timeline)
						// Timeline always to go on top
						lCompare = 1;
					if (xt != eControlType.Timeline && yt == eControlType.Timeline)
						lCompare = -1;

					if (lCompare == 0)
					{
						// Otherwise order is generally by control type - this is unlikely to be used very often, as only one type will usually appear on a page.
						lCompare = xt.CompareTo(yt);
						if (lCompare == 0)
						{
							// otherwise simply order by item Id
							lCompare = ((ControlItemAssignment)x).DataItem.Id.CompareTo(((ControlItemAssignment)y).DataItem.Id);
						}
					}
				}
			}
			return lCompare;
		}
		#endregion
	}
}
