using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// Enumerator object for VisibleDaysCollection.
	/// </summary>
	public class VisibleDayEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Exposes each item typed as VisibleDay.
		/// </summary>
		internal VisibleDayEnumerator( VisibleDaysCollection VisibleDays ) : base( VisibleDays ){}

		/// <summary>
		/// Gets the current item in the Enumeration
		/// </summary>
		public new VisibleDay Current
		{
			get { return (VisibleDay)base.Current; }
		}
	}
}
