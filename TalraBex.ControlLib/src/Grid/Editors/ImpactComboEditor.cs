/*
 * Supplies a drop-down for choosing an issue impact in a grid column, with the three entries High,
 * Medium and Low. Each entry is coloured from CustomSettings.Colours. The constructor fills the
 * list through PopulateComboBox and hooks SelectionChanged, so the editor's own back and fore
 * colours follow the selected entry. SetGreyscales and SetColours recolour the existing entries in
 * place by reading each DataValue back as eIssueImpact, so they rely on the enum values that
 * PopulateComboBox stores. RefreshAppearance copies font data from a grid appearance onto both the
 * editor and its drop-down list.
 */
using System;
using TalraBex.Language;
using TalraBex.Utils.Trace;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Grid.Editors
{
  public class ImpactComboEditor : Infragistics.Win.UltraWinEditors.UltraComboEditor, ITalraBexColumnEditor
  {
    #region Contructors

    /// <summary>
    /// Constructor
    /// </summary>
    public ImpactComboEditor()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: ImpactComboEditor.ImpactComboEditor()");

      DropDownListWidth = -1;
      // Three visible items matches the three entries that PopulateComboBox adds, so the whole
      // list fits in the drop-down.
      MaxDropDownItems = 3;
      // The handler copies the selected entry's colours onto the editor itself, so the closed
      // editor shows the colour of the chosen impact.
      SelectionChanged += new System.EventHandler(ImpactComboEditor_SelectionChanged);
      PopulateComboBox();
      Trace.Write(eTraceLevel.FLOW, "Exit: ImpactComboEditor.ImpactComboEditor()");
    }
    #endregion

    #region IProjectXColumnEditor Members

    /// <summary>
    /// Refresh the appearance
    /// </summary>
    public void RefreshAppearance(Infragistics.Win.AppearanceBase xiAppearance, bool xiForceRefresh)
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: ImpactComboEditor.RefreshAppearance()");
      // A property cannot be passed by ref, so the editor's appearance is first taken into a
      // local. The same local is then pointed at the drop-down list's appearance so that both
      // receive the grid's font data.
      Infragistics.Win.AppearanceBase appearance = Appearance;
      GridEditorHelper.CopyAppearanceFontData(ref appearance, xiAppearance);
      appearance = ValueList.Appearance;
      GridEditorHelper.CopyAppearanceFontData(ref appearance, xiAppearance);
      Trace.Write(eTraceLevel.FLOW, "Exit: ImpactComboEditor.RefreshAppearance()");
    }

    /// <summary>
    /// Sets to greyscale
    /// </summary>
    public void SetGreyscales()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: ImpactComboEditor.SetGreyscales()");
      // Neither colour-mode method touches the editor's own Appearance, so a closed editor keeps
      // its old colours until the next selection change.
      for (int i = 0; i < Items.Count; i++)
      {
        // The cast needs each DataValue to be a boxed eIssueImpact, as stored by PopulateComboBox.
        // Entries whose value matches none of the three cases keep their colours.
        eIssueImpact itemIssueImpact = (eIssueImpact)Items[i].DataValue;
        switch (itemIssueImpact)
        {
          case eIssueImpact.Low:
            {
              // The mapping is the same as in SetColours (Low to green, Medium to orange, High to
              // red), but uses the greyscale variant of each pair.
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreyscaleGreen;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreyscaleGreenText;
              break;
            }
          case eIssueImpact.Medium:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreyscaleOrange;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreyscaleOrangeText;
              break;
            }
          case eIssueImpact.High:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreyscaleRed;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreyscaleRedText;
              break;
            }
        }
      }
      Trace.Write(eTraceLevel.FLOW, "Exit: ImpactComboEditor.SetGreyscales()");
    }

    /// <summary>
    /// Sets to colour
    /// </summary>
    public void SetColours()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: ImpactComboEditor.SetColours()");
      for (int i = 0; i < Items.Count; i++)
      {
        // These are the same colour pairs PopulateComboBox gives each impact, so SetGreyscales
        // followed by SetColours returns the entries to their starting look.
        eIssueImpact itemIssueImpact = (eIssueImpact)Items[i].DataValue;
        switch (itemIssueImpact)
        {
          case eIssueImpact.Low:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreen;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreenText;
              break;
            }
          case eIssueImpact.Medium:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusOrange;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusOrangeText;
              break;
            }
          case eIssueImpact.High:
            {
              Items[i].Appearance.BackColor = CustomSettings.Colours.ProjectStatusRed;
              Items[i].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusRedText;
              break;
            }
        }
      }
      Trace.Write(eTraceLevel.FLOW, "Exit: ImpactComboEditor.SetColours()");
    }

    #endregion

    #region Private Methods
    /// <summary>
    /// Sets up the Impact combobox
    /// </summary>
    public void PopulateComboBox()
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: ImpactComboEditor.PopulateComboBox()");
      // Clear out the Impact combo box and repopulate it
      Items.Clear();

      // Add High.
      Items.Add(eIssueImpact.High, TalraBex.Language.StringCache.Instance[StringId.ImpactHighTag]);
      // The Clear call above leaves the list empty, so the fixed indexes 0, 1 and 2 address High,
      // Medium and Low in that order. Repeated calls rebuild these three entries rather than
      // appending more.
      Items[0].Appearance.BackColor = CustomSettings.Colours.ProjectStatusRed;
      Items[0].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusRedText;

      // Add Medium.
      Items.Add(eIssueImpact.Medium, TalraBex.Language.StringCache.Instance[StringId.ImpactMediumTag]);
      Items[1].Appearance.BackColor = CustomSettings.Colours.ProjectStatusOrange;
      Items[1].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusOrangeText;

      // Add Low.
      Items.Add(eIssueImpact.Low, TalraBex.Language.StringCache.Instance[StringId.ImpactLowTag]);
      Items[2].Appearance.BackColor = CustomSettings.Colours.ProjectStatusGreen;
      Items[2].Appearance.ForeColor = CustomSettings.Colours.ProjectStatusGreenText;

      Trace.Write(eTraceLevel.FLOW, "Entry: ImpactComboEditor.PopulateComboBox()");
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Colour the Impact control to match the Impact selected
    /// </summary>
    private void ImpactComboEditor_SelectionChanged(object sender, System.EventArgs e)
    {
      Trace.Write(eTraceLevel.FLOW, "Entry: ImpactComboEditor.SelectionChanged()");
      // SelectedItem is null when the value matches no item; the colours then keep their last
      // values.
      if (SelectedItem != null)
      {
        // Colours are copied from the entry, so whatever SetGreyscales or SetColours last set on
        // the items is what the editor shows after a selection change.
        Appearance.BackColor = SelectedItem.Appearance.BackColor;
        Appearance.ForeColor = SelectedItem.Appearance.ForeColor;
      }
      Trace.Write(eTraceLevel.FLOW, "Exit : ImpactComboEditor.SelectionChanged()");
    }
    #endregion
  }
}
