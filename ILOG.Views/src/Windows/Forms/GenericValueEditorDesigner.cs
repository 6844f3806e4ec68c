/*
 * Limits design-time resizing of a GenericValueEditor: when its AutoSize is on, the designer
 * removes the top and bottom sizing handles so height cannot be dragged; otherwise it keeps the
 * base rules.
 */
using System.Runtime.CompilerServices;

using System.Windows.Forms;
using System.Windows.Forms.Design;
using ILOG.Views;

namespace ILOG.Views.Windows.Forms {
class GenericValueEditorDesigner : ControlDesigner
{
	public override SelectionRules SelectionRules
	{
		get {
			bool autoSize = ((GenericValueEditor)Control).AutoSize;
			if (!autoSize)
				return base.SelectionRules;
			return base.SelectionRules &
				~(SelectionRules.BottomSizeable |
				  SelectionRules.TopSizeable);
		}
	}
} // class GenericValueEditorDesigner
}
