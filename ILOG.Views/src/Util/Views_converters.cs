using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Text;
using ILOG.Views.Internal;

namespace ILOG.Views.Util {
	/// <summary>
	/// A format information for TimeSpans that supports special "prettified" timespan formats.
	/// </summary>
	/// <remarks>
	/// <p>
	/// The lowercase tokens <c>d</c>, <c>h</c>, <c>m</c>, <c>s</c> and <c>l</c> render the
	/// days, hours, minutes, seconds and milliseconds of the <c>TimeSpan</c>; repeating a token
	/// pads the number with zeros.
	/// <p>
	/// The uppercase tokens <c>D</c>, <c>H</c>, <c>M</c>, <c>S</c> and <c>L</c> render the
	/// localized unit label of the corresponding component: a doubled token gives the short
	/// label, a tripled token gives the singular or plural label depending on the value.
	/// A single uppercase token gives a separator.
	/// <p>
	/// The <c>#</c> token placed in front of a token makes that token optional: it is only
	/// rendered when the corresponding component has a meaningful value.
	/// <p>
	/// Single-character formats are expanded into predefined prettified formats:
	/// <c>d</c>, <c>D</c>, <c>t</c>, <c>T</c>, <c>m</c>, <c>f</c>, <c>F</c>, <c>g</c> and <c>G</c>.
	/// An empty format is treated as <c>G</c>.
	/// </remarks>
	public class ExtendedTimeSpanFormatInfo: IFormatProvider, ICustomFormatter {
		/// <summary>
		/// A null value means the current culture is used each time it is needed, not one fixed
		/// when the object is created.
		/// </summary>
		private CultureInfo _delegate;

		/// <summary>Constructs a specialized instance of the <see cref="ExtendedTimeSpanFormatInfo"/>
		/// that delegates all lookups to an underlying <see cref="CultureInfo"/>.
		/// </summary>
		private ExtendedTimeSpanFormatInfo(CultureInfo culture) {
			_delegate = culture;
		}

		/// <summary>
		/// Singleton <see cref="ExtendedTimeSpanFormatInfo"/>.
		/// </summary>
		private static readonly ExtendedTimeSpanFormatInfo Instance = new ExtendedTimeSpanFormatInfo(null);

		/// <summary>
		/// Retrieves an instance of an <see cref="ExtendedTimeSpanFormatInfo"/>
		/// for a certain culture.
		/// </summary>
		/// <param name="provider">A <see cref="CultureInfo"/> instance describing the culture
		/// for which to retrieve the <see cref="ExtendedTimeSpanFormatInfo"/>.</param>
		/// <returns>If <i>provider</i> is not <b>null</b>
		/// and has an <see cref="ExtendedTimeSpanFormatInfo"/> object for the
		/// format <c>typeof(ExtendedTimeSpanFormatInfo)</c>, that object is returned.
		/// If <i>provider</i> is a <c>CultureInfo</c>, a new instance delegating to that
		/// culture is returned. Otherwise, a shared instance based on the current culture is returned.</returns>
		/// <see cref="System.IFormatProvider.GetFormat"/>
		public static ExtendedTimeSpanFormatInfo GetInstance(IFormatProvider provider) {
			if (provider != null) {
				// A provider that supplies its own instance takes priority over making a new one
				// from its culture.
				object obj = provider.GetFormat(typeof(ExtendedTimeSpanFormatInfo));
				if (obj != null)
					return (ExtendedTimeSpanFormatInfo) obj;
				
				if (provider is CultureInfo)
					return new ExtendedTimeSpanFormatInfo(provider as CultureInfo);
			}

			// The shared instance holds no culture, so it follows whatever culture is current when
			// it is used.
			return Instance;
		}

		/// <summary>Gets the <see cref="ExtendedTimeSpanFormatInfo"/> instance or the <see cref="CultureInfo"/> instance, depending
		/// on the form <i>formatType</i> that is passed in.</summary>
		/// <param name="formatType">A <see cref="Type"/> describing the class for which formatting information is being sought.</param>
		/// <returns>
		/// <p>The following conditions apply:
		/// <ul>
		/// <li>If <i>formatType</i> is equal to
		/// <c>typeof(<see cref="CultureInfo"/>)</c>, this method returns the
		/// <see cref="CultureInfo"/> corresponding to the formatter; otherwise.</li>
		/// <li>If <i>formatType</i> is equal to 
		/// <c>typeof(<see cref="ExtendedTimeSpanFormatInfo"/>)</c> or
		/// <c>typeof(<see cref="ICustomFormatter"/>)</c>,
		/// This method returns the <see cref="ExtendedTimeSpanFormatInfo"/>
		/// object whose default method <see cref="ExtendedTimeSpanFormatInfo.Format"/>
		/// can be used to format timespans; otherwise</li>
		/// <li>The result from calling <see cref="IFormatProvider.GetFormat"/> on the
		/// current underlying <see cref="CultureInfo"/> is returned.</li>
		/// </ul>
		/// </p></returns>
		public virtual object GetFormat(Type formatType) {
			// Returning this for ICustomFormatter is what lets string.Format call Format on this
			// object for each argument.
			if (formatType == typeof(ICustomFormatter) || formatType == typeof(ExtendedTimeSpanFormatInfo))
				return this;
			if (formatType == typeof(CultureInfo))
				return CultureInfo;
			return CultureInfo.GetFormat(formatType);
		}

