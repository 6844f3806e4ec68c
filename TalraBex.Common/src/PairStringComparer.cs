using System ;
using System.Collections ;

namespace TalraBex.Common
{
	/// <summary>
	/// Compares two pairs of strings by using the first element in the pair 
	/// as the ID for the pair and the second element as a string to sort on.
	/// </summary>
	public class PairStringComparer : IComparer
	{
		public PairStringComparer()
		{
		}
		
		/// <summary>
		/// Orders pairs by their second element using the culture-sensitive string CompareTo; the
		/// first element is ignored, so pairs with equal text compare as 0.
		/// </summary>
		public int Compare(object x, object y)
		{
			// Any argument that is not a Pair holding a string second element, null included,
			// throws instead of being sorted.
			if (x is TalraBex.Common.Pair && y is TalraBex.Common.Pair && ((TalraBex.Common.Pair)x).Second is string && ((TalraBex.Common.Pair)y).Second is string)
			{
				TalraBex.Common.Pair Pair1 = (Pair) x;
				TalraBex.Common.Pair Pair2 = (Pair) y;
				return Pair1.Second.ToString().CompareTo(Pair2.Second.ToString());
			}
			else
			{
				throw new System.ArgumentException(StringX.SortListValuesMustBeStrings);
			}
		}
	}
}
