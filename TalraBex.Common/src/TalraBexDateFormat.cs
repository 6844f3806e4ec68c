/*
 * Pairs a date format string with the text shown for it. The display text defaults to the format
 * itself.
 */
using System;

namespace TalraBex.Common
{
	[Serializable()]
	public class TalraBexDateFormat
	{
		// Instance variables
		private string mFormat;
		private string mDisplayText;
		
		// Constructors
		public TalraBexDateFormat(string xiFormat)
		{
			mFormat = xiFormat;
			mDisplayText = xiFormat;
		}

		public TalraBexDateFormat(string xiFormat, string xiDisplayText)
		{
			mFormat = xiFormat;
			mDisplayText = xiDisplayText;
		}
		
		// Properties
		public string Format
		{
			get
			{
				return mFormat;
			}
		}
		
		public string DisplayText
		{
			get
			{
				return mDisplayText;
			}
		}
		
		/// <summary>
		/// Compares both strings with ==, so two null values count as equal, and so do two empty
		/// values.
		/// </summary>
		public override bool Equals(object obj)
		{
			TalraBexDateFormat xiOther = obj as TalraBexDateFormat;
			return ((xiOther != null) && (xiOther.Format == Format) && (xiOther.DisplayText == DisplayText)) ; // can be null or empty
		}
	}
}