		/// <value>The current culture info object where formatting lookups are delegated to.
		/// This value is never <b>null</b>.</value>
		private CultureInfo CultureInfo {
			get {
				if (_delegate != null)
					return _delegate;
				return CultureInfo.CurrentCulture;
			}
		}

		/// <summary>The ExtendedTimeSpan formatting tokens used in the formatter.</summary>
		private static readonly string TOKENS = "dhmslDHMSL";

		/// <summary>
		/// Expands a predefined ExtendedTimeSpan format that consist of a single character
		/// to a full prettified timeSpan format and returns that format.
		/// </summary>
		/// <param name="format">Single-char predefined format.</param>
		/// <param name="formatProvider">Provider of the DateTime format.</param>
		/// <returns>The expanded format.</returns>
		private static string ExpandPredefinedFormat(char format, ExtendedTimeSpanFormatInfo formatProvider) {
			switch (format) {
				// Date
				case 'd':
					// The expanded formats below use only the tokens read by HandleSpecialFormats,
					// plus literal text.
					return "d DD";
					// Detailed Date
				case 'D':
					return "d DDD";
					// Time
				case 't':
					return "hh:mm";
					// Detailed Time
				case 'T':
					return "hh:mm:ss";
					// Detailed (ms) 
				case 'm':
					return "d DDD hhHHmmMMssSS";
					// Numeric Date
				case 'f':
					return "dd:hh:mm:ss";
					// Full Mixed
				case 'F':
					return "d DDD hh HHH mm MMM ss SSS";
					// General
				case 'g': 
					// Every part is optional, so zero units are dropped. For 1 day and 2 hours
					// this gives the days, the short day label, the hours and the short hour
					// label; an all-zero span gives an empty result, which becomes "0".
					return "#d#D#DD#D#h#HH#m#MM";
					// Detailed General
				case 'G':
					return "#d#D#DDD#D#h#HH#m#MM#s";
			}
			// Any other single character is used as a one-character custom format.
			return format.ToString();
		}

		private static readonly string[] DAYS = new string[] {
															  ViewsResourceManager.ShortDays,
															  ViewsResourceManager.Day,
															  ViewsResourceManager.Days,
															  };

		private static readonly string[] HOURS = new string[] {
															  ViewsResourceManager.ShortHours,
															  ViewsResourceManager.Hour,
															  ViewsResourceManager.Hours,
															  };

		private static readonly string[] MINUTES = new string[] {
																ViewsResourceManager.ShortMinutes,
																ViewsResourceManager.Minute,
																ViewsResourceManager.Minutes
																};

		private static readonly string[] SECONDS = new string[] {
																ViewsResourceManager.ShortSeconds,
																ViewsResourceManager.Second,
																ViewsResourceManager.Seconds
																};

