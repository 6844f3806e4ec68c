/*
 * Stable merge sort over any ICollection that returns a new ArrayList and leaves the input
 * unchanged. Elements that compare equal keep their original relative order.
 */
using System ;
using System.Collections ;
using TalraBex.Utils.Trace ;

namespace TalraBex.Common
{
	public class StableSort
	{
		public StableSort()
		{
		}
		
		public static ArrayList Sort(ICollection xiOriginal, IComparer xiComparer)
		{
			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.StableSort") ;
			// A null collection makes this ArrayList constructor throw ArgumentNullException.
			ArrayList list = new ArrayList(xiOriginal) ;
			int count = list.Count;
			
			ArrayList retVal ;
			// Empty and one-element inputs are already sorted and are returned as a copy.
			if (count > 1)
			{
				// An odd count puts the extra element in the high half. For a count of 5, low gets
				// 2 and high gets 3.
				int middle = count / 2;
				object[] low = new object[middle];
				object[] high = new object[count - middle];

				list.CopyTo(0, low, 0, middle) ;
				list.CopyTo(middle, high, 0, count - middle) ;

				// use recursion to make use of our static method (otherwise we have to do it twice )
				ArrayList lList1 = TalraBex.Common.StableSort.Sort(low, xiComparer) ;
				ArrayList lList2 = TalraBex.Common.StableSort.Sort(high, xiComparer) ;

				object[] lNewList = new object[xiOriginal.Count] ;
				int i = 0 ;
				int j = 0 ;
				int k = 0 ;
				while (i < lList1.Count && j < lList2.Count)
				{
					// Using <= takes the left element on ties, which is what keeps the sort
					// stable.
					if (xiComparer.Compare(lList1[i], lList2[j]) <= 0)
					{
						lNewList[k++] = lList1[i++];
					}
					else
					{
						lNewList[k++] = lList2[j++];
					}
				}
				// Only one half can still have elements, so copying that remainder completes the
				// merge.
				if (i < lList1.Count)
				{
					lList1.CopyTo(i, lNewList, k, lList1.Count - i);
				}
				else
				{
					lList2.CopyTo(j, lNewList, k, lList2.Count - j);
				}
				
				retVal = new ArrayList(lNewList) ;
			}
			else
			{
				retVal = new ArrayList(xiOriginal) ;
			}

			Trace.Write(eTraceLevel.eTraceLevelComponentEntryExit, "Common.StableSort") ;
			return retVal ;
		}
	}
}
