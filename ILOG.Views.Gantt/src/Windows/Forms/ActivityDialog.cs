/*
 * Edits one Gantt activity in a modal form: setting Activity fills the name, duration, date,
 * progress and note controls, the reservation and predecessor grids, and, for scheduling
 * activities, the advanced page with constraint and calendar. Grid edits go into two working lists
 * whose ListChanged events raise dirty flags, and control ValueChanged handlers raise per-field
 * flags, all cleared at the end of filling. On OK one undo macro wraps ValidateDialog, which
 * writes activity fields, then reservations, then constraints back to the model, inside a schedule
 * session when the model supports one. Closing unbinds the grids and drops the activity so the
 * form can be filled again.
 */
namespace ILOG.Views.Gantt.Windows.Forms {
  using System.Collections;
  using ILOG.Views.Gantt.Data;
  using ILOG.Views.Windows.Forms;
  using System;
  using System.Drawing;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Globalization;
  using ILOG.Views.Internal.Drawing;
  using ILOG.Views.Util;

  [DesignerAttribute("ILOG.Views.Windows.Forms.Design.DialogDesigner"), DesignTimeVisible(true), ToolboxItem(typeof(WinToolboxItem))]
  public class ActivityDialog : System.Windows.Forms.Form {
    /// <summary>
    /// The activity being edited. It is null until Activity is set and again after the dialog
    /// closes. FillDialog and the Validate methods read it without a null check, so they rely on it
    /// being set.
    /// </summary>
    private IActivity _activity;
    /// <summary>
    /// Working copies of the activity's reservations, bound to resourcesGrid. Each row points back
    /// to its model reservation through OriginalReservation, and a null link marks a row added in
    /// the grid.
    /// </summary>
    private EditedReservationList _reservations;
    /// <summary>
    /// Working copies of the links into the activity, bound to predecessorsGrid. A row with a null
    /// OriginalConstraint is a link added in the grid.
    /// </summary>
    private EditedConstraintList _constraints;
    public System.Windows.Forms.TabPage generalTab;
    public System.Windows.Forms.TabPage predecessorsTab;
    public System.Windows.Forms.TabPage resourcesTab;
    public System.Windows.Forms.TabPage notesTab;
    public System.Windows.Forms.TabControl tabControl;
    protected System.Windows.Forms.Label durationLabel;
    protected System.Windows.Forms.TextBox nameTextBox;
    protected System.Windows.Forms.Label nameLabel;
    public System.Windows.Forms.DateTimePicker finishDateTimePicker;
    public System.Windows.Forms.DateTimePicker startDateTimePicker;
    protected System.Windows.Forms.NumericUpDown percentCompleteUpDown;
    protected System.Windows.Forms.TextBox noteTextBox;
    protected TimeSpanUpDown durationTimeSpanUpDown;
    protected System.Windows.Forms.DataGrid resourcesGrid;
    private System.Windows.Forms.DataGridTableStyle resourceGridTableStyle;
    private DataGridComboBoxColumn nameColumn;
    private System.Windows.Forms.ContextMenu resourceContextMenu;
    private System.Windows.Forms.MenuItem removeResourceMenuItem;
    private SafeDataGridColumn unitsColumn;
    protected System.Windows.Forms.DataGrid predecessorsGrid;
    private System.Windows.Forms.DataGridTableStyle predecessorGridTableStyle;
    private DataGridComboBoxColumn predecessorNameColumn;
    private DataGridComboBoxColumn predecessorTypeColumn;
    private System.Windows.Forms.ContextMenu predecessorContextMenu;
    private System.Windows.Forms.MenuItem removePredecessorMenuItem;
    /// <summary>
    /// Raised by any ListChanged on _constraints and cleared once FillDialog has loaded the list.
    /// ValidateConstraints does nothing while it is false.
    /// </summary>
    private bool _constraintChanged;
    /// <summary>
    /// Same rule as _constraintChanged, for _reservations and ValidateReservations.
    /// </summary>
    private bool _reservationChanged;
    /// <summary>
    /// Read only in ActivityDialog_Load to add or remove the predecessors tab. It does not stop
    /// ValidateConstraints from running.
    /// </summary>
    private bool _canEditConstraints;
    private System.Windows.Forms.HelpProvider helpProvider;
    protected System.Windows.Forms.CheckBox milestoneCheckBox;
    protected System.Windows.Forms.Label finishLabel;
    protected System.Windows.Forms.Label startLabel;
    protected System.Windows.Forms.Label datesLabel;
    protected System.Windows.Forms.Label percentCompleteLabel;
    protected System.Windows.Forms.Label predecessorsLabel;
    protected System.Windows.Forms.Label resourcesLabel;
    protected System.Windows.Forms.Label notesLabel;
    protected System.Windows.Forms.Button buttonCancel;
    protected System.Windows.Forms.Button buttonOK;
    public TabPage advancedPage;
    protected Label constrainTaskLabel;
    private GroupBox groupBox3;
    protected Label calendarLabel;
    protected Label constraintDateLabel;
    protected Label constraintTypeLabel;
    protected System.Windows.Forms.DateTimePicker constraintDateEditor;
    protected System.Windows.Forms.ComboBox calendarComboBox;
    protected System.Windows.Forms.ComboBox constraintTypeComboBox;
    protected System.Windows.Forms.Label notApplicableLabel;
    /// <summary>
    /// Read only in ActivityDialog_Load to add or remove the resources tab.
    /// </summary>
    private bool _canEditReservations;
    protected GroupBox separator1;
    protected GroupBox separator2;
    /// <summary>
    /// FillDialog switches its MappingName so lags are shown only for scheduling activities.
    /// </summary>
    private DataGridLagColumn lagColumn;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Constructor
    /// </summary>
    public ActivityDialog() {

      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Overwrites the "ActivityDialog" name given in InitializeComponent.
      Name = string.Empty;
      // Both pickers use the Custom format set in InitializeComponent, so this resource string
      // decides what they display.
      string format = GanttResourceManager.GetString(CultureInfo.CurrentCulture, GanttResourceManager.ActivityDialogDateTimeFormat);
      startDateTimePicker.CustomFormat = format;
      finishDateTimePicker.CustomFormat = format;

      // Both start as true, matching the DefaultValue attributes on the two properties.
      _canEditConstraints = true;
      _canEditReservations = true;

      tabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
      _reservations = new EditedReservationList();
      // Subscribed once per form, so the Clear and Add calls in FillDialog also raise the dirty
      // flags, which FillDialog then resets.
      _reservations.ListChanged += ReservationsChanged;

      _constraints  = new EditedConstraintList();
      _constraints.ListChanged += ConstraintsChanged;

      // DataGrid picks a table style by the bound list's type name, so these must match the list
      // classes passed to SetDataBinding.
      resourceGridTableStyle.MappingName = typeof(EditedReservationList).Name;
      predecessorGridTableStyle.MappingName = typeof(EditedConstraintList).Name;
      // The name column takes the width left over. For example, a grid of 300, units 60 and row
      // header 20 gives 300 - 4 - 60 - 20 = 216.
      nameColumn.Width = resourcesGrid.Width - 4 - unitsColumn.Width - resourcesGrid.RowHeaderWidth;
      // The predecessor name column gets the rest of its grid after the type column. FillDialog
      // recomputes this width once it knows whether a lag column is shown.
      predecessorNameColumn.Width = predecessorsGrid.Width - 4 - predecessorTypeColumn.Width - resourcesGrid.RowHeaderWidth;
      // Link types can only be picked from the list, never typed.
      predecessorTypeColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      // Rows read the chosen link type back through ec.Type.Type in ValidateConstraints.
      predecessorTypeColumn.Combo.Items.AddRange(PrettyConstraintType.PrettyConstraintTypes);
      DrawUtil.XPLookForTabControl(tabControl);

      // The handler only reports a cancel that the control itself already decided.
      durationTimeSpanUpDown.Validating += new System.ComponentModel.CancelEventHandler(durationTimeSpanUpDown_Validating);
    }

    /// <summary>
    /// Redeclared so that ShouldSerializeClientSize below applies to this class in the designer.
    /// </summary>
    public new System.Drawing.Size ClientSize {
      get { return base.ClientSize; }
      set {base.ClientSize = value; }
    }