		private static readonly string[] MILLISECONDS = new string[] {
																ViewsResourceManager.ShortMilliseconds,
																ViewsResourceManager.Millisecond,
																ViewsResourceManager.Milliseconds
																};
		/// <summary>
		/// Formats a single token of a TimeSpan according to a specified culture.
		/// </summary>
		/// <param name="culture">Culture information for the currently formatted TimeSpan.</param>
		/// <param name="duration">The actual TimeSpan to be formatted.</param>
		/// <param name="token">Character token indicating the type of token to
		/// be formatted.</param>
		/// <param name="count">Number of identical letters used in sequence to specify the token
		/// type in the format string.</param>
		/// <param name="removeNonSignificant">If set to true, this method
		/// will omit this token if it can be deducted implicitly from other
		/// components of the duration.</param>
		/// <returns>A string representation of the formatted token or null if the token
		/// is to be ignored.</returns>
		private string FormatTimeSpanToken(CultureInfo culture,
			TimeSpan duration, char token, int count, bool removeNonSignificant) {
			string format = "";

			// The count only sets zero padding for the numbers; a single letter has no padding.
			// For example, "hh" with 5 hours gives "05".
			switch (count) {
			case 2:
				format = "00";
				break;
			case 3:
				format = "000";
				break;
			case 4:
				format = "0000";
				break;
			}
			// Four letters still pad to four digits, but for labels the count is capped at three.
			if (count > 3)
				count = 3;

			switch (token) {
				// Days
			case 'd':
				if (removeNonSignificant && duration.Days == 0)
					return null;
				return duration.Days.ToString(format);

			case 'D':
				if (removeNonSignificant && duration.Days == 0)
					return null;
				// A tripled label whose value is above 1 is moved to the plural entry: index
				// count-2 becomes 2. The arrays run short, singular, plural.
				if (duration.Days > 1 && count == 3)
					count++;
				if (count != 1)
					return ViewsResourceManager.GetString(culture, DAYS[count - 2]);
				// A single D is a space separator, not a label.
				return " ";

				// Hours
			case 'h':
				// An hour of zero is shown when both days and a smaller unit are non-zero, so gaps
				// stay visible. For example, 1 day, 0 hours and 5 minutes keeps the hour.
				if (removeNonSignificant && duration.Hours == 0 &&
					(duration.Days == 0 || (duration.Minutes == 0 && 
					duration.Seconds == 0 && duration.Milliseconds == 0)))
					return null;
				return duration.Hours.ToString(format);

			case 'H':
				if (removeNonSignificant && duration.Hours == 0 &&
					(duration.Days == 0 || (duration.Minutes == 0 && 
					duration.Seconds == 0 && duration.Milliseconds == 0)))
					return null;
				if (duration.Hours > 1 && count == 3)
					count++;
				if (count != 1)
					return ViewsResourceManager.GetString(culture, HOURS[count - 2]);
				return culture.DateTimeFormat.TimeSeparator;

				// Minutes
			case 'm':
				// A minute of zero is kept only when a larger unit and a smaller unit are both
				// non-zero.
				if (removeNonSignificant && duration.Minutes == 0 && 
					((duration.Days == 0 && duration.Hours == 0) || 
					(duration.Seconds == 0 && duration.Milliseconds == 0)))
					return null;
				return duration.Minutes.ToString(format);

			case 'M':
				if (removeNonSignificant && duration.Minutes == 0 && 
					((duration.Days == 0 && duration.Hours == 0) || 
					(duration.Seconds == 0 && duration.Milliseconds == 0)))
					return null;
				if (duration.Minutes > 1 && count == 3)
					count++;
				if (count != 1)
					return ViewsResourceManager.GetString(culture, MINUTES[count - 2]);
				return culture.DateTimeFormat.TimeSeparator;

				// Seconds
			case 's':
				// A second of zero is kept only when there are milliseconds and some larger unit
				// is non-zero.
				if (removeNonSignificant && duration.Seconds == 0 && 
					(duration.Milliseconds == 0 || (duration.Days == 0 && 
					duration.Hours == 0 && duration.Minutes == 0)))
					return null;				
				return duration.Seconds.ToString(format);

			case 'S':
				if (removeNonSignificant && duration.Seconds == 0 && 
					(duration.Milliseconds == 0 || (duration.Days == 0 && 
					duration.Hours == 0 && duration.Minutes == 0)))
					return null;
				if (duration.Seconds > 1 && count == 3)
					count++;
				if (count != 1)
					return ViewsResourceManager.GetString(culture, SECONDS[count - 2]);
				return culture.DateTimeFormat.TimeSeparator;

				// Milliseconds
			case 'l':
				if (removeNonSignificant && duration.Milliseconds == 0)
					return null;

				return duration.Milliseconds.ToString(format);

			case 'L':
				if (removeNonSignificant && duration.Milliseconds == 0)
					return null;
				if (duration.Milliseconds > 1 && count == 3)
					count++;
				if (count != 1)
					return ViewsResourceManager.GetString(culture, MILLISECONDS[count - 2]);
				// A single L gives nothing, unlike the other units, which give a separator.
				return "";
			}
			return null;
		}

