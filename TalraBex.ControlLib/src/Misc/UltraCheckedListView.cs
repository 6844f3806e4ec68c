/*
 * Makes a single-column list of check boxes in which one item's check state toggles when a click
 * both presses and releases over that same enabled item. MouseDown stores the item under the
 * pointer in a field. MouseUp then compares it with the item under the release point before it
 * flips Checked and Unchecked.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;

namespace TalraBex.ControlLib.Misc
{
    public class UltraCheckedListView : UltraListView
    {
        private UltraListViewItem mItemToSelect = null;

        public UltraCheckedListView() : base()
        {
            View = UltraListViewStyle.List;
            ViewSettingsList.CheckBoxStyle = CheckBoxStyle.CheckBox;
            // A zero image size leaves no room for item images, so each row shows only its check
            // box and text.
            ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
            ViewSettingsList.MultiColumn = false;

            MouseDown += new MouseEventHandler(UCLV_MouseDown);
            MouseUp += new MouseEventHandler(UCLV_MouseUp);
        }

        private void UCLV_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender is UltraListView)
            {
                mItemToSelect = ((UltraListView)sender).ItemFromPoint(new Point(e.X, e.Y));
            }
        }

        private void UCLV_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing over another item, or over empty space where ItemFromPoint gives null,
            // changes nothing. An Indeterminate state matches no case and is kept.
            if (sender is UltraListView && mItemToSelect == ((UltraListView)sender).ItemFromPoint(new Point(e.X, e.Y)) && mItemToSelect != null && mItemToSelect.Enabled)
            {
                switch (mItemToSelect.CheckState)
                {
                    case CheckState.Checked:
                        mItemToSelect.CheckState = CheckState.Unchecked;
                        break;
                    case CheckState.Unchecked:
                        mItemToSelect.CheckState = CheckState.Checked;
                        break;
                }
            }
        }
    }
}
