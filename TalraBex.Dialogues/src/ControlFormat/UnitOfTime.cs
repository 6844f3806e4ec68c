/*
 * Wraps an eUnitOfTime value so it can be shown as localized text. The static Week, Month, Year
 * and None properties each build a new instance through the private constructor, and ToString
 * looks up the cached display string for the stored value.
 */
using TalraBex.Utils.Trace;
using TalraBex.Language;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Summary description for UnitOfTime.
	/// </summary>
	public struct UnitOfTime
	{
		#region Class Members

		/// <summary>
		/// Only the private constructor sets this, so a default-constructed UnitOfTime holds 0,
		/// which is eUnitOfTime.Null.
		/// </summary>
		private eUnitOfTime mUnitOfTime;

		#endregion

		#region Constructor

		private UnitOfTime( eUnitOfTime xiUnitOfTime )
		{
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(700));

			this.mUnitOfTime = xiUnitOfTime;
				
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(701));
		}
		#endregion // Constructor

		public override string ToString()
		{
			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(702));

			// Stays null for a value matching none of the cases, such as an integer cast outside 0
			// to 4, in which case ToString returns null.
			string lResult = null;

			switch(mUnitOfTime)
			{
				case eUnitOfTime.Null:
					lResult = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(703)];
					break;
				case eUnitOfTime.None:
					lResult = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(704)];
					break;
				case eUnitOfTime.Week:
					lResult = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(705)];
					break;
				case eUnitOfTime.Month:
					lResult = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(706)];
					break;
				case eUnitOfTime.Year:
					lResult = StringCache.Instance[global::_garrovel_EncryptedStringManager.GetString(707)];
					break;
			}

			Trace.Write(
				eTraceLevel.FUNCTION,
				global::_garrovel_EncryptedStringManager.GetString(708));

			return lResult;
		}

		#region Properties

		public static UnitOfTime Week
		{
			get
			{
				Trace.Write(
					eTraceLevel.INFORMATION,
					global::_garrovel_EncryptedStringManager.GetString(709));

				// Each access builds a fresh value; since this is a struct, copies compare by
				// their stored unit.
				return new UnitOfTime(eUnitOfTime.Week);
			}
		}
		public static UnitOfTime Month
		{
			get
			{
				Trace.Write(
					eTraceLevel.INFORMATION,
					global::_garrovel_EncryptedStringManager.GetString(710));

				return new UnitOfTime(eUnitOfTime.Month);
			}
		}
		public static UnitOfTime Year
		{
			get
			{
				Trace.Write(
					eTraceLevel.INFORMATION,
					global::_garrovel_EncryptedStringManager.GetString(711));

				return new UnitOfTime(eUnitOfTime.Year);
			}
		}
		public static UnitOfTime None
		{
			get
			{
				Trace.Write(
					eTraceLevel.INFORMATION,
					global::_garrovel_EncryptedStringManager.GetString(712));

				return new UnitOfTime(eUnitOfTime.None);
			}
		}

		#endregion

		#region Public Enumeration

		public enum eUnitOfTime
		{
			/// <summary>
			/// Null is 0, the value of a default UnitOfTime; no static property returns it, but
			/// ToString still has a string for it.
			/// </summary>
			Null		= 0,
			None		= 1,
			Week		= 2,
			Month		= 3,
			Year		= 4,


		}

		#endregion
	}
}
