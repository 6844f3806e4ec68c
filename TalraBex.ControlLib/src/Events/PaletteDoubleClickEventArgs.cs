/*
 * Event arguments that pass one palette item type to handlers. The only constructor sets it, the
 * setter can replace it later, and each access writes a trace line.
 */
using System;
using TalraBex.Controller;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	public class PaletteDoubleClickEventArgs : EventArgs
	{
		#region Attributes
		/// <summary>
		/// Always starts with the caller's value, since no parameterless constructor exists.
		/// </summary>
		protected Palette.ePaletteItemType mPaletteItemType;

		#endregion

		#region Constructors
		public PaletteDoubleClickEventArgs(Palette.ePaletteItemType xiPaletteItemType) : base()
		{
			Trace.Write(eTraceLevel.Details, "Entry: PaletteDoubleClickEventArgs.PaletteDoubleClickEventArgs()");

			mPaletteItemType = xiPaletteItemType;

			Trace.Write(eTraceLevel.Details, "Exit : PaletteDoubleClickEventArgs.PaletteDoubleClickEventArgs()");
		}
		#endregion

		#region Properties
		public Palette.ePaletteItemType PaletteItemType
		{
			get
			{
				Trace.Write(eTraceLevel.Internals, "Get the property PaletteItemType");
				return mPaletteItemType;
			}
			set
			{
				Trace.Write(eTraceLevel.Method, "Set the property PaletteItemType");
				mPaletteItemType = value;
			}
		}

		#endregion
	}
}
