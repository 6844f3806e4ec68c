/*
 * Formats dates for display from per-consumer patterns and prefixes read from the "DateFormats"
 * and "DatePrefixes" resources, and computes the week and year numbers that some prefixes print.
 * Both resource sets are parsed into static Hashtables keyed by eDateFormatConsumer. They are
 * filled lazily by the first GetDateFormats, GetDatePrefixes or GetDefault* call, and that call's
 * culture id holds until ResetCaches reloads them. The prefix-taking GetFormattedDate branches on
 * the prefix type and hands off to the pattern overloads, WeekNumber or YearNumber. Week numbers
 * depend on the static FirstDayInWorkingWeek and year numbers on WeekOneDate, both set from
 * outside.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using ILOG.Views.Util;
using TalraBex.Language;

namespace TalraBex.Common
{
	/// <summary>
	/// Summary description for DateFormat.
	/// </summary>
	public class DateFormat
	{
		/// <summary>
		/// Cache of date formats per consumer, filled from the "DateFormats" resources; each list
		/// holds TalraBexDateFormat entries with any DEFAULT entry first.
		/// </summary>
		private static Hashtable mDateFormatCache;
		/// <summary>
		/// Same shape as mDateFormatCache but holds DatePrefix entries from the "DatePrefixes"
		/// resources; it stays null until a lazy load or ResetCaches.
		/// </summary>
		private static Hashtable mDatePrefixCache;		

		public DateFormat()
		{
		}

		/// <summary>
		/// Looks up a localized description through StringCache; any consumer not listed in the
		/// switch yields an empty string rather than an error.
		/// </summary>
		public static string GetConsumerDescription(eDateFormatConsumer xiConsumer)
		{
			switch (xiConsumer)
			{
				case eDateFormatConsumer.ALoTEvent:
				{
					return StringCache.Instance["DF_CONSUMER_ALOT_EVENT"];
				}
				case eDateFormatConsumer.ALoTTimescale1Week:
				{
					return StringCache.Instance["DF_CONSUMER_ALOT_TIMESCALE_1_WEEK"];
				}
				case eDateFormatConsumer.ALoTTimescale4Week:
				{
					return StringCache.Instance["DF_CONSUMER_ALOT_TIMESCALE_4_WEEK"];
				}
				case eDateFormatConsumer.Grid:
				{
					return StringCache.Instance["DF_CONSUMER_GRID"];
				}
				case eDateFormatConsumer.TimescaleRowDay:
				{
					return StringCache.Instance["DF_CONSUMER_TIMESCALE_ROW_DAY"];
				}
				case eDateFormatConsumer.TimescaleRowMonth:
				{
					return StringCache.Instance["DF_CONSUMER_TIMESCALE_ROW_MONTH"];
				}
				case eDateFormatConsumer.TimescaleRowQuarter:
				{
					return StringCache.Instance["DF_CONSUMER_TIMESCALE_ROW_QUARTER"];
				}
				case eDateFormatConsumer.TimescaleRowWeek:
				{
					return StringCache.Instance["DF_CONSUMER_TIMESCALE_ROW_WEEK"];
				}
				case eDateFormatConsumer.TimescaleRowYear:
				{
					return StringCache.Instance["DF_CONSUMER_TIMESCALE_ROW_YEAR"];
				}
				default:
				{
					return ("");
				}
			}
		}

		/// <summary>
		/// WeekCommencing prints the date itself after the prefix text. WeekEnding prints the date
		/// six days later, so a Monday becomes the following Sunday. WeekNumber and YearNumber
		/// append the number straight after the prefix with no space. Every other type, including
		/// Null, formats the date with no prefix.
		/// </summary>
		public static string GetFormattedDate(DateTime xiDate, DatePrefix xiPrefix, TalraBexDateFormat xiDateFormat)
		{
			string lFormattedDate = "";

			if (xiPrefix.Type == eDatePrefixType.WeekCommencing)
			{
				lFormattedDate = GetFormattedDate(xiDate, xiPrefix.Prefix,xiDateFormat);
			}
			else if (xiPrefix.Type == eDatePrefixType.WeekEnding)
			{
				lFormattedDate = GetFormattedDate(xiDate.AddDays(6), xiPrefix.Prefix,xiDateFormat);
			}
			else if (xiPrefix.Type == eDatePrefixType.WeekNumber)
			{
				lFormattedDate = xiPrefix.Prefix+WeekNumber(xiDate).ToString();
			}
			else if (xiPrefix.Type == eDatePrefixType.YearNumber)
			{
				// Counts calendar years from WeekOneDate: with WeekOneDate in year Y and xiDate in
				// Y+2, the prefix is followed by 3.
				lFormattedDate = xiPrefix.Prefix+YearNumber(mWeekOneDate, xiDate).ToString();
			}
			else
			{
				lFormattedDate = GetFormattedDate(xiDate, xiDateFormat);
			}
			return lFormattedDate;
		}

		/// <summary>
		/// A null format becomes an empty pattern, so "{0:}" falls back to the provider's default
		/// date text; a non-empty prefix is joined to the date with a single space.
		/// </summary>
		private static string GetFormattedDate(DateTime xiDate, string xiPrefix, TalraBexDateFormat xiDateFormat)
		{
			string lFormat;
			if (xiDateFormat == null)
			{
				lFormat = "";
			}
			else
			{
				lFormat = xiDateFormat.Format;
			}

			IFormatProvider lProvProx = ExtendedDateTimeFormatInfo.GetInstance(null);

			if (xiPrefix != "")
			{
				return String.Format("{0} {1}",xiPrefix,String.Format(lProvProx,"{0:"+lFormat+"}",xiDate));
			}

			return String.Format(lProvProx,"{0:"+lFormat+"}",xiDate);
		}

		public static string GetFormattedDate(DateTime xiDate, TalraBexDateFormat xiDateFormat)
		{
			IFormatProvider lProvProx = ExtendedDateTimeFormatInfo.GetInstance(null);
			if (xiDateFormat != null)
			{
				return (String.Format(lProvProx,"{0:"+xiDateFormat.Format+"}",xiDate));
			}

			return (xiDate.ToString("",lProvProx));
		}

		/// <summary>
		/// The culture id only matters while the cache is still null; later calls with another id
		/// get the already loaded lists until ResetCaches. The cached list itself is returned, so
		/// changes to it affect later callers. An unknown consumer gets a fresh empty list that is
		/// not stored.
		/// </summary>
		public static ArrayList GetDatePrefixes(int xiLCID, eDateFormatConsumer xiConsumer)
		{
			if (mDatePrefixCache == null)
			{
				InitialiseDatePrefixCache(xiLCID);
			}

			if (mDatePrefixCache.Contains(xiConsumer))
			{
				return (mDatePrefixCache[xiConsumer] as ArrayList);
			}
			else
			{
				return (new ArrayList());
			}
		}

		public static ArrayList GetDateFormats(int xiLCID, eDateFormatConsumer xiConsumer)
		{
			if (mDateFormatCache == null)
			{
				InitialiseDateFormatCache(xiLCID);
			}

			if (mDateFormatCache.Contains(xiConsumer))
			{
				return (mDateFormatCache[xiConsumer] as ArrayList);
			}
			else
			{
				return (new ArrayList());
			}
		}

		public static ArrayList GetCultures()
		{
			ArrayList lCultures = new ArrayList();
			CultureInfo lUS = new CultureInfo("en-US");
			lCultures.Add(new Pair(lUS.LCID,lUS.EnglishName));

			CultureInfo lGB = new CultureInfo("en-GB");
			lCultures.Add(new Pair(lGB.LCID,lGB.EnglishName));
			return lCultures;
		}

		/// <summary>
		/// Uses the current thread culture's short date pattern at call time; the result is not
		/// cached.
		/// </summary>
		public static TalraBexDateFormat GetSystemDateFormat()
		{
			return new TalraBexDateFormat(DateTimeFormatInfo.CurrentInfo.ShortDatePattern);
		}

		/// <summary>
		/// Unlike the lazy path, this reloads both caches even when they already exist, so it is
		/// how the culture id is changed after the first load.
		/// </summary>
		public static void ResetCaches(int xiLCID)
		{
			if (mDateFormatCache != null)
			{
				mDateFormatCache.Clear();
			}
			if (mDatePrefixCache != null)
			{
				mDatePrefixCache.Clear();
			}
			InitialiseDateFormatCache(xiLCID);
			InitialiseDatePrefixCache(xiLCID);
		}

		private static void InitialiseDateFormatCache(int xiLCID)
		{
			InitialiseCache(xiLCID, ref mDateFormatCache, "DateFormats");
		}

		private static void InitialiseDatePrefixCache(int xiLCID)
		{
			InitialiseCache(xiLCID, ref mDatePrefixCache, "DatePrefixes");
		}

		/// <summary>
		/// The cache is passed by ref so that a newly created Hashtable lands in the static field.
		/// Each resource key is split on "_": the first piece names a consumer, two pieces make a
		/// TalraBexDateFormat, and three pieces make a DatePrefix whose middle piece names the
		/// eDatePrefixType. Other piece counts add nothing. For example, key "Grid_DEFAULT" with
		/// value "dd/MM/yyyy" puts that pattern at index 0 of the Grid list.
		/// </summary>
		private static void InitialiseCache(int xiLCID, ref Hashtable xiCache, string xiResourceFile)
		{
 
			if (xiCache == null)
			{
				xiCache = new Hashtable();
			}
 
			ResourceManager lRM = new ResourceManager(xiResourceFile, typeof(TalraBex.Common.DateFormat).Assembly);
			CultureInfo lCI = new CultureInfo(xiLCID);
			ResourceSet lRS = lRM.GetResourceSet(lCI, true, true);
 
			IDictionaryEnumerator lIt = lRS.GetEnumerator();
 
			// this test will determine whether the resource set is populated for the
			// published culture.  If not then we'll use the default resources.
			if (lIt.MoveNext())
			{
				lIt.Reset();
			}
			else
			{
				lRS = lRM.GetResourceSet(new CultureInfo("en-US"), true, true);
				lIt = lRS.GetEnumerator();
			}
 
			while (lIt.MoveNext())
			{
				string lKey = (string)lIt.Key;
				string[] lKeyParts = lKey.Split("_".ToCharArray());
				if (lKeyParts.Length > 0)
				{
					string lMainKey = (string)lKeyParts.GetValue(0);
					// Parsing ignores case; a first piece that names no eDateFormatConsumer makes
					// Enum.Parse throw, which ends the load with the cache partly filled.
					eDateFormatConsumer lDateConsumer = (eDateFormatConsumer)System.Enum.Parse(typeof(eDateFormatConsumer), lMainKey, true);
					ArrayList lFormats;
					if (xiCache.Contains(lDateConsumer))
					{
						lFormats = (xiCache[lDateConsumer] as ArrayList);
					}
					else
					{
						lFormats = new ArrayList();
						xiCache.Add(lDateConsumer, lFormats);
					}
					if (lFormats != null)
					{
						int lInsertIndex;
						// DEFAULT entries are inserted at the front, so when one consumer has
						// several keys ending in DEFAULT, whichever is read last ends up first.
						if (lKeyParts[lKeyParts.Length-1] == "DEFAULT")
						{
							lInsertIndex = 0;
						}
						else
						{
							lInsertIndex = lFormats.Count;
						}
						string[] lValues = ((string)lIt.Value).Split("|".ToCharArray());
						if (lKeyParts.Length == 2)
						{
							//date format
							if (lValues.Length == 1)
							{
								lFormats.Insert(lInsertIndex, new TalraBexDateFormat(lValues[0]) );
							}
							else
							{
								lFormats.Insert(lInsertIndex, new TalraBexDateFormat(lValues[0],lValues[1]) );
							}
						}
						else if (lKeyParts.Length == 3)
						{
							//date prefix
							eDatePrefixType lDatePrefixType = (eDatePrefixType)System.Enum.Parse(typeof(eDatePrefixType), lKeyParts[1], true);
 
							if (lValues.Length == 1)
							{
								lFormats.Insert(lInsertIndex, new DatePrefix(lValues[0], lDatePrefixType) );
							}
							else
							{
								lFormats.Insert(lInsertIndex, new DatePrefix(lValues[0],lValues[1], lDatePrefixType) );
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Loads the format cache with mLCID when needed, then returns the first entry, which is
		/// the DEFAULT one if defined. A missing or empty list yields a format with an empty
		/// pattern, which renders as the provider's default text.
		/// </summary>
		public static TalraBexDateFormat GetDefaultFormat(eDateFormatConsumer xiConsumer)
		{
			if (mDateFormatCache == null)
			{
				InitialiseDateFormatCache(mLCID);
			}

			ArrayList lFormats = mDateFormatCache[xiConsumer] as ArrayList;
			if (lFormats != null && lFormats.Count > 0)
			{
				return ((TalraBexDateFormat)lFormats[0]);
			}
			return new TalraBexDateFormat("");
		}

		/// <summary>
		/// Mirrors GetDefaultFormat over prefixes; the fallback has type Null, which
		/// GetFormattedDate treats as no prefix.
		/// </summary>
		public static DatePrefix GetDefaultPrefix(eDateFormatConsumer xiConsumer)
		{
			if (mDatePrefixCache == null)
			{
				InitialiseDatePrefixCache(mLCID);
			}

			ArrayList lPrefix = mDatePrefixCache[xiConsumer] as ArrayList;
			if (lPrefix != null && lPrefix.Count > 0)
			{
				return ((DatePrefix)lPrefix[0]);
			}
			return new DatePrefix("", eDatePrefixType.Null);
		}

		//Return an integer >=1 representing the ISO week number for the week that contains the date xiCurrentDate
		//That is, the number of the week containing at least 4 days within the normal office week.
		public static int WeekNumber(DateTime xiCurrentDate)
		{
			int lWeekNumber=0;
			DateTime lWeek1First = WeekOneStartDate(xiCurrentDate.Year);
			// Dates before week one of their year are counted from week one of the previous
			// year, so they fall in its last week.
			if (xiCurrentDate < lWeek1First) lWeek1First = WeekOneStartDate(xiCurrentDate.Year - 1);
			// Whole weeks since week one, plus one: a date 10 days after week one's first day
			// gives 10 / 7 + 1 = 2.
			lWeekNumber = (xiCurrentDate - lWeek1First).Days / 7 + 1;
			// A week past 52 becomes week 1 when the date a week later is in week 2 of the
			// next year.
			if ((lWeekNumber>52) && (WeekNumber(xiCurrentDate.AddDays(7)) == 2)) lWeekNumber=1;
			return (lWeekNumber);
		}

		//Calculate the start date in the input year for week 1 of the week system defined by the ISO standard.  
		private static DateTime WeekOneStartDate(int xiYear )
		{
			DateTime lStartDate;
			lStartDate = new DateTime(xiYear,1,1);
			while (lStartDate.DayOfWeek != DayOfWeek.Thursday)
			{
				lStartDate = lStartDate.AddDays(1);
			}
			// Keeps the offset from Thursday in -6..0: Monday gives 1 - 4 = -3, while Saturday
			// gives 6 - 4 = 2, which is moved to -5.
			int lWeekOffset = (int)mFirstDayInWorkingWeek - ((int)DayOfWeek.Thursday);
			if (lWeekOffset>0) lWeekOffset -= 7;
			lStartDate = lStartDate.AddDays(lWeekOffset);
			return (lStartDate);
		}


		/// <summary>
		/// Compares only calendar years, so any date in the same year as xiStartDate gives 1, even
		/// one earlier than it, and an earlier year gives 0 or less.
		/// </summary>
		public static int YearNumber(DateTime xiStartDate, DateTime xiDate)
		{
			int lYearNumber = 0;

			lYearNumber = xiDate.Year - xiStartDate.Year + 1;

			return (lYearNumber);
		}

		/// <summary>
		/// Start point for the YearNumber prefix; it holds DateTime.MinValue until assigned.
		/// </summary>
		public static System.DateTime WeekOneDate
		{
			get
			{
				return mWeekOneDate;
			}
			set
			{
				mWeekOneDate = value;
			}
		}

		public static System.DateTime GlobalMaxDate
		{
			get
			{
				return new DateTime(3000,1,1);
			}
		}

		public static System.DateTime GlobalMinDate
		{
			get
			{
				return new DateTime(1900,1,1);
			}
		}

		private static DateTime mWeekOneDate;

        /// <summary>
        /// Defaults to Sunday, the zero value of DayOfWeek, until assigned. WeekOneStartDate reads
        /// it on every call, so changing it changes all later week numbers.
        /// </summary>
        private static DayOfWeek mFirstDayInWorkingWeek;

        public static System.DayOfWeek FirstDayInWorkingWeek
        {
            get { return mFirstDayInWorkingWeek; }
            set { mFirstDayInWorkingWeek = value; }
        }

        private static int mLCID;
	}
}
