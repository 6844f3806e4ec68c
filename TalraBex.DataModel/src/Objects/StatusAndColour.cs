/*
 * Pairs a status with a status colour as a mutable value that compares equal by both fields, and
 * gives the status a localized display name. ReportActivityGroup hands out new instances built
 * from its stored fields and reads both halves back when one is assigned. The constructor and
 * ToString log at INFO, getters at TRACE and setters at DEBUG.
 */
using System;
using System.Xml.Serialization;

using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.Language;


namespace TalraBex.DataModel.Objects
{
	/// <summary>
	/// Used as the combo ( underneath them )
	/// </summary>
	[ Serializable() ]
	public class StatusAndColour
	{
		#region Members
		protected eStatus mStatus;
		protected eColour mStatusColour;
		#endregion

		public StatusAndColour( eStatus xiStatus, eColour xiStatusColour )
		{
			Trace.Write( eTraceLevel.INFO, "StatusAndColour::StatusAndColour()" );
			mStatus = xiStatus;
			mStatusColour = xiStatusColour;
			Trace.Write( eTraceLevel.INFO, "StatusAndColour::StatusAndColour() exit" );
		}

		#region Properties
		/// <summary>
		/// Colour of this combi
		/// </summary>
		public eColour StatusColour
		{
			get
			{
				Trace.Write( eTraceLevel.TRACE, "StatusAndColour::StatusColour::Getter()" );
				return mStatusColour;
			}
			set
			{
				Trace.Write( eTraceLevel.DEBUG, "StatusAndColour::StatusColour::Setter()" );
				mStatusColour = value;
			}
		}
		/// <summary>
		/// Status Value of this combi
		/// </summary>
		public eStatus Status
		{
			get
			{
				Trace.Write( eTraceLevel.TRACE, "StatusAndColour::Status::Getter()" );
				return mStatus;
			}
			set
			{
				Trace.Write( eTraceLevel.DEBUG, "StatusAndColour::Status::Setter()" );
				mStatus = value;
			}
		}
		#endregion

		public override string ToString()
		{
			Trace.Write( eTraceLevel.INFO, "StatusAndColour::ToString()" );
			// Stays null for any status other than Green, Red or Amber, so ToString returns null
			// for those values.
			string theStatus = null;
			switch ( mStatus )
			{
				case eStatus.Green:
					theStatus = StringCache.Instance[ "Green" ];
					break;
				case eStatus.Red:
					theStatus = StringCache.Instance[ "Red" ];
					break;
				case eStatus.Amber:
					theStatus = StringCache.Instance[ "Amber" ];
					break;
			}
			Trace.Write( eTraceLevel.INFO, "StatusAndColour::ToString() exit" );
			return theStatus;
		}

		public override bool Equals(object obj)
		{
			bool retVal = false;
			StatusAndColour statusAndColour = obj as StatusAndColour;
			// The as cast gives null for a null or unrelated object, which then compares unequal;
			// an instance of a derived type can still compare equal.
			if ( statusAndColour != null )
				if ( ( statusAndColour.mStatus == this.mStatus ) && ( statusAndColour.mStatusColour == this.mStatusColour ) )
					retVal = true;
		
			return retVal;
		}

		public override int GetHashCode()
		{
			// The shift binds tighter than the XOR, so only the colour's hash is shifted before
			// mixing: hashes of 2 and 3 give 2 ^ 1 = 3. Pairs that are equal always give equal
			// hashes.
			return ( Status.GetHashCode() ^ StatusColour.GetHashCode() >> 1 );
		}
	}



}