		/// <summary>Handles all special custom format strings for the <see cref="ExtendedTimeSpanFormatInfo"/>.</summary>
		/// <param name="format">A <see cref="string"/> representing the format string
		/// in which the value is to be rendered.</param>
		/// <returns>The new value of <i>format</i> in which all the special formatting
		/// characters have been consumed.</returns>
		private string HandleSpecialFormats(string format, TimeSpan duration, CultureInfo culture) {
			int index = 0;
			StringBuilder sb = new StringBuilder(64);

			bool removeNonSignificant = false;
			int count = 0;
			char token = '\0';

			while (index < format.Length) {
				char c = format[index++];

				// A run of the same token letter grows the count; any other character ends the run
				// and the pending token is written first.
				if (count != 0) {		// a value list should be generated and c is not part of it
					if (token == c) {
						count = count + 1;
						continue;
					}
					string formattedToken = FormatTimeSpanToken(culture, duration,
						token, count, removeNonSignificant);
					if (formattedToken != null) {
						sb.Append(formattedToken);
					}
					// The # flag applies only to the token right after it and is cleared once that
					// token is written.
					removeNonSignificant = false;
					count = 0;
				}

				if (TOKENS.IndexOf(c) != -1) {		// a token for a value list
					token = c;
					count = 1;
				} else if (c == '#') {
					// A # before a literal character stays set until the next token, which that
					// token then uses.
					removeNonSignificant = true;
				} else {
					sb.Append(c);
				}
			}

			// A token that runs to the end of the format has no following character to flush it,
			// so it is written here.
			if (count != 0) {
				string formattedToken = FormatTimeSpanToken(culture, duration,
					token, count, removeNonSignificant);
				if (formattedToken != null)
					sb.Append(formattedToken);
			}

			// When every optional part is left out, "0" is returned so the result is never empty.
			if (sb.Length == 0) {
				return "0";
			}
			return sb.ToString();
		}

		/// <summary>Converts the value of a specified object to an equivalent <see cref="String"/>
		/// representation using specified format and culture-specific format information.</summary>
		/// <param name="format">A <see cref="string"/> containing format specifications.</param>
		/// <param name="provider">An <see cref="IFormatProvider"/> instance responsible for retrieving
		/// formatting information about how to render <i>arg</i>.</param>
		/// <param name="arg">An <see cref="object"/> to format.</param>
		/// <returns>The string representation of the value of <i>arg</i>, formatted as specified by
		/// <i>format</i> and <i>provider</i>.</returns>
		public virtual string Format(String format, Object arg, IFormatProvider provider) {
			if (!(arg is TimeSpan)) {
				// Values that are not TimeSpans get plain default formatting and ignore the
				// format.
				return string.Format("{0}", arg);
			}

			if (format == null || format.Length == 0) {
				format = "G";
			}

			if (format.Length == 1) {
				format = ExpandPredefinedFormat(format[0],null);
			}

			// The culture comes from the provider given in the call, not from _delegate.
			CultureInfo culture = provider is CultureInfo ? provider as CultureInfo : provider == null ? null :
				provider.GetFormat(typeof(CultureInfo)) as CultureInfo;
			if (culture == null)
				culture = CultureInfo.CurrentCulture;

			return HandleSpecialFormats(format,(TimeSpan) arg,culture);
		}
	}

	/// <summary>
	/// A format information for DateTimes that supports special DateTime formatting tokens.
	/// </summary>
	/// <remarks>
	/// The <c>DateTime</c> is first formatted with the standard formatting. Afterwards the
	/// following additional tokens are replaced: <c>YYY</c> and <c>YY</c> (half year),
	/// <c>QQQ</c> and <c>QQ</c> (quarter), <c>WWW</c> and <c>WW</c> (week of the year),
	/// <c>TTT</c> and <c>TT</c> (AM/PM designator). The tripled token gives the long form,
	/// the doubled token gives the short form.
	/// <c>DateTime.MinValue</c> and <c>DateTime.MaxValue</c> are rendered as "not available".
	/// </remarks>
	/// <see cref="ILOG.Views.Util.ExtendedTimeSpanFormatInfo"/>
	public class ExtendedDateTimeFormatInfo: IFormatProvider, ICustomFormatter {
		private CultureInfo _delegate;

		/// <summary>Constructs an instance of the <see cref="ExtendedDateTimeFormatInfo"/>
		/// that uses the current culture.
		/// </summary>
		protected ExtendedDateTimeFormatInfo() {
		}

		internal ExtendedDateTimeFormatInfo(CultureInfo culture) {
			_delegate = culture;
		}

		/// <summary>
		/// Singleton <see cref="ExtendedDateTimeFormatInfo"/>.
		/// </summary>
		private static readonly ExtendedDateTimeFormatInfo Instance = new ExtendedDateTimeFormatInfo(null);

