using System.Windows.Forms;
using TalraBex.Controller;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.ControlLib.Palette;
using TalraBex.ConfigLibrary;

using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
	/// <summary>
	/// Used to share a custom argument with other event handlers on the object.
	/// This one is used for the palette's drag drop arguments.
	/// </summary>
	public class PaletteDragDropEventArgs : MouseEventArgs
	{
		/// <summary>
		/// The palette item type being dropped.
		/// </summary>
		protected ePaletteItemType mPaletteItemType;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="button">The current button as a flag enumeration.</param>
		/// <param name="clicks">The number of clicks.</param>
		/// <param name="x">The X location of the mouse.</param>
		/// <param name="y">The Y location of the mouse.</param>
		/// <param name="delta">The delta value.</param>
		/// <param name="xiPaletteItemType">The palette item type being dropped.</param>
		public PaletteDragDropEventArgs( MouseButtons button, int clicks, int x, int y, int delta, ePaletteItemType xiPaletteItemType ) : base( button, clicks, x, y, delta )
		{
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: PaletteDragDropEventArgs.PaletteDragDropEventArgs()" );
            
			// The base class keeps the mouse data, and this subclass adds the palette item type so
			// drop handlers can tell what kind of item is being dropped.
			mPaletteItemType = xiPaletteItemType;

			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: PaletteDragDropEventArgs.PaletteDragDropEventArgs()" );
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="xiMouseEventArgs">The mouse arguments.</param>
		/// <param name="xiPaletteItemType">The palette item type being dropped.</param>
		public PaletteDragDropEventArgs( MouseEventArgs xiMouseEventArgs, ePaletteItemType xiPaletteItemType ) : base( xiMouseEventArgs.Button, xiMouseEventArgs.Clicks, xiMouseEventArgs.X, xiMouseEventArgs.Y, xiMouseEventArgs.Delta )
		{
			// This overload copies each field from an existing mouse event, so a handler can pass
			// its incoming arguments straight through.
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Entry: PaletteDragDropEventArgs.PaletteDragDropEventArgs()" );

			mPaletteItemType = xiPaletteItemType;
			
			Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit: PaletteDragDropEventArgs.PaletteDragDropEventArgs()" );
		}
	
		/// <summary>
		/// Gets and sets the palette item type being dropped.
		/// </summary>
		public ePaletteItemType PaletteItemType
		{
			get
			{
				Trace.Write(eTraceLevel.TRACELEVEL_PROPERTIES, "Get the property PaletteItemType" );
				return mPaletteItemType;
			}
			set
			{
				Trace.Write(eTraceLevel.TRACELEVEL_PROPERTIES, "Set the property PaletteItemType" );
				// The item type can be changed after construction, unlike the mouse fields from
				// the base class.
				mPaletteItemType = value;
			}
		}
	}
}
