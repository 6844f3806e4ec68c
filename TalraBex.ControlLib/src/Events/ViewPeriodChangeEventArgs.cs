/*
 * Carries which view type a view-period change applies to and which change happened. The
 * constructor sets both values, and the traced properties can read or replace them afterwards.
 */
using System;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	public class ViewPeriodChangeEventArgs : EventArgs
	{
		/// <summary>
		/// Protected, so derived argument types can reach the stored values directly without
		/// writing the GET/SET trace entries the properties produce.
		/// </summary>
		protected PeriodPanel.eViewPeriodChange mViewPeriodChange;
		protected DataModel.UIState.eViewType mView;

		/// <summary>
		/// Constructor to initialize the event with values
		/// </summary>
		public ViewPeriodChangeEventArgs( 
			DataModel.UIState.eViewType xiView, 
			PeriodPanel.eViewPeriodChange xiViewPeriodChange)
		{
			// Construction writes an ENTRY and an EXIT trace entry. Each property access writes a
			// GET or SET entry, so handlers that read these values often add that much trace
			// output.
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: ViewPeriodChangeEventArgs.ViewPeriodChangeEventArgs()");
			this.mViewPeriodChange = xiViewPeriodChange;
			this.mView = xiView;
			Trace.Trace.Write(Trace.eTraceLevel.EXIT, "Exit: ViewPeriodChangeEventArgs.ViewPeriodChangeEventArgs()");
		}
	
		public PeriodPanel.eViewPeriodChange ViewPeriodChange
		{
			get
			{
				Trace.Trace.Write(Trace.eTraceLevel.GET, "Get the Property ViewPeriodChange");
				return this.mViewPeriodChange;
			}
			set
			{
				Trace.Trace.Write(Trace.eTraceLevel.SET, "Set the Property ViewPeriodChange");
				this.mViewPeriodChange = value;
			}
		}

		public DataModel.UIState.eViewType View
		{
			get
			{
				Trace.Trace.Write(Trace.eTraceLevel.GET, "Get the Property View");
				return this.mView;
			}
			set
			{
				Trace.Trace.Write(Trace.eTraceLevel.SET, "Set the Property View");
				this.mView = value;
			}
		}

	}
}
