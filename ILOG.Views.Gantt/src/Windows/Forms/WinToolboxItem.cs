/*
 * Tags a designer toolbox item as the Windows Forms variant by appending "(Winform)" to the
 * display name that the base ToolboxItem constructor sets.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.Serialization;

namespace ILOG.Views.Gantt.Windows.Forms {
	[Serializable]
    class WinToolboxItem: System.Drawing.Design.ToolboxItem {

	    static readonly string suffix = "(Winform)";
		public WinToolboxItem() : base() {
			this.UpdateDisplayName ();
		}

        public WinToolboxItem( System.Type type ) : base( type ) {
			this.UpdateDisplayName ();
        }

        WinToolboxItem(SerializationInfo info, StreamingContext context) {
            Deserialize(info, context);
        }

		/// <summary>
		/// Appends with a separating space, so "Chart" becomes "Chart (Winform)"; each call adds
		/// the suffix again.
		/// </summary>
		void UpdateDisplayName () {
			base.DisplayName = base.DisplayName + " " + WinToolboxItem.suffix;
		}
	}
}