		/// <summary>
		/// Retrieves an instance of an <see cref="ExtendedDateTimeFormatInfo"/>
		/// for a certain culture.
		/// </summary>
		/// <param name="provider">A <see cref="CultureInfo"/> instance describing the culture
		/// for which to retrieve the <see cref="ExtendedDateTimeFormatInfo"/>.</param>
		/// <returns>If <i>provider</i> is not <b>null</b>
		/// and has an <see cref="ExtendedDateTimeFormatInfo"/> object for the
		/// format <c>typeof(ExtendedDateTimeFormatInfo)</c>, that object is returned.
		/// If <i>provider</i> is a <c>CultureInfo</c>, a new instance delegating to that
		/// culture is returned. Otherwise, a shared instance based on the current culture is returned.</returns>
		/// <see cref="System.IFormatProvider.GetFormat"/>
		public static ExtendedDateTimeFormatInfo GetInstance(IFormatProvider provider) {
			if (provider != null) {
				object obj = provider.GetFormat(typeof(ExtendedDateTimeFormatInfo));
				if (obj != null)
					return (ExtendedDateTimeFormatInfo) obj;
				
				if (provider is CultureInfo)
					return new ExtendedDateTimeFormatInfo(provider as CultureInfo);
			}

			return Instance;
		}

		/// <summary>Gets the <see cref="ExtendedDateTimeFormatInfo"/> instance or the <see cref="CultureInfo"/> instance, depending
		/// on the form <i>formatType</i> that is passed in.</summary>
		/// <param name="formatType">A <see cref="Type"/> describing the class for which formatting information is being sought.</param>
		/// <returns>
		/// <p>The following conditions apply:
		/// <ul>
		/// <li>If <i>formatType</i> is equal to
		/// <c>typeof(<see cref="CultureInfo"/>)</c>, this method returns the
		/// <see cref="CultureInfo"/> corresponding to the formatter; otherwise.</li>
		/// <li>If <i>formatType</i> is equal to 
		/// <c>typeof(<see cref="ExtendedDateTimeFormatInfo"/>)</c> or
		/// <c>typeof(<see cref="ICustomFormatter"/>)</c>,
		/// This method returns the <see cref="ExtendedDateTimeFormatInfo"/>
		/// object whose default method <see cref="ExtendedDateTimeFormatInfo.Format(string,object,IFormatProvider)"/>
		/// can be used to format DateTimes; otherwise</li>
		/// <li>The result from calling <see cref="IFormatProvider.GetFormat"/> on the current
		/// underlying <see cref="CultureInfo"/> is returned.</li>
		/// </ul>
		/// </p></returns>
		public virtual object GetFormat(Type formatType) {
			if (formatType == typeof(ICustomFormatter) || formatType == typeof(ExtendedDateTimeFormatInfo))
				return this;
			if (formatType == typeof(CultureInfo))
				return CultureInfo;
			return CultureInfo.GetFormat(formatType);
		}

		/// <value>The current culture info object where formatting lookups are delegated to.
		/// This value is never <b>null</b>.</value>
		private CultureInfo CultureInfo {
			get {
				if (_delegate != null)
					return _delegate;
				return CultureInfo.CurrentCulture;
			}
		}

