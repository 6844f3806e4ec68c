/*
 * Renders the grid for printing and exports its rows as CSV, or as tab-separated text plus HTML
 * table rows, with small helpers for the active row, headers and column editors. Printing switches
 * custom column editors to greyscale unless colouration is COLOURED, hides row selectors, and
 * draws the grid's main UI element into a scaled bitmap. It then restores the selectors and editor
 * colours in a finally block. Both export methods skip hidden columns and order cells by each
 * header's VisiblePosition through a SortedList. They write a header row only while their output
 * is still empty, so repeated calls append rows beneath one header.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ILOG.Views.Gantt;
using Infragistics.Win.UltraWinDataSource;
using TalraBex.Utils.Trace;
using TalraBex.Utils.DrawItems;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Collections;
using TalraBex.ControlLib.Grid.Editors.Bullet;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.ConfigLibrary;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// Represents a control used to display projects
    /// </summary>
    public abstract partial class GridBase : TalraBexComplexControlBase, ICommittable, IUIElementDrawFilter, IEditableTextControl, ITextPasteTarget
    {
        #region SelectionChangedArgs Class

        /// <summary>
        /// Event data for a selection change, carrying a flag fixed at construction that tells
        /// handlers whether scrolling to the selection is requested.
        /// </summary>
        public class SelectionChangedArgs : EventArgs
        {
            readonly bool mRequestScroll;

            public bool RequestScroll
            {
                get { return mRequestScroll; }
            }

            public SelectionChangedArgs(bool xiRequestScroll)
            {
                mRequestScroll = xiRequestScroll;
            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Matches the shape of the DrawElement callback of IUIElementDrawFilter: a draw phase plus
        /// draw parameters passed by reference, returning a bool.
        /// </summary>
        private delegate bool DrawElementDelegate(DrawPhase drawPhase, ref UIElementDrawParams drawParams);

        #endregion

        #region TalraBexComplexControlBase Member Functions

        /// <summary>
		/// Called when we wish to print this control directly to the graphics canvas.
        /// e.g. on to a printer.
		/// </summary>
		/// <param name="xiGraphics">The Graphics Object.</param>
		/// <param name="xiTarget">The Rectangle area we need to draw the control into.</param>
        override public void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
        {
            Trace.Write(eTraceLevel.MESSAGE_INFO, "Entry: GridBase.PrintControl()");

            // The target is cleared to white first, so any area the scaled grid image leaves
            // uncovered prints blank.
            xiGraphics.FillRectangle(new SolidBrush(Color.White), xiTarget);
            try
            {
                // Row selectors are hidden and the selection cleared so neither appears on the
                // printout; the finally block turns the selectors back on even if drawing throws.
                mGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
                mGrid.Selected.Rows.Clear();

                // Only band 0's columns are visited, and only editors that implement
                // ITalraBexColumnEditor are switched to greyscale.
                if (ItemDrawDetailsBase.PrintingColouration != ePrintingColouration.COLOURED)
                {
                    foreach (UltraGridColumn lCol in mGrid.DisplayLayout.Bands[0].Columns)
                    {
                        if (lCol.EditorControl as ITalraBexColumnEditor != null)
                        {
                            (lCol.EditorControl as ITalraBexColumnEditor).SetGreyscales();
                        }
                    }
                }

                // Themes are turned off for the drawing and the earlier setting is put back
                // afterwards.
                bool lSupportThemes = mGrid.SupportThemes;
                mGrid.SupportThemes = false;

                using (Bitmap lImage = new Bitmap(xiTarget.Width, xiTarget.Height))
                {
                    using (Graphics lGraphics = Graphics.FromImage(lImage))
                    {
                        // Scales grid pixels onto the target independently per axis, e.g. an
                        // 800x600 grid printed into a 400x300 target gets a 0.5 by 0.5 transform.
                        lGraphics.ScaleTransform(xiTarget.Width / (float)mGrid.Width, xiTarget.Height / (float)mGrid.Height);
                        mGrid.MainUIElement.Draw(lGraphics, new Rectangle(Point.Empty, mGrid.Size), false, AlphaBlendMode.Standard);

                        xiGraphics.DrawImageUnscaled(lImage, xiTarget);
                    }
                }

                mGrid.SupportThemes = lSupportThemes;
            }
            finally
            {
                mGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;

                // Colours are restored on every band 0 custom editor whatever the colouration
                // setting, which also covers editors that were never switched to greyscale.
                foreach (UltraGridColumn lCol in mGrid.DisplayLayout.Bands[0].Columns)
                {
                    if (lCol.EditorControl as ITalraBexColumnEditor != null)
                    {
                        (lCol.EditorControl as ITalraBexColumnEditor).SetColours();
                    }
                }
            }

            Trace.Write(eTraceLevel.MESSAGE_INFO, "Entry: GridBase.PrintControl()");
        }

        #endregion

        #region Methods

        /// <summary>
        /// Maps the grid's active row, by its index, to the data object behind it; returns null
        /// when there is no grid or no active row.
        /// </summary>
        public IProjectDataObjectBaseRO GetActiveRowDataObject()
        {
            if (mGrid != null && mGrid.ActiveRow != null)
            {
                return GetDataObjectFromRowIndex(mGrid.ActiveRow.Index);
            }
            return null;
        }

        private void mGrid_BeforeRowRegionScroll(object sender, BeforeRowRegionScrollEventArgs e)
        {
            // Every row-region scroll the grid attempts is cancelled here.
            e.Cancel = true;
        }

        private void mGrid_Paint(object sender, PaintEventArgs e)
        {
            // The placeholder text is drawn only on the final page.
            if (mGrid != null && PageNumber == TotalPageNumber)
            {
                // Starts from the header height, so with no rows the text goes directly under the
                // column headers.
                int lHeaderHeight = HeaderHeight();

                if (mGrid.Rows != null && mGrid.Rows.Count > 0)
                {
                    UltraGridRow lRow = mGrid.GetRow(ChildRow.Last);
                    if (lRow != null)
                    {
                        UIElement lElement = lRow.GetUIElement();
                        if (lElement != null)
                        {
                            // With rows present, the text area starts at the bottom of the last
                            // row's on-screen element instead.
                            lHeaderHeight = lElement.Rect.Bottom;
                        }
                    }
                }

                using (Font lFont = ResizeManager.GetFont(mGrid.Font, false))
                {
                    using (StringFormat lFormat = new StringFormat())
                    {
                        lFormat.Alignment = StringAlignment.Center;
                        lFormat.LineAlignment = StringAlignment.Center;

                        int lTextHeight = (int)e.Graphics.MeasureString(ColumnHelper.GridPlaceHolderText, lFont, mGrid.Width, lFormat).Height;
                        // Draws only if the text fits below that point, allowing two pixels of
                        // slack: with the last row ending at 180, a 16-pixel text height and a
                        // 200-pixel grid, 196 < 202 so the text is centred in the 20-pixel strip
                        // from 180 down.
                        if (lHeaderHeight + lTextHeight < mGrid.Height + 2)
                        {
                            RectangleF lFillRect = new RectangleF(0, lHeaderHeight, mGrid.Width, mGrid.Height - lHeaderHeight);
                            e.Graphics.DrawString(ColumnHelper.GridPlaceHolderText, lFont, new SolidBrush(CustomSettings.Colours.Disabled), lFillRect, lFormat);
                        }
                    }
                }
            }
        }

        #endregion 

        #region RefreshColumnHeaders

        public void RefreshColumnHeaders()
        {
            foreach (UltraGridColumn lColumn in mGrid.DisplayLayout.Bands[0].Columns)
            {
                // Each column's key is turned into its column enum and the caption taken from the
                // control state, so captions follow the current titles for those columns.
                lColumn.Header.Caption = GridControlState.ColumnTitle(ColumnHelper.ColumnEnumFromString(lColumn.Key));
            }
        }
        #endregion

        #region OutputCSV

        public void OutputCSV(StreamWriter xiFile)
        {
            if ((mGrid.DisplayLayout != null) && (mGrid.DisplayLayout.Bands != null) && (mGrid.DisplayLayout.Bands.Count > 0)
             && (mGrid.DisplayLayout.Bands[0] != null))
            {
                // The header line is written only when the underlying stream is still empty, so
                // appending a second grid to the same file adds rows without repeating the header.
                if (xiFile.BaseStream.Length == 0)
                {
                    string lLine = "";
                    // SortedList orders captions by VisiblePosition, giving the on-screen column
                    // order; two visible columns with the same VisiblePosition would make Add
                    // throw an ArgumentException.
                    SortedList lList = new SortedList();
                    foreach (UltraGridColumn lCol in mGrid.DisplayLayout.Bands[0].Columns)
                    {
                        if (!lCol.Hidden)
                        {
                            lList.Add(lCol.Header.VisiblePosition, lCol.Header.Caption);
                        }
                    }

                    foreach (DictionaryEntry lEntry in lList)
                    {
                        lLine += String.Format("\"{0}\",", lEntry.Value.ToString());
                    }

                    // Drops the trailing comma, e.g. captions Name and Start give "Name","Start",
                    // becoming "Name","Start".
                    lLine = lLine.Remove(lLine.Length - 1, 1);
                    xiFile.WriteLine(lLine);
                }

                // Every row is exported, not just selected ones, and values use their plain
                // ToString form rather than the date and yes/no formatting of the clipboard
                // output.
                foreach (UltraGridRow lRow in mGrid.Rows)
                {
                    string lLine = "";
                    SortedList lList = new SortedList();
                    foreach (UltraGridCell lCell in lRow.Cells)
                    {
                        if (!lCell.Column.Hidden)
                        {
                            lList.Add(lCell.Column.Header.VisiblePosition, lCell.Value);
                        }
                    }

                    foreach (DictionaryEntry lEntry in lList)
                    {
                        string lValue = lEntry.Value.ToString();
                        // Embedded quotes are doubled per CSV convention, so He said "hi" is
                        // written as "He said ""hi""".
                        lValue = lValue.Replace("\"", "\"\"");
                        lLine += String.Format("\"{0}\",", lValue);
                    }

                    lLine = lLine.Remove(lLine.Length - 1, 1);
                    xiFile.WriteLine(lLine);
                }
            }
        }
        #endregion

        #region OutputSelectionInTextualFormats

        public void OutputSelectionInTextualFormats(StringBuilder xiText, StringBuilder xiHtml)
        {
            if ((mGrid.DisplayLayout != null) && (mGrid.DisplayLayout.Bands != null) && (mGrid.DisplayLayout.Bands.Count > 0)
            && (mGrid.DisplayLayout.Bands[0] != null))
            {
                // As with the CSV file, the header row is added only while the text builder is
                // empty, so rows from later calls share one header; the HTML builder is assumed to
                // be in step with the text one.
                if (xiText.Length == 0)
                {
                    xiHtml.Append("<tr>");
                    SortedList lList = new SortedList();
                    foreach (UltraGridColumn lCol in mGrid.DisplayLayout.Bands[0].Columns)
                    {
                        if (!lCol.Hidden)
                        {
                            lList.Add(lCol.Header.VisiblePosition, lCol.Header.Caption);
                        }
                    }

                    foreach (DictionaryEntry lEntry in lList)
                    {
                        xiText.AppendFormat("{0}\t", lEntry.Value.ToString());
                        xiHtml.AppendFormat("<td>{0}</td>", lEntry.Value.ToString());
                    }

                    xiText.Append(Environment.NewLine);
                    xiHtml.Append("</tr>");
                }

                foreach (UltraGridRow lRow in mGrid.Rows)
                {
                    // Unlike the CSV export, only selected rows are copied.
                    if (lRow.Selected)
                    {
                        StringBuilder lLineCol = new StringBuilder();
                        StringBuilder lLineHtml = new StringBuilder("<tr>");
                        SortedList lList = new SortedList();
                        foreach (UltraGridCell lCell in lRow.Cells)
                        {
                            if (!lCell.Column.Hidden)
                            {
                                lList.Add(lCell.Column.Header.VisiblePosition, lCell.Value);
                            }
                        }

                        foreach (DictionaryEntry lEntry in lList)
                        {
                            string lValue;

                            if (lEntry.Value is DateTime)
                            {
                                // Dates use the current culture's short date format and booleans
                                // become the localised yes and no strings, so pasted text matches
                                // what the grid's editors show.
                                lValue = ((DateTime)lEntry.Value).ToShortDateString();
                            }
                            else if (lEntry.Value is bool)
                            {
                                lValue = (bool)lEntry.Value ? StringCache.Instance["BooleanEditorYesTag"] : StringCache.Instance["BooleanEditorNoTag"];
                            }
                            else
                            {
                                lValue = lEntry.Value.ToString();
                            }

                            lLineCol.AppendFormat("{0}\t", lValue);
                            // Values go into the HTML cells exactly as they are, with no escaping
                            // of markup characters.
                            lLineHtml.AppendFormat("<td>{0}</td>", lValue);
                        }

                        // Remove the final tab.
                        lLineCol.Remove(lLineCol.Length - 1, 1);
                        // Each row is finished separately and then appended, so a row's text and
                        // HTML parts are added to the outputs together.
                        lLineHtml.Append("</tr>");

                        xiText.Append(lLineCol);
                        xiText.Append(Environment.NewLine);
                        xiHtml.Append(lLineHtml);
                    }
                }
            }
        }
        #endregion

        #region SelectedBulletCollectionAsString
        public string SelectedBulletCollectionAsString()
        {
            string lCollectionText = "";
            // Yields an empty string unless the active cell uses the bullet collection editor and
            // currently holds a BulletCollection.
            if (mGrid != null && mGrid.ActiveCell != null &&
                mGrid.ActiveCell.Column.Editor is BulletCollectionEditor &&
                mGrid.ActiveCell.Value is BulletCollection)
            {
                lCollectionText = ((BulletCollection)mGrid.ActiveCell.Value).ToString();
            }
            return lCollectionText;
        }
        #endregion

        #region RefreshEditorControls
        public void RefreshEditorControls()
        {
            // Does nothing when the grid, its layout or its bands are missing, or when there are
            // no bands.
            if (mGrid != null && mGrid.DisplayLayout != null && mGrid.DisplayLayout.Bands != null && mGrid.DisplayLayout.Bands.Count > 0)
            {
                foreach (UltraGridColumn lCol in mGrid.DisplayLayout.Bands[0].Columns)
                {
                    // Columns whose editor does not implement ITalraBexColumnEditor are skipped;
                    // the rest receive the layout's current appearance.
                    ITalraBexColumnEditor lColEditor = lCol.EditorControl as ITalraBexColumnEditor;
                    if (lColEditor != null)
                    {
                        lColEditor.RefreshAppearance(mGrid.DisplayLayout.Appearance, true);
                    }
                }
            }
        }
        #endregion
    }
}
