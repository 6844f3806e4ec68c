/*
 * Supplies a two-entry drop-down for choosing an issue status, Live or Resolved, in a grid column,
 * with each entry coloured from CustomSettings.Colours. The constructor fills the list through
 * PopulateComboBox and hooks SelectionChanged so that the editor takes on the selected entry's
 * colours. SetGreyscales and SetColours recolour the entries in place by reading each DataValue
 * back as eIssueStatus. RefreshAppearance copies grid font data onto the editor and its drop-down
 * list.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Grid.Editors
{
  public class IssueStatusComboEditor : Infragistics.Win.UltraWinEditors.UltraComboEditor, ITalraBexColumnEditor
  {
    #region Contructors

    /// <summary>
    /// Constructor
    /// </summary>
    public IssueStatusComboEditor()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: IssueStatusComboEditor.IssueStatusComboEditor()");

      DropDownListWidth = -1;
      // Two visible items matches the Live and Resolved entries, so the drop-down shows both.
      MaxDropDownItems = 2;
      // The handler mirrors the selected entry's back and fore colours onto the closed editor.
      SelectionChanged += new System.EventHandler(IssueStatusComboEditor_SelectionChanged);
      PopulateComboBox();
      Trace.Write(eTraceLevel.FLOW, "Exit: IssueStatusComboEditor.IssueStatusComboEditor()");
    }
    #endregion

    #region IProjectXColumnEditor Members

    /// <summary>
    /// Refresh the appearance
    /// </summary>
    public void RefreshAppearance(Infragistics.Win.AppearanceBase xiAppearance, bool xiForceRefresh)
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: IssueStatusComboEditor.RefreshAppearance()");
      // Since a property cannot be passed by ref, a local stands in for the editor's appearance
      // and is then reused for the drop-down list's appearance.
      Infragistics.Win.AppearanceBase appearance = Appearance;
      GridEditorHelper.CopyAppearanceFontData(ref appearance, xiAppearance);
      appearance = ValueList.Appearance;
      GridEditorHelper.CopyAppearanceFontData(ref appearance, xiAppearance);
      Trace.Write(eTraceLevel.FLOW, "Exit: IssueStatusComboEditor.RefreshAppearance()");
    }

    /// <summary>
    /// Sets to greyscale
    /// </summary>
    public void SetGreyscales()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: IssueStatusComboEditor.SetGreyscales()");
      // The editor's own Appearance is not updated here; it picks up item colours only when the
      // selection next changes.
      for (int i = 0; i < Items.Count; i++)
      {
        // The cast expects the boxed eIssueStatus values stored by PopulateComboBox. Entries with
        // any other status fall through the switch unchanged.
        eIssueStatus itemIssueStatus = (eIssueStatus)Items[i].DataValue;
        switch (itemIssueStatus)
        {

          case eIssueStatus.Resolved:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreyscaleOrange;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreyscaleOrangeText;
              break;
            }
          case eIssueStatus.Live:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreyscaleRed;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreyscaleRedText;
              break;
            }
        }
      }
      Trace.Write(eTraceLevel.FLOW, "Exit: IssueStatusComboEditor.SetGreyscales()");
    }

    /// <summary>
    /// Sets to colour
    /// </summary>
    public void SetColours()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: IssueStatusComboEditor.SetColours()");
      for (int i = 0; i < Items.Count; i++)
      {
        eIssueStatus itemIssueStatus = (eIssueStatus)Items[i].DataValue;
        switch (itemIssueStatus)
        {

          case eIssueStatus.Resolved:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreen;
              break;
            }
          case eIssueStatus.Live:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusRed;
              break;
            }
        }
      }
      Trace.Write(eTraceLevel.FLOW, "Exit: IssueStatusComboEditor.SetColours()");
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Sets up the Status combobox
    /// </summary>
    public void PopulateComboBox()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: IssueStatusComboEditor.PopulateComboBox()");
      // Clear out the Status combo box and repopulate it
      Items.Clear();

      // Add in details for live
      Items.Add(eIssueStatus.Live, TalraBex.Language.StringCache.Instance[StringId.IssueStatusLiveTag]);
      // The Clear call leaves the list empty, so index 0 is Live and index 1 is Resolved. Calling
      // this again rebuilds the same two entries instead of adding duplicates.
      Items[0].Appearance.BackColor = CustomSettings.Colours.ProjectStatusRed;
      Items[0].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusRedText;

      // Add in details for resolved
      Items.Add(eIssueStatus.Resolved, TalraBex.Language.StringCache.Instance[StringId.IssueStatusResolvedTag]);
      Items[1].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreen;
      Items[1].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreenText;

      Trace.Write(eTraceLevel.FLOW, "Entry: IssueStatusComboEditor.PopulateComboBox()");
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Colour the status control to match the Status selected
    /// </summary>
    private void IssueStatusComboEditor_SelectionChanged(object sender, System.EventArgs e)
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: IssueStatusComboEditor.SelectionChanged()");
      // SelectedItem is null when the value matches no item; the colours then keep their last
      // values.
      if (SelectedItem != null)
      {
        // Colours come from the item, so the most recent SetGreyscales or SetColours call decides
        // what the editor shows after a selection change.
        Appearance.BackColor = SelectedItem.Appearance.BackColor;
        Appearance.ForeColor = SelectedItem.Appearance.ForeColor;
      }
      Trace.Write(eTraceLevel.FLOW, "Exit : IssueStatusComboEditor.SelectionChanged()");
    }
    #endregion
  }
}