		private static string HandleSpecialFormats(string text, DateTime time, CultureInfo culture) {
			DateTimeFormatInfo dateTimeInfo = culture.DateTimeFormat;
			Calendar calendar = culture.DateTimeFormat.Calendar;

			// The extreme values are used to mean no date and are rendered as the not-available
			// text, before any token is worked out.
			if ((time == DateTime.MinValue) || (time == DateTime.MaxValue))
			{
				return ViewsResourceManager.GetString(culture, ViewsResourceManager.DateNA);
			}

			bool hasHalfYear = false;
			bool hasQuarter = false;
			bool hasWeek = false;
			bool hasDaytime = false;

			// Scanning first means the calendar work below is done only for tokens that actually
			// appear.
			foreach(char c in text.ToCharArray()) {
				if (c=='Y')
					hasHalfYear = true;
				 else if (c=='Q')
					hasQuarter = true;
				 else if (c=='W')
					hasWeek = true;
				 else if (c=='T')
					hasDaytime = true;
			}

			if (hasHalfYear) {
				// For example, a 12-month year gives half = 6; month 7 gives (7+5)/6 = 2. Integer
				// division already takes the floor.
				int halfYear = calendar.GetMonthsInYear(calendar.GetYear(time))/2;
				int halfYearIndex = (int)Math.Floor((double)((calendar.GetMonth(time) + halfYear - 1) / halfYear));
				// The tripled token is replaced first; if the doubled token went first it would
				// consume the first two letters of each tripled one.
				text = text.Replace("YYY", ViewsResourceManager.GetString(culture, ViewsResourceManager.HalfYearLongTitle) +
					" " + halfYearIndex);
				text = text.Replace("YY", ViewsResourceManager.GetString(culture, ViewsResourceManager.HalfYearShortTitle) +
					halfYearIndex);
			}

			if (hasQuarter) {
				// For example, 12 months gives quarter = 3; month 5 gives (5+2)/3 = 2.
				int quarter = calendar.GetMonthsInYear(calendar.GetYear(time))/4;
				int quarterIndex = 
					(int) Math.Floor((double) ((calendar.GetMonth(time) + quarter - 1) / quarter));
				text = text.Replace("QQQ", ViewsResourceManager.GetString(culture, ViewsResourceManager.QuarterLongTitle) +
					" " + quarterIndex);
				text = text.Replace("QQ", ViewsResourceManager.GetString(culture, ViewsResourceManager.QuarterShortTitle) +
					quarterIndex);
			}

			if (hasWeek) {
				int week1;
				// This is the number of days since the start of the week, wrapped into the range 0
				// to 6.
				int offset = (int)time.DayOfWeek - (int)dateTimeInfo.FirstDayOfWeek;
				if (offset < 0)
					offset = 7 + offset;
				if (offset != 0) {
					long time1 = time.Ticks - TimeSpan.TicksPerDay * offset;
					// The date is moved back to the start of its week, clamped at tick 0 so no
					// invalid DateTime is built.
					time = new DateTime(Math.Max(time1,0));
				}
				double time2 = time.Ticks + (7 * TimeSpan.TicksPerDay);
				// One week after the week start, capped at MaxValue, to test whether that
				// following week is week 2.
				DateTime time3 = time2 <= DateTime.MaxValue.Ticks ? new DateTime((long)time2) : DateTime.MaxValue;						
				
				int week2 = calendar.GetWeekOfYear(time3,dateTimeInfo.CalendarWeekRule,dateTimeInfo.FirstDayOfWeek);
				// If the next week is week 2, this week is week 1 even when GetWeekOfYear gives it
				// a number from the previous year.
				week1 = (week2 == 2 ? 1 : calendar.GetWeekOfYear(time,dateTimeInfo.CalendarWeekRule,dateTimeInfo.FirstDayOfWeek));
				text = text.Replace("WWW", ViewsResourceManager.GetString(culture, ViewsResourceManager.WeekLongTitle) +
					" " + week1);
				text = text.Replace("WW", ViewsResourceManager.GetString(culture, ViewsResourceManager.WeekShortTitle) +
					week1);
			}

			if (hasDaytime) {
				// The AM/PM text comes from the invariant culture, not from the formatting
				// culture.
				string nextIndicator = time.Hour >= 12 ? CultureInfo.InvariantCulture.DateTimeFormat.PMDesignator : CultureInfo.InvariantCulture.DateTimeFormat.AMDesignator;
				string nextIndicator0 = nextIndicator[0].ToString();
				text = text.Replace("TTT", nextIndicator);
				text = text.Replace("TT", nextIndicator0);
			}

			return text;
		}

		/// <summary>
		/// Called before the standard DateTime formatting to adapt the format.
		/// The default implementation returns <i>format</i> unchanged.
		/// </summary>
		/// <param name="format">The DateTime format.</param>
		/// <param name="time">The DateTime being formatted.</param>
		/// <param name="culture">Culture used for formatting.</param>
		/// <returns>The DateTime format</returns>
		protected virtual string PreFormatDate(string format,DateTime time, CultureInfo culture) {
			return format;
		}

		/// <summary>
		/// Called after the standard DateTime formatting; replaces the special
		/// half-year, quarter, week and day-time tokens in <i>text</i>.
		/// </summary>
		protected virtual string PostFormatDate(string text,DateTime time,CultureInfo culture) {
			return HandleSpecialFormats(text,time,culture);
		}


		/// <summary>Converts the value of a specified object to an equivalent <see cref="String"/>
		/// representation using specified format and culture-specific format information.</summary>
		/// <param name="format">A <see cref="string"/> containing format specifications.</param>
		/// <param name="provider">An <see cref="IFormatProvider"/> instance responsible for retrieving
		/// formatting information about how to render <i>arg</i>.</param>
		/// <param name="arg">An <see cref="object"/> to format.</param>
		/// <returns>The string representation of the value of <i>arg</i>, formatted as specified by
		/// <i>format</i> and <i>provider</i>.</returns>
		public virtual string Format(String format, Object arg, IFormatProvider provider) {
			if (!(arg is DateTime)) {
				return string.Format("{0}", arg);
			}

			CultureInfo culture = provider is CultureInfo ? provider as CultureInfo :
				provider == null ? null : provider.GetFormat(typeof(CultureInfo)) as CultureInfo;
			if (culture == null)
				culture = CultureInfo.CurrentCulture;
			DateTime date = (DateTime) arg;

			string text = PreFormatDate(format,date,culture);
			// Standard formatting runs first, so the Y, Q, W and T letters must reach
			// PostFormatDate unchanged by DateTime.ToString.
			text = date.ToString(text,provider);
			text = PostFormatDate(text,date,culture);

			return text;
		}
	}


