// Stand-in for members of the toolbars manager (UltraToolbarsManager) that its partial source calls but does not hold:
// loading a saved layout (the counterpart of the first-commit SaveHelper), putting the toolbars of a side into its dock
// area, border widths, and the ShouldSerialize checks of the serializer, written from the callers.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	partial class UltraToolbarsManager
	{
		/// <summary>Reads a layout written by SaveHelper (binary or SOAP xml) and puts it in place of the current
		/// toolbars, tools and settings; the loaded toolbars are docked as they were saved.</summary>
		internal void LoadHelper(Stream stream, bool loadFromBinary)
		{
			StreamingContext context = new StreamingContext(StreamingContextStates.Persistence);
			IFormatter formatter;
			if (loadFromBinary)
			{
				BinaryFormatter binaryFormatter = new BinaryFormatter(null, context);
				binaryFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
				formatter = binaryFormatter;
			}
			else
			{
				SoapFormatter soapFormatter = new SoapFormatter(null, context);
				soapFormatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
				formatter = soapFormatter;
			}

			UltraToolbarsStreamer streamer = (UltraToolbarsStreamer)formatter.Deserialize(stream);

			// The current toolbars leave their dock areas; the loaded ones take their place.
			foreach (UltraToolbarsDockArea dockArea in this.dockAreas)
			{
				if (dockArea == null)
					continue;
				dockArea.DockRows.Clear();
				dockArea.RefreshDockAreaSize();
			}

			this.InitializeFrom(streamer);
			this.HookupDeserializedObjects();
			this.HookupAllSubObjects();

			if (this.dockAreaToolbarsInitialized)
			{
				for (int i = 0; i < 5; i++)
					this.AddToolbarsToDockArea((DockedPosition)i);
			}

			this.DirtyAllElements();
		}

		/// <summary>Puts the toolbars docked at the position into its dock area, row by row and column by column.</summary>
		internal void AddToolbarsToDockArea(DockedPosition dockedPosition)
		{
			ArrayList toolbars = new ArrayList();
			foreach (UltraToolbar toolbar in this.Toolbars)
				if (toolbar.DockedPosition == dockedPosition)
					toolbars.Add(toolbar);

			toolbars.Sort(new DockedOrderComparer());

			foreach (UltraToolbar toolbar in toolbars)
				this.AddToolbarToDockArea(toolbar, true);
		}

		/// <summary>Orders toolbars by docked row, then docked column.</summary>
		private class DockedOrderComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				UltraToolbar a = (UltraToolbar)x;
				UltraToolbar b = (UltraToolbar)y;
				int byRow = a.DockedRow.CompareTo(b.DockedRow);
				return byRow != 0 ? byRow : a.DockedColumn.CompareTo(b.DockedColumn);
			}
		}

		internal UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle borderStyle)
		{
			return DrawUtility.CalculateBorderWidths(borderStyle);
		}

		internal UIElementBorderWidths CalculateBorderWidths(UIElementBorderStyle borderStyle, Border3DSide sides)
		{
			return DrawUtility.CalculateBorderWidths(borderStyle, sides);
		}

		/// <summary>The control that has the focus on the form (looking into nested containers).</summary>
		internal static Control GetActiveControl(Form form)
		{
			if (form == null)
				return null;
			Control active = form.ActiveControl;
			ContainerControl container = active as ContainerControl;
			while (container != null && container.ActiveControl != null && container.ActiveControl != active)
			{
				active = container.ActiveControl;
				container = active as ContainerControl;
			}
			return active;
		}

		// The serializer writes a setting only when it differs from what its Reset method sets.
		internal bool ShouldSerializeLockToolbars() { return this.lockToolbars; }
		internal bool ShouldSerializeShowShortcutsInToolTips() { return this.showShortcutsInToolTips; }
		internal bool ShouldSerializeUseLargeImagesOnMenu() { return this.useLargeImagesOnMenu; }
		internal bool ShouldSerializeUseLargeImagesOnToolbar() { return this.useLargeImagesOnToolbar; }
	}
}
