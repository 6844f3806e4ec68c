/*
 * Adds keyboard handling to the application menu popup by routing Escape, Enter and arrow keys to
 * the toolbars manager ahead of normal dialog key processing.
 */
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	[ToolboxItem(false)]
    public class ApplicationMenuControlTrusted : ApplicationMenuControl
    {
        internal ApplicationMenuControlTrusted(ApplicationMenuAgent menuAgent) : base(menuAgent)
        {
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Modifier bits are stripped first, so Shift+Down, for example, is handled as Down.
            Keys keyCode = keyData & ~(Keys.Alt | Keys.Control | Keys.Shift);

            switch (keyCode)
            {
                case Keys.Escape:
                    // Escape is handed on only while the menu is open; when it is closed, the key
                    // falls through to base processing.
                    if (this.MenuAgent.IsOpen)
                    {
                        return this.MenuAgent.ToolbarsManager.ProcessEscapeKey(false);
                    }
                    break;
                case Keys.Enter:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    // The manager's result is returned directly, so base processing never runs for
                    // these keys.
                    return this.MenuAgent.ToolbarsManager.ProcessNavigationKey(keyCode, false);
            }

            return base.ProcessDialogKey(keyData);
        }
    }
}
