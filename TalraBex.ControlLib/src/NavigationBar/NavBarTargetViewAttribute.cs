using System;

using TalraBex.Common;
using TalraBex.DataModel.UIState;
using TalraBex.Utils;
using TalraBex.Utils.Trace;



namespace TalraBex.ControlLib.NavigationBar
{
	/// <summary>
	/// Attribute naming the view that a navigation bar field leads to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class NavBarTargetViewAttribute : Attribute
	{
		#region Private Member Variables

		/// <summary>
		/// Set only by the constructor or the ViewType property.
		/// </summary>
		eViewType mViewType;

		#endregion

		#region Public Methods

		public eViewType ViewType
		{
			get
			{
				return this.mViewType;
			}
			set
			{
				this.mViewType = value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor for this class.
		/// </summary>
		public NavBarTargetViewAttribute(eViewType xiViewType)
		{
			Trace.Write(eTraceLevel.Entry_Exit, "Entry: ContextViewAttribute.ContextViewAttribute()");
			this.mViewType = xiViewType;
			Trace.Write(eTraceLevel.Entry_Exit, "Exit : ContextViewAttribute.ContextViewAttribute()");
		}

		#endregion

	}
}
