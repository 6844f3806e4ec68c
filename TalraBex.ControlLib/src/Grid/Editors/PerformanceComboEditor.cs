/*
 * Combo editor for a grid column that offers four performance ratings, each shown as an image and
 * a back colour with a blank caption. The list is built at construction. It is rebuilt whenever
 * RefreshAppearance copies new font settings in. The greyscale and colour switches required by
 * ITalraBexColumnEditor change nothing.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Utils.Trace;
using TalraBex.Common;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using System.Windows.Forms;

namespace TalraBex.ControlLib.Grid.Editors
{
    public partial class PerformanceComboEditor : UltraComboEditor, ITalraBexColumnEditor
    {
        #region Construction
        public PerformanceComboEditor()
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PerformanceComboEditor.PerformanceComboEditor()");

            //Required design call
            InitializeComponent();

            DropDownListWidth = -1;

            // The list must exist before first use, since RefreshAppearance only rebuilds it.
            PopulateComboBox();

            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PerformanceComboEditor.PerformanceComboEditor()");
        }
        #endregion

        #region ITalraBexColumnEditor Member Functions

        /// <summary>
        /// Left empty so the editor satisfies ITalraBexColumnEditor; the rating colours stay the
        /// same in greyscale mode.
        /// </summary>
        public void SetGreyscales()
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PerformanceComboEditor.SetGreyscales()");

            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PerformanceComboEditor.SetGreyscales()");
        }

        /// <summary>
        /// Also empty; nothing is recoloured when colours are switched back on.
        /// </summary>
        public void SetColours()
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PerformanceComboEditor.SetColours()");

            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PerformanceComboEditor.SetColours()");
        }

        public void RefreshAppearance(AppearanceBase xiAppearance, bool xiForceRefresh)
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PerformanceComboEditor.PerformanceComboEditor()");
            //Copy base font settings
            AppearanceBase lAppearance = base.Appearance;
            // Only font data is copied from the given appearance into the editor's own base
            // appearance.
            GridEditorHelper.CopyAppearanceFontData(ref lAppearance, xiAppearance);

            // The items are rebuilt after the font copy, so every entry is recreated with its
            // image and colour.
            PopulateComboBox();

            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PerformanceComboEditor.PerformanceComboEditor()");
        }
        #endregion

        #region Helper Functions
        public void PopulateComboBox()
        {
            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PerformanceComboEditor.PerformanceComboEditor()");

            // Clearing first stops repeated calls from adding duplicate entries, and the fixed
            // indexes 0 to 3 below rely on this.
            Items.Clear();
            // Uses the designer's 16 by 16 image list.
            base.ImageList = mImageList;

            //Add entries
            Items.Add(ePerformance.None, " ");
            // Each item's data value is the rating and its text a single space, so the image and
            // back colour carry the meaning.
            Items[0].Appearance.Image = PerformanceGraphics.NoneImage;
            Items[0].Appearance.BackColor = PerformanceGraphics.NoneColour;
            Items.Add(ePerformance.Good, " ");
            Items[1].Appearance.Image = PerformanceGraphics.GoodImage;
            Items[1].Appearance.BackColor = PerformanceGraphics.GoodColour;
            Items.Add(ePerformance.Neutral, " ");
            Items[2].Appearance.Image = PerformanceGraphics.NeutralImage;
            Items[2].Appearance.BackColor = PerformanceGraphics.NeutralColour;
            Items.Add(ePerformance.Bad, " ");
            Items[3].Appearance.Image = PerformanceGraphics.BadImage;
            Items[3].Appearance.BackColor = PerformanceGraphics.BadColour;

            Utils.Trace.Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: PerformanceComboEditor.PopulateComboBox()");
        }
        #endregion
    }
}