    /// <summary>
    /// The designer writes ClientSize only when it differs from the resource value.
    /// </summary>
    private bool ShouldSerializeClientSize() {
      // A new ResourceManager is built on each call and compared with the designer value stored
      // under "$this.ClientSize".
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActivityDialog));
      return (this.ClientSize != ((System.Drawing.Size)(resources.GetObject("$this.ClientSize"))));
    }

    /// <summary>
    /// Made browsable so the designer shows it, with ShouldSerializeText deciding whether it is
    /// written.
    /// </summary>
    [System.ComponentModel.Browsable(true)] public override string Text {
      get { return base.Text; }
      set {base.Text = value; }
    }

    /// <summary>
    /// The designer writes Text only when it differs from the resource value.
    /// </summary>
    private bool ShouldSerializeText() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActivityDialog));
      return (this.Text != resources.GetString("$this.Text"));
    }

    /// <summary>
    /// Any change counts, including the adds and clears done while filling.
    /// </summary>
    private void ConstraintsChanged(object source, ListChangedEventArgs e) {
      _constraintChanged = true;
    }

    private void ReservationsChanged(object source, ListChangedEventArgs e) {
      _reservationChanged = true;
    }

    /// <summary>
    /// The dialog is filled only when the activity and its model are non-null. A null activity is
    /// stored without refilling.
    /// </summary>
    [DefaultValue(null), Browsable(false)]
    public virtual IActivity Activity {
      get { return _activity; }
      set {
        _activity = value;
        // A non-null activity whose model is null is also stored, but the controls keep whatever
        // they showed before.
        if (_activity != null && _activity.GanttModel != null) {
          OnActivityChanged();
        }
      }
    }

    [Browsable(true), DefaultValue(true),
     Description("Indicates whether the user can edit the reservations of the edited activity."),
     Category("Behavior")]
    public bool CanEditReservations {
      // Takes effect only at the next Load of the form.
      get { return _canEditReservations; }
      set { _canEditReservations = value; }
    }

    [Browsable(true), DefaultValue(true),
     Description("Indicates whether the user can edit the predecessor constraints of the edited activity."),
     Category("Behavior")]
    public bool CanEditConstraints {
      get { return _canEditConstraints; }
      set { _canEditConstraints = value; }
    }

    /// <summary>
    /// An override that does not call the base leaves the controls unfilled.
    /// </summary>
    protected virtual void OnActivityChanged() {
      FillDialog();
    }

    /// <summary>
    /// Relies on _activity and its model being non-null, which the Activity setter checks. Controls
    /// are set first, then the two lists, then the type-specific parts, and the modification flags
    /// are cleared last.
    /// </summary>
    private void FillDialog() {
      IGanttModel model = _activity.GanttModel;
      nameTextBox.Text = _activity.Name;
      // Setting Value raises ValueChanged and so sets _durationModified, which is only reset at
      // the end of this method.
      durationTimeSpanUpDown.Value = _activity.Duration;
      // Reverse of the scaling in ValidateActivity: a WorkComplete of 0.4 shows as 40.
      percentCompleteUpDown.Value = (decimal)(_activity.WorkComplete*100);
      milestoneCheckBox.Checked = _activity.Milestone;
      noteTextBox.Text = _activity.Info;
      // These assignments also raise the start and finish modified flags until they are cleared
      // below.
      startDateTimePicker.Value = _activity.StartTime;
      finishDateTimePicker.Value = _activity.EndTime;
      // Only a summary that has children is treated as one. Its dates and duration are disabled.
      bool isSummary = _activity.IsSummary && _activity.ChildActivities.Count > 0;
      durationTimeSpanUpDown.Enabled = !isSummary;
      startDateTimePicker.Enabled = !isSummary;
      finishDateTimePicker.Enabled = !isSummary;

      // Each model reservation is wrapped, so grid edits do not touch the model until OK.
      _reservations.Clear();
      foreach (IReservation r in _activity.Reservations) {
        _reservations.Add(new EditedReservation(r));
      }
      // Filling the list fires ListChanged, so the flag is cleared afterwards. Otherwise every OK
      // would rewrite the reservations.
      _reservationChanged = false;

      nameColumn.Combo.Items.Clear();
      // Resources are offered as IResource objects, so a picked entry reaches er.Resource as an
      // IResource rather than as text.
      GetAllResources(model, nameColumn.Combo.Items);
      // Free typing is allowed here; a typed name that matches no resource creates one on OK.
      nameColumn.DropDownStyle = ComboBoxStyle.DropDown;

      predecessorNameColumn.Combo.Items.Clear();
      // The edited activity is excluded so it cannot be chosen as its own predecessor.
      GetAllActivities(model, predecessorNameColumn.Combo.Items, _activity);
      // Unlike the resources column this is DropDownList, so a predecessor is always an existing
      // activity object.
      predecessorNameColumn.DropDownStyle = ComboBoxStyle.DropDownList;

      if (_activity is SchedulingActivity) {
        lagColumn.MappingName = "Lag";
        // Here the name column also gives up the lag width. For example, grid 300, type 80, lag 60
        // and row header 20 give 300 - 4 - 80 - 60 - 20 = 136.
        predecessorNameColumn.Width = predecessorsGrid.Width - 4 - predecessorTypeColumn.Width - lagColumn.Width - resourcesGrid.RowHeaderWidth;
      } else {
        // Other activities get a mapping name other than Lag, and the name column takes the width
        // without any lag column.
        lagColumn.MappingName = "Foo";
        predecessorNameColumn.Width = predecessorsGrid.Width - 4 - predecessorTypeColumn.Width - resourcesGrid.RowHeaderWidth;
      }

      _constraints.Clear();
      // Only incoming links (ToConstraints) are listed, so this activity is always the target of
      // the rows.
      foreach (IConstraint c in _activity.ToConstraints) {
        _constraints.Add(new EditedConstraint(c));
      }
      // Cleared for the same reason as the reservation flag.
      _constraintChanged = false;

      // Bound only after both lists are filled. The table styles match because their MappingName
      // is the list type name.
      resourcesGrid.SetDataBinding(_reservations, null);
      predecessorsGrid.SetDataBinding(_constraints, null);
     
      if (_activity is SchedulingActivity) {
        SchedulingActivity sa = _activity as SchedulingActivity;
        durationTimeSpanUpDown.Converter = new WorkDurationConverter();
        // One spin step is one work day. For example, 480 minutes per day steps by 8 hours.
        durationTimeSpanUpDown.Increment = TimeSpan.FromMinutes(sa.GanttModel.MinutesPerDay);
        // Selecting the index fires SelectedIndexChanged, which shows or hides the date editor and
        // sets _constraintTypeModified, cleared at the end.
        constraintTypeComboBox.SelectedIndex = GetConstraintType(sa.Constraint);
        // MinValue means no constraint date is set, so the editor shows the start time.
        if (sa.ConstraintDate != DateTime.MinValue) {
          constraintDateEditor.Value = sa.ConstraintDate;
        } else {
          constraintDateEditor.Value = _activity.StartTime;
        }

        // Item 0 is the "none" entry from the designer. It is kept across refills, and index 0
        // always means a null calendar.
        object noneItem = calendarComboBox.Items[0];
        calendarComboBox.Items.Clear();
        calendarComboBox.Items.Add(noneItem);
        // Calendars go in as WorkCalendar objects so ValidateActivity can cast SelectedItem back.
        foreach (WorkCalendar calendar in sa.GanttModel.BaseCalendars) {
          calendarComboBox.Items.Add(calendar);
        }
        if(sa.Calendar == null) {
          calendarComboBox.SelectedIndex = 0;
        } else {
          calendarComboBox.SelectedItem = sa.Calendar;
        }
        // For summary scheduling activities the type cannot be changed, and ValidateActivity also
        // skips constraint writes for them.
        constraintTypeComboBox.Enabled = !sa.IsSummary;

        // Add appends, so a page removed by an earlier fill comes back as the last tab.
        if (!tabControl.TabPages.Contains(advancedPage)) {
          tabControl.TabPages.Add(advancedPage);
        }
      } else {
        // The converter is replaced only when it is a different kind, so one instance is kept
        // across fills.
        if (!(durationTimeSpanUpDown.Converter is PrettyTimeSpanConverter)) {
          durationTimeSpanUpDown.Converter = new PrettyTimeSpanConverter(); 
        }
        // Non-scheduling durations step by whole calendar days rather than work days.
        durationTimeSpanUpDown.Increment = TimeSpan.FromDays(1);
        if (tabControl.TabPages.Contains(advancedPage)) {
          tabControl.TabPages.Remove(advancedPage);
        }
      }
      // Setting the controls above fires their ValueChanged handlers, which raise these flags.
      // They are cleared last so that only later user edits count as modifications.
      _startDateModified = _durationModified = _endDateModified = false;
      _constraintTypeModified = _constraintDateModified = false;
    }

    /// <summary>
    /// Deleted rows are removed first, then kept rows are updated and new rows are created. Errors
    /// show a message and are rethrown to the caller.
    /// </summary>
    private void ValidateReservations() {
      // When the flag is false nothing runs, so an untouched grid leaves the model's reservations
      // as they were.
      if (_reservationChanged) {
        IGanttModel model = _activity.GanttModel;
        try {
          // First delete reservations that have been deleted
          ArrayList deleted = new ArrayList();
          // A model reservation that no row points to, by reference, was removed in the grid. For
          // example, with model reservations A and B and rows for A plus one new row, only B is
          // removed.
          foreach (IReservation r in _activity.Reservations) {
            bool found = true;
            foreach (EditedReservation er in _reservations) {
              if (er.OriginalReservation == r) {
                found = false;
                break;
              }
            }
            if (found) {
              deleted.Add(r);
            }
          }
          // Removal waits until the scan ends, so _activity.Reservations is not changed while it
          // is being enumerated.
          foreach (IReservation r in deleted) {
            model.Reservations.Remove(r);
          }

          // Then create or modify reservations
          foreach (EditedReservation er in _reservations) {
            IReservation r = er.OriginalReservation;
            if (r != null) {
              // Is an existing reservation
              bool reservationDeleted = false;
              // The Resource cell holds either an IResource picked from the list or typed text. A
              // blank or whitespace-only entry removes the reservation.
              if (r.Resource != er.Resource) {
                // Modified reservation
                if (er.Resource == null || (er.Resource is string && ((string)er.Resource).Trim().Length == 0)) {
                  // Deleted reservation
                  model.Reservations.Remove(r);
                  reservationDeleted = true;
                } else if (er.Resource is IResource) {
                  r.Resource = (IResource)er.Resource;
                } else {
                  string name = ((string)er.Resource).Trim();
                  // Typed text is matched by name, and an unknown name creates a resource. If none
                  // can be obtained, the reservation keeps its old resource.
                  IResource resource = FindOrCreateResource(model, name);
                  if (resource != null) {
                    r.Resource = resource;
                  }
                }
              }
              // Units are skipped for a reservation just removed above.
              if (!reservationDeleted && er.Units != r.Units) {
                r.Units = er.Units;
              }
            } else {
              // Is a new reservation
              IResource resource = null;
              // A new row with no resource or with blank text is dropped, because
              // FindOrCreateResource gives null for an empty trimmed name.
              if (er.Resource is IResource) {
                resource = (IResource)er.Resource;
              } else if (er.Resource != null) {
                string name = ((string)er.Resource).Trim();
                resource = FindOrCreateResource(model, name);
              }
              if (resource != null) {
                // If the model returns no reservation or no resource, the row is dropped without
                // an error.
                IReservation reservation = model.NewReservation(_activity, resource);
                if (reservation != null) {
                  reservation.Units = er.Units;
                  model.Reservations.Add(reservation);
                }
              }
            }
          }
        } catch (Exception) {
          // The dialog title is the caption. The rethrow lets okButton_Click roll back the undo
          // macro.
          MessageBox.Show(this, "Error during validation of reservations.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          throw;
        }
      }
    }

    /// <summary>
    /// Rows are matched to existing links by reference through OriginalConstraint. Removals run
    /// before additions, so a link removed and re-added in the grid does not trip the duplicate
    /// check. A BadConstraintPathException is reported here and not rethrown.
    /// </summary>
    private void ValidateConstraints() {
      // Same guard as for reservations: untouched rows leave the model's links alone.
      if (_constraintChanged) {
        IGanttModel model = _activity.GanttModel;
        try {
          // First delete constraints that have been deleted
          ArrayList deleted = new ArrayList();
          // Matching is by reference, as for reservations. A link with no row pointing at it was
          // removed in the grid.
          foreach (IConstraint c in _activity.ToConstraints) {
            bool found = true;
            foreach (EditedConstraint ec in _constraints) {
              if (ec.OriginalConstraint == c) {
                found = false;
                break;
              }
            }
            if (found) {
              deleted.Add(c);
            }
          }
          foreach (IConstraint c in deleted) {
            model.Constraints.Remove(c);
          }
          // Then create or modify constraints
          foreach (EditedConstraint ec in _constraints) {
            // oper is the chosen predecessor, and the edited activity is always the target of any
            // link built below.
            IActivity oper = ec.Activity;
            ConstraintType type = ec.Type.Type;
            IConstraint c = ec.OriginalConstraint;
            if (c != null) {
              // Is an existing constraint
              if (c.FromActivity != oper) {
                // Modified constraint
                model.Constraints.Remove(c);
                // A new link is built only if the removal actually took the old one out of the
                // model.
                if (oper != null
                    && !model.Constraints.Contains(c)
                    && !ConstraintAlreadyExist(oper, type)) {
                  IConstraint nc = model.NewConstraint(oper, _activity, type);
                  if (nc != null) {
                    // LagFormat is set before Lag, and GetLag is given the link the lag is stored
                    // on.
                    if (nc is SchedulingConstraint) {
                      (nc as SchedulingConstraint).LagFormat = ec.LagFormat;
                      (nc as SchedulingConstraint).Lag = ec.GetLag(nc as SchedulingConstraint);
                    }
                    model.Constraints.Add(nc);
                  }
                }
              } else {
                // Same predecessor: the type and lag are updated in place, and the link is not
                // removed.
                if (c.Type != type) {
                  c.Type = type;
                }
                if (c is SchedulingConstraint) {
                  (c as SchedulingConstraint).LagFormat = ec.LagFormat;
                  (c as SchedulingConstraint).Lag = ec.GetLag(c as SchedulingConstraint);
                }
              }
            } else if (oper != null && !ConstraintAlreadyExist(oper, type)) {
              // Is a new constraint
              IConstraint nc = model.NewConstraint(oper, _activity, type);
              // A null from NewConstraint drops the row without an error.
              if (nc != null) {
                if (nc is SchedulingConstraint) {
                  (nc as SchedulingConstraint).LagFormat = ec.LagFormat;
                  (nc as SchedulingConstraint).Lag = ec.GetLag(nc as SchedulingConstraint);
                }
                model.Constraints.Add(nc);
              }
            }
          }
        } catch (BadConstraintPathException) {
          // After this message the method returns normally, so okButton_Click ends the macro with
          // the changes made before the exception. Other exception types are not caught and reach
          // the rollback.
          MessageBox.Show(this, GanttResourceManager.GetString("ActivityDialog.BadConstraintPathMessage"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }

    /// <summary>
    /// This scans the live ToConstraints, including links added earlier in the same pass, so two
    /// rows with the same predecessor and type give a single link.
    /// </summary>
    private bool ConstraintAlreadyExist(IActivity from, ConstraintType type) {
      foreach(IConstraint c in _activity.ToConstraints) {
        if(c.FromActivity == from && c.Type == type) {
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Only one date is applied. A changed start date wins, and the finish date is used only when
    /// the start was not modified. Duration is applied after the dates, and only if the user
    /// changed it.
    /// </summary>
    private void ValidateActivity() {
      IGanttModel model = _activity.GanttModel;
      try {
        string name = nameTextBox.Text;
        if (!name.Equals(_activity.Name)) {
          _activity.Name = name;
        }
        // The control holds 0 to 100 and the activity stores a fraction: 75 becomes 0.75.
        _activity.WorkComplete = (float)percentCompleteUpDown.Value / 100;
        // Milestone and WorkComplete are written on every OK, even when unchanged.
        _activity.Milestone = milestoneCheckBox.Checked;
        // When the start flag is set but the picker equals the current start, this test fails and
        // a modified finish date is applied instead.
        if (_startDateModified && !_activity.StartTime.Equals(startDateTimePicker.Value)) {
          _activity.StartTime = startDateTimePicker.Value;
        } else if (_endDateModified) {
          if (!_activity.EndTime.Equals(finishDateTimePicker.Value)) {
            _activity.EndTime = finishDateTimePicker.Value;
          }
        }
        // The cast relies on the control editing a TimeSpan, as EditedType in InitializeComponent
        // sets.
        if (_durationModified && _activity.Duration != (TimeSpan)durationTimeSpanUpDown.Value) {
          _activity.Duration = (TimeSpan)durationTimeSpanUpDown.Value;
        }
        if (!_activity.Info.Equals(noteTextBox.Text)) {
          _activity.Info = noteTextBox.Text;
        }

        if (_activity is SchedulingActivity) {
          SchedulingActivity sa = Activity as SchedulingActivity;
          // For a summary activity the constraint type and date are left unchanged.
          if (!sa.IsSummary) {
            if (_constraintDateModified) {
              // The date is written whenever its editor changed after filling, even if the chosen
              // type hides the editor.
              sa.ConstraintDate = constraintDateEditor.Value;
            }
            if (_constraintTypeModified) {
              sa.Constraint = GetConstraintType(constraintTypeComboBox.SelectedIndex);
            }
          }
          // Index 0 is the "none" entry and clears the calendar.
          if (calendarComboBox.SelectedIndex == 0) {
            sa.Calendar = null;
          } else {
            sa.Calendar = (WorkCalendar)calendarComboBox.SelectedItem;
          }
        }
      } catch (Exception) {
        MessageBox.Show(this, "Error during validation of activity properties.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        // Rethrown so okButton_Click can roll back the undo macro.
        throw;
      }
    }

    /// <summary>
    /// Indexes must follow the item order of constraintTypeComboBox. Any other index falls back to
    /// AsSoonAsPossible.
    /// </summary>
    private ActivityConstraintType GetConstraintType(int index) {
      switch (index) {
      case 0:
        return ActivityConstraintType.AsSoonAsPossible;
      case 1:
        return ActivityConstraintType.AsLateAsPossible;
      case 2:
        return ActivityConstraintType.StartNoEarlierThan;
      case 3:
        return ActivityConstraintType.FinishNoEarlierThan;
      case 4:
        return ActivityConstraintType.StartNoLaterThan;
      case 5:
        return ActivityConstraintType.FinishNoLaterThan;
      case 6:
        return ActivityConstraintType.StartOn;
      case 7:
        return ActivityConstraintType.FinishOn;
      default:
        return ActivityConstraintType.AsSoonAsPossible;
      }
    }

    /// <summary>
    /// Inverse of the index mapping above. Unknown types map to index 0.
    /// </summary>
    private int GetConstraintType(ActivityConstraintType type) {
      switch (type) {
      case ActivityConstraintType.AsSoonAsPossible:
        return 0;
      case ActivityConstraintType.AsLateAsPossible:
        return 1;
      case ActivityConstraintType.StartNoEarlierThan:
        return 2;
      case ActivityConstraintType.FinishNoEarlierThan:
        return 3;
      case ActivityConstraintType.StartNoLaterThan:
        return 4;
      case ActivityConstraintType.FinishNoLaterThan:
        return 5;
      case ActivityConstraintType.StartOn:
        return 6;
      case ActivityConstraintType.FinishOn:
        return 7;
      default:
        return 0;
      }
    }

    /// <summary>
    /// The three steps run in this order inside one schedule session when the model is a
    /// ProjectSchedulingModel. The finally block ends the session even if a step throws.
    /// </summary>
    protected virtual void ValidateDialog() {
      // The catch only rethrows. The finally ends the session before okButton_Click rolls back the
      // macro.
      try {
        if (_activity.GanttModel is ProjectSchedulingModel) {
          (_activity.GanttModel as ProjectSchedulingModel).BeginScheduleSession();
        }
        ValidateActivity();
        ValidateReservations();
        ValidateConstraints();
      } catch (Exception) {
        throw;
      } finally {
        if (_activity.GanttModel is ProjectSchedulingModel) {
          (_activity.GanttModel as ProjectSchedulingModel).EndScheduleSession();
        }
      }
    }

    /// <summary>
    /// Names match exactly and case-sensitively. A null or empty name gives null. A new resource is
    /// returned only if the model kept it after Add.
    /// </summary>
    private IResource FindOrCreateResource(IGanttModel model, string name) {
      IResource found = null;
      if (name == null || name.Length == 0) {
        return null;
      }
      foreach (IResource ir in model.Resources) {
        if (ir.Name == name) {
          found = ir;
          break;
        }
      }
      if (found == null) {
        found = model.NewResource();
        if (found != null) {
          found.Name = name;
          model.Resources.Add(found);
          // Add may not keep the resource, so Contains is checked before returning it.
          if (!model.Resources.Contains(found)) {
            found = null;
          }
        }
      }
      return found;
    }

    /// <summary>
    /// Depth-first over the activity tree. Unnamed activities and the excluded one are skipped, but
    /// their children are still visited.
    /// </summary>
    private void GetAllActivities(IActivity activity, IList res, IActivity exclude) {
      if (activity != exclude && activity.Name != null && activity.Name.Length != 0) {
        res.Add(activity);
      }
      foreach (IActivity a in activity.ChildActivities) {
        GetAllActivities(a, res, exclude);
      }
    }

    private void GetAllActivities(IGanttModel model, IList res, IActivity exclude) {
      // Only top-level activities are iterated here, and the recursive overload descends into
      // their children.
      foreach (IActivity a in model.Activities) {
        GetAllActivities(a, res, exclude);
      }
    }

    /// <summary>
    /// Depth-first over the resource tree. Unnamed resources are skipped, but their children are
    /// still visited.
    /// </summary>
    private void GetAllResources(IResource resource, IList res) {
      if (resource.Name != null && resource.Name.Length != 0) {
        res.Add(resource);
      }
      foreach (IResource r in resource.ChildResources) {
        GetAllResources(r, res);
      }
    }

    private void GetAllResources(IGanttModel model, IList res) {
      // Only top-level resources are iterated here, and the recursive overload descends into their
      // children.
      foreach (IResource r in model.Resources) {
        GetAllResources(r, res);
      }
    }

    /// <summary>
    /// Only designer components are disposed here. Child controls are disposed by base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    #pragma warning disable 1591
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActivityDialog));
      this.tabControl = new System.Windows.Forms.TabControl();
      this.generalTab = new System.Windows.Forms.TabPage();
      this.milestoneCheckBox = new System.Windows.Forms.CheckBox();
      this.durationTimeSpanUpDown = new TimeSpanUpDown();
      this.durationLabel = new System.Windows.Forms.Label();
      this.nameTextBox = new System.Windows.Forms.TextBox();
      this.nameLabel = new System.Windows.Forms.Label();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.finishLabel = new System.Windows.Forms.Label();
      this.startLabel = new System.Windows.Forms.Label();
      this.finishDateTimePicker = new System.Windows.Forms.DateTimePicker();
      this.startDateTimePicker = new System.Windows.Forms.DateTimePicker();
      this.separator1 = new System.Windows.Forms.GroupBox();
      this.datesLabel = new System.Windows.Forms.Label();
      this.percentCompleteUpDown = new System.Windows.Forms.NumericUpDown();
      this.percentCompleteLabel = new System.Windows.Forms.Label();
      this.separator2 = new System.Windows.Forms.GroupBox();
      this.predecessorsTab = new System.Windows.Forms.TabPage();
      this.predecessorsGrid = new System.Windows.Forms.DataGrid();
      this.predecessorContextMenu = new System.Windows.Forms.ContextMenu();
      this.removePredecessorMenuItem = new System.Windows.Forms.MenuItem();
      this.predecessorGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
      this.predecessorNameColumn = new DataGridComboBoxColumn();
      this.predecessorTypeColumn = new DataGridComboBoxColumn();
      this.lagColumn = new DataGridLagColumn();
      this.predecessorsLabel = new System.Windows.Forms.Label();
      this.resourcesTab = new System.Windows.Forms.TabPage();
      this.resourcesGrid = new System.Windows.Forms.DataGrid();
      this.resourceContextMenu = new System.Windows.Forms.ContextMenu();
      this.removeResourceMenuItem = new System.Windows.Forms.MenuItem();
      this.resourceGridTableStyle = new System.Windows.Forms.DataGridTableStyle();
      this.nameColumn = new DataGridComboBoxColumn();
      this.unitsColumn = new SafeDataGridColumn();
      this.resourcesLabel = new System.Windows.Forms.Label();
      this.advancedPage = new System.Windows.Forms.TabPage();
      this.notApplicableLabel = new System.Windows.Forms.Label();
      this.constraintTypeComboBox = new System.Windows.Forms.ComboBox();
      this.calendarComboBox = new System.Windows.Forms.ComboBox();
      this.calendarLabel = new System.Windows.Forms.Label();
      this.constraintDateLabel = new System.Windows.Forms.Label();
      this.constraintTypeLabel = new System.Windows.Forms.Label();
      this.constraintDateEditor = new System.Windows.Forms.DateTimePicker();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.constrainTaskLabel = new System.Windows.Forms.Label();
      this.notesTab = new System.Windows.Forms.TabPage();
      this.notesLabel = new System.Windows.Forms.Label();
      this.noteTextBox = new System.Windows.Forms.TextBox();
      this.helpProvider = new System.Windows.Forms.HelpProvider();
      this.tabControl.SuspendLayout();
      this.generalTab.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.percentCompleteUpDown)).BeginInit();
      this.predecessorsTab.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.predecessorsGrid)).BeginInit();
      this.resourcesTab.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.resourcesGrid)).BeginInit();
      this.advancedPage.SuspendLayout();
      this.notesTab.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl
      // 
      this.tabControl.AccessibleDescription = ((string)(resources.GetObject("tabControl.AccessibleDescription")));
      this.tabControl.AccessibleName = ((string)(resources.GetObject("tabControl.AccessibleName")));
      this.tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl.Alignment")));
      this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
      this.tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl.Appearance")));
      this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
      this.tabControl.Controls.Add(this.generalTab);
      this.tabControl.Controls.Add(this.predecessorsTab);
      this.tabControl.Controls.Add(this.resourcesTab);
      this.tabControl.Controls.Add(this.advancedPage);
      this.tabControl.Controls.Add(this.notesTab);
      this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
      this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
      this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
      this.helpProvider.SetHelpKeyword(this.tabControl, resources.GetString("tabControl.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.tabControl, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("tabControl.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.tabControl, resources.GetString("tabControl.HelpString"));
      this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
      this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
      this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
      this.tabControl.Name = "tabControl";
      this.tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl.Padding")));
      this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
      this.tabControl.SelectedIndex = 0;
      this.helpProvider.SetShowHelp(this.tabControl, ((bool)(resources.GetObject("tabControl.ShowHelp"))));
      this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
      this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
      this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
      this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
      this.tabControl.Text = resources.GetString("tabControl.Text");
      this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
      this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedTabChanged);
      // 
      // generalTab
      // 
      this.generalTab.AccessibleDescription = ((string)(resources.GetObject("generalTab.AccessibleDescription")));
      this.generalTab.AccessibleName = ((string)(resources.GetObject("generalTab.AccessibleName")));
      this.generalTab.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("generalTab.Anchor")));
      this.generalTab.AutoScroll = ((bool)(resources.GetObject("generalTab.AutoScroll")));
      this.generalTab.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("generalTab.AutoScrollMargin")));
      this.generalTab.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("generalTab.AutoScrollMinSize")));
      this.generalTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("generalTab.BackgroundImage")));
      this.generalTab.Controls.Add(this.milestoneCheckBox);
      this.generalTab.Controls.Add(this.durationTimeSpanUpDown);
      this.generalTab.Controls.Add(this.durationLabel);
      this.generalTab.Controls.Add(this.nameTextBox);
      this.generalTab.Controls.Add(this.nameLabel);
      this.generalTab.Controls.Add(this.buttonCancel);
      this.generalTab.Controls.Add(this.buttonOK);
      this.generalTab.Controls.Add(this.finishLabel);
      this.generalTab.Controls.Add(this.startLabel);
      this.generalTab.Controls.Add(this.finishDateTimePicker);
      this.generalTab.Controls.Add(this.startDateTimePicker);
      this.generalTab.Controls.Add(this.separator1);
      this.generalTab.Controls.Add(this.datesLabel);
      this.generalTab.Controls.Add(this.percentCompleteUpDown);
      this.generalTab.Controls.Add(this.percentCompleteLabel);
      this.generalTab.Controls.Add(this.separator2);
      this.generalTab.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("generalTab.Dock")));
      this.generalTab.Enabled = ((bool)(resources.GetObject("generalTab.Enabled")));
      this.generalTab.Font = ((System.Drawing.Font)(resources.GetObject("generalTab.Font")));
      this.helpProvider.SetHelpKeyword(this.generalTab, resources.GetString("generalTab.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.generalTab, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("generalTab.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.generalTab, resources.GetString("generalTab.HelpString"));
      this.generalTab.ImageIndex = ((int)(resources.GetObject("generalTab.ImageIndex")));
      this.generalTab.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("generalTab.ImeMode")));
      this.generalTab.Location = ((System.Drawing.Point)(resources.GetObject("generalTab.Location")));
      this.generalTab.Name = "generalTab";
      this.generalTab.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("generalTab.RightToLeft")));
      this.helpProvider.SetShowHelp(this.generalTab, ((bool)(resources.GetObject("generalTab.ShowHelp"))));
      this.generalTab.Size = ((System.Drawing.Size)(resources.GetObject("generalTab.Size")));
      this.generalTab.TabIndex = ((int)(resources.GetObject("generalTab.TabIndex")));
      this.generalTab.Text = resources.GetString("generalTab.Text");
      this.generalTab.ToolTipText = resources.GetString("generalTab.ToolTipText");
      this.generalTab.Visible = ((bool)(resources.GetObject("generalTab.Visible")));
      // 
      // milestoneCheckBox
      // 
      this.milestoneCheckBox.AccessibleDescription = resources.GetString("milestoneCheckBox.AccessibleDescription");
      this.milestoneCheckBox.AccessibleName = resources.GetString("milestoneCheckBox.AccessibleName");
      this.milestoneCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("milestoneCheckBox.Anchor")));
      this.milestoneCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("milestoneCheckBox.Appearance")));
      this.milestoneCheckBox.BackColor = System.Drawing.Color.Transparent;
      this.milestoneCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("milestoneCheckBox.BackgroundImage")));
      this.milestoneCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("milestoneCheckBox.CheckAlign")));
      this.milestoneCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("milestoneCheckBox.Dock")));
      this.milestoneCheckBox.Enabled = ((bool)(resources.GetObject("milestoneCheckBox.Enabled")));
      this.milestoneCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("milestoneCheckBox.FlatStyle")));
      this.milestoneCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("milestoneCheckBox.Font")));
      this.helpProvider.SetHelpKeyword(this.milestoneCheckBox, resources.GetString("milestoneCheckBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.milestoneCheckBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("milestoneCheckBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.milestoneCheckBox, resources.GetString("milestoneCheckBox.HelpString"));
      this.milestoneCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("milestoneCheckBox.Image")));
      this.milestoneCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("milestoneCheckBox.ImageAlign")));
      this.milestoneCheckBox.ImageIndex = ((int)(resources.GetObject("milestoneCheckBox.ImageIndex")));
      this.milestoneCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("milestoneCheckBox.ImeMode")));
      this.milestoneCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("milestoneCheckBox.Location")));
      this.milestoneCheckBox.Name = "milestoneCheckBox";
      this.milestoneCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("milestoneCheckBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.milestoneCheckBox, ((bool)(resources.GetObject("milestoneCheckBox.ShowHelp"))));
      this.milestoneCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("milestoneCheckBox.Size")));
      this.milestoneCheckBox.TabIndex = ((int)(resources.GetObject("milestoneCheckBox.TabIndex")));
      this.milestoneCheckBox.Text = resources.GetString("milestoneCheckBox.Text");
      this.milestoneCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("milestoneCheckBox.TextAlign")));
      this.milestoneCheckBox.Visible = ((bool)(resources.GetObject("milestoneCheckBox.Visible")));
      // 
      // durationTimeSpanUpDown
      // 
      this.durationTimeSpanUpDown.AccessibleDescription = resources.GetString("durationTimeSpanUpDown.AccessibleDescription");
      this.durationTimeSpanUpDown.AccessibleName = resources.GetString("durationTimeSpanUpDown.AccessibleName");
      this.durationTimeSpanUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("durationTimeSpanUpDown.Anchor")));
      this.durationTimeSpanUpDown.AutoScroll = ((bool)(resources.GetObject("durationTimeSpanUpDown.AutoScroll")));
      this.durationTimeSpanUpDown.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("durationTimeSpanUpDown.AutoScrollMargin")));
      this.durationTimeSpanUpDown.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("durationTimeSpanUpDown.AutoScrollMinSize")));
      this.durationTimeSpanUpDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("durationTimeSpanUpDown.BackgroundImage")));
      this.durationTimeSpanUpDown.BorderStyle = ((System.Windows.Forms.BorderStyle)(resources.GetObject("durationTimeSpanUpDown.BorderStyle")));
      this.durationTimeSpanUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("durationTimeSpanUpDown.Dock")));
      this.durationTimeSpanUpDown.EditedType = typeof(System.TimeSpan);
      this.durationTimeSpanUpDown.Enabled = ((bool)(resources.GetObject("durationTimeSpanUpDown.Enabled")));
      this.durationTimeSpanUpDown.Font = ((System.Drawing.Font)(resources.GetObject("durationTimeSpanUpDown.Font")));
      this.durationTimeSpanUpDown.Format = resources.GetString("durationTimeSpanUpDown.Format");
      this.helpProvider.SetHelpKeyword(this.durationTimeSpanUpDown, resources.GetString("durationTimeSpanUpDown.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.durationTimeSpanUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("durationTimeSpanUpDown.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.durationTimeSpanUpDown, resources.GetString("durationTimeSpanUpDown.HelpString"));
      this.durationTimeSpanUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("durationTimeSpanUpDown.ImeMode")));
      this.durationTimeSpanUpDown.Location = ((System.Drawing.Point)(resources.GetObject("durationTimeSpanUpDown.Location")));
      this.durationTimeSpanUpDown.Name = "durationTimeSpanUpDown";
      this.durationTimeSpanUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("durationTimeSpanUpDown.RightToLeft")));
      this.helpProvider.SetShowHelp(this.durationTimeSpanUpDown, ((bool)(resources.GetObject("durationTimeSpanUpDown.ShowHelp"))));
      this.durationTimeSpanUpDown.ShowUpDownButton = true;
      this.durationTimeSpanUpDown.Size = ((System.Drawing.Size)(resources.GetObject("durationTimeSpanUpDown.Size")));
      this.durationTimeSpanUpDown.TabIndex = ((int)(resources.GetObject("durationTimeSpanUpDown.TabIndex")));
      this.durationTimeSpanUpDown.Text = resources.GetString("durationTimeSpanUpDown.Text");
      this.durationTimeSpanUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("durationTimeSpanUpDown.TextAlign")));
      this.durationTimeSpanUpDown.Visible = ((bool)(resources.GetObject("durationTimeSpanUpDown.Visible")));
      this.durationTimeSpanUpDown.ValueChanged += new ValueChangedEventHandler(this.durationTimeSpanUpDown_ValueChanged);
      // 
      // durationLabel
      // 
      this.durationLabel.AccessibleDescription = resources.GetString("durationLabel.AccessibleDescription");
      this.durationLabel.AccessibleName = resources.GetString("durationLabel.AccessibleName");
      this.durationLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("durationLabel.Anchor")));
      this.durationLabel.AutoSize = ((bool)(resources.GetObject("durationLabel.AutoSize")));
      this.durationLabel.BackColor = System.Drawing.Color.Transparent;
      this.durationLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("durationLabel.Dock")));
      this.durationLabel.Enabled = ((bool)(resources.GetObject("durationLabel.Enabled")));
      this.durationLabel.Font = ((System.Drawing.Font)(resources.GetObject("durationLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.durationLabel, resources.GetString("durationLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.durationLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("durationLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.durationLabel, resources.GetString("durationLabel.HelpString"));
      this.durationLabel.Image = ((System.Drawing.Image)(resources.GetObject("durationLabel.Image")));
      this.durationLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("durationLabel.ImageAlign")));
      this.durationLabel.ImageIndex = ((int)(resources.GetObject("durationLabel.ImageIndex")));
      this.durationLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("durationLabel.ImeMode")));
      this.durationLabel.Location = ((System.Drawing.Point)(resources.GetObject("durationLabel.Location")));
      this.durationLabel.Name = "durationLabel";
      this.durationLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("durationLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.durationLabel, ((bool)(resources.GetObject("durationLabel.ShowHelp"))));
      this.durationLabel.Size = ((System.Drawing.Size)(resources.GetObject("durationLabel.Size")));
      this.durationLabel.TabIndex = ((int)(resources.GetObject("durationLabel.TabIndex")));
      this.durationLabel.Text = resources.GetString("durationLabel.Text");
      this.durationLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("durationLabel.TextAlign")));
      this.durationLabel.Visible = ((bool)(resources.GetObject("durationLabel.Visible")));
      // 
      // nameTextBox
      // 
      this.nameTextBox.AccessibleDescription = resources.GetString("nameTextBox.AccessibleDescription");
      this.nameTextBox.AccessibleName = resources.GetString("nameTextBox.AccessibleName");
      this.nameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("nameTextBox.Anchor")));
      this.nameTextBox.AutoSize = ((bool)(resources.GetObject("nameTextBox.AutoSize")));
      this.nameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("nameTextBox.BackgroundImage")));
      this.nameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("nameTextBox.Dock")));
      this.nameTextBox.Enabled = ((bool)(resources.GetObject("nameTextBox.Enabled")));
      this.nameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("nameTextBox.Font")));
      this.helpProvider.SetHelpKeyword(this.nameTextBox, resources.GetString("nameTextBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.nameTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nameTextBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.nameTextBox, resources.GetString("nameTextBox.HelpString"));
      this.nameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("nameTextBox.ImeMode")));
      this.nameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("nameTextBox.Location")));
      this.nameTextBox.MaxLength = ((int)(resources.GetObject("nameTextBox.MaxLength")));
      this.nameTextBox.Multiline = ((bool)(resources.GetObject("nameTextBox.Multiline")));
      this.nameTextBox.Name = "nameTextBox";
      this.nameTextBox.PasswordChar = ((char)(resources.GetObject("nameTextBox.PasswordChar")));
      this.nameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("nameTextBox.RightToLeft")));
      this.nameTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("nameTextBox.ScrollBars")));
      this.helpProvider.SetShowHelp(this.nameTextBox, ((bool)(resources.GetObject("nameTextBox.ShowHelp"))));
      this.nameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("nameTextBox.Size")));
      this.nameTextBox.TabIndex = ((int)(resources.GetObject("nameTextBox.TabIndex")));
      this.nameTextBox.Text = resources.GetString("nameTextBox.Text");
      this.nameTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("nameTextBox.TextAlign")));
      this.nameTextBox.Visible = ((bool)(resources.GetObject("nameTextBox.Visible")));
      this.nameTextBox.WordWrap = ((bool)(resources.GetObject("nameTextBox.WordWrap")));
      // 
      // nameLabel
      // 
      this.nameLabel.AccessibleDescription = resources.GetString("nameLabel.AccessibleDescription");
      this.nameLabel.AccessibleName = resources.GetString("nameLabel.AccessibleName");
      this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("nameLabel.Anchor")));
      this.nameLabel.AutoSize = ((bool)(resources.GetObject("nameLabel.AutoSize")));
      this.nameLabel.BackColor = System.Drawing.Color.Transparent;
      this.nameLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("nameLabel.Dock")));
      this.nameLabel.Enabled = ((bool)(resources.GetObject("nameLabel.Enabled")));
      this.nameLabel.Font = ((System.Drawing.Font)(resources.GetObject("nameLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.nameLabel, resources.GetString("nameLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.nameLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("nameLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.nameLabel, resources.GetString("nameLabel.HelpString"));
      this.nameLabel.Image = ((System.Drawing.Image)(resources.GetObject("nameLabel.Image")));
      this.nameLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("nameLabel.ImageAlign")));
      this.nameLabel.ImageIndex = ((int)(resources.GetObject("nameLabel.ImageIndex")));
      this.nameLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("nameLabel.ImeMode")));
      this.nameLabel.Location = ((System.Drawing.Point)(resources.GetObject("nameLabel.Location")));
      this.nameLabel.Name = "nameLabel";
      this.nameLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("nameLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.nameLabel, ((bool)(resources.GetObject("nameLabel.ShowHelp"))));
      this.nameLabel.Size = ((System.Drawing.Size)(resources.GetObject("nameLabel.Size")));
      this.nameLabel.TabIndex = ((int)(resources.GetObject("nameLabel.TabIndex")));
      this.nameLabel.Text = resources.GetString("nameLabel.Text");
      this.nameLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("nameLabel.TextAlign")));
      this.nameLabel.Visible = ((bool)(resources.GetObject("nameLabel.Visible")));
      // 
      // buttonCancel
      // 
      this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
      this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
      this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
      this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
      this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
      this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
      this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
      this.helpProvider.SetHelpKeyword(this.buttonCancel, resources.GetString("buttonCancel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.buttonCancel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonCancel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.buttonCancel, resources.GetString("buttonCancel.HelpString"));
      this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
      this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
      this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
      this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
      this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.buttonCancel, ((bool)(resources.GetObject("buttonCancel.ShowHelp"))));
      this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
      this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
      this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
      this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
      this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
      // 
      // buttonOK
      // 
      this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
      this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
      this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
      this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
      this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
      this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
      this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
      this.helpProvider.SetHelpKeyword(this.buttonOK, resources.GetString("buttonOK.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.buttonOK, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("buttonOK.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.buttonOK, resources.GetString("buttonOK.HelpString"));
      this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
      this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
      this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
      this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
      this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
      this.helpProvider.SetShowHelp(this.buttonOK, ((bool)(resources.GetObject("buttonOK.ShowHelp"))));
      this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
      this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
      this.buttonOK.Text = resources.GetString("buttonOK.Text");
      this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
      this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
      this.buttonOK.Click += new System.EventHandler(this.okButton_Click);
      // 
      // finishLabel
      // 
      this.finishLabel.AccessibleDescription = resources.GetString("finishLabel.AccessibleDescription");
      this.finishLabel.AccessibleName = resources.GetString("finishLabel.AccessibleName");
      this.finishLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("finishLabel.Anchor")));
      this.finishLabel.AutoSize = ((bool)(resources.GetObject("finishLabel.AutoSize")));
      this.finishLabel.BackColor = System.Drawing.Color.Transparent;
      this.finishLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("finishLabel.Dock")));
      this.finishLabel.Enabled = ((bool)(resources.GetObject("finishLabel.Enabled")));
      this.finishLabel.Font = ((System.Drawing.Font)(resources.GetObject("finishLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.finishLabel, resources.GetString("finishLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.finishLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("finishLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.finishLabel, resources.GetString("finishLabel.HelpString"));
      this.finishLabel.Image = ((System.Drawing.Image)(resources.GetObject("finishLabel.Image")));
      this.finishLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("finishLabel.ImageAlign")));
      this.finishLabel.ImageIndex = ((int)(resources.GetObject("finishLabel.ImageIndex")));
      this.finishLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("finishLabel.ImeMode")));
      this.finishLabel.Location = ((System.Drawing.Point)(resources.GetObject("finishLabel.Location")));
      this.finishLabel.Name = "finishLabel";
      this.finishLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("finishLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.finishLabel, ((bool)(resources.GetObject("finishLabel.ShowHelp"))));
      this.finishLabel.Size = ((System.Drawing.Size)(resources.GetObject("finishLabel.Size")));
      this.finishLabel.TabIndex = ((int)(resources.GetObject("finishLabel.TabIndex")));
      this.finishLabel.Text = resources.GetString("finishLabel.Text");
      this.finishLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("finishLabel.TextAlign")));
      this.finishLabel.Visible = ((bool)(resources.GetObject("finishLabel.Visible")));
      // 
      // startLabel
      // 
      this.startLabel.AccessibleDescription = resources.GetString("startLabel.AccessibleDescription");
      this.startLabel.AccessibleName = resources.GetString("startLabel.AccessibleName");
      this.startLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startLabel.Anchor")));
      this.startLabel.AutoSize = ((bool)(resources.GetObject("startLabel.AutoSize")));
      this.startLabel.BackColor = System.Drawing.Color.Transparent;
      this.startLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startLabel.Dock")));
      this.startLabel.Enabled = ((bool)(resources.GetObject("startLabel.Enabled")));
      this.startLabel.Font = ((System.Drawing.Font)(resources.GetObject("startLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.startLabel, resources.GetString("startLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.startLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("startLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.startLabel, resources.GetString("startLabel.HelpString"));
      this.startLabel.Image = ((System.Drawing.Image)(resources.GetObject("startLabel.Image")));
      this.startLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startLabel.ImageAlign")));
      this.startLabel.ImageIndex = ((int)(resources.GetObject("startLabel.ImageIndex")));
      this.startLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startLabel.ImeMode")));
      this.startLabel.Location = ((System.Drawing.Point)(resources.GetObject("startLabel.Location")));
      this.startLabel.Name = "startLabel";
      this.startLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.startLabel, ((bool)(resources.GetObject("startLabel.ShowHelp"))));
      this.startLabel.Size = ((System.Drawing.Size)(resources.GetObject("startLabel.Size")));
      this.startLabel.TabIndex = ((int)(resources.GetObject("startLabel.TabIndex")));
      this.startLabel.Text = resources.GetString("startLabel.Text");
      this.startLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startLabel.TextAlign")));
      this.startLabel.Visible = ((bool)(resources.GetObject("startLabel.Visible")));
      // 
      // finishDateTimePicker
      // 
      this.finishDateTimePicker.AccessibleDescription = resources.GetString("finishDateTimePicker.AccessibleDescription");
      this.finishDateTimePicker.AccessibleName = resources.GetString("finishDateTimePicker.AccessibleName");
      this.finishDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("finishDateTimePicker.Anchor")));
      this.finishDateTimePicker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("finishDateTimePicker.BackgroundImage")));
      this.finishDateTimePicker.CalendarFont = ((System.Drawing.Font)(resources.GetObject("finishDateTimePicker.CalendarFont")));
      this.finishDateTimePicker.CustomFormat = "";
      this.finishDateTimePicker.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("finishDateTimePicker.Dock")));
      this.finishDateTimePicker.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("finishDateTimePicker.DropDownAlign")));
      this.finishDateTimePicker.Enabled = ((bool)(resources.GetObject("finishDateTimePicker.Enabled")));
      this.finishDateTimePicker.Font = ((System.Drawing.Font)(resources.GetObject("finishDateTimePicker.Font")));
      this.finishDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.helpProvider.SetHelpKeyword(this.finishDateTimePicker, resources.GetString("finishDateTimePicker.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.finishDateTimePicker, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("finishDateTimePicker.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.finishDateTimePicker, resources.GetString("finishDateTimePicker.HelpString"));
      this.finishDateTimePicker.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("finishDateTimePicker.ImeMode")));
      this.finishDateTimePicker.Location = ((System.Drawing.Point)(resources.GetObject("finishDateTimePicker.Location")));
      this.finishDateTimePicker.Name = "finishDateTimePicker";
      this.finishDateTimePicker.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("finishDateTimePicker.RightToLeft")));
      this.helpProvider.SetShowHelp(this.finishDateTimePicker, ((bool)(resources.GetObject("finishDateTimePicker.ShowHelp"))));
      this.finishDateTimePicker.Size = ((System.Drawing.Size)(resources.GetObject("finishDateTimePicker.Size")));
      this.finishDateTimePicker.TabIndex = ((int)(resources.GetObject("finishDateTimePicker.TabIndex")));
      this.finishDateTimePicker.Visible = ((bool)(resources.GetObject("finishDateTimePicker.Visible")));
      this.finishDateTimePicker.ValueChanged += new System.EventHandler(this.finishDateTimePicker_ValueChanged);
      // 
      // startDateTimePicker
      // 
      this.startDateTimePicker.AccessibleDescription = resources.GetString("startDateTimePicker.AccessibleDescription");
      this.startDateTimePicker.AccessibleName = resources.GetString("startDateTimePicker.AccessibleName");
      this.startDateTimePicker.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startDateTimePicker.Anchor")));
      this.startDateTimePicker.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startDateTimePicker.BackgroundImage")));
      this.startDateTimePicker.CalendarFont = ((System.Drawing.Font)(resources.GetObject("startDateTimePicker.CalendarFont")));
      this.startDateTimePicker.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startDateTimePicker.Dock")));
      this.startDateTimePicker.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("startDateTimePicker.DropDownAlign")));
      this.startDateTimePicker.Enabled = ((bool)(resources.GetObject("startDateTimePicker.Enabled")));
      this.startDateTimePicker.Font = ((System.Drawing.Font)(resources.GetObject("startDateTimePicker.Font")));
      this.startDateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
      this.helpProvider.SetHelpKeyword(this.startDateTimePicker, resources.GetString("startDateTimePicker.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.startDateTimePicker, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("startDateTimePicker.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.startDateTimePicker, resources.GetString("startDateTimePicker.HelpString"));
      this.startDateTimePicker.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startDateTimePicker.ImeMode")));
      this.startDateTimePicker.Location = ((System.Drawing.Point)(resources.GetObject("startDateTimePicker.Location")));
      this.startDateTimePicker.Name = "startDateTimePicker";
      this.startDateTimePicker.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startDateTimePicker.RightToLeft")));
      this.helpProvider.SetShowHelp(this.startDateTimePicker, ((bool)(resources.GetObject("startDateTimePicker.ShowHelp"))));
      this.startDateTimePicker.Size = ((System.Drawing.Size)(resources.GetObject("startDateTimePicker.Size")));
      this.startDateTimePicker.TabIndex = ((int)(resources.GetObject("startDateTimePicker.TabIndex")));
      this.startDateTimePicker.Visible = ((bool)(resources.GetObject("startDateTimePicker.Visible")));
      this.startDateTimePicker.ValueChanged += new System.EventHandler(this.startDateTimePicker_ValueChanged);
      // 
      // separator1
      // 
      this.separator1.AccessibleDescription = resources.GetString("separator1.AccessibleDescription");
      this.separator1.AccessibleName = resources.GetString("separator1.AccessibleName");
      this.separator1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("separator1.Anchor")));
      this.separator1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("separator1.BackgroundImage")));
      this.separator1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("separator1.Dock")));
      this.separator1.Enabled = ((bool)(resources.GetObject("separator1.Enabled")));
      this.separator1.Font = ((System.Drawing.Font)(resources.GetObject("separator1.Font")));
      this.helpProvider.SetHelpKeyword(this.separator1, resources.GetString("separator1.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.separator1, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("separator1.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.separator1, resources.GetString("separator1.HelpString"));
      this.separator1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("separator1.ImeMode")));
      this.separator1.Location = ((System.Drawing.Point)(resources.GetObject("separator1.Location")));
      this.separator1.Name = "separator1";
      this.separator1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("separator1.RightToLeft")));
      this.helpProvider.SetShowHelp(this.separator1, ((bool)(resources.GetObject("separator1.ShowHelp"))));
      this.separator1.Size = ((System.Drawing.Size)(resources.GetObject("separator1.Size")));
      this.separator1.TabIndex = ((int)(resources.GetObject("separator1.TabIndex")));
      this.separator1.TabStop = false;
      this.separator1.Text = resources.GetString("separator1.Text");
      this.separator1.Visible = ((bool)(resources.GetObject("separator1.Visible")));
      // 
      // datesLabel
      // 
      this.datesLabel.AccessibleDescription = resources.GetString("datesLabel.AccessibleDescription");
      this.datesLabel.AccessibleName = resources.GetString("datesLabel.AccessibleName");
      this.datesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("datesLabel.Anchor")));
      this.datesLabel.AutoSize = ((bool)(resources.GetObject("datesLabel.AutoSize")));
      this.datesLabel.BackColor = System.Drawing.Color.Transparent;
      this.datesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("datesLabel.Dock")));
      this.datesLabel.Enabled = ((bool)(resources.GetObject("datesLabel.Enabled")));
      this.datesLabel.Font = ((System.Drawing.Font)(resources.GetObject("datesLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.datesLabel, resources.GetString("datesLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.datesLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("datesLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.datesLabel, resources.GetString("datesLabel.HelpString"));
      this.datesLabel.Image = ((System.Drawing.Image)(resources.GetObject("datesLabel.Image")));
      this.datesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("datesLabel.ImageAlign")));
      this.datesLabel.ImageIndex = ((int)(resources.GetObject("datesLabel.ImageIndex")));
      this.datesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("datesLabel.ImeMode")));
      this.datesLabel.Location = ((System.Drawing.Point)(resources.GetObject("datesLabel.Location")));
      this.datesLabel.Name = "datesLabel";
      this.datesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("datesLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.datesLabel, ((bool)(resources.GetObject("datesLabel.ShowHelp"))));
      this.datesLabel.Size = ((System.Drawing.Size)(resources.GetObject("datesLabel.Size")));
      this.datesLabel.TabIndex = ((int)(resources.GetObject("datesLabel.TabIndex")));
      this.datesLabel.Text = resources.GetString("datesLabel.Text");
      this.datesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("datesLabel.TextAlign")));
      this.datesLabel.Visible = ((bool)(resources.GetObject("datesLabel.Visible")));
      // 
      // percentCompleteUpDown
      // 
      this.percentCompleteUpDown.AccessibleDescription = resources.GetString("percentCompleteUpDown.AccessibleDescription");
      this.percentCompleteUpDown.AccessibleName = resources.GetString("percentCompleteUpDown.AccessibleName");
      this.percentCompleteUpDown.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("percentCompleteUpDown.Anchor")));
      this.percentCompleteUpDown.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("percentCompleteUpDown.Dock")));
      this.percentCompleteUpDown.Enabled = ((bool)(resources.GetObject("percentCompleteUpDown.Enabled")));
      this.percentCompleteUpDown.Font = ((System.Drawing.Font)(resources.GetObject("percentCompleteUpDown.Font")));
      this.helpProvider.SetHelpKeyword(this.percentCompleteUpDown, resources.GetString("percentCompleteUpDown.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.percentCompleteUpDown, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("percentCompleteUpDown.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.percentCompleteUpDown, resources.GetString("percentCompleteUpDown.HelpString"));
      this.percentCompleteUpDown.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("percentCompleteUpDown.ImeMode")));
      this.percentCompleteUpDown.Location = ((System.Drawing.Point)(resources.GetObject("percentCompleteUpDown.Location")));
      this.percentCompleteUpDown.Name = "percentCompleteUpDown";
      this.percentCompleteUpDown.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("percentCompleteUpDown.RightToLeft")));
      this.helpProvider.SetShowHelp(this.percentCompleteUpDown, ((bool)(resources.GetObject("percentCompleteUpDown.ShowHelp"))));
      this.percentCompleteUpDown.Size = ((System.Drawing.Size)(resources.GetObject("percentCompleteUpDown.Size")));
      this.percentCompleteUpDown.TabIndex = ((int)(resources.GetObject("percentCompleteUpDown.TabIndex")));
      this.percentCompleteUpDown.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("percentCompleteUpDown.TextAlign")));
      this.percentCompleteUpDown.ThousandsSeparator = ((bool)(resources.GetObject("percentCompleteUpDown.ThousandsSeparator")));
      this.percentCompleteUpDown.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("percentCompleteUpDown.UpDownAlign")));
      this.percentCompleteUpDown.Visible = ((bool)(resources.GetObject("percentCompleteUpDown.Visible")));
      // 
      // percentCompleteLabel
      // 
      this.percentCompleteLabel.AccessibleDescription = resources.GetString("percentCompleteLabel.AccessibleDescription");
      this.percentCompleteLabel.AccessibleName = resources.GetString("percentCompleteLabel.AccessibleName");
      this.percentCompleteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("percentCompleteLabel.Anchor")));
      this.percentCompleteLabel.AutoSize = ((bool)(resources.GetObject("percentCompleteLabel.AutoSize")));
      this.percentCompleteLabel.BackColor = System.Drawing.Color.Transparent;
      this.percentCompleteLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("percentCompleteLabel.Dock")));
      this.percentCompleteLabel.Enabled = ((bool)(resources.GetObject("percentCompleteLabel.Enabled")));
      this.percentCompleteLabel.Font = ((System.Drawing.Font)(resources.GetObject("percentCompleteLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.percentCompleteLabel, resources.GetString("percentCompleteLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.percentCompleteLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("percentCompleteLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.percentCompleteLabel, resources.GetString("percentCompleteLabel.HelpString"));
      this.percentCompleteLabel.Image = ((System.Drawing.Image)(resources.GetObject("percentCompleteLabel.Image")));
      this.percentCompleteLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("percentCompleteLabel.ImageAlign")));
      this.percentCompleteLabel.ImageIndex = ((int)(resources.GetObject("percentCompleteLabel.ImageIndex")));
      this.percentCompleteLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("percentCompleteLabel.ImeMode")));
      this.percentCompleteLabel.Location = ((System.Drawing.Point)(resources.GetObject("percentCompleteLabel.Location")));
      this.percentCompleteLabel.Name = "percentCompleteLabel";
      this.percentCompleteLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("percentCompleteLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.percentCompleteLabel, ((bool)(resources.GetObject("percentCompleteLabel.ShowHelp"))));
      this.percentCompleteLabel.Size = ((System.Drawing.Size)(resources.GetObject("percentCompleteLabel.Size")));
      this.percentCompleteLabel.TabIndex = ((int)(resources.GetObject("percentCompleteLabel.TabIndex")));
      this.percentCompleteLabel.Text = resources.GetString("percentCompleteLabel.Text");
      this.percentCompleteLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("percentCompleteLabel.TextAlign")));
      this.percentCompleteLabel.Visible = ((bool)(resources.GetObject("percentCompleteLabel.Visible")));
      // 
      // separator2
      // 
      this.separator2.AccessibleDescription = resources.GetString("separator2.AccessibleDescription");
      this.separator2.AccessibleName = resources.GetString("separator2.AccessibleName");
      this.separator2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("separator2.Anchor")));
      this.separator2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("separator2.BackgroundImage")));
      this.separator2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("separator2.Dock")));
      this.separator2.Enabled = ((bool)(resources.GetObject("separator2.Enabled")));
      this.separator2.Font = ((System.Drawing.Font)(resources.GetObject("separator2.Font")));
      this.helpProvider.SetHelpKeyword(this.separator2, resources.GetString("separator2.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.separator2, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("separator2.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.separator2, resources.GetString("separator2.HelpString"));
      this.separator2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("separator2.ImeMode")));
      this.separator2.Location = ((System.Drawing.Point)(resources.GetObject("separator2.Location")));
      this.separator2.Name = "separator2";
      this.separator2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("separator2.RightToLeft")));
      this.helpProvider.SetShowHelp(this.separator2, ((bool)(resources.GetObject("separator2.ShowHelp"))));
      this.separator2.Size = ((System.Drawing.Size)(resources.GetObject("separator2.Size")));
      this.separator2.TabIndex = ((int)(resources.GetObject("separator2.TabIndex")));
      this.separator2.TabStop = false;
      this.separator2.Text = resources.GetString("separator2.Text");
      this.separator2.Visible = ((bool)(resources.GetObject("separator2.Visible")));
      // 
      // predecessorsTab
      // 
      this.predecessorsTab.AccessibleDescription = ((string)(resources.GetObject("predecessorsTab.AccessibleDescription")));
      this.predecessorsTab.AccessibleName = ((string)(resources.GetObject("predecessorsTab.AccessibleName")));
      this.predecessorsTab.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("predecessorsTab.Anchor")));
      this.predecessorsTab.AutoScroll = ((bool)(resources.GetObject("predecessorsTab.AutoScroll")));
      this.predecessorsTab.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("predecessorsTab.AutoScrollMargin")));
      this.predecessorsTab.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("predecessorsTab.AutoScrollMinSize")));
      this.predecessorsTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("predecessorsTab.BackgroundImage")));
      this.predecessorsTab.Controls.Add(this.predecessorsGrid);
      this.predecessorsTab.Controls.Add(this.predecessorsLabel);
      this.predecessorsTab.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("predecessorsTab.Dock")));
      this.predecessorsTab.Enabled = ((bool)(resources.GetObject("predecessorsTab.Enabled")));
      this.predecessorsTab.Font = ((System.Drawing.Font)(resources.GetObject("predecessorsTab.Font")));
      this.helpProvider.SetHelpKeyword(this.predecessorsTab, resources.GetString("predecessorsTab.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.predecessorsTab, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("predecessorsTab.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.predecessorsTab, resources.GetString("predecessorsTab.HelpString"));
      this.predecessorsTab.ImageIndex = ((int)(resources.GetObject("predecessorsTab.ImageIndex")));
      this.predecessorsTab.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("predecessorsTab.ImeMode")));
      this.predecessorsTab.Location = ((System.Drawing.Point)(resources.GetObject("predecessorsTab.Location")));
      this.predecessorsTab.Name = "predecessorsTab";
      this.predecessorsTab.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("predecessorsTab.RightToLeft")));
      this.helpProvider.SetShowHelp(this.predecessorsTab, ((bool)(resources.GetObject("predecessorsTab.ShowHelp"))));
      this.predecessorsTab.Size = ((System.Drawing.Size)(resources.GetObject("predecessorsTab.Size")));
      this.predecessorsTab.TabIndex = ((int)(resources.GetObject("predecessorsTab.TabIndex")));
      this.predecessorsTab.Text = resources.GetString("predecessorsTab.Text");
      this.predecessorsTab.ToolTipText = resources.GetString("predecessorsTab.ToolTipText");
      this.predecessorsTab.Visible = ((bool)(resources.GetObject("predecessorsTab.Visible")));
      // 
      // predecessorsGrid
      // 
      this.predecessorsGrid.AccessibleDescription = resources.GetString("predecessorsGrid.AccessibleDescription");
      this.predecessorsGrid.AccessibleName = resources.GetString("predecessorsGrid.AccessibleName");
      this.predecessorsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("predecessorsGrid.Anchor")));
      this.predecessorsGrid.BackgroundColor = System.Drawing.SystemColors.Window;
      this.predecessorsGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("predecessorsGrid.BackgroundImage")));
      this.predecessorsGrid.CaptionFont = ((System.Drawing.Font)(resources.GetObject("predecessorsGrid.CaptionFont")));
      this.predecessorsGrid.CaptionText = resources.GetString("predecessorsGrid.CaptionText");
      this.predecessorsGrid.CaptionVisible = false;
      this.predecessorsGrid.ContextMenu = this.predecessorContextMenu;
      this.predecessorsGrid.DataMember = "";
      this.predecessorsGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("predecessorsGrid.Dock")));
      this.predecessorsGrid.Enabled = ((bool)(resources.GetObject("predecessorsGrid.Enabled")));
      this.predecessorsGrid.Font = ((System.Drawing.Font)(resources.GetObject("predecessorsGrid.Font")));
      this.predecessorsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.predecessorsGrid, resources.GetString("predecessorsGrid.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.predecessorsGrid, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("predecessorsGrid.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.predecessorsGrid, resources.GetString("predecessorsGrid.HelpString"));
      this.predecessorsGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("predecessorsGrid.ImeMode")));
      this.predecessorsGrid.Location = ((System.Drawing.Point)(resources.GetObject("predecessorsGrid.Location")));
      this.predecessorsGrid.Name = "predecessorsGrid";
      this.predecessorsGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("predecessorsGrid.RightToLeft")));
      this.helpProvider.SetShowHelp(this.predecessorsGrid, ((bool)(resources.GetObject("predecessorsGrid.ShowHelp"))));
      this.predecessorsGrid.Size = ((System.Drawing.Size)(resources.GetObject("predecessorsGrid.Size")));
      this.predecessorsGrid.TabIndex = ((int)(resources.GetObject("predecessorsGrid.TabIndex")));
      this.predecessorsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                                  this.predecessorGridTableStyle});
      this.predecessorsGrid.Visible = ((bool)(resources.GetObject("predecessorsGrid.Visible")));
      // 
      // predecessorContextMenu
      // 
      this.predecessorContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                            this.removePredecessorMenuItem});
      this.predecessorContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("predecessorContextMenu.RightToLeft")));
      this.predecessorContextMenu.Popup += new EventHandler(this.predecessorContextMenu_Popup);
      // 
      // removePredecessorMenuItem
      // 
      this.removePredecessorMenuItem.Enabled = ((bool)(resources.GetObject("removePredecessorMenuItem.Enabled")));
      this.removePredecessorMenuItem.Index = 0;
      this.removePredecessorMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("removePredecessorMenuItem.Shortcut")));
      this.removePredecessorMenuItem.ShowShortcut = ((bool)(resources.GetObject("removePredecessorMenuItem.ShowShortcut")));
      this.removePredecessorMenuItem.Text = resources.GetString("removePredecessorMenuItem.Text");
      this.removePredecessorMenuItem.Visible = ((bool)(resources.GetObject("removePredecessorMenuItem.Visible")));
      this.removePredecessorMenuItem.Click += new EventHandler(this.removePredecessorMenuItem_Click);
      // 
      // predecessorGridTableStyle
      // 
      this.predecessorGridTableStyle.DataGrid = this.predecessorsGrid;
      this.predecessorGridTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                                                this.predecessorNameColumn,
                                                                                                                this.predecessorTypeColumn,
                                                                                                                this.lagColumn});
      this.predecessorGridTableStyle.HeaderFont = ((System.Drawing.Font)(resources.GetObject("predecessorGridTableStyle.HeaderFont")));
      this.predecessorGridTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.predecessorGridTableStyle.MappingName = "";
      this.predecessorGridTableStyle.PreferredColumnWidth = ((int)(resources.GetObject("predecessorGridTableStyle.PreferredColumnWidth")));
      this.predecessorGridTableStyle.PreferredRowHeight = ((int)(resources.GetObject("predecessorGridTableStyle.PreferredRowHeight")));
      this.predecessorGridTableStyle.RowHeaderWidth = ((int)(resources.GetObject("predecessorGridTableStyle.RowHeaderWidth")));
      // 
      // predecessorNameColumn
      // 
      this.predecessorNameColumn.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("predecessorNameColumn.Alignment")));
      this.predecessorNameColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
      this.predecessorNameColumn.HeaderText = resources.GetString("predecessorNameColumn.HeaderText");
      this.predecessorNameColumn.MappingName = resources.GetString("predecessorNameColumn.MappingName");
      this.predecessorNameColumn.NullText = resources.GetString("predecessorNameColumn.NullText");
      this.predecessorNameColumn.Width = ((int)(resources.GetObject("predecessorNameColumn.Width")));
      // 
      // predecessorTypeColumn
      // 
      this.predecessorTypeColumn.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("predecessorTypeColumn.Alignment")));
      this.predecessorTypeColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
      this.predecessorTypeColumn.HeaderText = resources.GetString("predecessorTypeColumn.HeaderText");
      this.predecessorTypeColumn.MappingName = resources.GetString("predecessorTypeColumn.MappingName");
      this.predecessorTypeColumn.NullText = resources.GetString("predecessorTypeColumn.NullText");
      this.predecessorTypeColumn.Width = ((int)(resources.GetObject("predecessorTypeColumn.Width")));
      // 
      // lagColumn
      // 
      this.lagColumn.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("lagColumn.Alignment")));
      this.lagColumn.HeaderText = resources.GetString("lagColumn.HeaderText");
      this.lagColumn.MappingName = resources.GetString("lagColumn.MappingName");
      this.lagColumn.NullText = resources.GetString("lagColumn.NullText");
      this.lagColumn.Width = ((int)(resources.GetObject("lagColumn.Width")));
      // 
      // predecessorsLabel
      // 
      this.predecessorsLabel.AccessibleDescription = resources.GetString("predecessorsLabel.AccessibleDescription");
      this.predecessorsLabel.AccessibleName = resources.GetString("predecessorsLabel.AccessibleName");
      this.predecessorsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("predecessorsLabel.Anchor")));
      this.predecessorsLabel.AutoSize = ((bool)(resources.GetObject("predecessorsLabel.AutoSize")));
      this.predecessorsLabel.BackColor = System.Drawing.Color.Transparent;
      this.predecessorsLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("predecessorsLabel.Dock")));
      this.predecessorsLabel.Enabled = ((bool)(resources.GetObject("predecessorsLabel.Enabled")));
      this.predecessorsLabel.Font = ((System.Drawing.Font)(resources.GetObject("predecessorsLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.predecessorsLabel, resources.GetString("predecessorsLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.predecessorsLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("predecessorsLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.predecessorsLabel, resources.GetString("predecessorsLabel.HelpString"));
      this.predecessorsLabel.Image = ((System.Drawing.Image)(resources.GetObject("predecessorsLabel.Image")));
      this.predecessorsLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("predecessorsLabel.ImageAlign")));
      this.predecessorsLabel.ImageIndex = ((int)(resources.GetObject("predecessorsLabel.ImageIndex")));
      this.predecessorsLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("predecessorsLabel.ImeMode")));
      this.predecessorsLabel.Location = ((System.Drawing.Point)(resources.GetObject("predecessorsLabel.Location")));
      this.predecessorsLabel.Name = "predecessorsLabel";
      this.predecessorsLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("predecessorsLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.predecessorsLabel, ((bool)(resources.GetObject("predecessorsLabel.ShowHelp"))));
      this.predecessorsLabel.Size = ((System.Drawing.Size)(resources.GetObject("predecessorsLabel.Size")));
      this.predecessorsLabel.TabIndex = ((int)(resources.GetObject("predecessorsLabel.TabIndex")));
      this.predecessorsLabel.Text = resources.GetString("predecessorsLabel.Text");
      this.predecessorsLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("predecessorsLabel.TextAlign")));
      this.predecessorsLabel.Visible = ((bool)(resources.GetObject("predecessorsLabel.Visible")));
      // 
      // resourcesTab
      // 
      this.resourcesTab.AccessibleDescription = ((string)(resources.GetObject("resourcesTab.AccessibleDescription")));
      this.resourcesTab.AccessibleName = ((string)(resources.GetObject("resourcesTab.AccessibleName")));
      this.resourcesTab.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resourcesTab.Anchor")));
      this.resourcesTab.AutoScroll = ((bool)(resources.GetObject("resourcesTab.AutoScroll")));
      this.resourcesTab.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("resourcesTab.AutoScrollMargin")));
      this.resourcesTab.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("resourcesTab.AutoScrollMinSize")));
      this.resourcesTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resourcesTab.BackgroundImage")));
      this.resourcesTab.Controls.Add(this.resourcesGrid);
      this.resourcesTab.Controls.Add(this.resourcesLabel);
      this.resourcesTab.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resourcesTab.Dock")));
      this.resourcesTab.Enabled = ((bool)(resources.GetObject("resourcesTab.Enabled")));
      this.resourcesTab.Font = ((System.Drawing.Font)(resources.GetObject("resourcesTab.Font")));
      this.helpProvider.SetHelpKeyword(this.resourcesTab, resources.GetString("resourcesTab.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.resourcesTab, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("resourcesTab.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.resourcesTab, resources.GetString("resourcesTab.HelpString"));
      this.resourcesTab.ImageIndex = ((int)(resources.GetObject("resourcesTab.ImageIndex")));
      this.resourcesTab.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resourcesTab.ImeMode")));
      this.resourcesTab.Location = ((System.Drawing.Point)(resources.GetObject("resourcesTab.Location")));
      this.resourcesTab.Name = "resourcesTab";
      this.resourcesTab.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resourcesTab.RightToLeft")));
      this.helpProvider.SetShowHelp(this.resourcesTab, ((bool)(resources.GetObject("resourcesTab.ShowHelp"))));
      this.resourcesTab.Size = ((System.Drawing.Size)(resources.GetObject("resourcesTab.Size")));
      this.resourcesTab.TabIndex = ((int)(resources.GetObject("resourcesTab.TabIndex")));
      this.resourcesTab.Text = resources.GetString("resourcesTab.Text");
      this.resourcesTab.ToolTipText = resources.GetString("resourcesTab.ToolTipText");
      this.resourcesTab.Visible = ((bool)(resources.GetObject("resourcesTab.Visible")));
      // 
      // resourcesGrid
      // 
      this.resourcesGrid.AccessibleDescription = resources.GetString("resourcesGrid.AccessibleDescription");
      this.resourcesGrid.AccessibleName = resources.GetString("resourcesGrid.AccessibleName");
      this.resourcesGrid.AllowSorting = false;
      this.resourcesGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resourcesGrid.Anchor")));
      this.resourcesGrid.BackgroundColor = System.Drawing.SystemColors.Window;
      this.resourcesGrid.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resourcesGrid.BackgroundImage")));
      this.resourcesGrid.CaptionFont = ((System.Drawing.Font)(resources.GetObject("resourcesGrid.CaptionFont")));
      this.resourcesGrid.CaptionText = resources.GetString("resourcesGrid.CaptionText");
      this.resourcesGrid.CaptionVisible = false;
      this.resourcesGrid.ContextMenu = this.resourceContextMenu;
      this.resourcesGrid.DataMember = "";
      this.resourcesGrid.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resourcesGrid.Dock")));
      this.resourcesGrid.Enabled = ((bool)(resources.GetObject("resourcesGrid.Enabled")));
      this.resourcesGrid.Font = ((System.Drawing.Font)(resources.GetObject("resourcesGrid.Font")));
      this.resourcesGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.helpProvider.SetHelpKeyword(this.resourcesGrid, resources.GetString("resourcesGrid.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.resourcesGrid, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("resourcesGrid.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.resourcesGrid, resources.GetString("resourcesGrid.HelpString"));
      this.resourcesGrid.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resourcesGrid.ImeMode")));
      this.resourcesGrid.Location = ((System.Drawing.Point)(resources.GetObject("resourcesGrid.Location")));
      this.resourcesGrid.Name = "resourcesGrid";
      this.resourcesGrid.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resourcesGrid.RightToLeft")));
      this.resourcesGrid.RowHeadersVisible = false;
      this.helpProvider.SetShowHelp(this.resourcesGrid, ((bool)(resources.GetObject("resourcesGrid.ShowHelp"))));
      this.resourcesGrid.Size = ((System.Drawing.Size)(resources.GetObject("resourcesGrid.Size")));
      this.resourcesGrid.TabIndex = ((int)(resources.GetObject("resourcesGrid.TabIndex")));
      this.resourcesGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
                                                                                              this.resourceGridTableStyle});
      this.resourcesGrid.Visible = ((bool)(resources.GetObject("resourcesGrid.Visible")));
      // 
      // resourceContextMenu
      // 
      this.resourceContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.removeResourceMenuItem});
      this.resourceContextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resourceContextMenu.RightToLeft")));
      this.resourceContextMenu.Popup += new System.EventHandler(this.removeResourceMenuItem_Popup);
      // 
      // removeResourceMenuItem
      // 
      this.removeResourceMenuItem.Enabled = ((bool)(resources.GetObject("removeResourceMenuItem.Enabled")));
      this.removeResourceMenuItem.Index = 0;
      this.removeResourceMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("removeResourceMenuItem.Shortcut")));
      this.removeResourceMenuItem.ShowShortcut = ((bool)(resources.GetObject("removeResourceMenuItem.ShowShortcut")));
      this.removeResourceMenuItem.Text = resources.GetString("removeResourceMenuItem.Text");
      this.removeResourceMenuItem.Visible = ((bool)(resources.GetObject("removeResourceMenuItem.Visible")));
      this.removeResourceMenuItem.Click += new System.EventHandler(this.removeResourceMenuItem_Click);
      // 
      // resourceGridTableStyle
      // 
      this.resourceGridTableStyle.DataGrid = this.resourcesGrid;
      this.resourceGridTableStyle.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
                                                                                                              this.nameColumn,
                                                                                                              this.unitsColumn});
      this.resourceGridTableStyle.HeaderFont = ((System.Drawing.Font)(resources.GetObject("resourceGridTableStyle.HeaderFont")));
      this.resourceGridTableStyle.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.resourceGridTableStyle.MappingName = "";
      this.resourceGridTableStyle.PreferredColumnWidth = ((int)(resources.GetObject("resourceGridTableStyle.PreferredColumnWidth")));
      this.resourceGridTableStyle.PreferredRowHeight = ((int)(resources.GetObject("resourceGridTableStyle.PreferredRowHeight")));
      this.resourceGridTableStyle.RowHeaderWidth = ((int)(resources.GetObject("resourceGridTableStyle.RowHeaderWidth")));
      // 
      // nameColumn
      // 
      this.nameColumn.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("nameColumn.Alignment")));
      this.nameColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
      this.nameColumn.HeaderText = resources.GetString("nameColumn.HeaderText");
      this.nameColumn.MappingName = resources.GetString("nameColumn.MappingName");
      this.nameColumn.NullText = resources.GetString("nameColumn.NullText");
      this.nameColumn.Width = ((int)(resources.GetObject("nameColumn.Width")));
      // 
      // unitsColumn
      // 
      this.unitsColumn.Alignment = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("unitsColumn.Alignment")));
      this.unitsColumn.Format = "";
      this.unitsColumn.FormatInfo = null;
      this.unitsColumn.HeaderText = resources.GetString("unitsColumn.HeaderText");
      this.unitsColumn.MappingName = resources.GetString("unitsColumn.MappingName");
      this.unitsColumn.NullText = resources.GetString("unitsColumn.NullText");
      this.unitsColumn.Width = ((int)(resources.GetObject("unitsColumn.Width")));
      // 
      // resourcesLabel
      // 
      this.resourcesLabel.AccessibleDescription = resources.GetString("resourcesLabel.AccessibleDescription");
      this.resourcesLabel.AccessibleName = resources.GetString("resourcesLabel.AccessibleName");
      this.resourcesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resourcesLabel.Anchor")));
      this.resourcesLabel.AutoSize = ((bool)(resources.GetObject("resourcesLabel.AutoSize")));
      this.resourcesLabel.BackColor = System.Drawing.Color.Transparent;
      this.resourcesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resourcesLabel.Dock")));
      this.resourcesLabel.Enabled = ((bool)(resources.GetObject("resourcesLabel.Enabled")));
      this.resourcesLabel.Font = ((System.Drawing.Font)(resources.GetObject("resourcesLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.resourcesLabel, resources.GetString("resourcesLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.resourcesLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("resourcesLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.resourcesLabel, resources.GetString("resourcesLabel.HelpString"));
      this.resourcesLabel.Image = ((System.Drawing.Image)(resources.GetObject("resourcesLabel.Image")));
      this.resourcesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resourcesLabel.ImageAlign")));
      this.resourcesLabel.ImageIndex = ((int)(resources.GetObject("resourcesLabel.ImageIndex")));
      this.resourcesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resourcesLabel.ImeMode")));
      this.resourcesLabel.Location = ((System.Drawing.Point)(resources.GetObject("resourcesLabel.Location")));
      this.resourcesLabel.Name = "resourcesLabel";
      this.resourcesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resourcesLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.resourcesLabel, ((bool)(resources.GetObject("resourcesLabel.ShowHelp"))));
      this.resourcesLabel.Size = ((System.Drawing.Size)(resources.GetObject("resourcesLabel.Size")));
      this.resourcesLabel.TabIndex = ((int)(resources.GetObject("resourcesLabel.TabIndex")));
      this.resourcesLabel.Text = resources.GetString("resourcesLabel.Text");
      this.resourcesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resourcesLabel.TextAlign")));
      this.resourcesLabel.Visible = ((bool)(resources.GetObject("resourcesLabel.Visible")));
      // 
      // advancedPage
      // 
      this.advancedPage.AccessibleDescription = resources.GetString("advancedPage.AccessibleDescription");
      this.advancedPage.AccessibleName = resources.GetString("advancedPage.AccessibleName");
      this.advancedPage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("advancedPage.Anchor")));
      this.advancedPage.AutoScroll = ((bool)(resources.GetObject("advancedPage.AutoScroll")));
      this.advancedPage.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("advancedPage.AutoScrollMargin")));
      this.advancedPage.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("advancedPage.AutoScrollMinSize")));
      this.advancedPage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("advancedPage.BackgroundImage")));
      this.advancedPage.Controls.Add(this.notApplicableLabel);
      this.advancedPage.Controls.Add(this.constraintTypeComboBox);
      this.advancedPage.Controls.Add(this.calendarComboBox);
      this.advancedPage.Controls.Add(this.calendarLabel);
      this.advancedPage.Controls.Add(this.constraintDateLabel);
      this.advancedPage.Controls.Add(this.constraintTypeLabel);
      this.advancedPage.Controls.Add(this.constraintDateEditor);
      this.advancedPage.Controls.Add(this.groupBox3);
      this.advancedPage.Controls.Add(this.constrainTaskLabel);
      this.advancedPage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("advancedPage.Dock")));
      this.advancedPage.Enabled = ((bool)(resources.GetObject("advancedPage.Enabled")));
      this.advancedPage.Font = ((System.Drawing.Font)(resources.GetObject("advancedPage.Font")));
      this.helpProvider.SetHelpKeyword(this.advancedPage, resources.GetString("advancedPage.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.advancedPage, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("advancedPage.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.advancedPage, resources.GetString("advancedPage.HelpString"));
      this.advancedPage.ImageIndex = ((int)(resources.GetObject("advancedPage.ImageIndex")));
      this.advancedPage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("advancedPage.ImeMode")));
      this.advancedPage.Location = ((System.Drawing.Point)(resources.GetObject("advancedPage.Location")));
      this.advancedPage.Name = "advancedPage";
      this.advancedPage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("advancedPage.RightToLeft")));
      this.helpProvider.SetShowHelp(this.advancedPage, ((bool)(resources.GetObject("advancedPage.ShowHelp"))));
      this.advancedPage.Size = ((System.Drawing.Size)(resources.GetObject("advancedPage.Size")));
      this.advancedPage.TabIndex = ((int)(resources.GetObject("advancedPage.TabIndex")));
      this.advancedPage.Text = resources.GetString("advancedPage.Text");
      this.advancedPage.ToolTipText = resources.GetString("advancedPage.ToolTipText");
      this.advancedPage.Visible = ((bool)(resources.GetObject("advancedPage.Visible")));
      // 
      // notApplicableLabel
      // 
      this.notApplicableLabel.AccessibleDescription = resources.GetString("notApplicableLabel.AccessibleDescription");
      this.notApplicableLabel.AccessibleName = resources.GetString("notApplicableLabel.AccessibleName");
      this.notApplicableLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("notApplicableLabel.Anchor")));
      this.notApplicableLabel.AutoSize = ((bool)(resources.GetObject("notApplicableLabel.AutoSize")));
      this.notApplicableLabel.BackColor = System.Drawing.Color.Transparent;
      this.notApplicableLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("notApplicableLabel.Dock")));
      this.notApplicableLabel.Enabled = ((bool)(resources.GetObject("notApplicableLabel.Enabled")));
      this.notApplicableLabel.Font = ((System.Drawing.Font)(resources.GetObject("notApplicableLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.notApplicableLabel, resources.GetString("notApplicableLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.notApplicableLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("notApplicableLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.notApplicableLabel, resources.GetString("notApplicableLabel.HelpString"));
      this.notApplicableLabel.Image = ((System.Drawing.Image)(resources.GetObject("notApplicableLabel.Image")));
      this.notApplicableLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("notApplicableLabel.ImageAlign")));
      this.notApplicableLabel.ImageIndex = ((int)(resources.GetObject("notApplicableLabel.ImageIndex")));
      this.notApplicableLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("notApplicableLabel.ImeMode")));
      this.notApplicableLabel.Location = ((System.Drawing.Point)(resources.GetObject("notApplicableLabel.Location")));
      this.notApplicableLabel.Name = "notApplicableLabel";
      this.notApplicableLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("notApplicableLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.notApplicableLabel, ((bool)(resources.GetObject("notApplicableLabel.ShowHelp"))));
      this.notApplicableLabel.Size = ((System.Drawing.Size)(resources.GetObject("notApplicableLabel.Size")));
      this.notApplicableLabel.TabIndex = ((int)(resources.GetObject("notApplicableLabel.TabIndex")));
      this.notApplicableLabel.Text = resources.GetString("notApplicableLabel.Text");
      this.notApplicableLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("notApplicableLabel.TextAlign")));
      this.notApplicableLabel.Visible = ((bool)(resources.GetObject("notApplicableLabel.Visible")));
      // 
      // constraintTypeComboBox
      // 
      this.constraintTypeComboBox.AccessibleDescription = resources.GetString("constraintTypeComboBox.AccessibleDescription");
      this.constraintTypeComboBox.AccessibleName = resources.GetString("constraintTypeComboBox.AccessibleName");
      this.constraintTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("constraintTypeComboBox.Anchor")));
      this.constraintTypeComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("constraintTypeComboBox.BackgroundImage")));
      this.constraintTypeComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("constraintTypeComboBox.Dock")));
      this.constraintTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.constraintTypeComboBox.Enabled = ((bool)(resources.GetObject("constraintTypeComboBox.Enabled")));
      this.constraintTypeComboBox.Font = ((System.Drawing.Font)(resources.GetObject("constraintTypeComboBox.Font")));
      this.helpProvider.SetHelpKeyword(this.constraintTypeComboBox, resources.GetString("constraintTypeComboBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.constraintTypeComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("constraintTypeComboBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.constraintTypeComboBox, resources.GetString("constraintTypeComboBox.HelpString"));
      this.constraintTypeComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("constraintTypeComboBox.ImeMode")));
      this.constraintTypeComboBox.IntegralHeight = ((bool)(resources.GetObject("constraintTypeComboBox.IntegralHeight")));
      this.constraintTypeComboBox.ItemHeight = ((int)(resources.GetObject("constraintTypeComboBox.ItemHeight")));
      this.constraintTypeComboBox.Items.AddRange(new object[] {
                                                                resources.GetString("constraintTypeComboBox.Items"),
                                                                resources.GetString("constraintTypeComboBox.Items1"),
                                                                resources.GetString("constraintTypeComboBox.Items2"),
                                                                resources.GetString("constraintTypeComboBox.Items3"),
                                                                resources.GetString("constraintTypeComboBox.Items4"),
                                                                resources.GetString("constraintTypeComboBox.Items5"),
                                                                resources.GetString("constraintTypeComboBox.Items6"),
                                                                resources.GetString("constraintTypeComboBox.Items7")});
      this.constraintTypeComboBox.Location = ((System.Drawing.Point)(resources.GetObject("constraintTypeComboBox.Location")));
      this.constraintTypeComboBox.MaxDropDownItems = ((int)(resources.GetObject("constraintTypeComboBox.MaxDropDownItems")));
      this.constraintTypeComboBox.MaxLength = ((int)(resources.GetObject("constraintTypeComboBox.MaxLength")));
      this.constraintTypeComboBox.Name = "constraintTypeComboBox";
      this.constraintTypeComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("constraintTypeComboBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.constraintTypeComboBox, ((bool)(resources.GetObject("constraintTypeComboBox.ShowHelp"))));
      this.constraintTypeComboBox.Size = ((System.Drawing.Size)(resources.GetObject("constraintTypeComboBox.Size")));
      this.constraintTypeComboBox.TabIndex = ((int)(resources.GetObject("constraintTypeComboBox.TabIndex")));
      this.constraintTypeComboBox.Text = resources.GetString("constraintTypeComboBox.Text");
      this.constraintTypeComboBox.Visible = ((bool)(resources.GetObject("constraintTypeComboBox.Visible")));
      this.constraintTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.constraintTypeComboBox_SelectedIndexChanged);
      // 
      // calendarComboBox
      // 
      this.calendarComboBox.AccessibleDescription = resources.GetString("calendarComboBox.AccessibleDescription");
      this.calendarComboBox.AccessibleName = resources.GetString("calendarComboBox.AccessibleName");
      this.calendarComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarComboBox.Anchor")));
      this.calendarComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("calendarComboBox.BackgroundImage")));
      this.calendarComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarComboBox.Dock")));
      this.calendarComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.calendarComboBox.Enabled = ((bool)(resources.GetObject("calendarComboBox.Enabled")));
      this.calendarComboBox.Font = ((System.Drawing.Font)(resources.GetObject("calendarComboBox.Font")));
      this.helpProvider.SetHelpKeyword(this.calendarComboBox, resources.GetString("calendarComboBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.calendarComboBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("calendarComboBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.calendarComboBox, resources.GetString("calendarComboBox.HelpString"));
      this.calendarComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarComboBox.ImeMode")));
      this.calendarComboBox.IntegralHeight = ((bool)(resources.GetObject("calendarComboBox.IntegralHeight")));
      this.calendarComboBox.ItemHeight = ((int)(resources.GetObject("calendarComboBox.ItemHeight")));
      this.calendarComboBox.Items.AddRange(new object[] {
                                                          resources.GetString("calendarComboBox.Items")});
      this.calendarComboBox.Location = ((System.Drawing.Point)(resources.GetObject("calendarComboBox.Location")));
      this.calendarComboBox.MaxDropDownItems = ((int)(resources.GetObject("calendarComboBox.MaxDropDownItems")));
      this.calendarComboBox.MaxLength = ((int)(resources.GetObject("calendarComboBox.MaxLength")));
      this.calendarComboBox.Name = "calendarComboBox";
      this.calendarComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarComboBox.RightToLeft")));
      this.helpProvider.SetShowHelp(this.calendarComboBox, ((bool)(resources.GetObject("calendarComboBox.ShowHelp"))));
      this.calendarComboBox.Size = ((System.Drawing.Size)(resources.GetObject("calendarComboBox.Size")));
      this.calendarComboBox.TabIndex = ((int)(resources.GetObject("calendarComboBox.TabIndex")));
      this.calendarComboBox.Text = resources.GetString("calendarComboBox.Text");
      this.calendarComboBox.Visible = ((bool)(resources.GetObject("calendarComboBox.Visible")));
      // 
      // calendarLabel
      // 
      this.calendarLabel.AccessibleDescription = resources.GetString("calendarLabel.AccessibleDescription");
      this.calendarLabel.AccessibleName = resources.GetString("calendarLabel.AccessibleName");
      this.calendarLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("calendarLabel.Anchor")));
      this.calendarLabel.AutoSize = ((bool)(resources.GetObject("calendarLabel.AutoSize")));
      this.calendarLabel.BackColor = System.Drawing.Color.Transparent;
      this.calendarLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("calendarLabel.Dock")));
      this.calendarLabel.Enabled = ((bool)(resources.GetObject("calendarLabel.Enabled")));
      this.calendarLabel.Font = ((System.Drawing.Font)(resources.GetObject("calendarLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.calendarLabel, resources.GetString("calendarLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.calendarLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("calendarLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.calendarLabel, resources.GetString("calendarLabel.HelpString"));
      this.calendarLabel.Image = ((System.Drawing.Image)(resources.GetObject("calendarLabel.Image")));
      this.calendarLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("calendarLabel.ImageAlign")));
      this.calendarLabel.ImageIndex = ((int)(resources.GetObject("calendarLabel.ImageIndex")));
      this.calendarLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("calendarLabel.ImeMode")));
      this.calendarLabel.Location = ((System.Drawing.Point)(resources.GetObject("calendarLabel.Location")));
      this.calendarLabel.Name = "calendarLabel";
      this.calendarLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("calendarLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.calendarLabel, ((bool)(resources.GetObject("calendarLabel.ShowHelp"))));
      this.calendarLabel.Size = ((System.Drawing.Size)(resources.GetObject("calendarLabel.Size")));
      this.calendarLabel.TabIndex = ((int)(resources.GetObject("calendarLabel.TabIndex")));
      this.calendarLabel.Text = resources.GetString("calendarLabel.Text");
      this.calendarLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("calendarLabel.TextAlign")));
      this.calendarLabel.Visible = ((bool)(resources.GetObject("calendarLabel.Visible")));
      // 
      // constraintDateLabel
      // 
      this.constraintDateLabel.AccessibleDescription = resources.GetString("constraintDateLabel.AccessibleDescription");
      this.constraintDateLabel.AccessibleName = resources.GetString("constraintDateLabel.AccessibleName");
      this.constraintDateLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("constraintDateLabel.Anchor")));
      this.constraintDateLabel.AutoSize = ((bool)(resources.GetObject("constraintDateLabel.AutoSize")));
      this.constraintDateLabel.BackColor = System.Drawing.Color.Transparent;
      this.constraintDateLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("constraintDateLabel.Dock")));
      this.constraintDateLabel.Enabled = ((bool)(resources.GetObject("constraintDateLabel.Enabled")));
      this.constraintDateLabel.Font = ((System.Drawing.Font)(resources.GetObject("constraintDateLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.constraintDateLabel, resources.GetString("constraintDateLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.constraintDateLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("constraintDateLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.constraintDateLabel, resources.GetString("constraintDateLabel.HelpString"));
      this.constraintDateLabel.Image = ((System.Drawing.Image)(resources.GetObject("constraintDateLabel.Image")));
      this.constraintDateLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("constraintDateLabel.ImageAlign")));
      this.constraintDateLabel.ImageIndex = ((int)(resources.GetObject("constraintDateLabel.ImageIndex")));
      this.constraintDateLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("constraintDateLabel.ImeMode")));
      this.constraintDateLabel.Location = ((System.Drawing.Point)(resources.GetObject("constraintDateLabel.Location")));
      this.constraintDateLabel.Name = "constraintDateLabel";
      this.constraintDateLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("constraintDateLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.constraintDateLabel, ((bool)(resources.GetObject("constraintDateLabel.ShowHelp"))));
      this.constraintDateLabel.Size = ((System.Drawing.Size)(resources.GetObject("constraintDateLabel.Size")));
      this.constraintDateLabel.TabIndex = ((int)(resources.GetObject("constraintDateLabel.TabIndex")));
      this.constraintDateLabel.Text = resources.GetString("constraintDateLabel.Text");
      this.constraintDateLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("constraintDateLabel.TextAlign")));
      this.constraintDateLabel.Visible = ((bool)(resources.GetObject("constraintDateLabel.Visible")));
      // 
      // constraintTypeLabel
      // 
      this.constraintTypeLabel.AccessibleDescription = resources.GetString("constraintTypeLabel.AccessibleDescription");
      this.constraintTypeLabel.AccessibleName = resources.GetString("constraintTypeLabel.AccessibleName");
      this.constraintTypeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("constraintTypeLabel.Anchor")));
      this.constraintTypeLabel.AutoSize = ((bool)(resources.GetObject("constraintTypeLabel.AutoSize")));
      this.constraintTypeLabel.BackColor = System.Drawing.Color.Transparent;
      this.constraintTypeLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("constraintTypeLabel.Dock")));
      this.constraintTypeLabel.Enabled = ((bool)(resources.GetObject("constraintTypeLabel.Enabled")));
      this.constraintTypeLabel.Font = ((System.Drawing.Font)(resources.GetObject("constraintTypeLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.constraintTypeLabel, resources.GetString("constraintTypeLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.constraintTypeLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("constraintTypeLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.constraintTypeLabel, resources.GetString("constraintTypeLabel.HelpString"));
      this.constraintTypeLabel.Image = ((System.Drawing.Image)(resources.GetObject("constraintTypeLabel.Image")));
      this.constraintTypeLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("constraintTypeLabel.ImageAlign")));
      this.constraintTypeLabel.ImageIndex = ((int)(resources.GetObject("constraintTypeLabel.ImageIndex")));
      this.constraintTypeLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("constraintTypeLabel.ImeMode")));
      this.constraintTypeLabel.Location = ((System.Drawing.Point)(resources.GetObject("constraintTypeLabel.Location")));
      this.constraintTypeLabel.Name = "constraintTypeLabel";
      this.constraintTypeLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("constraintTypeLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.constraintTypeLabel, ((bool)(resources.GetObject("constraintTypeLabel.ShowHelp"))));
      this.constraintTypeLabel.Size = ((System.Drawing.Size)(resources.GetObject("constraintTypeLabel.Size")));
      this.constraintTypeLabel.TabIndex = ((int)(resources.GetObject("constraintTypeLabel.TabIndex")));
      this.constraintTypeLabel.Text = resources.GetString("constraintTypeLabel.Text");
      this.constraintTypeLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("constraintTypeLabel.TextAlign")));
      this.constraintTypeLabel.Visible = ((bool)(resources.GetObject("constraintTypeLabel.Visible")));
      // 
      // constraintDateEditor
      // 
      this.constraintDateEditor.AccessibleDescription = resources.GetString("constraintDateEditor.AccessibleDescription");
      this.constraintDateEditor.AccessibleName = resources.GetString("constraintDateEditor.AccessibleName");
      this.constraintDateEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("constraintDateEditor.Anchor")));
      this.constraintDateEditor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("constraintDateEditor.BackgroundImage")));
      this.constraintDateEditor.CalendarFont = ((System.Drawing.Font)(resources.GetObject("constraintDateEditor.CalendarFont")));
      this.constraintDateEditor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("constraintDateEditor.Dock")));
      this.constraintDateEditor.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("constraintDateEditor.DropDownAlign")));
      this.constraintDateEditor.Enabled = ((bool)(resources.GetObject("constraintDateEditor.Enabled")));
      this.constraintDateEditor.Font = ((System.Drawing.Font)(resources.GetObject("constraintDateEditor.Font")));
      this.constraintDateEditor.Format = System.Windows.Forms.DateTimePickerFormat.Short;
      this.helpProvider.SetHelpKeyword(this.constraintDateEditor, resources.GetString("constraintDateEditor.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.constraintDateEditor, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("constraintDateEditor.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.constraintDateEditor, resources.GetString("constraintDateEditor.HelpString"));
      this.constraintDateEditor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("constraintDateEditor.ImeMode")));
      this.constraintDateEditor.Location = ((System.Drawing.Point)(resources.GetObject("constraintDateEditor.Location")));
      this.constraintDateEditor.Name = "constraintDateEditor";
      this.constraintDateEditor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("constraintDateEditor.RightToLeft")));
      this.helpProvider.SetShowHelp(this.constraintDateEditor, ((bool)(resources.GetObject("constraintDateEditor.ShowHelp"))));
      this.constraintDateEditor.Size = ((System.Drawing.Size)(resources.GetObject("constraintDateEditor.Size")));
      this.constraintDateEditor.TabIndex = ((int)(resources.GetObject("constraintDateEditor.TabIndex")));
      this.constraintDateEditor.Visible = ((bool)(resources.GetObject("constraintDateEditor.Visible")));
      this.constraintDateEditor.ValueChanged += new System.EventHandler(this.constraintDateEditor_ValueChanged);
      // 
      // groupBox3
      // 
      this.groupBox3.AccessibleDescription = resources.GetString("groupBox3.AccessibleDescription");
      this.groupBox3.AccessibleName = resources.GetString("groupBox3.AccessibleName");
      this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox3.Anchor")));
      this.groupBox3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox3.BackgroundImage")));
      this.groupBox3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox3.Dock")));
      this.groupBox3.Enabled = ((bool)(resources.GetObject("groupBox3.Enabled")));
      this.groupBox3.Font = ((System.Drawing.Font)(resources.GetObject("groupBox3.Font")));
      this.helpProvider.SetHelpKeyword(this.groupBox3, resources.GetString("groupBox3.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.groupBox3, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("groupBox3.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.groupBox3, resources.GetString("groupBox3.HelpString"));
      this.groupBox3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox3.ImeMode")));
      this.groupBox3.Location = ((System.Drawing.Point)(resources.GetObject("groupBox3.Location")));
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox3.RightToLeft")));
      this.helpProvider.SetShowHelp(this.groupBox3, ((bool)(resources.GetObject("groupBox3.ShowHelp"))));
      this.groupBox3.Size = ((System.Drawing.Size)(resources.GetObject("groupBox3.Size")));
      this.groupBox3.TabIndex = ((int)(resources.GetObject("groupBox3.TabIndex")));
      this.groupBox3.TabStop = false;
      this.groupBox3.Text = resources.GetString("groupBox3.Text");
      this.groupBox3.Visible = ((bool)(resources.GetObject("groupBox3.Visible")));
      // 
      // constrainTaskLabel
      // 
      this.constrainTaskLabel.AccessibleDescription = resources.GetString("constrainTaskLabel.AccessibleDescription");
      this.constrainTaskLabel.AccessibleName = resources.GetString("constrainTaskLabel.AccessibleName");
      this.constrainTaskLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("constrainTaskLabel.Anchor")));
      this.constrainTaskLabel.AutoSize = ((bool)(resources.GetObject("constrainTaskLabel.AutoSize")));
      this.constrainTaskLabel.BackColor = System.Drawing.Color.Transparent;
      this.constrainTaskLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("constrainTaskLabel.Dock")));
      this.constrainTaskLabel.Enabled = ((bool)(resources.GetObject("constrainTaskLabel.Enabled")));
      this.constrainTaskLabel.Font = ((System.Drawing.Font)(resources.GetObject("constrainTaskLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.constrainTaskLabel, resources.GetString("constrainTaskLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.constrainTaskLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("constrainTaskLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.constrainTaskLabel, resources.GetString("constrainTaskLabel.HelpString"));
      this.constrainTaskLabel.Image = ((System.Drawing.Image)(resources.GetObject("constrainTaskLabel.Image")));
      this.constrainTaskLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("constrainTaskLabel.ImageAlign")));
      this.constrainTaskLabel.ImageIndex = ((int)(resources.GetObject("constrainTaskLabel.ImageIndex")));
      this.constrainTaskLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("constrainTaskLabel.ImeMode")));
      this.constrainTaskLabel.Location = ((System.Drawing.Point)(resources.GetObject("constrainTaskLabel.Location")));
      this.constrainTaskLabel.Name = "constrainTaskLabel";
      this.constrainTaskLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("constrainTaskLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.constrainTaskLabel, ((bool)(resources.GetObject("constrainTaskLabel.ShowHelp"))));
      this.constrainTaskLabel.Size = ((System.Drawing.Size)(resources.GetObject("constrainTaskLabel.Size")));
      this.constrainTaskLabel.TabIndex = ((int)(resources.GetObject("constrainTaskLabel.TabIndex")));
      this.constrainTaskLabel.Text = resources.GetString("constrainTaskLabel.Text");
      this.constrainTaskLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("constrainTaskLabel.TextAlign")));
      this.constrainTaskLabel.Visible = ((bool)(resources.GetObject("constrainTaskLabel.Visible")));
      // 
      // notesTab
      // 
      this.notesTab.AccessibleDescription = resources.GetString("notesTab.AccessibleDescription");
      this.notesTab.AccessibleName = resources.GetString("notesTab.AccessibleName");
      this.notesTab.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("notesTab.Anchor")));
      this.notesTab.AutoScroll = ((bool)(resources.GetObject("notesTab.AutoScroll")));
      this.notesTab.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("notesTab.AutoScrollMargin")));
      this.notesTab.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("notesTab.AutoScrollMinSize")));
      this.notesTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("notesTab.BackgroundImage")));
      this.notesTab.Controls.Add(this.notesLabel);
      this.notesTab.Controls.Add(this.noteTextBox);
      this.notesTab.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("notesTab.Dock")));
      this.notesTab.Enabled = ((bool)(resources.GetObject("notesTab.Enabled")));
      this.notesTab.Font = ((System.Drawing.Font)(resources.GetObject("notesTab.Font")));
      this.helpProvider.SetHelpKeyword(this.notesTab, resources.GetString("notesTab.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.notesTab, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("notesTab.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.notesTab, resources.GetString("notesTab.HelpString"));
      this.notesTab.ImageIndex = ((int)(resources.GetObject("notesTab.ImageIndex")));
      this.notesTab.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("notesTab.ImeMode")));
      this.notesTab.Location = ((System.Drawing.Point)(resources.GetObject("notesTab.Location")));
      this.notesTab.Name = "notesTab";
      this.notesTab.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("notesTab.RightToLeft")));
      this.helpProvider.SetShowHelp(this.notesTab, ((bool)(resources.GetObject("notesTab.ShowHelp"))));
      this.notesTab.Size = ((System.Drawing.Size)(resources.GetObject("notesTab.Size")));
      this.notesTab.TabIndex = ((int)(resources.GetObject("notesTab.TabIndex")));
      this.notesTab.Text = resources.GetString("notesTab.Text");
      this.notesTab.ToolTipText = resources.GetString("notesTab.ToolTipText");
      this.notesTab.Visible = ((bool)(resources.GetObject("notesTab.Visible")));
      // 
      // notesLabel
      // 
      this.notesLabel.AccessibleDescription = resources.GetString("notesLabel.AccessibleDescription");
      this.notesLabel.AccessibleName = resources.GetString("notesLabel.AccessibleName");
      this.notesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("notesLabel.Anchor")));
      this.notesLabel.AutoSize = ((bool)(resources.GetObject("notesLabel.AutoSize")));
      this.notesLabel.BackColor = System.Drawing.Color.Transparent;
      this.notesLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("notesLabel.Dock")));
      this.notesLabel.Enabled = ((bool)(resources.GetObject("notesLabel.Enabled")));
      this.notesLabel.Font = ((System.Drawing.Font)(resources.GetObject("notesLabel.Font")));
      this.helpProvider.SetHelpKeyword(this.notesLabel, resources.GetString("notesLabel.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.notesLabel, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("notesLabel.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.notesLabel, resources.GetString("notesLabel.HelpString"));
      this.notesLabel.Image = ((System.Drawing.Image)(resources.GetObject("notesLabel.Image")));
      this.notesLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("notesLabel.ImageAlign")));
      this.notesLabel.ImageIndex = ((int)(resources.GetObject("notesLabel.ImageIndex")));
      this.notesLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("notesLabel.ImeMode")));
      this.notesLabel.Location = ((System.Drawing.Point)(resources.GetObject("notesLabel.Location")));
      this.notesLabel.Name = "notesLabel";
      this.notesLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("notesLabel.RightToLeft")));
      this.helpProvider.SetShowHelp(this.notesLabel, ((bool)(resources.GetObject("notesLabel.ShowHelp"))));
      this.notesLabel.Size = ((System.Drawing.Size)(resources.GetObject("notesLabel.Size")));
      this.notesLabel.TabIndex = ((int)(resources.GetObject("notesLabel.TabIndex")));
      this.notesLabel.Text = resources.GetString("notesLabel.Text");
      this.notesLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("notesLabel.TextAlign")));
      this.notesLabel.Visible = ((bool)(resources.GetObject("notesLabel.Visible")));
      // 
      // noteTextBox
      // 
      this.noteTextBox.AccessibleDescription = resources.GetString("noteTextBox.AccessibleDescription");
      this.noteTextBox.AccessibleName = resources.GetString("noteTextBox.AccessibleName");
      this.noteTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("noteTextBox.Anchor")));
      this.noteTextBox.AutoSize = ((bool)(resources.GetObject("noteTextBox.AutoSize")));
      this.noteTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("noteTextBox.BackgroundImage")));
      this.noteTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("noteTextBox.Dock")));
      this.noteTextBox.Enabled = ((bool)(resources.GetObject("noteTextBox.Enabled")));
      this.noteTextBox.Font = ((System.Drawing.Font)(resources.GetObject("noteTextBox.Font")));
      this.helpProvider.SetHelpKeyword(this.noteTextBox, resources.GetString("noteTextBox.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this.noteTextBox, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("noteTextBox.HelpNavigator"))));
      this.helpProvider.SetHelpString(this.noteTextBox, resources.GetString("noteTextBox.HelpString"));
      this.noteTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("noteTextBox.ImeMode")));
      this.noteTextBox.Location = ((System.Drawing.Point)(resources.GetObject("noteTextBox.Location")));
      this.noteTextBox.MaxLength = ((int)(resources.GetObject("noteTextBox.MaxLength")));
      this.noteTextBox.Multiline = ((bool)(resources.GetObject("noteTextBox.Multiline")));
      this.noteTextBox.Name = "noteTextBox";
      this.noteTextBox.PasswordChar = ((char)(resources.GetObject("noteTextBox.PasswordChar")));
      this.noteTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("noteTextBox.RightToLeft")));
      this.noteTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("noteTextBox.ScrollBars")));
      this.helpProvider.SetShowHelp(this.noteTextBox, ((bool)(resources.GetObject("noteTextBox.ShowHelp"))));
      this.noteTextBox.Size = ((System.Drawing.Size)(resources.GetObject("noteTextBox.Size")));
      this.noteTextBox.TabIndex = ((int)(resources.GetObject("noteTextBox.TabIndex")));
      this.noteTextBox.Text = resources.GetString("noteTextBox.Text");
      this.noteTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("noteTextBox.TextAlign")));
      this.noteTextBox.Visible = ((bool)(resources.GetObject("noteTextBox.Visible")));
      this.noteTextBox.WordWrap = ((bool)(resources.GetObject("noteTextBox.WordWrap")));
      // 
      // helpProvider
      // 
      this.helpProvider.HelpNamespace = resources.GetString("helpProvider.HelpNamespace");
      // 
      // ActivityDialog
      // 
      this.AcceptButton = this.buttonOK;
      this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
      this.AccessibleName = resources.GetString("$this.AccessibleName");
      this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
      this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
      this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
      this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
      this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
      this.CancelButton = this.buttonCancel;
      this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
      this.Controls.Add(this.tabControl);
      this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
      this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpButton = true;
      this.helpProvider.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
      this.helpProvider.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
      this.helpProvider.SetHelpString(this, resources.GetString("$this.HelpString"));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
      this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
      this.MaximizeBox = false;
      this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
      this.MinimizeBox = false;
      this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
      this.Name = "ActivityDialog";
      this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
      this.helpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.ShowInTaskbar = false;
      this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
      this.Text = resources.GetString("$this.Text");
      this.Load += new System.EventHandler(this.ActivityDialog_Load);
      this.Closed += new System.EventHandler(this.ActivityDialog_Closed);
      this.tabControl.ResumeLayout(false);
      this.generalTab.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.percentCompleteUpDown)).EndInit();
      this.predecessorsTab.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.predecessorsGrid)).EndInit();
      this.resourcesTab.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.resourcesGrid)).EndInit();
      this.advancedPage.ResumeLayout(false);
      this.notesTab.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
    #pragma warning restore 1591

    #region event handlers

    /// <summary>
    /// Runs the tab handler once on show, so the shared controls sit on the page that is selected
    /// first.
    /// </summary>
    protected override void OnVisibleChanged(EventArgs e) {
      base.OnVisibleChanged (e);
      // The handler ignores its arguments, so any sender works.
      tabControl_SelectedTabChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// The OK and Cancel buttons, name and duration fields are shared by all pages. They are moved
    /// onto whichever tab is selected so they show on every page, and the accept and cancel buttons
    /// are set again after the move.
    /// </summary>
    private void tabControl_SelectedTabChanged(object sender, System.EventArgs e) {
      System.Windows.Forms.TabPage tab = tabControl.SelectedTab;
      // Testing buttonOK alone stands for all six controls, since this method moves them together.
      if (buttonOK.Parent != tab) { 
        // Layout is suspended on both the form and the target tab so the six parent changes cause
        // one layout pass.
        SuspendLayout();
        tab.SuspendLayout();
        buttonOK.Parent = tab;
        buttonCancel.Parent = tab;
        nameLabel.Parent = tab;
        nameTextBox.Parent = tab;
        durationLabel.Parent = tab;
        durationTimeSpanUpDown.Parent = tab;
        CancelButton = buttonCancel;
        AcceptButton = buttonOK;
        tab.ResumeLayout();
        ResumeLayout();
      }
    }

    /// <summary>
    /// Selected rows are collected before any removal, because removing shifts the indexes the grid
    /// reports.
    /// </summary>
    private void removeResourceMenuItem_Click(object sender, EventArgs e) {
      ArrayList arr = new ArrayList();
      // The loop only reads, so the indexes stay valid until the removal loop below. For example,
      // with rows 0 and 2 of 3 selected, both rows are collected first and then removed.
      int count = _reservations.Count;
      for (int i = 0 ; i < count ; i++) {
        if (resourcesGrid.IsSelected(i)) {
          arr.Add(_reservations[i]);
        }
      }
      foreach (EditedReservation r in arr) {
        _reservations.Remove(r);
      }
    }

    /// <summary>
    /// The remove item is enabled only when at least one row is selected.
    /// </summary>
    private void removeResourceMenuItem_Popup(object sender, EventArgs e) {
      removeResourceMenuItem.Enabled = false;
      int count = _reservations.Count;
      for (int i = 0 ; i < count ; i++) {
        if (resourcesGrid.IsSelected(i)) {
          removeResourceMenuItem.Enabled = true;
          break;
        }
      }
    }

    /// <summary>
    /// Same rule as the resources menu: the item is enabled only when a predecessor row is
    /// selected.
    /// </summary>
    private void predecessorContextMenu_Popup(object sender, EventArgs e) {
      removePredecessorMenuItem.Enabled = false;
      int count = _constraints.Count;
      for (int i = 0 ; i < count ; i++) {
        if (predecessorsGrid.IsSelected(i)) {
          removePredecessorMenuItem.Enabled = true;
          break;
        }
      }
    }

    /// <summary>
    /// Selected rows are collected before removal, as in removeResourceMenuItem_Click. Each removal
    /// raises ListChanged and so sets _constraintChanged.
    /// </summary>
    private void removePredecessorMenuItem_Click(object sender, EventArgs e) {
      ArrayList arr = new ArrayList();
      int count = _constraints.Count;
      for (int i = 0 ; i < count ; i++) {
        if (predecessorsGrid.IsSelected(i)) {
          arr.Add(_constraints[i]);
        }
      }
      foreach (EditedConstraint c in arr) {
        _constraints.Remove(c);
      }
    }

    /// <summary>
    /// All changes are grouped in one undo macro. It is rolled back and the exception rethrown if
    /// validation throws, and it is ended only on success.
    /// </summary>
    private void okButton_Click(object sender, EventArgs e) {
      // With no activity or no model the click writes nothing, and the OK DialogResult set in
      // InitializeComponent still applies.
      if (_activity != null && _activity.GanttModel != null) {
        GanttModelUndoManager.BeginMacro(_activity.GanttModel);
        try {
          ValidateDialog();
        } catch (Exception) {
          GanttModelUndoManager.RollbackMacro(_activity.GanttModel);
          throw;
        }
        GanttModelUndoManager.EndMacro(_activity.GanttModel);
      }
    }

    /// <summary>
    /// The tab set is chosen at Load, so CanEditConstraints and CanEditReservations must be set
    /// before the dialog is shown.
    /// </summary>
    private void ActivityDialog_Load(object sender, System.EventArgs e) {
      if (_canEditConstraints) {
        if (!tabControl.TabPages.Contains(predecessorsTab)) {
          // Add appends, so a tab restored here ends up after the pages already present.
          tabControl.TabPages.Add(predecessorsTab);
        }
      } else if (tabControl.TabPages.Contains(predecessorsTab)) {
        tabControl.TabPages.Remove(predecessorsTab);
      }
      if (_canEditReservations) {
        if (!tabControl.TabPages.Contains(resourcesTab)) {
          tabControl.TabPages.Add(resourcesTab);
        }
      } else if (tabControl.TabPages.Contains(resourcesTab)) {
        tabControl.TabPages.Remove(resourcesTab);
      }
    }

    /// <summary>
    /// The grids are unbound before their lists are cleared, and the activity reference is dropped,
    /// so the dialog can be filled again through Activity.
    /// </summary>
    private void ActivityDialog_Closed(object sender, System.EventArgs e) {
      // Unbinding first keeps the Clear calls below from reaching the grids.
      resourcesGrid.SetDataBinding(null, null);
      predecessorsGrid.SetDataBinding(null, null);
      _reservations.Clear();
      _constraints.Clear();
      _activity = null;
      // FillDialog refills both name lists for the next activity.
      nameColumn.Combo.Items.Clear();
      predecessorNameColumn.Combo.Items.Clear();
    }

    private void constraintTypeComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
      // The index goes through the same table that ValidateActivity uses. For example, index 1
      // (AsLateAsPossible) hides the date editor and index 2 (StartNoEarlierThan) shows it.
      ActivityConstraintType constraintType = GetConstraintType(constraintTypeComboBox.SelectedIndex);
      // For these types the date editor is hidden and the not-applicable label takes its place.
      if (constraintType == ActivityConstraintType.AsLateAsPossible || (int)constraintType == 0) {
        constraintDateEditor.Visible = false;
        notApplicableLabel.Left = constraintDateEditor.Left;
        notApplicableLabel.Top = constraintDateEditor.Top;
        notApplicableLabel.Visible = true;
      } else {
        constraintDateEditor.Visible = true;
        notApplicableLabel.Visible = false;
      }
      // Also set when FillDialog selects the index, which is why FillDialog clears it afterwards.
      _constraintTypeModified = true;
    }

    private void startDateTimePicker_ValueChanged(object sender, System.EventArgs e) {
      // Each modified flag follows the same pattern: set by any value change, cleared at the end
      // of FillDialog, and read by ValidateActivity.
      _startDateModified = true;
    }

    private void finishDateTimePicker_ValueChanged(object sender, System.EventArgs e) {
      _endDateModified = true;
    }

    private void durationTimeSpanUpDown_ValueChanged(object sender, ValueChangedEventArgs e) {
      _durationModified = true;
    }

    private void constraintDateEditor_ValueChanged(object sender, System.EventArgs e) {
      _constraintDateModified = true;
    }

    #endregion

    /// <summary>
    /// Each is true only if its control changed after the last FillDialog.
    /// </summary>
    private bool _constraintTypeModified = false;
    private bool _constraintDateModified = false;
    private bool _startDateModified  = false;
    private bool _endDateModified    = false;
    private bool _durationModified   = false;

    /// <summary>
    /// A message is shown only when the control's own validation has already cancelled.
    /// </summary>
    private void durationTimeSpanUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
      if(e.Cancel) {
        MessageBox.Show(this, GanttResourceManager.GetString(GanttResourceManager.ActivityDialogInvalidDuration), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Escape sets Cancel and hides the dialog before normal key handling.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keyData) {
      if (keyData == Keys.Escape) {
        // DialogResult is set before Hide, so a modal ShowDialog returns Cancel.
        DialogResult = DialogResult.Cancel;
        Hide();
      }
      // Every key, Escape included, still goes through the base dialog-key handling.
      return base.ProcessDialogKey(keyData);
    }
  }
}
