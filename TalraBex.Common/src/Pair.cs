using System;

namespace TalraBex.Common
{
	/// <summary>
	/// The Pair class is used to associate two objects.
	/// </summary>
	[Serializable()]
	public class Pair
	{
		/// <summary>
		/// Holds any two objects, either of which may be null; the pair is fixed once built because
		/// neither property has a setter.
		/// </summary>
		protected Object mFirst ;
		protected Object mSecond ;
		public Pair(Object xiFirst, Object xiSecond)
		{
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
			mFirst = xiFirst ;
			mSecond = xiSecond ;
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
		}
		
		public Object First
		{
			get
			{
				TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentDetail, "Common.Pair") ;
				return mFirst ;
			}
		}
		
		public Object Second
		{
			get
			{
				TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentDetail, "Common.Pair") ;
				return mSecond ;
			}
		}
		
		/// <summary>
		/// Compares two pairs for equality
		/// </summary>
		/// <param name="obj">the pair to compare to; objects that are not
		///  pairs evaluate to false</param>
		/// <returns>true only if both pairs contain first and second
		/// objects that are equal to each other</returns>
		public override bool Equals(object obj)
		{
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
			bool lRetVal = false ;
			Pair pair = obj as Pair;
			if (pair != null)
			{
				// Two nulls in the same slot count as equal, while one null against a non-null
				// never does, so Equals on a null slot is never called.
				if ((((pair.First != null) && (mFirst != null) && pair.First.Equals(mFirst)) || ((pair.First == null) && (mFirst == null)))
					&& (((pair.Second != null) && (mSecond != null) && pair.Second.Equals(mSecond)) || ((pair.Second == null) && (mSecond == null))))
				{
						return true;
				}
			}
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
			return lRetVal ;

		}
		
		public override int GetHashCode()
		{
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
			// The second hash is shifted left one bit so that swapping the two elements usually
			// changes the hash, e.g. hashes 3 and 5 give 3 + 10 = 13, but 5 + 6 = 11 when swapped.
			return (First == null ? 0 : First.GetHashCode()) + (Second == null ? 0 : Second.GetHashCode() << 1);
		}
		
		public override string ToString()
		{
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.Pair") ;
			// Null elements are written as empty text, so a pair of two nulls prints as "Pair<,>".
			return String.Format("Pair<{0},{1}>" ,First, Second);
		}

	}
}
