/*
 * Builds a page of the timeline control format dialogue that edits how many timeline rows the
 * project has, how many activity group rows go on the first page, and two row heights held as
 * fractions. Initialise loads a TimelineControlState into the controls, and SaveChanges compares
 * the controls with that state and the project's rows to build a CommandGroup of create, destroy
 * and update commands. The sliders show percentages, so values are multiplied by 100 on load and
 * divided by 100 on save. Initialise must run before SaveChanges, because both read the state it
 * stores.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Pagination;
using TalraBex.Dialogues.ControlFormat.DialogueControls;
using TalraBex.DataModel.Collections.ReadOnly;
using eTimelineMode = TalraBex.DataModel.UIState.eTimelineViewMode;

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Layout page of the timeline control format dialogue.
	/// </summary>
	public class TimelineControlFormatLayoutPage : ControlFormatDialoguePageBase
	{
		private System.Windows.Forms.Label lblPercentageMinAGHeight;
		private System.Windows.Forms.Label lblActivityGroupRowMinHeight;
		/// <summary>
		/// State being edited, set by Initialise; it stays null when Initialise gets neither
		/// timeline nor activity group detail state, and then SaveChanges builds no commands.
		/// </summary>
		private TimelineControlState mState;
		private System.Windows.Forms.Label lblFirstPageRows;
		private SafeNumericUpDown nudFirstPageRows;
		private System.Windows.Forms.Label lblTimelineRows;
		private SafeNumericUpDown nudTimelineRows;
		private System.Windows.Forms.Label lblPercentageGutterHeight;
		private DialogueSlider sldGutterHeight;
		private System.Windows.Forms.Label lblGutterRowHeight;
		private System.Windows.Forms.Label lblMayNotBePossible;
		private System.Windows.Forms.Label lblTimelineRowsTitle;
		private System.Windows.Forms.Label lblAGLayoutTitle;
		private System.Windows.Forms.Label lblAGRowsPageOneTitle;
		private System.Windows.Forms.Label lblAGArrowBlurb;
		private System.Windows.Forms.Label lblGutterRowTitle;
		private DialogueSlider sldAGRowHeight;

		/// <summary>
		/// Wires every editable control to PageDataChanged so any edit marks the page dirty.
		/// </summary>
		public TimelineControlFormatLayoutPage()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatLayoutPage::TimelineControlFormatLayoutPage()");
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Pull in all the strings we need
			//
			lblTimelineRowsTitle.Text = StringCache.Instance["controlFormatLayoutPage_timelineRowsTitle"];
			lblAGLayoutTitle.Text = StringCache.Instance["controlFormatLayoutPage_agLayoutTitle"];
			lblAGRowsPageOneTitle.Text = StringCache.Instance["controlFormatLayoutPage_timelineAGRowsTopSectionTitle"];

			FormatSubsectionLabel(lblTimelineRowsTitle);
			FormatSubsectionLabel(lblAGLayoutTitle);
			FormatSubsectionLabel(lblAGRowsPageOneTitle);
			FormatSubsectionLabel(lblGutterRowTitle);

			lblTimelineRows.Text = StringCache.Instance["controlFormatLayoutPage_timelineRows"];
			lblFirstPageRows.Text = StringCache.Instance["controlFormatLayoutPage_firstPageRows"];
			lblMayNotBePossible.Text = StringCache.Instance["controlFormatLayoutPage_mayNotBePossible"];
			lblActivityGroupRowMinHeight.Text = StringCache.Instance["controlFormatLayoutPage_agRowMinHeight"];
			lblGutterRowHeight.Text = StringCache.Instance["controlFormatLayoutPage_gutterRowHeight"];
			lblPercentageGutterHeight.Text = StringCache.Instance["controlFormatLayoutPage_percentageUnitsLabelParens"];
			lblPercentageMinAGHeight.Text = StringCache.Instance["controlFormatLayoutPage_percentageUnitsLabelParens"];
			lblAGArrowBlurb.Text = StringCache.Instance["controlFormatLayoutPage_agRowBlurb"];
			lblGutterRowTitle.Text = StringCache.Instance["controlFormatLayoutPage_gutterRowTitle"];

			// These ranges replace the 0 to 100 set by the designer: the gutter slider runs 0 to
			// 30 percent, and the activity group slider 2.5 to 8.0 percent, since 0.025f * 100
			// rounds to 2.5 at one decimal.
			sldGutterHeight.Minimum = (decimal)Math.Round(0.0, 0);
			sldGutterHeight.Maximum = (decimal)Math.Round(0.3f * 100.0, 0);
			sldAGRowHeight.Minimum = (decimal)Math.Round(0.025f * 100.0, 1);
			sldAGRowHeight.Maximum = (decimal)Math.Round(0.08f * 100.0, 1);
			sldAGRowHeight.TickFrequency = 1;
			sldGutterHeight.TickFrequency = 5;

			sldAGRowHeight.ValueChanged += new EventHandler(PageDataChanged);
			sldGutterHeight.ValueChanged += new EventHandler(PageDataChanged);
			nudTimelineRows.ValueChanged += new EventHandler(PageDataChanged);
			nudFirstPageRows.ValueChanged += new EventHandler(PageDataChanged);
			// ValueChanged does not fire when the box is cleared or typed into without a committed
			// change, so Click also marks the page dirty.
			nudTimelineRows.Click += new EventHandler(PageDataChanged);			// catches the empty click/type case
			nudFirstPageRows.Click += new EventHandler(PageDataChanged);		// catches the empty click/type case
			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatLayoutPage::TimelineControlFormatLayoutPage()");
		}

		/// <summary>
		/// Converts the slider percentage to a fraction, so a slider at 12.5 returns 0.125.
		/// </summary>
		public float GutterRowHeight
		{
			get 
			{
				Trace.Write(eTraceLevel.PROPERTY, "TimelineControlFormatLayoutPage::GutterRowHeight.get()");
				return (float)sldGutterHeight.Value/100.0f;
			}
		}

		/// <summary>
		/// Same percentage to fraction conversion as GutterRowHeight, for the activity group
		/// slider; 5.0 gives 0.05.
		/// </summary>
		public float MinimumAGHeight
		{
			get 
			{
				Trace.Write(eTraceLevel.PROPERTY, "TimelineControlFormatLayoutPage::MinimumAGHeight.get()");
				return (float)sldAGRowHeight.Value/100.0f;
			}
		}


		public override void Initialise(ControlState xiState)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatLayoutPage::Initialise()");

			// Activity group detail state wraps a timeline state, so the inner one is edited; any
			// other type leaves mState null.
			if (xiState is ActivityGroupDetailControlState)
				mState = ((ActivityGroupDetailControlState)xiState).TimelineControlState;
			else
				mState = xiState as TimelineControlState;

			if(null != mState)
			{
				sldAGRowHeight.Value = (decimal)Math.Round(mState.MinActivityGroupRowHeight*100, 2);
				// Sets a step of 0.1 (scale 1), matching the one decimal place the sliders show.
				sldAGRowHeight.Increment = new decimal(1, 0, 0, false, 1);

				sldGutterHeight.Value = (decimal)Math.Round(mState.GutterRowHeight*100, 2);
				sldGutterHeight.Increment = new decimal(1, 0, 0, false, 1);

				int existingTimelineRowCount = TimelineHelper.TimelineRowCountFromFilter(mState.Filter);
				// The maximum is raised before Value is set, because a NumericUpDown rejects a
				// value above its maximum.
				if(nudTimelineRows.Maximum < existingTimelineRowCount)
					nudTimelineRows.Maximum = existingTimelineRowCount;

				nudTimelineRows.Value = existingTimelineRowCount;
				// The lower limit is the current count less the rows the filter counts as
				// removable, floored at 1; with 5 rows and 2 removable the box allows 3 to
				// Maximum.
				nudTimelineRows.Minimum = nudTimelineRows.Value -
					TimelineHelper.RemovableTimelineRowCountFromFilter(mState.Filter);
				if(nudTimelineRows.Minimum < 1)
					nudTimelineRows.Minimum = 1;

				// Clamps the stored first-page count to the total rows, so a stored 8 with 5
				// timeline rows shows 5.
				nudFirstPageRows.Value = 
					(decimal)mState.ActivityGroupRowsOnFirstPage <= nudTimelineRows.Value?
						mState.ActivityGroupRowsOnFirstPage : nudTimelineRows.Value;
				nudFirstPageRows.Minimum = 1;
			}

			// Setting the control values above fires PageDataChanged, so Dirty is cleared last to
			// leave a freshly loaded page clean.
			Dirty = false;
			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatLayoutPage::Initialise()");
		}

		/// <summary>
		/// Returns null when there is no state or nothing differs, otherwise one CommandGroup
		/// holding every row and state change in the order built.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatLayoutPage::SaveChanges()");
			CommandBase newComp = null;

			if(null != mState)
			{
				ArrayList commands = new ArrayList();
				// The row count comes from the filter again rather than the control, so the
				// difference shows how many rows to add or remove.
				int explicitTimelineRowCountFromDB = TimelineHelper.TimelineRowCountFromFilter(mState.Filter);
				int highestSortOrderOnDB = TimelineRow.HighestRowSortOrder();

				// Add the timelinerows specified
				eTimelineRowType addType = ((mState.TimelineMode & eTimelineMode.SHOW_STANDARD_COSTING_CONTROLS) != eTimelineMode.NONE)?
					eTimelineRowType.STANDARD_COSTING :
					eTimelineRowType.STANDARD;

				// Each added row takes the next sort order after the highest one stored. In
				// standard costing mode each step also adds a STANDARD row, so going from 3 to 5
				// creates 4 rows with sort orders highest+1 to highest+4.
				if (nudTimelineRows.Value > explicitTimelineRowCountFromDB)
				{
					for (int i = explicitTimelineRowCountFromDB; i < nudTimelineRows.Value; i++)
					{
						ListDictionary parms = new ListDictionary();
						parms.Add(typeof(TimelineRow).GetProperty("Parent"), Interface.Instance.CurrentProject);
						parms.Add(typeof(TimelineRow).GetProperty("Type"), addType);
						parms.Add(typeof(TimelineRow).GetProperty("SortOrder"), ++highestSortOrderOnDB);
						commands.Add(new CreateCommand(typeof(TimelineRow), parms));

						if (eTimelineRowType.STANDARD_COSTING == addType)
						{
							ListDictionary stanParms = new ListDictionary();
							stanParms.Add(typeof(TimelineRow).GetProperty("Parent"), Interface.Instance.CurrentProject);
							stanParms.Add(typeof(TimelineRow).GetProperty("Type"), eTimelineRowType.STANDARD);
							stanParms.Add(typeof(TimelineRow).GetProperty("SortOrder"), ++highestSortOrderOnDB);
							commands.Add(new CreateCommand(typeof(TimelineRow), stanParms));
						}
					}
				}
					// Remove rows
				else if (nudTimelineRows.Value < explicitTimelineRowCountFromDB)
				{
					// Ok, so this is going to look odd.  We correctly calculate the rows to remove
					// if we're in standard mode, where we can only remove standard rows
					// but in standard costing or mixed mode, we need to do our best to delete
					// what we got.
					int toRemoveStandard = 
						addType == eTimelineRowType.STANDARD_COSTING? 
							explicitTimelineRowCountFromDB - (int)nudTimelineRows.Value:
							0;

					// Look to remove unused rows.
					int toRemoveFreeX = 
						explicitTimelineRowCountFromDB - (int)nudTimelineRows.Value;
					
					// First, run through whole list and only remove unused rows
					// that are empty.
					
                    ITimelineRowCollectionRO fromDB = Interface.Instance.CurrentProject.TimelineRows.Sort(new SortOrderComparer(true));
					// Rows already given a DestroyCommand are listed here, so the second pass
					// skips them and no row is destroyed twice.
					ArrayList editorRowsRemoved = new ArrayList();
					// First pass, in ascending sort order: only rows with no activity groups at
					// all are removed, until each type's counter reaches zero.
					foreach(ITimelineRowRO tr in fromDB)
					{
						if(toRemoveStandard > 0 && tr.ActivityGroups.Count == 0 && tr.Type == eTimelineRowType.STANDARD_COSTING)
						{
							commands.Add(new DestroyCommand((TimelineRow)tr));
							editorRowsRemoved.Add(tr);	// keep track here so we don't double-delete!
							toRemoveStandard--;
						}
						else if(toRemoveFreeX > 0 && tr.ActivityGroups.Count == 0 && tr.Type == eTimelineRowType.STANDARD)
						{
							commands.Add(new DestroyCommand((TimelineRow)tr));
							editorRowsRemoved.Add(tr);
							toRemoveFreeX--;
						}
					}
					// If there's still stuff to remove after deleting the empty ones...
					if (toRemoveFreeX > 0 || toRemoveStandard > 0)
					{
						// Ok, we need to delete timelinerows that do only have hidden AGs
						// and detach the AGs from them.
						// Calculate whether the rows we're about to remove are empty of displayed stuff.
						foreach(ITimelineRowRO tr in fromDB)
						{
							if(!editorRowsRemoved.Contains(tr))
							{
								bool allHidden = true;
								foreach(ActivityGroup ag in tr.ActivityGroups)
								{
									if(!ag.TimelineHidden)
									{
										allHidden = false;
										break;
									}
								}
								if (allHidden)
								{
									if((toRemoveFreeX > 0 && tr.Type == eTimelineRowType.STANDARD) ||
										(toRemoveStandard > 0 && tr.Type == eTimelineRowType.STANDARD_COSTING))
									{
										PropertyInfo modelTimelineRowProp = typeof(ActivityGroup).GetProperty("TimelineRow");
										PropertyInfo modelSortOrderProp = typeof(ActivityGroup).GetProperty("SortOrder");
										foreach(ActivityGroup ag in tr.ActivityGroups)
										{
											ListDictionary parms = new ListDictionary();
											// Each hidden group gets TimelineRow cleared and
											// SortOrder set to int.MinValue before the row's
											// DestroyCommand, so the groups no longer point at a
											// row that is gone.
											parms.Add(modelTimelineRowProp, null);
											parms.Add(modelSortOrderProp, int.MinValue);
											commands.Add(new UpdateCommand(ag, parms));
										}

										commands.Add(new DestroyCommand((TimelineRow)tr));
										editorRowsRemoved.Add(tr);

										if (tr.Type == eTimelineRowType.STANDARD)
											toRemoveFreeX--;
										else
											toRemoveStandard--;
									}
								}
							}
						}
					}
				}



				// Only values that differ from the state go into the update, so an unchanged page
				// adds no UpdateCommand.
				ListDictionary dict = new ListDictionary();

				// AG swap rows.
				if (mState.ActivityGroupRowsOnFirstPage != nudFirstPageRows.Value)
				{
					dict.Add(typeof(TimelineControlState).GetProperty("ActivityGroupRowsOnFirstPage"), (int)nudFirstPageRows.Value);
				}

				// Row heights.
				if (((float)(sldAGRowHeight.Value / 100)) != mState.MinActivityGroupRowHeight)
				{
					dict.Add(typeof(TimelineControlState).GetProperty("MinActivityGroupRowHeight"), (float)(sldAGRowHeight.Value / 100));
				}

				// Gutter height.
				if (((float)(sldGutterHeight.Value / 100)) != mState.GutterRowHeight)
				{
					dict.Add(typeof(TimelineControlState).GetProperty("GutterRowHeight"), (float)(sldGutterHeight.Value / 100));
				}


				if (dict.Count > 0)
				{
					UpdateCommand comm = new UpdateCommand(mState, dict);
					commands.Add(comm);
				}
		
				// Row commands come before the state update in the group, as they were added
				// first.
				if (commands.Count > 0)
				{
					newComp = new CommandGroup(commands);
				}
			}
	
			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatLayoutPage::SaveChanges()");

			return newComp;
		}

		/// <summary>
		/// Shared handler for every editable control; it only marks the page dirty, and Initialise
		/// clears that flag after loading.
		/// </summary>
		private void PageDataChanged(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TimelineControlFormatLayoutPage::PageDataChanged()");
			Dirty = true;
			Trace.Write(eTraceLevel.METHOD_EXIT, "TimelineControlFormatLayoutPage::PageDataChanged()");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are disposed only on an explicit Dispose, not during
			// finalisation.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Designer stuff
		/// <summary>
		/// Container for designer components, disposed in Dispose when not null.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblPercentageGutterHeight = new System.Windows.Forms.Label();
			this.sldGutterHeight = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.lblGutterRowHeight = new System.Windows.Forms.Label();
			this.lblPercentageMinAGHeight = new System.Windows.Forms.Label();
			this.lblActivityGroupRowMinHeight = new System.Windows.Forms.Label();
			this.lblFirstPageRows = new System.Windows.Forms.Label();
			this.nudFirstPageRows = new SafeNumericUpDown();
			this.lblMayNotBePossible = new System.Windows.Forms.Label();
			this.lblTimelineRows = new System.Windows.Forms.Label();
			this.nudTimelineRows = new SafeNumericUpDown();
			this.lblTimelineRowsTitle = new System.Windows.Forms.Label();
			this.lblAGLayoutTitle = new System.Windows.Forms.Label();
			this.lblAGRowsPageOneTitle = new System.Windows.Forms.Label();
			this.lblAGArrowBlurb = new System.Windows.Forms.Label();
			this.lblGutterRowTitle = new System.Windows.Forms.Label();
			this.sldAGRowHeight = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			((System.ComponentModel.ISupportInitialize)(this.nudFirstPageRows)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTimelineRows)).BeginInit();
			this.SuspendLayout();
			// 
			// lblPercentageGutterHeight
			// 
			this.lblPercentageGutterHeight.Location = new System.Drawing.Point(370, 278);
			this.lblPercentageGutterHeight.Name = "lblPercentageGutterHeight";
			this.lblPercentageGutterHeight.Size = new System.Drawing.Size(162, 20);
			this.lblPercentageGutterHeight.TabIndex = 10;
			this.lblPercentageGutterHeight.Text = "-lblPercentageGutterHeight.Text-";
			this.lblPercentageGutterHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// sldGutterHeight
			// 
			this.sldGutterHeight.DecimalPlaces = 1;
			this.sldGutterHeight.Increment = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.sldGutterHeight.Location = new System.Drawing.Point(206, 278);
			this.sldGutterHeight.Maximum = new System.Decimal(new int[] {
																			100,
																			0,
																			0,
																			0});
			this.sldGutterHeight.Minimum = new System.Decimal(new int[] {
																			0,
																			0,
																			0,
																			0});
			this.sldGutterHeight.Name = "sldGutterHeight";
			this.sldGutterHeight.Size = new System.Drawing.Size(156, 36);
			this.sldGutterHeight.TabIndex = 17;
			this.sldGutterHeight.Value = new System.Decimal(new int[] {
																		  0,
																		  0,
																		  0,
																		  0});
			// 
			// lblGutterRowHeight
			// 
			this.lblGutterRowHeight.Location = new System.Drawing.Point(16, 278);
			this.lblGutterRowHeight.Name = "lblGutterRowHeight";
			this.lblGutterRowHeight.Size = new System.Drawing.Size(119, 20);
			this.lblGutterRowHeight.TabIndex = 8;
			this.lblGutterRowHeight.Text = "-lblGutterRowHeight.Text-";
			this.lblGutterRowHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPercentageMinAGHeight
			// 
			this.lblPercentageMinAGHeight.Location = new System.Drawing.Point(370, 168);
			this.lblPercentageMinAGHeight.Name = "lblPercentageMinAGHeight";
			this.lblPercentageMinAGHeight.Size = new System.Drawing.Size(150, 20);
			this.lblPercentageMinAGHeight.TabIndex = 7;
			this.lblPercentageMinAGHeight.Text = "-lblPercentageMinAGHeight.Text-";
			this.lblPercentageMinAGHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblActivityGroupRowMinHeight
			// 
			this.lblActivityGroupRowMinHeight.Location = new System.Drawing.Point(16, 168);
			this.lblActivityGroupRowMinHeight.Name = "lblActivityGroupRowMinHeight";
			this.lblActivityGroupRowMinHeight.Size = new System.Drawing.Size(188, 20);
			this.lblActivityGroupRowMinHeight.TabIndex = 5;
			this.lblActivityGroupRowMinHeight.Text = "-lblActivityGroupRowMinHeight.Text-";
			this.lblActivityGroupRowMinHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFirstPageRows
			// 
			this.lblFirstPageRows.Location = new System.Drawing.Point(16, 76);
			this.lblFirstPageRows.Name = "lblFirstPageRows";
			this.lblFirstPageRows.Size = new System.Drawing.Size(438, 20);
			this.lblFirstPageRows.TabIndex = 2;
			this.lblFirstPageRows.Text = "-lblFirstPageRows.Text-";
			this.lblFirstPageRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudFirstPageRows
			// 
			this.nudFirstPageRows.Location = new System.Drawing.Point(460, 76);
			this.nudFirstPageRows.Name = "nudFirstPageRows";
			this.nudFirstPageRows.SafeValue = new System.Decimal(new int[] {
																			   0,
																			   0,
																			   0,
																			   0});
			this.nudFirstPageRows.Size = new System.Drawing.Size(42, 20);
			this.nudFirstPageRows.TabIndex = 3;
			this.nudFirstPageRows.ValueChanged += new System.EventHandler(this.nudFirstPageRows_ValueChanged);
			// 
			// lblMayNotBePossible
			// 
			this.lblMayNotBePossible.Location = new System.Drawing.Point(16, 104);
			this.lblMayNotBePossible.Name = "lblMayNotBePossible";
			this.lblMayNotBePossible.Size = new System.Drawing.Size(538, 32);
			this.lblMayNotBePossible.TabIndex = 4;
			this.lblMayNotBePossible.Text = "-lblMayNotBePossible.Text-";
			// 
			// lblTimelineRows
			// 
			this.lblTimelineRows.Location = new System.Drawing.Point(16, 24);
			this.lblTimelineRows.Name = "lblTimelineRows";
			this.lblTimelineRows.Size = new System.Drawing.Size(438, 20);
			this.lblTimelineRows.TabIndex = 0;
			this.lblTimelineRows.Text = "-lblTimelineRows.Text-";
			this.lblTimelineRows.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// nudTimelineRows
			// 
			this.nudTimelineRows.Location = new System.Drawing.Point(460, 24);
			this.nudTimelineRows.Name = "nudTimelineRows";
			this.nudTimelineRows.SafeValue = new System.Decimal(new int[] {
																			  0,
																			  0,
																			  0,
																			  0});
			this.nudTimelineRows.Size = new System.Drawing.Size(42, 20);
			this.nudTimelineRows.TabIndex = 1;
			this.nudTimelineRows.ValueChanged += new System.EventHandler(this.nudTimelineRows_ValueChanged);
			// 
			// lblTimelineRowsTitle
			// 
			this.lblTimelineRowsTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTimelineRowsTitle.Location = new System.Drawing.Point(8, 0);
			this.lblTimelineRowsTitle.Name = "lblTimelineRowsTitle";
			this.lblTimelineRowsTitle.Size = new System.Drawing.Size(546, 16);
			this.lblTimelineRowsTitle.TabIndex = 11;
			this.lblTimelineRowsTitle.Text = "lblTimelineRowsTitle";
			// 
			// lblAGLayoutTitle
			// 
			this.lblAGLayoutTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblAGLayoutTitle.Location = new System.Drawing.Point(8, 144);
			this.lblAGLayoutTitle.Name = "lblAGLayoutTitle";
			this.lblAGLayoutTitle.Size = new System.Drawing.Size(546, 16);
			this.lblAGLayoutTitle.TabIndex = 12;
			this.lblAGLayoutTitle.Text = "lblTimelineRowsTitle";
			// 
			// lblAGRowsPageOneTitle
			// 
			this.lblAGRowsPageOneTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblAGRowsPageOneTitle.Location = new System.Drawing.Point(8, 52);
			this.lblAGRowsPageOneTitle.Name = "lblAGRowsPageOneTitle";
			this.lblAGRowsPageOneTitle.Size = new System.Drawing.Size(546, 16);
			this.lblAGRowsPageOneTitle.TabIndex = 13;
			this.lblAGRowsPageOneTitle.Text = "lblTimelineRowsTitle";
			// 
			// lblAGArrowBlurb
			// 
			this.lblAGArrowBlurb.Location = new System.Drawing.Point(16, 208);
			this.lblAGArrowBlurb.Name = "lblAGArrowBlurb";
			this.lblAGArrowBlurb.Size = new System.Drawing.Size(538, 36);
			this.lblAGArrowBlurb.TabIndex = 15;
			// 
			// lblGutterRowTitle
			// 
			this.lblGutterRowTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblGutterRowTitle.Location = new System.Drawing.Point(8, 254);
			this.lblGutterRowTitle.Name = "lblGutterRowTitle";
			this.lblGutterRowTitle.Size = new System.Drawing.Size(546, 16);
			this.lblGutterRowTitle.TabIndex = 16;
			this.lblGutterRowTitle.Text = "lblTimelineRowsTitle";
			// 
			// sldAGRowHeight
			// 
			this.sldAGRowHeight.DecimalPlaces = 1;
			this.sldAGRowHeight.Increment = new System.Decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			this.sldAGRowHeight.Location = new System.Drawing.Point(206, 168);
			this.sldAGRowHeight.Maximum = new System.Decimal(new int[] {
																		   100,
																		   0,
																		   0,
																		   0});
			this.sldAGRowHeight.Minimum = new System.Decimal(new int[] {
																		   0,
																		   0,
																		   0,
																		   0});
			this.sldAGRowHeight.Name = "sldAGRowHeight";
			this.sldAGRowHeight.Size = new System.Drawing.Size(156, 36);
			this.sldAGRowHeight.TabIndex = 18;
			this.sldAGRowHeight.Value = new System.Decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 0});
			// 
			// TimelineControlFormatLayoutPage
			// 
			this.Controls.Add(this.sldAGRowHeight);
			this.Controls.Add(this.lblGutterRowTitle);
			this.Controls.Add(this.lblAGArrowBlurb);
			this.Controls.Add(this.lblAGRowsPageOneTitle);
			this.Controls.Add(this.lblAGLayoutTitle);
			this.Controls.Add(this.lblTimelineRowsTitle);
			this.Controls.Add(this.lblMayNotBePossible);
			this.Controls.Add(this.lblTimelineRows);
			this.Controls.Add(this.nudTimelineRows);
			this.Controls.Add(this.lblFirstPageRows);
			this.Controls.Add(this.nudFirstPageRows);
			this.Controls.Add(this.lblPercentageGutterHeight);
			this.Controls.Add(this.sldGutterHeight);
			this.Controls.Add(this.lblGutterRowHeight);
			this.Controls.Add(this.lblPercentageMinAGHeight);
			this.Controls.Add(this.lblActivityGroupRowMinHeight);
			this.Name = "TimelineControlFormatLayoutPage";
			this.Size = new System.Drawing.Size(562, 474);
			((System.ComponentModel.ISupportInitialize)(this.nudFirstPageRows)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTimelineRows)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#endregion

		/// <summary>
		/// Keeps the first-page count no higher than the total rows. Lowering the total fires the
		/// other handler, whose check then fails, so the two handlers do not loop.
		/// </summary>
		private void nudTimelineRows_ValueChanged(object sender, System.EventArgs e)
		{
			OnChanged();
			if (nudTimelineRows.Value < nudFirstPageRows.Value)
			{
				nudFirstPageRows.Value = nudTimelineRows.Value;
			}
		}

		/// <summary>
		/// The other half of that rule: raising the first-page count above the total raises the
		/// total to match.
		/// </summary>
		private void nudFirstPageRows_ValueChanged(object sender, System.EventArgs e)
		{
			OnChanged();
			if (nudFirstPageRows.Value > nudTimelineRows.Value)
			{
				nudTimelineRows.Value = nudFirstPageRows.Value;
			}
		}
	}
}