	/// <summary>
	/// A converter which converts a percentage representation of a float to and from a string. 
	/// </summary>
	/// <example>
	/// The class can for example be used to convert a string "100%" to the corresponding float 1.
	/// </example>
	public class FloatPercentConverter: TypeConverter {
		/// <summary>
    /// Constructor.
    /// </summary>
		public FloatPercentConverter() {
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType) {
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context,sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType) {
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context,destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context,
			CultureInfo culture,object value) {
			if (value is string)
				return ParsePercent((string) value,culture);
			return base.ConvertFrom(context,culture,value);
		}

		public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,
			Type destinationType) {
				if (destinationType == null)
					throw new ArgumentNullException("destinationType");

				// Both double and float values are written with p0, so the number is multiplied by
				// 100 and shown with no decimals. For example, 0.5 becomes "50 %" in the chosen
				// culture's layout.
				if (destinationType == typeof(string) && (value is double || value is float)) {
					if (culture == null)
						culture = CultureInfo.CurrentCulture;
					return string.Format(culture,"{0:p0}",value);
				}
		
				return base.ConvertTo(context,culture,value,destinationType);
			}

		/// <summary>Parses a string percent and returns a corresponding floating-point value.</summary>
		/// <param name="s">A <see cref="string"/> containing a representation of a <see cref="float"/> value.</param>
		/// <param name="info">Formatting information about the current culture, or <b>null</b>
		/// for using the current culture's parsing information.</param>
		/// <returns><i>s</i>'s percentage as a floating-point value.</returns>
		public static float ParsePercent(string s, CultureInfo info) {
			if (info == null)
				info = CultureInfo.CurrentCulture;

			s = s.Trim();
			// All spaces are removed, both inside the text and around the number.
			s = s.Replace(" ","");
			s = s.Replace(info.NumberFormat.PercentSymbol,"");

			// For example, "12.5%" becomes 12.5 and then 0.125.
			return (float) (double.Parse(s,info) / 100);
		}
	}

	/// <summary>
	/// A TypeConverter which converts a TimeSpan format string to and
	/// from a tokenized TimeSpan string.
	/// </summary>
	public class PrettyTimeSpanConverter : TypeConverter {
    /// <summary>
    /// Constructor.
    /// </summary>
		public PrettyTimeSpanConverter() {
		}


    /// <summary>
    /// Can convert from source types.
    /// </summary>
		public override bool CanConvertFrom(ITypeDescriptorContext context,Type sourceType) {
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context,sourceType);
		}

    /// <summary>
    /// Can convert to destination types.
    /// </summary>
		public override bool CanConvertTo(ITypeDescriptorContext context,Type destinationType) {
			if (destinationType == typeof(string))
				return true;
			return base.CanConvertTo(context,destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context,
			CultureInfo culture,object value) {
			if (value is string)
				return ParsePrettyTimeSpan((string) value,culture);
			return base.ConvertFrom(context,culture,value);
		}

		public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,object value,
			Type destinationType) {
			if (destinationType == null)
				throw new ArgumentNullException("destinationType");

			if (destinationType == typeof(string) && (value is TimeSpan)) {
				return PrettyTimeSpan((TimeSpan) value,culture);
			}
		
			return base.ConvertTo(context,culture,value,destinationType);
		}

		/// <summary>Converts a string pretty representation to a specified timespan.</summary>
		/// <param name="s">A <see cref="string"/> containing a timespan representation.</param>
		/// <param name="info">Information about the culture of <i>s</i>.</param>
		/// <returns>The timespan.</returns>
		/// <seealso cref="ILOG.Views.Util.ExtendedTimeSpanFormatInfo"/>
		public static TimeSpan ParsePrettyTimeSpan(string s,CultureInfo info) {
			if (info == null)
				info = CultureInfo.CurrentCulture;
			string days = ViewsResourceManager.GetString(info, ViewsResourceManager.Days);

			s = s.Trim();
			s = s.Replace(" ","");
			// The plural label is searched for first; if the singular word is part of the plural,
			// trying the singular first would leave stray letters.
			int dayPos = s.IndexOf(days);
			if (dayPos == -1) {
				string day = ViewsResourceManager.GetString(info, ViewsResourceManager.Day);
				dayPos = s.IndexOf(day);
				if (dayPos == -1)
					return TimeSpan.Parse(s);
				// The day label becomes the "." between days and time that TimeSpan.Parse expects.
				// For example, "2days03:00" becomes "2.03:00".
				s = s.Replace(day,".");
			} else {
				s = s.Replace(days,".");
			}
			// With no time after the day label, the trailing "." is removed, so "3days" parses as
			// 3, which is 3 days. Every "." is removed, not only the last one.
			if (s.EndsWith("."))
				s = s.Replace(".","");

			return TimeSpan.Parse(s);
		}

		/// <summary>Formats a timespan in a pretty way that is human readable.
		/// This method essentially uses the culture-specific format information
		/// of <i>info</i> to format the <i>ts</i> timestamp.</summary>
		/// <param name="ts">The timespan to format.</param>
		/// <param name="info">Information about the culture used for formatting.</param>
		/// <returns>The formatted timespan.</returns>
		/// <seealso cref="ILOG.Views.Util.ExtendedTimeSpanFormatInfo"/>
		public static string PrettyTimeSpan(TimeSpan ts,CultureInfo info) {
			if (info == null)
				info = CultureInfo.CurrentCulture;
			StringBuilder sb = new StringBuilder();

			int days = ts.Days;
		
			// Zero days also uses the singular label.
			if (days == 1 || days == 0) {
				string day = ViewsResourceManager.GetString(info, ViewsResourceManager.Day);
				sb.Append(days);
				sb.Append(" ");
				sb.Append(day);
			} else {
				string plural = ViewsResourceManager.GetString(info, ViewsResourceManager.Days);		
				sb.Append(days);
				sb.Append(" ");
				sb.Append(plural);
			}

			// Milliseconds are never written; the time part appears only when hours, minutes or
			// seconds are non-zero.
			double ms = ts.Seconds;
			if (ts.Hours != 0 || ts.Minutes != 0 || ms != 0) {
				sb.Append(" ");

				string tsep = info.DateTimeFormat.TimeSeparator;
				sb.AppendFormat("{0:00}",ts.Hours);
				sb.Append(tsep);
				sb.AppendFormat("{0:00}",ts.Minutes);
				sb.Append(tsep);
				sb.AppendFormat("{0:00}",ms);
			}

			return sb.ToString();
		}
	}
	
	/// <summary>
	/// A TypeConverter that converts a default date token to
	/// and from a formatted default date string.
	/// </summary>
	public class PrettyDateTimeConverter : DateTimeConverter {
    /// <summary>
    /// Constructor.
    /// </summary>
		public PrettyDateTimeConverter() {
		}

		/// <summary>Converts the given value object to the specified type,
		/// using the specified context and culture information.</summary>
		/// <param name="context">A formatter context. This object can be used to get additional
		/// information about the environment this converter is being called from.
		/// This may be null, so you should always check. Also, properties on the <i>context</i>
		/// object can return <b>null</b>.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="object" /> to convert.</param>
		/// <param name="destinationType">The <see cref="Type" /> to convert the
		/// <i>value</i> parameter to.</param>
		/// <returns>An <see cref="object" /> that represents the converted value.</returns>
		/// <exception cref="ArgumentNullException">destinationType is a null reference
		/// (Nothing in VisualBasic).</exception>
		/// <exception cref="NotSupportedException">The conversion cannot be performed.</exception>
		public override object ConvertTo(ITypeDescriptorContext context,CultureInfo culture,
			object value,Type destinationType) {
			// Only the not-available dates get special text; everything else uses the standard
			// DateTimeConverter.
			if (destinationType == typeof(string) && value is DateTime)
				if ((DateTime)value == DateTime.MinValue || (DateTime)value == DateTime.MaxValue)
				{
					return ViewsResourceManager.GetString(culture, ViewsResourceManager.DateNA);
				}
			return base.ConvertTo(context,culture,value,destinationType);
		}

		/// <summary>Converts from a textual representation into a <see cref="DateTime"/> value,
		/// unless the textual representation of a date that is not available is being
		/// passed in.</summary>
		/// <param name="context">A formatter context. This object can be used to get additional
		/// information about the environment this converter is being called from.
		/// This may be null, so you should always check. Also, properties on the <i>context</i>
		/// object can return <b>null</b>.</param>
		/// <param name="culture">The <see cref="CultureInfo" /> to use as the current culture.</param>
		/// <param name="value">The object to be converted.</param>
		/// <returns>If <i>value</i> is the text for a date that is not available,
		/// <see cref="DateTime.MinValue"/>; otherwise, this method returns the actual
		/// <see cref="DateTime"/> instance that is represented by <i>value</i>.</returns>
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
			if (value is string) {
				string str = (string) value;
				str = str.Trim();
				// The text is compared in the culture given, so it must match the not-available
				// text that ConvertTo produced for that culture.
				if (str == ViewsResourceManager.GetString(culture, ViewsResourceManager.DateNA)) {
					return DateTime.MinValue;
				} 
			}
			return base.ConvertFrom(context,culture,value);
		}
	}
}
