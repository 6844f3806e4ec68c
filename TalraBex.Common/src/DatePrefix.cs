/*
 * Immutable value describing a date prefix: the text printed before a date or number, the text
 * shown when choosing it, and which eDatePrefixType rule applies.
 */
using System;

namespace TalraBex.Common
{
	/// <summary>
	/// Summary description for DatePrefix.
	/// </summary>
	[Serializable]
	public class DatePrefix
	{
		/// <summary>
		/// With no separate display text, the prefix text is shown as is.
		/// </summary>
		public DatePrefix(string xiPrefix, eDatePrefixType xiType)
		{
			mPrefix =xiPrefix;
			mType = xiType;
			mDisplayText = xiPrefix;
		}

		public DatePrefix(string xiPrefix, string xiDisplayText, eDatePrefixType xiType)
		{
			mPrefix =xiPrefix;
			mType = xiType;
			mDisplayText = xiDisplayText;
		}

		public string Prefix
		{
			get
			{
				return mPrefix;
			}
		}

		public string DisplayText
		{
			get
			{
				return mDisplayText;
			}
		}

		public eDatePrefixType Type
		{
			get
			{
				return mType;
			}
		}

		/// <summary>
		/// Equal only when prefix, type and display text all match.
		/// </summary>
		public override bool Equals(object obj)
		{
			DatePrefix lPrefix = obj as DatePrefix;
			return (lPrefix != null && lPrefix.Prefix == Prefix && lPrefix.Type == Type && lPrefix.DisplayText == DisplayText);
		}

        private string mPrefix;
        private eDatePrefixType mType;
        private string mDisplayText;
	}
}
