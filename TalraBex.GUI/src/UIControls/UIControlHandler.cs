/*
 * Static handlers for the main window's menus, toolbars and context menus turn user commands into
 * work on the project model and its views. Each handler does one of three things: it opens a
 * dialogue itself, it sends model changes to CommandManager as UpdateCommand or CommandGroup
 * objects so they can be undone, or it raises an event on the single instance mInstance for a
 * subscribed view to carry out. Context-menu handlers find their target through
 * mRightClickPosition, the point the menu was opened at. Most handlers first call
 * CommitActiveControl, so text still being edited in the focused control reaches the model before
 * the command acts on it. New, open, recent and close all follow the same order: ask about unsaved
 * changes, load or create the project, raise ProjectLoaded and a view change, then clear the undo
 * stacks and set the save point.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;

using static TalraBex.Constants;
using Trace = TalraBex.Utils.Trace.Trace;
using eTraceLevel = TalraBex.Utils.Trace.eTraceLevel;
using TalraBex.ControlLib;
using TalraBex.Controller;
using TalraBex.Language;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.GUI.Dialogues;
using TalraBex.Dialogues.About;
using TalraBex.GUI.Events;
using TalraBex.Dialogues;
using TalraBex.Dialogues.ControlFormat;
using TalraBex.Dialogues.Options;
using TalraBex.Dialogues.ProjectWizards;
using TalraBex.Dialogues.StatusReport;
using TalraBex.Common.Email;
using TalraBex.Utils;
using TalraBex.Commands;
using TalraBex.Common.Exceptions;
using TalraBex.Common.MessageBox;
using TalraBex.DataModel.UIState;
using TalraBex.ViewController;
using TalraBex.PageControlLib;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.Misc;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.NavigationBar;
using TalraBex.Dialogues.GridSortDialogue;
using TalraBex.Dialogues.Contact;
using TalraBex.ControlLib.Events;
using TalraBex.ConfigLibrary;
using TalraBex.GUI;
using TalraBex.GUI.Printing;
using TalraBex.Utils.DrawItems;
using Config = TalraBex.ConfigLibrary.Config;

namespace TalraBex.GUI.UIControls
{
	/// <summary>
	/// This class passes events from the UI to the model, and also acts as a repository for methods
	/// used in clicks. It is meant to act as the Controller
	/// </summary>
	public class UIControlHandler
	{
    #region Public methods

		/// <summary>
		/// Property to return the instance of the control handler
		/// </summary>
		public static UIControlHandler Instance {get{return mInstance;}}

		/// <summary>
		/// Private, so the only instance is the one held in mInstance. The handlers are static, but
		/// every event and the right-click point live on that instance.
		/// </summary>
		private UIControlHandler()
		{
		}

    #endregion

    #region delegate static members

		/// <summary>
		/// Opens the format dialogue for the complex control under the last right-click point. The
		/// control's type picks the dialogue class, and a type not listed in the switch leaves the
		/// dialogue null, so nothing opens. The dialogue is initialised from that control's own
		/// ControlState, which means it edits the clicked control and not the view's body or header
		/// in general.
		/// </summary>
		public static void ContextMenuFormatDialogue(object sender, EventArgs e)
		{
			// The lookup uses the stored right-click point, so that point must be set before the
			// menu item fires. A miss returns null and the handler does nothing.
			TalraBexComplexControlBase control = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition(mInstance.mRightClickPosition);

			if(control != null)
			{
				IControlFormatDialogue dialogue = null;

				switch(control.ControlType)
				{
					case eControlType.ActionListOverTimeGrid:
					case eControlType.ActionListActionGrid:
					case eControlType.ProjectStatus:
					case eControlType.ActionListInformationGrid:
						// The four grid-based control types share one dialogue class. The control
						// type is passed in so the dialogue can tell them apart.
						dialogue = new GridControlFormatDialogue(control.ControlType);
						break;

					case eControlType.ActionListOverTimeAGGantt:
						dialogue = new ActionListOverTimeFormatDialogue();
						break;

					case eControlType.ActivityGroupDetailGanttTimeline:
					case eControlType.ActivityGroupDetailMilestoneTimeline:
					case eControlType.ActivityGroupDetailSubEventTimeline:
						dialogue = new ActivityGroupDetailTimelineFormatDialogue();
						break;

					case eControlType.PageHeader:
						dialogue = new PageHeaderFormatDialogue();

						eViewType vcType = ViewControllerManager.Instance.ActiveViewControllerType;

						// Just format this out using this cheesy test, because A4 and this are the
						// only two that have bullet boxes, otherwise put it in the VH
						if(vcType == eViewType.ActivityGroupDetail || vcType == eViewType.ProjectDirectionView)
						{
							((PageHeaderFormatDialogue) dialogue).DisableBulletBoxSelection();
							((PageHeaderFormatDialogue) dialogue).DisableStatusBallsSelection();
						}
						break;

					case eControlType.Timeline:
						dialogue = new TimelineControlFormatDialogue();
						break;

                    case eControlType.ProjectDirection:
                        dialogue = new ProjectDirectionFormatDialogue();

                        // If no page is active, the page number defaults to 0 rather than keeping
                        // an earlier value.
                        int pageNo = 0;
                        PageControlBase activePage = ViewControllerManager.Instance.ActiveViewController.ActivePage();
                        if (activePage != null)
                        {
                            pageNo = activePage.PageNumber;
                        }

                        ((ProjectDirectionFormatDialogue)dialogue).PageNumber = pageNo;

						break;
				}

				// Only a DialogueBase is shown, and it is shown modally by casting it to Form. Any
				// other IControlFormatDialogue is initialised but never displayed.
				if(dialogue != null)
				{
					dialogue.Initialise(control.ControlState);
					if(dialogue is DialogueBase) {((Form) dialogue).ShowDialog();}
				}
			}
		}

		/// <summary>
		/// Opens the date popup at the right-click point for the first selected object, with that
		/// object cast to IActivityGroupRO. If the cast fails, the popup receives null. The popup
		/// reports back through AGDatesPopupCallback on the control under the click, so that
		/// control applies the new dates.
		/// </summary>
		public static void ChangeAGDates(object sender, EventArgs e)
		{
			if(ViewControllerManager.Instance.ActiveViewController != null)
			{
                IProjectDataObjectBaseRO[] selection = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
				TalraBexComplexControlBase control = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition(mInstance.mRightClickPosition);

				// Three conditions must all hold: there is a selection, it is not empty, and there
				// is a control under the click. If any fails, no popup opens.
				if(selection != null && selection.Length > 0 && control != null)
				{
					DataObjectDatesPopup popup = new DataObjectDatesPopup(selection[0] as IActivityGroupRO, new DataObjectDatesPopup.CallBackActivityGroup(control.AGDatesPopupCallback));
					popup.Location = mInstance.mRightClickPosition;
					popup.DialogueMode = DataObjectDatesPopup.eDialogueMode.ActivityGroup;
					popup.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Same flow as ChangeAGDates, but the first selected object is passed without a cast, the
		/// popup runs in Event mode, and the result goes to the control's EventDatesPopupCallback.
		/// </summary>
		public static void ChangeEventDates(object sender, EventArgs e)
		{
			if(ViewControllerManager.Instance.ActiveViewController != null)
			{
                IProjectDataObjectBaseRO[] selection = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
				TalraBexComplexControlBase control = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition(mInstance.mRightClickPosition);

				if(selection!= null && selection.Length > 0 && control != null)
				{
					DataObjectDatesPopup popup = new DataObjectDatesPopup(selection[0], new DataObjectDatesPopup.CallBackEvent(control.EventDatesPopupCallback));
					popup.DialogueMode = DataObjectDatesPopup.eDialogueMode.Event;
					popup.Location = mInstance.mRightClickPosition;
					popup.ShowDialog();
				}
			}
		}

		/// <summary>
		/// Opens the status and performance popup for the first selected object, cast to an
		/// activity group. The popup calls back into the static AGStatusPerformancePopupCallback
		/// rather than a method on the control, so that the view can also repaginate afterwards.
		/// </summary>
		public static void ChangeAGStatusPerformance(object sender, EventArgs e)
		{
			if(ViewControllerManager.Instance.ActiveViewController == null) return;

            IProjectDataObjectBaseRO[] selection = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
			TalraBexComplexControlBase control = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition(mInstance.mRightClickPosition);

			if(selection == null || selection.Length <= 0 || control == null) return;

			StatusPerformancePopup popup = new StatusPerformancePopup(selection[0] as IActivityGroupRO, control, new StatusPerformancePopup.CallBackActivityGroup(AGStatusPerformancePopupCallback));
			popup.Location = mInstance.mRightClickPosition;
			popup.ShowDialog();
		}

		/// <summary>
		/// Popup callback. It passes the completion value, the performance value and the group to
		/// the control that opened the popup. After that control has applied them, it repaginates
		/// the active view so that page breaks reflect the changed status.
		/// </summary>
		public static void AGStatusPerformancePopupCallback(int xiCompletion, TalraBexComplexControlBase xiControl, 
															ePerformance xiPerformance, IActivityGroupRO xiActivityGroup)
		{
			Trace.Write(eTraceLevel.Low, "Exit: TalraBexConplexControlBase.AGStatusPerformancePopupCallback()");

            xiControl.AGStatusPerformancePopupCallback(xiCompletion, xiPerformance, xiActivityGroup);

            ViewControllerManager.Instance.ActiveViewController.Repaginate(true);

			Trace.Write(eTraceLevel.Low, "Exit: TalraBexConplexControlBase.AGStatusPerformancePopupCallback()");
		}

		/// <summary>
		/// Shows the grid's own edit dialogue, at the click point, only when the control under the
		/// click is an ActionListOverTimeGrid. For any other control, or no control, nothing
		/// happens.
		/// </summary>
		public static void ALOTEdit(object sender, EventArgs e)
		{
			TalraBexComplexControlBase control = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition(mInstance.mRightClickPosition);

			if(control is ActionListOverTimeGrid)
			{
				((ActionListOverTimeGrid) control).ShowEditDialogueAtPosition(mInstance.mRightClickPosition);
			}
		}
		                               	
		/// <summary>
		/// Commits pending edits so the row list is current, then raises the delete-row event with
		/// the click point. The subscriber works out which timeline row lies there.
		/// </summary>
		public static void DeleteTimelineRow(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxDeleteTimelineRow != null)
			{
				mInstance.mcxDeleteTimelineRow(mInstance, new ContextMenuEventArgs(mInstance.mRightClickPosition));
			}
		}

		/// <summary>
		/// Same as DeleteTimelineRow, but raises the add-row event. The subscriber decides where,
		/// relative to the click point, the row goes.
		/// </summary>
		public static void AddTimelineRow(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxAddTimelineRow != null)
			{
				mInstance.mcxAddTimelineRow(mInstance, new ContextMenuEventArgs(mInstance.mRightClickPosition));
			}
		}

		/// <summary>
		/// Toolbar and menu version of the format command. The sender's ContextFormatAttribute
		/// chooses between the page header and the view body. The state to edit comes from the
		/// active view controller rather than from a click point. A sender that is not an
		/// ITalraBexUIControl, or a missing active view, opens nothing.
		/// </summary>
		public static void FormatDialogue(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FormatDialogue()");
			ITalraBexUIControl ctl = sender as ITalraBexUIControl; 
			if(ctl != null)
			{
				// The attribute value must be an eFormatMode, because the cast is unchecked apart
				// from the runtime cast itself.
				eFormatMode mode = (eFormatMode)ctl.RetrieveAttributeValue(ContextFormatAttribute.LookupName);

				ControlState active = null;
				IControlFormatDialogue dialogue = null;

				ViewControllerBase vc = ViewControllerManager.Instance.ActiveViewController;

				if (vc != null)
				{
					// Modes not listed here leave both active and dialogue null, which skips the
					// show step.
					switch(mode)
					{
						case eFormatMode.Title:
							active = ViewControllerManager.Instance.ActiveViewController.GetHeaderControlState();
							dialogue=new PageHeaderFormatDialogue();

							// Just format this out using this cheesy test, because A4 and this are the
							// only two that have bullet boxes, otherwise put it in the VH
							if(vc is ActivityGroupDetailViewController || vc is ProjectDirectionViewController)
							{
								((PageHeaderFormatDialogue) dialogue).DisableBulletBoxSelection();
								((PageHeaderFormatDialogue) dialogue).DisableStatusBallsSelection();
							}
							break;

						// BodyLarge always uses the timeline dialogue, whatever the runtime type
						// of the body state.
						case eFormatMode.BodyLarge:
							active = ViewControllerManager.Instance.ActiveViewController.GetBodyControlState();
							dialogue = new TimelineControlFormatDialogue();
							break;

						// For BodySmall, the runtime type of the body state picks the dialogue.
						// The checks run in order and the first match wins.
						case eFormatMode.BodySmall:
							active = ViewControllerManager.Instance.ActiveViewController.GetBodyControlState();

							if (active is ActionListOverTimeControlState)
							{
								dialogue = new ActionListOverTimeFormatDialogue();
							}
							else if (active is ActionListOverTimeControlState)
							{
								dialogue = new ActionListOverTimeFormatDialogue();
							}
							else if (active is TimelineControlState)
							{
								dialogue = new TimelineControlFormatDialogue();
							}
							else if (active is ActivityGroupDetailControlState)
							{
								dialogue = new ActivityGroupDetailTimelineFormatDialogue();
							}
							else if (active is GridControlState)
							{
                                // For grid states, the control type narrows the choice further.
                                // The milestone timeline gets no dialogue, and neither does any
                                // type not listed.
                                switch (active.ControlType)
                                {
                                    case eControlType.ActivityGroupDetailMilestoneTimeline:
                                        dialogue = null;
                                        break;

                                    case eControlType.ProjectStatus:
                                    case eControlType.ActionListActionGrid:
                                    case eControlType.ActionListOverTimeGrid:
                                    case eControlType.ActionListInformationGrid:
                                        dialogue = new GridControlFormatDialogue(active.ControlType);
                                        break;

                                    default:
                                        break;
                                }
							}
                            else if (active is ProjectDirectionControlState)
                            {
                                // Same page-number rule as the context-menu path: 0 when no page
                                // is active.
                                dialogue = new ProjectDirectionFormatDialogue();

                                int pageNo = 0;
                                PageControlBase activePage = ViewControllerManager.Instance.ActiveViewController.ActivePage();
                                if (activePage != null)
                                {
                                    pageNo = activePage.PageNumber;
                                }

                                ((ProjectDirectionFormatDialogue)dialogue).PageNumber = pageNo;
                            }
                            else
							{
								// Note case of unknown / null control not handled unless this is changed / more
								//  things wind up in 2nd if.
								dialogue = null;
							}
							break;
					}
				}

				// The dialogue is shown only when both a state and a dialogue were found. Either
				// one missing ends the command silently.
				if (active != null && dialogue != null)
				{
                    Trace.Write(eTraceLevel.Medium, "Initialise and show the dialogue (in Format)");
					dialogue.Initialise(active);

                    if (dialogue is DialogueBase)
                    {
                        ((Form)dialogue).ShowDialog();
                    }
				}
			}
			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.FormatDialogue()");
		}

		/// <summary>
		/// Opens the font dialogue for the text of the first selected object. If nothing is
		/// selected but the header title holds the UI selection, it uses the project title instead.
		/// Font and colour are read by reflection through the property names Font and Colour, or
		/// ProjectTitleFont and ProjectTitleColour for the project. On OK nothing is written here:
		/// the result is raised as a font-change event for subscribers to apply.
		/// </summary>
		public static void FormatText(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry:  UIControlHandler.FormatText()");
			
			CommitActiveControl(eCutCopyPaste.None);

			TalraBexFontDialogue fd = new TalraBexFontDialogue();

			IProjectDataObjectBaseRO dataObject = null;
			ArrayList etvGroup = new ArrayList();
			bool applyToAllEnabled = false;

            IProjectDataObjectBaseRO[] selected = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
			if(selected != null && selected.Length > 0)
			{
				dataObject = selected[0];
			}

			// HeaderTitle is a flag within the current UI selection, so a bitwise test is used.
			// The project then stands in as the text owner.
			if(dataObject == null && (ApplicationStateManager.Instance.CurrentSelection & eCurrentUISelection.HeaderTitle) > 0)
			{
				dataObject = DataModel.Interface.Instance.CurrentProject;
			}

			// For a bullet, every bullet of the same Type in its parent's one-to-many bullet
			// collection goes into the group. Apply-to-all is enabled as soon as any one matches,
			// and that can be the bullet itself.
			IBulletRO scopingBullet = dataObject as IBulletRO;

			if(scopingBullet != null)
			{
				if(scopingBullet.Parent != null)
				{
					// The parent's collection property is found through its eRelationship marker
					// rather than by name, then read by reflection.
					PropertyInfo pi = scopingBullet.Parent.GetMatchingProperty(eRelationship.OneToManyBullet);
					IBulletCollectionRO temp = pi.GetValue(scopingBullet.Parent, null) as IBulletCollectionRO;

					foreach(IBulletRO member in temp)
					{
						if(member.Type == scopingBullet.Type)
						{
							applyToAllEnabled = true;
							etvGroup.Add(member);
						}
					}
				}
			}

			if(dataObject != null)
			{	
				PropertyInfo GetFont = null;

				// For an event, the text that is formatted belongs to its Description bullet.
				if(dataObject is Event)
				{
					dataObject = ((Event) dataObject).Description;
					GetFont = dataObject.GetType().GetProperty("Font");
				}

				// An activity group with bullets is formatted through its first bullet. A group
				// without bullets keeps its own Font property, if it has one.
				if(dataObject is IActivityGroupRO && ((ActivityGroup) dataObject).Bullets.Count > 0)
				{
					dataObject = ((ActivityGroup) dataObject).Bullets[0];
				}
									
				// For action points, the selection is searched in order, and the first item whose
				// Issue has bullets supplies its first bullet. If none has any, dataObject ends up
				// as the last selected item.
				if(dataObject is ActionPoint)
				{
					for(int i = 0 ; i < selected.Length ; i++)
					{
						dataObject = selected[i];

						if(((ActionPoint) dataObject).Issue.Bullets.Count > 0)
						{
							dataObject = ((ActionPoint) dataObject).Issue.Bullets[0];
							break;
						}
					}
				}

				// The project keeps its title font under a different property name from bullets
				// and descriptions.
				if(dataObject is IProjectRO)
				{
					GetFont = dataObject.GetType().GetProperty("ProjectTitleFont");
				}
				else
				{		
					GetFont = dataObject.GetType().GetProperty("Font");
				}

				if(GetFont != null)
					{	
						// The property value must really be a Font. A missing property, or one of
						// another type, means no dialogue appears.
						object test = GetFont.GetValue(dataObject,null);

						if(test is Font)
						{
							fd.SelectedFont = GetFont.GetValue(dataObject,null) as Font;
							fd.ApplyToAllEnabled = applyToAllEnabled;

							PropertyInfo GetFontColor = null;
							if(dataObject is IProjectRO)
							{
								GetFontColor = dataObject.GetType().GetProperty("ProjectTitleColour");

								// 26dec07, for projxxx
								fd.MaxSize = 26; 
							}
							else
							{		
								GetFontColor = dataObject.GetType().GetProperty("Colour");
							}
							
							if(GetFontColor != null)
							{
								// Colour is offered in the dialogue only when the object has a
								// colour property of the right name.
								object test1 = (Color) GetFontColor.GetValue(dataObject, null);
								if(test1 is Color)
								{
									fd.ShowColor = true;
									fd.Color = (Color) GetFontColor.GetValue(dataObject, null);
								}
							}

							if(fd.ShowDialog() == DialogResult.OK)
							{
								Font selectedFont = fd.SelectedFont;

								// An underlined original stays underlined whatever font the
								// dialogue returns, because underline is added back onto the
								// chosen style.
								if(((Font) test).Underline)
								{
									selectedFont = new Font(selectedFont, selectedFont.Style | FontStyle.Underline);
								}

                                Color selectedColor = fd.Color;

								// The chosen font, the colour and the apply-to-all choice travel
								// together in one event. The subscriber decides which objects they
								// cover.
								mInstance.mcxFontChange(mInstance, new TalraBex.GUI.Events.FontChangeEventArgs(selectedFont, 
                                    selectedColor, fd.ApplyToAll));
							}
						}

						Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.FormatText()");
					}
			}
		}

		/// <summary>
		/// Toggle buttons report their new state through Checked: checked sends BoldOn, unchecked
		/// sends BoldOff. Senders that are not state buttons raise nothing, though pending edits
		/// are still committed.
		/// </summary>
		public static void FontStyleBold(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FontStyleBold()");
			
			CommitActiveControl(eCutCopyPaste.None);

			if(sender is TalraBexStateButton)
			{
				eFontStyleChange style = eFontStyleChange.BoldOn;
				
				if(!((TalraBexStateButton) sender).Checked)
				{
					style = eFontStyleChange.BoldOff;
				}
				
				if(mInstance.mcxFontStyleChange != null){mInstance.mcxFontStyleChange(mInstance, new TalraBex.GUI.Events.FontStyleChangeEventArgs(style));}
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.FontStyleBold()");
		}

		/// <summary>
		/// Same pattern as FontStyleBold, for italic.
		/// </summary>
		public static void FontStyleItalic(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FontStyleItalic()");

			CommitActiveControl(eCutCopyPaste.None);

			if(sender is TalraBexStateButton)
			{
				eFontStyleChange style = eFontStyleChange.ItalicOn;
				
				if(!((TalraBexStateButton) sender).Checked)
				{
					style = eFontStyleChange.ItalicOff;
				}

				if(mInstance.mcxFontStyleChange != null){mInstance.mcxFontStyleChange(mInstance, new TalraBex.GUI.Events.FontStyleChangeEventArgs(style));}
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.FontStyleItalic()");
		}

		/// <summary>
		/// Same pattern as FontStyleBold, for underline.
		/// </summary>
		public static void FontStyleUnderline(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FontStyleUnderline()");

			CommitActiveControl(eCutCopyPaste.None);

			if(sender is TalraBexStateButton)
			{
				eFontStyleChange style = eFontStyleChange.UnderlineOn;
				
				if(!((TalraBexStateButton) sender).Checked)
				{
					style = eFontStyleChange.UnderlineOff;
				}
				
				if(mInstance.mcxFontStyleChange != null){mInstance.mcxFontStyleChange(mInstance, new TalraBex.GUI.Events.FontStyleChangeEventArgs(style));}
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.FontStyleUnderline()");
		}

		/// <summary>
		/// Sends the picker's SelectedColor as a Colour style change. Only a
		/// TalraBexPopupColourPicker sender is acted on.
		/// </summary>
		public static void FontStyleColour(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FontStyleColour()");
			
			CommitActiveControl(eCutCopyPaste.None);
			
			if(sender is TalraBexPopupColourPicker)
			{
				eFontStyleChange style = eFontStyleChange.Colour;

				if(mInstance.mcxFontStyleChange != null)
				{
					mInstance.mcxFontStyleChange(mInstance, new TalraBex.GUI.Events.FontStyleChangeEventArgs(style, ((TalraBexPopupColourPicker) sender).SelectedColor));
				}
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.FontStyleColour()");
		}

		/// <summary>
		/// Raises a size step-up. The subscriber decides the step. Only a TalraBexButtonTool sender
		/// is accepted.
		/// </summary>
		public static void FontStyleIncreaseSize(object sender, EventArgs e)
		{	
			CommitActiveControl(eCutCopyPaste.None);

			if(sender is TalraBexButtonTool)
			{
				if(mInstance.mcxFontStyleChange != null)
				{
					TalraBex.GUI.Events.FontStyleChangeEventArgs args = new TalraBex.GUI.Events.FontStyleChangeEventArgs(eFontStyleChange.IncreaseSize);
					mInstance.mcxFontStyleChange(mInstance, args);
				}
			}
		}

		/// <summary>
		/// Mirror of FontStyleIncreaseSize for a size step-down.
		/// </summary>
		public static void FontStyleDecreaseSize(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(sender is TalraBexButtonTool)
			{
				if(mInstance.mcxFontStyleChange != null)
				{
					TalraBex.GUI.Events.FontStyleChangeEventArgs args = new TalraBex.GUI.Events.FontStyleChangeEventArgs(eFontStyleChange.DecreaseSize);
					mInstance.mcxFontStyleChange(mInstance, args);
				}
			}
		}

		/// <summary>
		/// Sets an absolute font size on the stored selection. It builds one UpdateCommand per
		/// object and runs them all as one CommandGroup, so the whole change is a single undo step.
		/// For example, typing 14 over a 10 pt bold bullet gives a 14 pt bold font with the same
		/// face.
		/// </summary>
		public static void FontStyleSize(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FontStyleSize()");
			
			CommitActiveControl(eCutCopyPaste.None);

			if(sender is TalraBexFontSizeTool)
			{
				// Text that is not a whole number is ignored. The selection saved by the tool
				// when it took focus is used, not the current one.
				int fs;
				if(!int.TryParse(((TalraBexFontSizeTool) sender).Text, out fs))
				{
					return;
				}
				
				IProjectDataObjectBaseRO[] dataObjects = ((TalraBexFontSizeTool) sender).OriginalSelection;

				if(dataObjects != null)
				{
					ArrayList commands = new ArrayList();

					foreach(IProjectDataObjectBaseRO selected in dataObjects)
					{
						// Bullets without a parent are skipped.
						if(selected is IBulletRO)
						{
							if((((IBulletRO) selected).Parent) != null)
							{
								ListDictionary modifications = new ListDictionary();
								// The new Font keeps the face name and style, and only the size
								// changes.
								Font font = new Font(((IBulletRO) selected).Font.Name, fs, ((IBulletRO) selected).Font.Style);
								modifications.Add(((IBulletRO) selected).GetType().GetProperty("Font"), font); 
								commands.Add(new UpdateCommand(selected, modifications));
							}

						}
							
						else if(selected is IEventRO)
						{
							// For events, the description bullet is the object that gets updated,
							// not the event itself.
							IBulletRO description =  ((IEventRO) selected).Description;
							Font font = new Font(description.Font.Name, fs, description.Font.Style);
							ListDictionary modifications = new ListDictionary();
							modifications.Add(description.GetType().GetProperty("Font"), font); 
							commands.Add(new UpdateCommand(description, modifications));
						}
								
						else if(selected is IProjectRO)
						{
							// The project's title font is changed through ProjectTitleFont, so
							// that name must match the property.
							Font font = new Font(((IProjectRO) selected).ProjectTitleFont.Name, fs, ((IProjectRO) selected).ProjectTitleFont.Style);
							ListDictionary modifications = new ListDictionary();
							modifications.Add(selected.GetType().GetProperty("ProjectTitleFont"), font); 
							commands.Add(new UpdateCommand(selected, modifications));
						}
					}

					// If no object qualified, no command is run and no undo entry is made.
					if(commands.Count > 0)
					{
						CommandGroup change = new CommandGroup(commands);
						CommandManager.Instance.ExecuteCommand(change);
					}
				}
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.FontStyleSize()");
		}	

		/// <summary>
		/// Creates a project and lets the wizard fill it in before it becomes current. The new
		/// project gets an empty timeline view state first, so the wizard works on a complete
		/// project. Only on OK are the view controllers reset and the project made current,
		/// followed by the loaded event, a switch to the project timeline and focus on the title.
		/// </summary>
		public static void NewFileWizard(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.NewFileWizard()");

			Exception saveEx;

			// CheckUnsaved returns false when the user cancels or a save fails and they choose to
			// stop. In that case no project is created.
			if(CheckUnsaved(out saveEx))
			{
				// CleanAutoSave has to be performed here because
				// the new file will enter Autosave mode as "true" at the end of the process
				Interface.Instance.CleanAutoSave();

				Project cp = DataModel.Interface.Instance.CreateNewProject(false, new ArrayList());

				// The view name comes from the string cache, so it follows the UI language.
				TimelineViewState vs = new TimelineViewState(Guid.NewGuid(), eViewType.Timeline, StringCache.Instance[KeyTags.ViewTimelineName]);
				vs.InitialiseEmptyControlStates();
				
				cp.SetViewState(vs);

				ProjectWizard wizard = new ProjectWizard();

				wizard.InitialiseWizard(cp);

				if(wizard.ShowDialog() == DialogResult.OK)
				{
					ViewControllerManager.Instance.ResetViewControllers();

					Interface.Instance.SetCurrentProject(cp);

					mCallbackProjectLoaded(null, new EventArgs());

					if(mInstance.mcxViewChange != null)
					{
						mInstance.mcxViewChange(mInstance, new ViewChangeEventArgs(eViewType.Timeline, eTimelineViewMode.ProjectTimeline));
					}

					ViewControllerManager.Instance.ActiveViewController.LoadView();

					ViewControllerManager.Instance.ActiveViewController.FocusOnTitle();

					// Clearing the undo stacks after setup keeps the wizard's work out of undo.
					// Setting the save point, the same call made after every successful save,
					// makes the new project count as unchanged.
					CommandManager.Instance.ClearUndoStacks();
					CommandManager.Instance.SetLastSaveData();
				}
			}

			// A save error from CheckUnsaved is rethrown at the end whether or not the user chose
			// to go on, so the caller still sees it.
			if(saveEx != null)
			{
				throw saveEx;
			}
			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.NewFileWizard()");
		}

		/// <summary>
		/// Starts an empty project without a wizard. The order matters: commit edits, let a status
		/// report view veto leaving, move focus to the hidden focus box, check for unsaved changes,
		/// clear autosave, and stop the worker thread before the view controllers are reset.
		/// </summary>
		public static void NewFile(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(ConfirmLeaveStatusReport())
			{
				((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();
					
				Exception saveEx;

				if(CheckUnsaved(out saveEx))
				{
					// CleanAutoSave has to be performed here because
					// the new file will enter Autosave mode as "true" at the end of the process
					Interface.Instance.CleanAutoSave();

					// The worker thread is stopped before the controllers and the project are
					// replaced underneath it.
					ViewControllerManager.Instance.ShutDownWorkerThread();

					try
					{
						// A wait cursor is shown while the model is rebuilt. The finally block
						// always restores the active cursor.
						ApplicationStateManager.Instance.MainForm.Cursor = ApplicationStateManager.Instance.WaitCursor;

						ViewControllerManager.Instance.ResetViewControllers();

						// 26feb08, Or the AGDs would be broken, and the ids would climb forever
						DataObjectBase.ClearGuids();

						// The project is created with true as its first argument and an empty
						// list. SetupNewFile then wires it into the views.
						Interface.Instance.CreateNewProject(true, new ArrayList());

						SetupNewFile();

						// 26feb08, Once the new file is set up, the old guid cache is no longer needed
						DataObjectBase.ClearOldGuidCache();
					}
					catch
					{
						// 26feb08, If something went wrong, see if we can put back our original guids
						DataObjectBase.RestoreGuids();
					}
					finally
					{
						ApplicationStateManager.Instance.MainForm.Cursor = ApplicationStateManager.Instance.ActiveCursor;
					}
				}

				if(saveEx != null)
				{
					throw saveEx;
				}
			}
		}

		/// <summary>
		/// Returns true unless the active view is a status report and its BeforeViewChange answers
		/// Cancel. Every other view allows leaving.
		/// </summary>
		public static bool ConfirmLeaveStatusReport()
		{
			bool result = true;
			ProjectStatusReportViewController vc = ViewControllerManager.Instance.ActiveViewController as ProjectStatusReportViewController;

			if(vc != null)
			{
				result = vc.BeforeViewChange() != ProjectStatusReportViewController.ePSRViewChange.Cancel;
			}

			return result;
		}

		/// <summary>
		/// Brings a freshly created project on screen. It marks the end of the recorded script,
		/// raises ProjectLoaded, switches to the project timeline, loads the view and focuses the
		/// title if a controller exists, then clears undo, sets the save point and refreshes the
		/// status report menu items.
		/// </summary>
		internal static void SetupNewFile()
		{
			// The EndOfTest entry is added to the script command list before anything else.
			ScriptCommand.AddCommandToList(new ScriptCommand(eScriptCommand.EndOfTest, null));

			mCallbackProjectLoaded(null, new EventArgs());

			if(mInstance.mcxViewChange != null)
			{
				mInstance.mcxViewChange(mInstance, new ViewChangeEventArgs(eViewType.Timeline, eTimelineViewMode.ProjectTimeline));
			}

			if(ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerManager.Instance.ActiveViewController.LoadView();
				ViewControllerManager.Instance.ActiveViewController.FocusOnTitle();				
			}

			CommandManager.Instance.ClearUndoStacks();
			CommandManager.Instance.SetLastSaveData();
			ApplicationStateManager.Instance.UpdateStatusReportMenuItems();
		}

		/// <summary>
		/// Opens a file from the recent-files list. The sender's attributes name a configuration
		/// category and key, and the path is read from there. An empty value means there is no
		/// entry, and nothing else happens, not even a commit.
		/// </summary>
		public static void LoadRecentFile(object sender, EventArgs e)
		{
			if(sender is ITalraBexUIControl)
			{
				ITalraBexUIControl ctl = sender as ITalraBexUIControl; 
				string category = (string) ctl.RetrieveAttributeValue(ContextRegistryKeyAttribute.LookupNameCategory);
				string key = (string) ctl.RetrieveAttributeValue(ContextRegistryKeyAttribute.LookupNameKey);

				string filename = Config.Instance.ReadString(key, category, "", false);
				if(filename != "")
				{
					CommitActiveControl(eCutCopyPaste.None);

					if(ConfirmLeaveStatusReport())
					{
						Exception ex;

						// On success, the worker thread is stopped and autosave is cleaned before
						// LoadFile replaces the project.
						if(CheckUnsaved(out ex))
						{
							ViewControllerManager.Instance.ShutDownWorkerThread();
							Interface.Instance.CleanAutoSave();
							LoadFile(filename);
						}

						// A save error is rethrown even when CheckUnsaved stopped the load.
						if(ex != null)
						{
							throw ex;
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows the open dialogue, starting in the folder of the current file, and loads the
		/// chosen file. Everything that changes state (stopping the worker, clearing guids,
		/// cleaning autosave) happens only after the user confirms a file, so cancelling leaves the
		/// current project untouched.
		/// </summary>
		public static void OpenFile(object sender, EventArgs e)
		{	
			CommitActiveControl(eCutCopyPaste.None);

			if(ConfirmLeaveStatusReport())
			{
				((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();
			
				Exception ex;

				if(CheckUnsaved(out ex))
				{
					OpenFileDialog ofd = new OpenFileDialog();
					ofd.CheckFileExists = true;
					ofd.CheckPathExists = true;
					ofd.AddExtension = true;
					// Modified for product name
                    ofd.Filter = StringCache.Instance.GetVarLanguageItem(KeyTags.ApplicationToken).Value + " Files (*.pxp)|*.pxp|All Files(*.*)|*.*";

					string dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

					// Without a current path, the dialogue starts in the user's documents folder.
					// Any of the listed FileInfo errors also leaves that default.
					if (Interface.Instance.CurrentFilePath != "" && Interface.Instance.CurrentFilePath != null)
					{
						try
						{
							FileInfo info = new FileInfo(Interface.Instance.CurrentFilePath);
							string tmp = info.DirectoryName;
							dir = tmp;
						}
						catch(System.Security.SecurityException){}
						catch(ArgumentException){}
						catch(UnauthorizedAccessException){}
						catch(PathTooLongException){}
						catch(NotSupportedException){}
					}

					ofd.InitialDirectory=dir;
					
					DialogResult dr = ofd.ShowDialog();
					if(dr == DialogResult.OK)
					{
						ViewControllerManager.Instance.ShutDownWorkerThread();

						// 26feb08 - If you clear these each load, then AGDs should be okay
						DataObjectBase.ClearGuids();

						// 26feb08 - If you load a file with an autosave number, you'll
						// get confusing behaviour, though the autosave will return to the right thing
						Interface.Instance.CleanAutoSave();

						LoadFile(ofd.FileName);
					}

					// Here the save error is rethrown only when CheckUnsaved allowed the command
					// to continue.
					if(ex != null)
					{
						throw ex;
					}
				}
			}
		}

		/// <summary>
		/// Loads a project and switches to the Timeline view. On known load errors it restores the
		/// view that was active before, shows a message and throws TalraBexHandledException. Other
		/// exceptions are rethrown unchanged. A missing file only shows a message.
		/// </summary>
		internal static void LoadFile(string xiFilename)
		{
			// Load time is recorded with the licence manager before anything else.
			LicenseManager.Instance.UpdateLastUsedTime();

			if(File.Exists(xiFilename))
			{
				// The view active before the load is remembered, so each failure branch can switch
				// back to it.
				eViewType activeAtLoadAttempt = ViewControllerManager.Instance.ActiveViewControllerType;

				try
				{
					ApplicationStateManager.Instance.MainForm.Cursor = ApplicationStateManager.Instance.WaitCursor;

					// The delegate is bound by method name at run time, and the model calls it
					// during the load. If the name ever stops matching, CreateDelegate throws
					// ArgumentException, which the general catch below reports as a failed open.
					Delegate rvcs = Delegate.CreateDelegate(typeof(ViewControllerManager.ResetVCsDelegate), ViewControllerManager.Instance,
						"ResetViewControllers");

					Interface.Instance.LoadProjectFromFile(xiFilename, rvcs);

					// ProjectLoaded handlers run before the view change, so subscribers see the
					// new project when the timeline loads.
					mCallbackProjectLoaded(null, new EventArgs());

					ApplicationStateManager.Instance.UpdateStatusReportMenuItems();
				}
				catch(InvalidOperationException ioe)
				{
					MessageBox.Show(StringCache.Instance.GetString("FileOpenFailureNotRightType"));
					// All three recovery branches do the same steps in the same order: show a
					// message, restore the earlier controller, raise a view change with true as
					// the third argument, reload the view, then throw TalraBexHandledException
					// wrapping the cause.
					ViewControllerManager.Instance.ChangeActiveViewController(activeAtLoadAttempt); 
						
					if(ViewControllerManager.Instance.ActiveViewController != null)
					{
						if(mInstance.mcxViewChange != null)
						{
							mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(activeAtLoadAttempt, null, true));
						}
						ViewControllerManager.Instance.ActiveViewController.LoadView();
					}

					throw new TalraBexHandledException(ioe, "Tried to open a file, but it wasn't a TalraBex file");
				}
				catch(SerializationException se)
				{
					MessageBox.Show(StringCache.Instance.GetString("FileOpenedFailureCorrupt"));

					ViewControllerManager.Instance.ChangeActiveViewController(activeAtLoadAttempt); 
					if(ViewControllerManager.Instance.ActiveViewController != null)
					{
						if(mInstance.mcxViewChange != null)
						{
							mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(activeAtLoadAttempt, null, true));
						}
						ViewControllerManager.Instance.ActiveViewController.LoadView();
					}

					throw new TalraBexHandledException(se, "Tried to open a file, but it was corrupt");
				}
				catch(Exception ex)
				{
					// Only these argument and I/O exception types get a message and recovery. Any
					// other exception is rethrown with throw, which keeps its stack trace, and the
					// view is left as the failed load made it.
					if(ex is ArgumentException || ex is ArgumentNullException || ex is FileNotFoundException ||
						ex is IOException || ex is DirectoryNotFoundException || ex is PathTooLongException)
					{
						MessageBox.Show(StringCache.Instance.GetString("FileOpenedFailureError"));

						ViewControllerManager.Instance.ChangeActiveViewController(activeAtLoadAttempt); 
						if(ViewControllerManager.Instance.ActiveViewController != null)
						{
							if(mInstance.mcxViewChange != null)
							{
								mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(activeAtLoadAttempt, null, true));
							}
							ViewControllerManager.Instance.ActiveViewController.LoadView();
						}

						throw new TalraBexHandledException(ex, "Error during Open Project");
					}
					throw;
				}
				finally
				{
					// The cursor is restored on every path, including the throwing ones.
					ApplicationStateManager.Instance.MainForm.Cursor = ApplicationStateManager.Instance.ActiveCursor;
				}

				// Reached only after a successful load, because every catch branch throws. The
				// view switches to Timeline, then undo is cleared and the save point set so the
				// loaded file counts as unchanged.
				if(mInstance.mcxViewChange != null)
				{
					mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(eViewType.Timeline, null));
				}

				if(ViewControllerManager.Instance.ActiveViewController != null)
				{
					ViewControllerManager.Instance.ActiveViewController.LoadView();
				}
				CommandManager.Instance.ClearUndoStacks();
				CommandManager.Instance.SetLastSaveData();
			}
			else
			{
				// A missing file only shows a message. The active view, the project and the undo
				// stacks stay as they were.
				MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxFileNotFoundText], StringCache.Instance[KeyTags.MessageBoxFileNotFoundTitle]);
			}
		}

		/// <summary>
		/// Returns true when the caller may go on. No changes since the last save gives true.
		/// Cancel gives false. No gives true without saving. Yes saves through SaveFileInner, which
		/// may open Save As, and cancelling that returns false. For example: the user answers Yes,
		/// Save As opens, and they cancel it, so the result is false and the caller stops.
		/// </summary>
		public static bool CheckUnsaved(out Exception xiSaveException)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.CheckUnsaved");

			bool result = true;
			xiSaveException = null;
			if (CommandManager.Instance.ChangesMadeSinceSave())
			{
				// The default button is Yes, so pressing Enter saves.
				DialogResult dr = MessageBox.Show(StringCache.Instance.GetString("FileOpenDirty"), StringCache.Instance.GetString("ApplicationTitle"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					
				if(dr == DialogResult.Cancel)
				{
					result = false;
				}
				else if(dr == DialogResult.Yes)
				{
					try
					{
						result = SaveFileInner();
					}
					// 26jan08, Because this triggers at a strange time, we can more easily help the
					// user by being specific.
					catch (UnauthorizedAccessException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxFileInUseText], 
							StringCache.Instance[KeyTags.MessageBoxFileInUseCaption]);
						result = false;
					}
					catch(Exception e)
					{
						// For any other save error the user chooses whether to carry on, with No
						// as the default. The exception goes out through the out parameter so the
						// caller can rethrow it after its own work.
						DialogResult r = MessageBox.Show(StringCache.Instance.GetString("FileOpenDirtySaveFailed"), 
							StringCache.Instance.GetString("ApplicationTitle"), MessageBoxButtons.YesNo, 
							MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
						xiSaveException = e;
						result = (r == DialogResult.Yes);
					}
				}
			}
			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.CheckUnsaved");
			return result;
		}

		/// <summary>
		/// Closes the current project after the same save prompt used on exit. Undo is cleared and
		/// the save point set before the close, then the model closes the file, the view
		/// controllers are reset, and ProjectClosed is raised if anyone subscribes.
		/// </summary>
		public static void CloseFile(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();

			// False means the user cancelled, or a save failed and they chose not to go on. Then
			// nothing is closed.
			if(ShowExitSaveDialog())
			{						
				// Clear undo and last save data *before* closing the file
				// ("Close File" should not register in the Undo log)
				CommandManager.Instance.ClearUndoStacks();
				CommandManager.Instance.SetLastSaveData();

				Interface.Instance.CloseFile();
				ViewControllerManager.Instance.ResetViewControllers();

				if(mCallbackProjectClosed != null)
				{
					mCallbackProjectClosed(null, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Saves in place when the project has a path outside the autosave folder. Known save
		/// errors show a message and skip setting the save point, so the project still counts as
		/// changed. No path, or a path inside the autosave folder, goes to Save As.
		/// </summary>
		public static void SaveFile(object sender, EventArgs e)
		{
			string oldFilePath = DataModel.Interface.Instance.CurrentFilePath;

			if (!string.IsNullOrEmpty(oldFilePath))
			{
				DirectoryInfo folder = new FileInfo(oldFilePath).Directory;

				// A file whose folder is the autosave folder is never overwritten in place. The
				// user must choose a location.
				if(!Interface.Instance.IsInAutoSaveDirectory(folder.ToString()))
				{
					try
					{
						DataModel.Interface.Instance.SaveProjectToFile(DataModel.Interface.Instance.CurrentFilePath);
						CommandManager.Instance.SetLastSaveData();						
					}
					catch(FileHasChangedException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxFileHasChangedText], StringCache.Instance[KeyTags.MessageBoxFileHasChangedTitle], MessageBoxButtons.OK);
					}
					catch(SaveFailedException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxSaveFailedText], StringCache.Instance[KeyTags.MessageBoxSaveFailedTitle], MessageBoxButtons.OK);
					}
					// 26jan08, Because this triggers at a strange time, we can more easily help the
					// user by being specific.
					catch (UnauthorizedAccessException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxFileInUseText], 
							StringCache.Instance[KeyTags.MessageBoxFileInUseCaption]);
					}
				}
				else
				{
					SaveFileAs(sender, e);
					return;
				}
			}
			else
			{
				SaveFileAs(sender, e);
			}
		}

		/// <summary>
		/// Same decision as SaveFile, but it lets exceptions through and returns whether a save
		/// happened. CheckUnsaved and ShowExitSaveDialog call it and handle the exceptions
		/// themselves.
		/// </summary>
		private static bool SaveFileInner()
		{
			// An empty string, or a file in the autosave folder, leads to Save As here.
			if(DataModel.Interface.Instance.CurrentFilePath == "" ||
				Interface.Instance.IsInAutoSaveDirectory(new FileInfo(DataModel.Interface.Instance.CurrentFilePath).Directory.ToString()))
			{
				// The Save As result passes straight back, so a cancelled Save As counts as not
				// saved.
				return SaveFileAsInner();
			}
			else
			{
				DataModel.Interface.Instance.SaveProjectToFile(DataModel.Interface.Instance.CurrentFilePath);
				CommandManager.Instance.SetLastSaveData();	
				return true;
			}
		}
		
		// Yer, this is a hackup. It needs to be fixed when I work out what's going
		// on in the mask / focus logic
		public static void SaveUserDefinedSortOrder(object sender, EventArgs e)
		{
			// Only raises the save-UDSO event. The subscriber does the work.
			if(mInstance.mcxSaveUDSORequested != null)
			{
				mInstance.mcxSaveUDSORequested.Invoke(mInstance, new EventArgs());
			}
		}

		/// <summary>
		/// Only raises the apply-UDSO event. The subscriber does the work.
		/// </summary>
		public static void ApplyUserDefinedSortOrder(object sender, EventArgs e)
		{
			if(mInstance.mcxApplyUDSORequested != null)
			{
				mInstance.mcxApplyUDSORequested.Invoke(mInstance, new EventArgs());
			}
		}

		/// <summary>
		/// Pending edits are committed only when a subscriber exists, just before the move is
		/// raised.
		/// </summary>
		public static void MoveItemToTop(object sender, EventArgs e)
		{	
			if(mInstance.mcxChangeItemUDSO != null)
			{
				CommitActiveControl(eCutCopyPaste.None);

				ChangeItemUDSOEventArgs args = new ChangeItemUDSOEventArgs(eMoveItem.MoveToTop);
				mInstance.mcxChangeItemUDSO(mInstance, args);
			}
		}
		
		/// <summary>
		/// The application state manager gets the first chance. A true return means it handled the
		/// key itself, and the move event is not raised.
		/// </summary>
		public static void MoveItemUp(object sender, EventArgs e)
		{
			// Called this to try to break through potential Mask / Focus-related ownership dilemmas
			if(!ApplicationStateManager.Instance.OnMoveItemUpOverride())
			{
				if(mInstance.mcxChangeItemUDSO != null)
				{
					CommitActiveControl(eCutCopyPaste.None);

					ChangeItemUDSOEventArgs args = new ChangeItemUDSOEventArgs(eMoveItem.MoveUp);
					mInstance.mcxChangeItemUDSO(mInstance, args);
				}
			}
		}
		
		/// <summary>
		/// Mirror of MoveItemUp, using the move-down override.
		/// </summary>
		public static void MoveItemDown(object sender, EventArgs e)
		{
			// Called this to try to break through potential Mask / Focus-related ownership dilemmas
			if(!ApplicationStateManager.Instance.OnMoveItemDownOverride())
			{
				if(mInstance.mcxChangeItemUDSO != null)
				{
					CommitActiveControl(eCutCopyPaste.None);

					ChangeItemUDSOEventArgs args = new ChangeItemUDSOEventArgs(eMoveItem.MoveDown);
					mInstance.mcxChangeItemUDSO(mInstance, args);
				}
			}
		}

		/// <summary>
		/// Same as MoveItemToTop, moving to the bottom.
		/// </summary>
		public static void MoveItemToBottom(object sender, EventArgs e)
		{		
			if(mInstance.mcxChangeItemUDSO != null)
			{
				CommitActiveControl(eCutCopyPaste.None);

				ChangeItemUDSOEventArgs args = new ChangeItemUDSOEventArgs(eMoveItem.MoveToBottom);
				mInstance.mcxChangeItemUDSO(mInstance, args);
			}
		}

		/// <summary>
		/// The legend index comes from the sender's ContextLegendItemAttribute, so the sender must
		/// be an ITalraBexUIControl. It is sent with the click point.
		/// </summary>
		public static void ColourActivityGroup(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxColourAG != null)
			{
				int index = (int) ((ITalraBexUIControl)sender).RetrieveAttributeValue(ContextLegendItemAttribute.LookupName);
				mInstance.mcxColourAG(mInstance, new ColourAGEventArgs(index, mInstance.mRightClickPosition));
			}
		}
		
		/// <summary>
		/// The week-range handlers only raise a change with a fixed step. The subscriber moves the
		/// visible range.
		/// </summary>
		public static void ForwardOneWeek(object sender, EventArgs e)
		{
			if(mInstance.mcxWeekRangeChange != null)
			{
				mInstance.mcxWeekRangeChange(mInstance, new WeekRangeChangeEventArgs(eWeekRangeChange.ForwardOneWeek));
			}
		}

        public static void ForwardFourWeeks(object sender, EventArgs e)
		{
			if(mInstance.mcxWeekRangeChange != null)
			{
				mInstance.mcxWeekRangeChange(mInstance, new WeekRangeChangeEventArgs(eWeekRangeChange.ForwardFourWeeks));
			}
		}
		
		public static void BackwardOneWeek(object sender, EventArgs e)
		{
			if(mInstance.mcxWeekRangeChange != null)
			{
				mInstance.mcxWeekRangeChange(mInstance, new WeekRangeChangeEventArgs(eWeekRangeChange.BackwardOneWeek));
			}
		}

        public static void BackwardFourWeeks(object sender, EventArgs e)
        {
            if (mInstance.mcxWeekRangeChange != null)
            {
                mInstance.mcxWeekRangeChange(mInstance, new WeekRangeChangeEventArgs(eWeekRangeChange.BackwardFourWeeks));
            }
        }

		/// <summary>
		/// Handler wrapper. The saved-or-not result of SaveFileAsInner is not used here.
		/// </summary>
		public static void SaveFileAs(object sender, EventArgs e)
		{
			SaveFileAsInner();
		}

		/// <summary>
		/// Opens the merge dialogue over all activity groups, with none preselected.
		/// </summary>
		public static void MergeAG(object sender, EventArgs e)
		{
			MergeActivityGroupDialogue mergeActivityGroupDialog = new MergeActivityGroupDialogue();
			mergeActivityGroupDialog.InitialiseDialogue(Interface.Instance.CurrentProject.ActivityGroups, null);
			mergeActivityGroupDialog.ShowDialog();
		}

		/// <summary>
		/// Context version of MergeAG. A group is preselected only when exactly one object is
		/// selected and it is an activity group. Without an active view, no dialogue opens.
		/// </summary>
		public static void ContextMergeAG(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ContextMergeAG()");

			IActivityGroupRO aGFrom = null;

			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
                IProjectDataObjectBaseRO[] cs = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
				if (cs  != null && cs.Length == 1 && cs[0] is IActivityGroupRO)
				{
					aGFrom = (IActivityGroupRO)cs[0];
				}
			
				MergeActivityGroupDialogue mergeActivityGroupDialog = new MergeActivityGroupDialogue();
				mergeActivityGroupDialog.InitialiseDialogue(Interface.Instance.CurrentProject.ActivityGroups, aGFrom);
				mergeActivityGroupDialog.ShowDialog();
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ContextMergeAG()");
		}

		/// <summary>
		/// Shows the save dialogue and saves to the chosen file, returning true only after a
		/// successful save. A choice inside the autosave folder, or a file-has-changed error, shows
		/// a message and reopens the dialogue recursively, and that call's result is returned.
		/// Other save errors show a message and return false, as does Cancel.
		/// </summary>
		private static bool SaveFileAsInner()
		{
			// Its possible to get to here without having used Open (i.e., showing the ofd introduces a delay)
			LicenseManager.Instance.UpdateLastUsedTime();

			SaveFileDialog sfd = new SaveFileDialog();
			sfd.AddExtension = true;
			sfd.CheckPathExists = true;
            sfd.Filter = StringCache.Instance.GetVarLanguageItem(KeyTags.ApplicationToken).Value + " Files (*.pxp)|*.pxp|All Files(*.*)|*.*";
			string dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

			// The dialogue starts in the current file's folder when there is one. Otherwise it
			// starts in the user's documents folder, and any listed FileInfo error keeps that
			// default.
			if (Interface.Instance.CurrentFilePath != "")
			{
				try
				{
					FileInfo info = new FileInfo(Interface.Instance.CurrentFilePath);
					string tmp = info.DirectoryName;
					dir = tmp;
				}
				catch(System.Security.SecurityException){}
				catch(ArgumentException){}
				catch(UnauthorizedAccessException){}
				catch(PathTooLongException){}
				catch(NotSupportedException){}
			}

			sfd.InitialDirectory=dir;

			DialogResult dr = sfd.ShowDialog();

			bool overrideSuccessful = false;

			if(dr == DialogResult.OK)
			{
				string location = sfd.FileName;

				if(Interface.Instance.IsInAutoSaveDirectory(location))
				{
					MessageBox.Show(StringCache.Instance[KeyTags.AutosaveDirectoryCannotBeUsed], 
						StringCache.Instance[KeyTags.AutosaveDirectoryCannotBeUsedTitle]);

					// Each rejection adds one level of recursion, which ends when the user picks
					// another folder or cancels.
					return SaveFileAsInner();
				}
				else
				{
					try
					{
						DataModel.Interface.Instance.SaveProjectToFile(sfd.FileName);
						CommandManager.Instance.SetLastSaveData();
						
						// The file name shown by the application state is read back from the model
						// after the save.
						ApplicationStateManager.Instance.CurrentFileName = DataModel.Interface.Instance.CurrentFilePath;
						overrideSuccessful = true;
					}
					catch(FileHasChangedException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxFileHasChangedText], StringCache.Instance[KeyTags.MessageBoxFileHasChangedTitle], MessageBoxButtons.OK);
						overrideSuccessful = SaveFileAsInner();
					}
					catch(SaveFailedException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxSaveFailedText], StringCache.Instance[KeyTags.MessageBoxSaveFailedTitle], MessageBoxButtons.OK);
					}
					// 26jan08, Because this triggers at a strange time, we can more easily help the
					// user by being specific.
					catch (UnauthorizedAccessException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxFileInUseText], 
							StringCache.Instance[KeyTags.MessageBoxFileInUseCaption]);
					}
				}
			}

			return overrideSuccessful;
		}

		/// <summary>
		/// Builds a preview of every page of the active view at half the main window's size. If no
		/// printer is installed, the printer exception is turned into a message.
		/// </summary>
		public static void PrintPreview(object sender, EventArgs e)
		{	
			try
			{
				((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();

				Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.PrintPreview()");

				PrintPreviewDialog ppd = new PrintPreviewDialog();
				ppd.Icon = ApplicationStateManager.Instance.MainForm.Icon;

				TalraBexPrintDocument pt = new TalraBexPrintDocument();

				ppd.Document = pt;

				ViewControllerBase currentVC = ViewControllerManager.Instance.ActiveViewController;

				// The array has one slot per page, so a view with no pages gives an empty preview.
				PageToPrint[] pagesToPrint = new PageToPrint[currentVC.PageCount];

				if(currentVC is ActionListOverTimeViewController)
				{
					// 26feb08, The page NUMBER issue!
	
					// Make available all the pages
					for(int i = 0; i < currentVC.PageCount; i++)
					{
						// For the ActionListOverTime view, slots are indexed by the converted page
						// number, so the preview shows pages in that order. Each converted number
						// must lie between 0 and PageCount - 1, or the array write throws.
						int truePageNumber = ((ActionListOverTimeViewController) currentVC).ConvertALOTPageNumber(i);
	
						pagesToPrint[truePageNumber] = new PageToPrint(currentVC, i);
					}
				}
				else
				{
					for(int i = 0; i < currentVC.PageCount; i++)
					{
						pagesToPrint[i] = new PageToPrint(currentVC, i);
					}
				}

				// Default page settings are applied before the pages are attached to the document.
				PrintHelpers.SetDefaultPageSettings(pt);
				pt.PagesToPrint = pagesToPrint;

				// Do this so the screenshot and /
				// or print does not take them all off at once
				pt.DrawDate = true;
				pt.DrawPageNumber = true;

				ppd.ClientSize = new Size((ApplicationStateManager.Instance.MainForm.Width/2), ApplicationStateManager.Instance.MainForm.Height/2);
			
				ppd.ShowDialog();
			}
			catch(InvalidPrinterException)
			{
				MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxNoPrintersInstalledText], StringCache.Instance[KeyTags.MessageBoxNoPrintersInstalledCaption]);   
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.PrintPreview()");
		}

		/// <summary>
		/// Prints the active view through the standard print dialogue. The range runs from 1 to the
		/// page count. Selection prints only the current page, and SomePages prints From to To. The
		/// chosen range is turned into an ordered PageToPrint array.
		/// </summary>
		public static void Print(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Print()");

			((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();

			PrintDialog pd = new PrintDialog();

			pd.AllowPrintToFile = true;
			pd.AllowSelection = true;
			pd.AllowSomePages = true;

			pd.Document = new TalraBexPrintDocument();

			PrintHelpers.SetDefaultPageSettings(pd.Document);

			ViewControllerBase currentVC = ViewControllerManager.Instance.ActiveViewController;

			int pageCount = currentVC.PageCount;
			pd.PrinterSettings.MinimumPage = 1;
			pd.PrinterSettings.MaximumPage = pageCount;
			pd.PrinterSettings.FromPage = 1;
			pd.PrinterSettings.ToPage = pageCount;

			DialogResult result = pd.ShowDialog();

			if(result == DialogResult.OK)
			{
				PrintRange range = pd.PrinterSettings.PrintRange;
				int toPage = pd.PrinterSettings.ToPage;
				int fromPage = pd.PrinterSettings.FromPage;

				PageToPrint[] ptp = null;

				int counter = 0;

				if(range == PrintRange.Selection)
				{
					ptp = new PageToPrint[]{CurrentPageToPrint()};
				}
				else
				{
					// Sized from the dialogue's page range, which was preset to the full
					// 1..pageCount, so AllPages also fits.
					ptp = new PageToPrint[toPage - fromPage + 1];

					// Try to work out an ordered list of pages to print, and print them
					// Need this to make something useful but would like something better.
					if(currentVC is ActionListOverTimeViewController)
					{
						// Maps converted page number to display index for pages inside the range,
						// then places each at its offset from the first page. For example, From 2
						// To 3 keeps converted numbers 1 and 2, which land in slots 0 and 1.
						Hashtable order = new Hashtable();
						for(int i = 0; i < currentVC.PageCount; i++)
						{
							int truePageNumber = ((ActionListOverTimeViewController) currentVC).ConvertALOTPageNumber(i);

							if(truePageNumber >= fromPage-1 && truePageNumber < toPage)
							{
								order.Add(truePageNumber, i);
							}
						}

						foreach(int j in order.Keys)
						{
							ptp[j-(fromPage-1)] = new PageToPrint(currentVC, (int) order[j]);
						}
					}
					else
					{
						int x = 0;
						int max = currentVC.PageCount;

						// For AllPages the loop covers every page from 0. For SomePages it covers
						// zero-based From-1 up to To.
						if(range == PrintRange.SomePages)
						{
							x = fromPage-1;
							max = toPage;
						}

						while(x < max)
						{
							ptp[counter++] = new PageToPrint(currentVC, x);
							x++;
						}
					}
				}

				TalraBexPrintDocument pt = new TalraBexPrintDocument(ptp); 

				// Invert portrait / Landscape, now it's actually what we want
				pt.DefaultPageSettings.Landscape = true;
			
				// Over-ride the print document's printer settings with those returned from the print dialog.
				pt.PrinterSettings = pd.PrinterSettings;

				// Do this so the screenshot and / 
				// or print does not take them all off at once
				pt.DrawDate =  true;
				pt.DrawPageNumber = true;

				// Over-ride the print document's page margins with those returned from the print dialog.
				pt.DefaultPageSettings.Margins = pd.Document.DefaultPageSettings.Margins;

				// Set the colouration of the printout as that which has been set in the print dialog.
				ePrintingColouration col = TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration;
				try
				{
					// Colour is used only when the printer supports it and the page settings ask
					// for it. Otherwise the output is monochrome.
					if(pd.PrinterSettings.SupportsColor && pd.Document.DefaultPageSettings.Color)
					{
						TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration = ePrintingColouration.Colour;
					}
					else
					{
						TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration = ePrintingColouration.Monochrome;

					}
			
					// Print the document.
					pt.Print();
				}
				finally
				{
					TalraBex.Utils.DrawItems.ItemDrawDetailsBase.PrintingColouration = col;
				}
			
				Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Print()");
			}
		}

        /// <summary>
        /// Opens the advanced print dialogue on the current page, with a wait cursor that is always
        /// put back.
        /// </summary>
        public static void PrintAdvanced(object sender, EventArgs e)
        {
        	((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();

			Cursor oldCursor = Cursor.Current;
			try
			{
				Cursor.Current = ApplicationStateManager.Instance.WaitCursor;
				new AdvancedPrintDialogue(UIControlHandler.CurrentPageToPrint()){Type=eAdvancedDialogueType.Print}.ShowDialog(ApplicationStateManager.Instance.MainForm);
			}
			finally
			{
				Cursor.Current = oldCursor;
			}
        }

		/// <summary>
		/// Emails a copy of the project. It saves to a new folder under local application data,
		/// named with a timestamp down to milliseconds, sends that file as an attachment, and
		/// removes the file and the folder whatever happens.
		/// </summary>
		public static void SendTalraBex(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: SendTalraBex");

			string outputPath = "";
			string filename = "";
			string tempFolder = "";
			
			try
			{
				string expPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Torridon\Landevan"; 
				if(!Directory.Exists(expPath))
				{
					Directory.CreateDirectory(expPath);
				}
				
				tempFolder = Directory.CreateDirectory(expPath + "\\SavedFileTemp" + 
					DateTime.Now.ToString("yyyyMMddhhmmssfff")).FullName;				
				
				// The attachment keeps the current file name when the project has been saved.
				// Otherwise it is the project title plus .pxp.
				if(Interface.Instance.CurrentFilePath != "" && Interface.Instance.CurrentFileName != "")
				{
					filename = Interface.Instance.CurrentFileName;
				}
				else
				{
					filename = Interface.Instance.CurrentProject.Title + ".pxp";
				}

				outputPath = tempFolder + "\\" + filename;
				
				// The copy is written with true as the second argument, unlike a normal save.
				DataModel.Interface.Instance.SaveProjectToFile(outputPath, true);

				// Subject and body are format strings from the string cache, with the file name as
				// argument 0.
				string subject = string.Format(StringCache.Instance[KeyTags.EmailSubject], filename);
				string body = string.Format(StringCache.Instance[KeyTags.EmailBody], filename);

				//send e-mail
				EmailManager.Instance.SendMail(StringCache.Instance[KeyTags.EmailToAddress],
												StringCache.Instance[KeyTags.EmailCCAddress],
												new string[] { outputPath },
												subject,
												body,
												false);
			}
			finally
			{
				// The file is deleted before the folder, because a non-recursive Directory.Delete
				// needs an empty folder.
				if(outputPath != "")
				{
					File.Delete(outputPath);
				}

				if(tempFolder != null)
				{
					Directory.Delete(tempFolder);
				}
			}
			
			Trace.Write(eTraceLevel.Low, "Entry: SendTalraBex");
		}

		/// <summary>
		/// Opens the advanced dialogue in email mode, starting from the current page, and repaints
		/// the main form afterwards.
		/// </summary>
		public static void SendExport(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.SendExport");

			((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();
						
			new AdvancedPrintDialogue(UIControlHandler.CurrentPageToPrint()){Type=eAdvancedDialogueType.Email}.ShowDialog(ApplicationStateManager.Instance.MainForm);
			ApplicationStateManager.Instance.MainForm.Refresh();

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.SendExport");
		}

		
		/// <summary>
		/// Same as SendExport, in export mode.
		/// </summary>
		public static void ExportOutputs(object sender, EventArgs e)
		{			
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ExportOutputs()");

			((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();

			new AdvancedPrintDialogue(UIControlHandler.CurrentPageToPrint()){Type=eAdvancedDialogueType.Export}.ShowDialog(ApplicationStateManager.Instance.MainForm);
			ApplicationStateManager.Instance.MainForm.Refresh();

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.ExportOutputs()");
		}

		/// <summary>
		/// Exports the current view without showing the dialogue. ExportCurrentView(false) does the
		/// work, and the using block disposes of the dialogue object.
		/// </summary>
		public static void ExportView(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.SendExport");

			((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();
						
			using(AdvancedPrintDialogue ape = new AdvancedPrintDialogue(UIControlHandler.CurrentPageToPrint()))
			{	
				ape.Type=eAdvancedDialogueType.Export;
				ape.ExportCurrentView(false);
			}
			
			ApplicationStateManager.Instance.MainForm.Refresh();

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.SendExport");
		}

		/// <summary>
		/// Same as ExportView, in email mode, with ExportCurrentView(true).
		/// </summary>
		public static void SendExportView(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.SendExport");

			((MainForm) ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();
						
			using(AdvancedPrintDialogue ape = new AdvancedPrintDialogue(UIControlHandler.CurrentPageToPrint()))
			{	
				ape.Type=eAdvancedDialogueType.Email;
				ape.ExportCurrentView(true);
			}

			ApplicationStateManager.Instance.MainForm.Refresh();

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.SendExport");
		}

		/// <summary>
		/// Picks the page to print when only one is wanted. It tries the active page first, then a
		/// page in view of the data screen, then the first page. It returns null when there is no
		/// active view.
		/// </summary>
		public static PageToPrint CurrentPageToPrint()
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.CurrentPageToPrint()");

			ViewControllerBase vcb = ViewControllerManager.Instance.ActiveViewController;
			if(vcb != null)
			{
				PageControlBase pcb = vcb.ActivePage();
				
				if(pcb == null)
				{
					// To get the visible page, using points here, which may be not so good, but...
					Control screen = ((MainForm) ApplicationStateManager.Instance.MainForm).DataScreen;
					// The data screen's origin is turned into screen coordinates, so the rectangle
					// is in screen space.
					Point topLeft = screen.PointToScreen(new Point(0,0));
					
					Size size = screen.Size;

					Rectangle visibleArea = new Rectangle(topLeft, size);

					pcb = vcb.PageInView(visibleArea);
					
					if(pcb == null && ViewControllerManager.Instance.ActiveViewController.PageCount > 0)
					{
						pcb = vcb.PageAt(0);
					}
				}
				
				// PageNumber starts at 1, but PageToPrint takes a zero-based index, so page 3
				// becomes index 2.
				PageToPrint ptp = new PageToPrint(vcb, (pcb.PageNumber - 1));

				Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.CurrentPageToPrint()");
				return ptp;
			}

			return null;
		}

		/// <summary>
		/// Commits edits, then raises the calendar-export request for a subscriber to show its
		/// dialogue.
		/// </summary>
		public static void ExportToOutlookDialogue(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ExportToOutlookDialogue()");

			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxExportToOutlook != null)
			{
				mInstance.mcxExportToOutlook.Invoke(mInstance, new EventArgs());
			}
	
			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ExportToOutlookDialogue()");
		}
		
		/// <summary>
		/// Events are always exported with both dates, so this passes Both.
		/// </summary>
		public static void ExportEventToOutlook(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: ExportEventToOutlook()");
			ExportToOutlook(eExportOptions.Both);
			Trace.Write(eTraceLevel.Low, "Exit : ExportEventToOutlook()");
		}
		
		public static void ExportAGStartToOutlook(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ExportAGStartToOutlook()");
			ExportToOutlook(eExportOptions.StartDate);
			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ExportAGStartToOutlook()");
		}
		
		public static void ExportAGEndToOutlook(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ExportAGEndToOutlook()");
			ExportToOutlook(eExportOptions.EndDate);
			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ExportAGEndToOutlook()");
		}
		
		public static void ExportAGDatesToOutlook(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: ExportAGDatesToOutlook()");
			ExportToOutlook(eExportOptions.Both);
			Trace.Write(eTraceLevel.Low, "Exit : ExportAGDatesToOutlook()");
		}
		
		/// <summary>
		/// Chooses which activity-group dates become calendar entries. Events ignore it and always
		/// use Both.
		/// </summary>
		public enum eExportOptions
		{
			StartDate = 0,
			EndDate = 1,
			Both = 2
		}

		/// <summary>
		/// Exports each selected event and activity group as a calendar entry, and records the
		/// returned entry IDs on the objects through one undoable CommandGroup. Other selected
		/// types are skipped. The first item that fails stops the loop, but commands already built
		/// still run. For example, with three groups where the second fails, only the first group
		/// is updated and the failure message is shown.
		/// </summary>
		public static void ExportToOutlook(eExportOptions xiExportOptions)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ExportToOutlook()");

            IProjectDataObjectBaseRO[] objectsToExport = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
			bool exportSuccess = true;

			if(objectsToExport != null)
			{
				// The integration task brackets all the calendar calls in the loop.
				EmailIntegrationManager.Instance.StartIntegrationTask();

				ArrayList createCommands = new ArrayList();
			
				foreach(IProjectDataObjectBaseRO pdb in objectsToExport)
				{
					if(pdb is IEventRO)
					{
						UpdateCommand uc = ExportItemToOutlook(pdb, eExportOptions.Both);
						
						if(uc == null)
						{
							exportSuccess = false;
							break;
						}
						createCommands.Add(uc);
					}	
					else if(pdb is IActivityGroupRO)
					{
						UpdateCommand uc = ExportItemToOutlook(pdb, xiExportOptions);

						if(uc == null)
						{
							exportSuccess = false;
							break;
						}

						createCommands.Add(uc);
					}
				}

				EmailIntegrationManager.Instance.EndIntegrationTask();

				// If the very first item fails, no commands exist and no message appears at all.
				if(createCommands.Count > 0)
				{
					CommandGroup export = new CommandGroup(createCommands);
					CommandManager.Instance.ExecuteCommand(export);
					
					if(exportSuccess)
					{
						// Both messages use the key OutlookExport, so the user can suppress them
						// together.
						SuppressibleMessageBox exportComplete = new SuppressibleMessageBox(StringCache.Instance[KeyTags.ExportedToOutlookTitleTag], 
							StringCache.Instance[KeyTags.ExportedToOutlookTextTag], 
							MessageBoxButtons.OK, new DialogResult[]{DialogResult.OK}, 
							DialogResult.OK, "OutlookExport"); 

						exportComplete.Show();
					}
					else
					{
						SuppressibleMessageBox errorOccured = new SuppressibleMessageBox(StringCache.Instance[KeyTags.ExportedToOutlookFailedTitleTag], 
							StringCache.Instance[KeyTags.ExportedToOutlookFailedTextTag], 
							MessageBoxButtons.OK, new DialogResult[]{DialogResult.OK}, 
							DialogResult.OK, "OutlookExport");
						
						errorOccured.Show();
					}
				}
			}

			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ExportToOutlook()");
		}

		/// <summary>
		/// Creates the calendar entries for one object and returns the command that stores their
		/// IDs. It returns null when no non-empty ID came back, which the caller counts as a
		/// failure. Events that are neither meetings nor milestones always return null.
		/// </summary>
		private static UpdateCommand ExportItemToOutlook(IProjectDataObjectBaseRO xiObject, eExportOptions xiExportOptions)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ExportItemToOutlook()");
			UpdateCommand result = null;

			if(xiObject is IEventRO)
			{
				string entryID = null;
				IEventRO anEvent = (IEventRO) xiObject;

				string eventType = "";
				string eventDescription = anEvent.DescriptionText;

				if(anEvent.EventType == eEventType.Meeting)
				{
					// Events in the project's PPActivityGroup get the key-meeting label. Others
					// get the plain label, and the group title goes in front of the description.
					if(anEvent.SubActivityGroup.ActivityGroup == Interface.Instance.CurrentProject.PPActivityGroup)
					{
						eventType = StringCache.Instance[KeyTags.OutlookExportKeyMeetingTag];
					}
					else
					{
						eventType = StringCache.Instance[KeyTags.MeetingTag];
						eventDescription = string.Format("{0} : {1}", 
							anEvent.SubActivityGroup.ActivityGroup.Title, anEvent.DescriptionText);
					}
				}
				else if(anEvent.EventType == eEventType.Milestone)
				{
					if(anEvent.SubActivityGroup.ActivityGroup == Interface.Instance.CurrentProject.PPActivityGroup)
					{
						eventType = StringCache.Instance[KeyTags.OutlookExportKeyMilestoneTag];
					}
					else
					{
						eventType = StringCache.Instance[KeyTags.MilestoneTag];
						eventDescription = string.Format("{0}: {1}",
							anEvent.SubActivityGroup.ActivityGroup.Title, anEvent.DescriptionText);
					}
				}
				
				string subject = string.Format(StringCache.Instance[KeyTags.OutlookExportEventsSubjectFormatTextTag],
					Interface.Instance.CurrentProject.Title, eventType, eventDescription);
				
				// Argument 0 of the body is the export time as short time plus short date,
				// followed by the responsible contact, the people involved and the comment.
				string meetingDetails = string.Format(StringCache.Instance[KeyTags.OutlookExportEventsFormatTextTag],
					System.DateTime.Now.ToShortTimeString() + " " + System.DateTime.Now.ToShortDateString(),
					anEvent.ResponsibleContact.Name,
					anEvent.Involved,
					anEvent.Comment);

				if(anEvent.EventType == eEventType.Milestone)
				{
					// Milestones go in at 8 hours after the due date's time part with zero
					// duration. Meetings go in at 9 hours with one hour. The current user's stored
					// entry ID is passed along with each.
					entryID = EmailIntegrationManager.Instance.AddToCalendar(subject, 
						meetingDetails, 
						Interface.Instance.CurrentProject.Title,
						anEvent.DueDate.AddHours(8), 
						new TimeSpan(), 
						TalraBex.ConfigLibrary.CustomSettings.Application.MilestoneReminder, 
						Interface.Instance.CurrentProject.SetOutlookLabelPropertyOnExport,
						anEvent.CurrentUserEntryID								
						);
				}

				if(anEvent.EventType == eEventType.Meeting)
				{
					entryID = EmailIntegrationManager.Instance.AddToCalendar(subject, 
						meetingDetails, 
						Interface.Instance.CurrentProject.Title,
						anEvent.DueDate.AddHours(9), 
						new TimeSpan(0, 1, 0, 0), 
						TalraBex.ConfigLibrary.CustomSettings.Application.MeetingReminder, 
						Interface.Instance.CurrentProject.SetOutlookLabelPropertyOnExport,
						anEvent.CurrentUserEntryID
						);
				}

				if(entryID != null && entryID.Length > 0)
				{
					result = UpdateEventPropertiesAfterExport(anEvent, entryID);
				}
			}
			else if(xiObject is IActivityGroupRO)
			{
				string entryID1 = null;
				string entryID2 = null;

				IActivityGroupRO ag = (IActivityGroupRO) xiObject;

				// One body text serves both the start and the end entry of the group.
				string activityDetails = string.Format(StringCache.Instance[KeyTags.OutlookExportAGsFormatTextTag],
					System.DateTime.Now.ToShortTimeString() + " " + System.DateTime.Now.ToShortDateString(),
					ag.ResponsibleContact.Name);
		
				if(xiExportOptions == eExportOptions.StartDate || xiExportOptions == eExportOptions.Both)
				{
					string subject = string.Format(StringCache.Instance[KeyTags.OutlookExportAGStartSubjectFormatTextTag],
						Interface.Instance.CurrentProject.Title, ag.Title);
					
					// Start entries are placed at StartDate plus 8 hours, with the time part kept.
					entryID1 = EmailIntegrationManager.Instance.AddToCalendar(subject, 
						activityDetails, 
						Interface.Instance.CurrentProject.Title,
						ag.StartDate.AddHours(8), 
						new TimeSpan(), 
						TalraBex.ConfigLibrary.CustomSettings.Application.AGStartReminder, 
						Interface.Instance.CurrentProject.SetOutlookLabelPropertyOnExport,
						ag.CurrentUserStartEntryID
						);
				}
				
				if((xiExportOptions == eExportOptions.EndDate || xiExportOptions == eExportOptions.Both))
				{				
					string subject = string.Format(StringCache.Instance[KeyTags.OutlookExportAGEndSubjectFormatTextTag],
						Interface.Instance.CurrentProject.Title, ag.Title);

					// End entries use only the date part of EndDate plus 18 hours, so an end at
					// 15:30 gives 18:00 that day.
					entryID2 = EmailIntegrationManager.Instance.AddToCalendar(subject, 
						activityDetails,
						Interface.Instance.CurrentProject.Title,
						ag.EndDate.Date.AddHours(18), 
						new TimeSpan(), 
						TalraBex.ConfigLibrary.CustomSettings.Application.AGEndReminder, 
						Interface.Instance.CurrentProject.SetOutlookLabelPropertyOnExport,
						ag.CurrentUserEndEntryID
						);
				}
				
				// One non-empty ID is enough to record the export.
				if((entryID1 != null && entryID1.Length > 0) || (entryID2 != null && entryID2.Length > 0))
				{
					result = UpdateAGPropertiesAfterExport(ag, entryID1, entryID2, xiExportOptions);
				}
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ExportItemToOutlook()");
			return result;
		}

		/// <summary>
		/// Builds the command that records a calendar export on an event. The current user's
		/// identifier is added to AddressesExportedTo if it is not already there, and the user's
		/// entry in ExportEntryIDs is set to the new ID. For example, addresses [a] with user b
		/// become [a, b], and a second export by b leaves them unchanged.
		/// </summary>
		private static UpdateCommand UpdateEventPropertiesAfterExport(IEventRO xiEvent, string xiEntryID)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.UpdateObjectPropertiesAfterExport()");

			ListDictionary changes = new ListDictionary();
			// Both properties are read by reflection by name, so they must exist on the runtime
			// type.
			string[] addresses = (string[]) xiEvent.GetType().GetProperty("AddressesExportedTo").GetValue(xiEvent, null);
			TalraBexNameValueCollection entryIDs = (TalraBexNameValueCollection) xiEvent.GetType().GetProperty("ExportEntryIDs").GetValue(xiEvent, null);
			string [] newAs = null;

			if(addresses == null || addresses.Length == 0)
			{
				newAs = new string[]{EmailIntegrationManager.Instance.UserIdentifier};
			}
			else
			{
				bool addressFound = false;
				foreach(string add in addresses)
				{
					if(add == EmailIntegrationManager.Instance.UserIdentifier)
					{
						addressFound = true;
						break;
					}
				}

				if(!addressFound)
				{
					newAs = new string[addresses.Length + 1];
					for(int i = 0 ; i < addresses.Length ; i ++)
					{
						newAs[i] = addresses[i];
					}
					newAs[addresses.Length] = EmailIntegrationManager.Instance.UserIdentifier;
				}
			}

			if(entryIDs == null)
			{
				entryIDs = new TalraBexNameValueCollection();
			}
			
			// An existing key is overwritten, so each user keeps one entry ID per event.
			if(entryIDs.ContainsKey(EmailIntegrationManager.Instance.UserIdentifier))
			{
				entryIDs[EmailIntegrationManager.Instance.UserIdentifier] = xiEntryID;
			}
			else
			{
				entryIDs.Add(EmailIntegrationManager.Instance.UserIdentifier, xiEntryID);
			}

			// The address list is part of the command only when the user was new to it.
			if(newAs != null)
			{
				changes.Add(xiEvent.GetType().GetProperty("AddressesExportedTo"), newAs);
			}

			changes.Add(xiEvent.GetType().GetProperty("ExportEntryIDs"), entryIDs);

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.UpdateObjectPropertiesAfterExport()");
			return new UpdateCommand(xiEvent, changes);
		}
		
		/// <summary>
		/// Same recording as for events, done separately for the start and end property pairs as
		/// the option asks. With Both, a side whose ID came back null still has null stored for the
		/// user.
		/// </summary>
		private static UpdateCommand UpdateAGPropertiesAfterExport(IActivityGroupRO xiAG, 
			string xiStartEntryID, string xiEndEntryID, eExportOptions xiExportOptions)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.UpdateAGPropertiesAfterExport()");

			ListDictionary changes = new ListDictionary();

			if(xiExportOptions == eExportOptions.StartDate || xiExportOptions == eExportOptions.Both)
			{
				string[] addresses = (string[]) xiAG.GetType().GetProperty("AddressesStartExportedTo").GetValue(xiAG, null);
				TalraBexNameValueCollection entryIDs = (TalraBexNameValueCollection) xiAG.GetType().GetProperty("ExportStartEntryIDs").GetValue(xiAG, null);
				bool addressFound = false;
				string [] newAs = null;

				if(addresses == null || addresses.Length == 0)
				{
					newAs = new string[]{EmailIntegrationManager.Instance.UserIdentifier};
				}
				else
				{
					foreach(string add in addresses)
					{
						if(add == EmailIntegrationManager.Instance.UserIdentifier)
						{
							addressFound = true;
							break;
						}
					}

					if(!addressFound)
					{
						newAs = new string[addresses.Length + 1];
						for(int i = 0 ; i < addresses.Length ; i ++)
						{
							newAs[i] = addresses[i];
						}
						newAs[addresses.Length] = EmailIntegrationManager.Instance.UserIdentifier;
					}
				}

				if(entryIDs == null)
				{
					entryIDs = new TalraBexNameValueCollection();
				}
				
				if(entryIDs.ContainsKey(EmailIntegrationManager.Instance.UserIdentifier))
				{
					entryIDs[EmailIntegrationManager.Instance.UserIdentifier] = xiStartEntryID;
				}
				else
				{
					entryIDs.Add(EmailIntegrationManager.Instance.UserIdentifier, xiStartEntryID);
				}

				if(newAs != null)
				{
					changes.Add(xiAG.GetType().GetProperty("AddressesStartExportedTo"), newAs);
				}

				changes.Add(xiAG.GetType().GetProperty("ExportStartEntryIDs"), entryIDs);

			}
			
			if(xiExportOptions == eExportOptions.EndDate || xiExportOptions == eExportOptions.Both)
			{
				string[] addresses = (string[]) xiAG.GetType().GetProperty("AddressesEndExportedTo").GetValue(xiAG, null);
				TalraBexNameValueCollection entryIDs = (TalraBexNameValueCollection) xiAG.GetType().GetProperty("ExportEndEntryIDs").GetValue(xiAG, null);
				bool addressFound = false;
				string [] newAs = null;

				if(addresses == null || addresses.Length == 0)
				{
					newAs = new string[]{EmailIntegrationManager.Instance.UserIdentifier};
				}
				else
				{
					foreach(string add in addresses)
					{
						if(add == EmailIntegrationManager.Instance.UserIdentifier)
						{
							addressFound = true;
							break;
						}
					}

					if(!addressFound)
					{
						newAs = new string[addresses.Length + 1];
						for(int i = 0 ; i < addresses.Length ; i ++)
						{
							newAs[i] = addresses[i];
						}
						newAs[addresses.Length] = EmailIntegrationManager.Instance.UserIdentifier;
					}
				}
				
				if(entryIDs == null)
				{
					entryIDs = new TalraBexNameValueCollection();
				}
				
				if(entryIDs.ContainsKey(EmailIntegrationManager.Instance.UserIdentifier))
				{
					entryIDs[EmailIntegrationManager.Instance.UserIdentifier] = xiEndEntryID;
				}
				else
				{
					entryIDs.Add(EmailIntegrationManager.Instance.UserIdentifier, xiEndEntryID);
				}

				if(newAs != null)
				{
					changes.Add(xiAG.GetType().GetProperty("AddressesEndExportedTo"), newAs);
				}

				changes.Add(xiAG.GetType().GetProperty("ExportEndEntryIDs"), entryIDs);
				
			}

			return new UpdateCommand(xiAG, changes);
		}

		/// <summary>
		/// Opens the contact import dialogue modally over the main form.
		/// </summary>
		public static void ImportFromExternalSource(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ImportFromAddressBook()");

			ContactExternalImportDialogue dialog = new ContactExternalImportDialogue();
			dialog.ShowDialog(ApplicationStateManager.Instance.MainForm);

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ImportFromAddressBook()");
		}

		/// <summary>
		/// Quits after the save prompt. It saves the toolbar layout, clears the AutoSaveFilename
		/// setting, dumps the work queue information, writes the script list to its file, then
		/// calls Application.Exit. Cancelling the prompt keeps the application open.
		/// </summary>
		public static void Exit(object sender, EventArgs e)
		{
			if(ShowExitSaveDialog())
			{
				SaveToolbarConfig();

				// 31jan08, Signal that the application did NOT crash this run,
				// by clearing the autosave flag
				// The autosave file entries themselves are only removed in CleanAutoSave (an unlikely event
				// except when the user closes a file)
				Config.Instance.WriteString("AutoSaveFilename", "AutoSave", "", false);

				WorkQueueManager.Instance.DumpQueueInformation();
				ScriptCommand.FlushList(ScriptCommand.Filename);
				Application.Exit();    
			}
		}

		
		/// <summary>
		/// Exit version of CheckUnsaved, with exit wording. Returns true to go on. A general save
		/// error still lets the user choose, but the exception is not passed out.
		/// </summary>
		public static bool ShowExitSaveDialog()
		{
			bool terminate = true;
			if (CommandManager.Instance.ChangesMadeSinceSave())
			{
				DialogResult dr = MessageBox.Show(StringCache.Instance.GetString("FileExitDirty"), StringCache.Instance.GetString("ApplicationTitle"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
			
				if(dr == DialogResult.Cancel)
				{
					terminate = false;
				}
				else if(dr == DialogResult.Yes)
				{
					try
					{
						terminate = SaveFileInner();
					}
					// 26jan08, Because this triggers at a strange time, we can more easily help the
					// user by being specific.
					catch (UnauthorizedAccessException)
					{
						MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxFileInUseText], 
							StringCache.Instance[KeyTags.MessageBoxFileInUseCaption]);
						terminate = false;
					}
					catch (Exception)
					{
						// No is the default, so pressing Enter after a failed save keeps the
						// application open.
						DialogResult r = MessageBox.Show(StringCache.Instance.GetString("FileExitDirtySaveFailed"), StringCache.Instance.GetString("ApplicationTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
						terminate = (r == DialogResult.Yes);
					}
				}
			}

			return terminate;
		}

		/// <summary>
		/// Pending edits in the focused control are thrown away first, so undo works on the model
		/// and not on half-typed text.
		/// </summary>
		public static void Undo(object sender, EventArgs e)
		{	
			DiscardActiveChanges();

			if(CommandManager.Instance.UndoAvailable())
			{
				// Logs the first undo description before undoing.
				Trace.Write(eTraceLevel.Low, "Undoing " + CommandManager.Instance.UndoDescriptions()[0]);
				CommandManager.Instance.Undo();
			}
		}

		/// <summary>
		/// Discards pending edits for the same reason as Undo, then redoes if there is anything to
		/// redo.
		/// </summary>
		public static void Redo(object sender, EventArgs e)
		{
			DiscardActiveChanges();

			if(CommandManager.Instance.RedoAvailable())
			{
				CommandManager.Instance.Redo();
			}
		}

		/// <summary>
		/// When the UI selection equals exactly the combined focus-box flags and a RichTextBox has
		/// focus, the text is cut natively and the model is left alone. In every other case,
		/// including that combination without a RichTextBox, pending edits are committed in Cut
		/// mode and the cut event is raised.
		/// </summary>
		public static void Cut(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Cut()");

			if(ApplicationStateManager.Instance.CurrentSelection == 
				(eCurrentUISelection.ActionListFocusBox | eCurrentUISelection.GridFocusBox | eCurrentUISelection.PageHeaderFocusBox | eCurrentUISelection.TimelineFocusBox))
			{
				Control target = GetFocusedControl();
				if(target != null && target is RichTextBox)
				{
					((RichTextBox) target).Cut();
					return;
				}
				// Else, do not continue to a full cut event
			}

			CommitActiveControl(eCutCopyPaste.Cut);

			if(mInstance.mcxCutRequested != null)
			{
				mInstance.mcxCutRequested(mInstance, new EventArgs());
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Cut()");
		}

		/// <summary>
		/// Same routing as Cut, for copy.
		/// </summary>
		public static void Copy(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Copy()");

			if(ApplicationStateManager.Instance.CurrentSelection == 
				(eCurrentUISelection.ActionListFocusBox | eCurrentUISelection.GridFocusBox | eCurrentUISelection.PageHeaderFocusBox | eCurrentUISelection.TimelineFocusBox))
			{
				Control target = GetFocusedControl();
				if(target != null && target is RichTextBox)
				{
					((RichTextBox) target).Copy();
					return;
				}
				// Else, do not continue to a full copy event
			}

			CommitActiveControl(eCutCopyPaste.Copy);

			if(mInstance.mcxCopyRequested != null)
			{
				mInstance.mcxCopyRequested(mInstance, new EventArgs());
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Copy()");
		}

		/// <summary>
		/// Copies bullet text onto the application clipboard, tagged with the active view type. It
		/// applies only when the selection is the special bullet grid or exactly the combined
		/// focus-box flags. Headers and project direction pages give their current bullet box's
		/// text, grids give their selected bullets. Any other active control copies nothing.
		/// </summary>
		public static void CopyBullets(object sender, EventArgs e)
		{
			if(ApplicationStateManager.Instance.CurrentSelection == eCurrentUISelection.SpecialBulletGrid || 
			   ApplicationStateManager.Instance.CurrentSelection == 
				(eCurrentUISelection.ActionListFocusBox | eCurrentUISelection.GridFocusBox | eCurrentUISelection.PageHeaderFocusBox | eCurrentUISelection.TimelineFocusBox))
			{
				CommitActiveControl(eCutCopyPaste.None);

				PageControlBase page = ViewControllerManager.Instance.ActiveViewController.ActivePage();

				if(page != null)
				{
					Control c = page.ActiveControl;
					BulletBoxControl bc = null;
					if(c != null)
					{
						if(c is HeaderBase)
						{
							HeaderBase b = c as HeaderBase;
							bc = b.CurrentBulletBox();
						}
						else if(c is TalraBex.ControlLib.ProjectDirection.ProjectDirectionPage)
						{
							bc = ((TalraBex.ControlLib.ProjectDirection.ProjectDirectionPage)c).CurrentBulletBox();
						}
						else if(c is GridBase)
						{
							// The two empty strings fill the clipboard's other slots. Only the
							// text and the view type carry data here.
							TalraBexClipboard.Instance.Put(((GridBase) c).SelectedBulletCollectionAsString(), "", "",
								ViewControllerManager.Instance.ActiveViewControllerType);
						}
					}

					if(bc != null)
					{
						string bullets = bc.BulletsAsTextString;
						TalraBexClipboard.Instance.Put(bullets, "", "", ViewControllerManager.Instance.ActiveViewControllerType);
					}
				}
			}
		}

		/// <summary>
		/// Commits edits in Paste mode, then raises the paste event without a position, so the
		/// subscriber picks the target.
		/// </summary>
		public static void Paste(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Paste()");

			CommitActiveControl(eCutCopyPaste.Paste);

			if(mInstance.mcxPasteRequested != null)
			{
				mInstance.mcxPasteRequested(mInstance, new EventArgs());
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Paste()");
		}

		/// <summary>
		/// Like Paste, but the event carries the right-click point so the subscriber can paste
		/// there.
		/// </summary>
		public static void ContextPaste(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Paste()");

			CommitActiveControl(eCutCopyPaste.Paste);

			if(mInstance.mcxPasteRequested != null)
			{
				mInstance.mcxPasteRequested(mInstance, new ContextMenuEventArgs(mInstance.mRightClickPosition));
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Paste()");
		}

		/// <summary>
		/// Opens the sort dialogue for the active grid. It needs both a GridBase as the page's
		/// active control and a GridControlState as the body state. Action-list grids and
		/// activity-group-detail gantts get the import-UDSO dialogue, wired to their controller's
		/// methods. Other grids get the plain sort dialogue.
		/// </summary>
		public static void GridSort(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.GridSort()");

			CommitActiveControl(eCutCopyPaste.None);

			GridBase gc = null;
			GridControlState gs = null;
			PageControlBase pcb = ViewControllerManager.Instance.ActiveViewController.ActivePage();
			if(pcb != null)
			{
				gc = pcb.ActiveControl as GridBase;
			}

			gs = ViewControllerManager.Instance.ActiveViewController.GetBodyControlState() as GridControlState;

			if(gc != null && gs != null)
			{
				if (gs.ControlType == eControlType.ActionListActionGrid)
				{
					// With throwOnBindFailure set to false, a missing method yields a null
					// delegate instead of an exception.
					Delegate gSave = Delegate.CreateDelegate(typeof(ActionListViewController.ApplyUDSODelegate), ViewControllerManager.Instance.ActiveViewController, "ApplyUDSO", false);
					Delegate gGet = 
						Delegate.CreateDelegate(typeof(ActionListViewController.ImportUDSODelegate), ViewControllerManager.Instance.ActiveViewController, "ImportUDSO", false);
                    // The two view types are passed in opposite order in the two branches:
                    // ActivityGroupDetail then ActionList here, the reverse in the detail-view
                    // branch.
                    ImportUDSOSortDialogue g = new ImportUDSOSortDialogue(gc.ColumnHelper, eViewType.ActivityGroupDetail, eViewType.ActionList, ViewControllerManager.Instance.ActiveViewController.State, gSave, gGet);
					g.ShowDialog();
				}
				else if (gs.ControlType == eControlType.ActivityGroupDetailGanttTimeline)
				{
					Delegate gSave = Delegate.CreateDelegate(typeof(ActivityGroupDetailViewController.ApplyUDSODelegate), ViewControllerManager.Instance.ActiveViewController, "ApplyAGDUDSOs", false);
					Delegate gGet = 
						Delegate.CreateDelegate(typeof(ActivityGroupDetailViewController.ImportUDSODelegate), ViewControllerManager.Instance.ActiveViewController, "ImportUDSO", false);
					ImportUDSOSortDialogue g = new ImportUDSOSortDialogue(gc.ColumnHelper, eViewType.ActionList, eViewType.ActivityGroupDetail, ViewControllerManager.Instance.ActiveViewController.State, gSave, gGet);
					g.ShowDialog();
				}
				else
				{
					GridBaseColumnHelper gcs = gc.ColumnHelper;
					GridSortDialogue g = new GridSortDialogue();
					g.Initialise(gs, gcs);
					g.ShowDialog();
				}
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.GridSort()");
		}

		/// <summary>
		/// Shows the filter dialogue of the active grid. It does nothing when the active control is
		/// not a grid.
		/// </summary>
		public static void Filter(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Filter()");

			CommitActiveControl(eCutCopyPaste.None);
            
			GridBase gvc = null;
			PageControlBase pcb = ViewControllerManager.Instance.ActiveViewController.ActivePage();
			if(pcb != null)
			{
				gvc = pcb.ActiveControl as GridBase;
			}

			if(gvc != null)
			{
				gvc.ShowFilterDialogue();
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Filter()");
		}

		/// <summary>
		/// Shows find and replace modally with FindReplaceFlag set. The flag is cleared both by the
		/// dialogue's Closing handler and in finally, so it ends false even if the dialogue throws.
		/// </summary>
		public static void Find(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Find()");
			
			// Launch the FND & Replace dialogue
			FindAndReplace.FindAndReplace fr = new FindAndReplace.FindAndReplace();

			try
			{
				Interface.Instance.FindReplaceFlag = true;
				fr.Closing += new System.ComponentModel.CancelEventHandler(FindReplaceDialogue_Closing);
				fr.ShowDialog(ApplicationStateManager.Instance.MainForm);
			}
			finally
			{
				Interface.Instance.FindReplaceFlag = false;
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Find()");
		}
		
		/// <summary>
		/// Flips only the ReviewMode bit of the current timeline mode and keeps the other bits. For
		/// example, ProjectTimeline becomes ProjectTimeline|ReviewMode and back again. It then asks
		/// for the Timeline view in that mode.
		/// </summary>
		public static void ToggleReviewMode(object sender, EventArgs e)
		{	
			eTimelineViewMode mode = ApplicationStateManager.Instance.TimelineViewMode;
			if((mode & eTimelineViewMode.ReviewMode) == 0)
			{
				mode |= eTimelineViewMode.ReviewMode;
			}
			else
			{
				mode &= ~eTimelineViewMode.ReviewMode;
			}

			// I don't like this, but it works for now
			mInstance.mcxViewChange(mInstance, new ViewChangeEventArgs(eViewType.Timeline, mode));
		}

		/// <summary>
		/// Wraps the static flag mShowReviewModeDatesBox, which starts true.
		/// </summary>
		static bool ShowReviewModeDatesBox 
		{ 
			get {return mShowReviewModeDatesBox;}
			set {mShowReviewModeDatesBox = value;}
		}

		/// <summary>
		/// Baselines every activity group and milestone with their current dates.
		/// </summary>
		public static void SetBaseline(object sender, EventArgs e)
		{
			SetBaselineDates(false);
		}
	
		/// <summary>
		/// Baselines only the dates that have no baseline yet.
		/// </summary>
		public static void SetBaselineUnassigned(object sender, EventArgs e)
		{
			SetBaselineDates(true);
		}

		/// <summary>
		/// Baselines each selected ActivityGroup in its own command group, and each run also
		/// rebaselines every milestone event. Two selected groups therefore give two undo steps.
		/// </summary>
		public static void SetBaselineOnSelectedActivityGroups(object sender, EventArgs e)
		{
			if(ViewControllerManager.Instance.ActiveViewController == null) return;

            IProjectDataObjectBaseRO[] selection = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);
			if(selection == null || selection.Length <= 0) return;

			foreach(IProjectDataObjectBaseRO data in selection)
			{
				ActivityGroup ag = data as ActivityGroup;
				if(ag != null)
				{
					SetBaselineDates(ag);
				}
			}
		}

		/// <summary>
		/// Single-group path. Milestones are always rebaselined here, because false is passed on.
		/// </summary>
		private static void SetBaselineDates(ActivityGroup xiActivityGroup)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHander.SetBaselineDates(ActivityGroup)");
			
			ArrayList commands = new ArrayList();
			SetBaselineDatesInternal(false, commands, xiActivityGroup);
			UpdateEventsAndUi(false, commands);
		}
		
		/// <summary>
		/// Collects commands for every activity group, then UpdateEventsAndUi adds the milestone
		/// commands and runs them all as one undo step.
		/// </summary>
		private static void SetBaselineDates(bool xiUnassignedOnly)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHander.SetBaselineDates(bool)");

			ArrayList commands = new ArrayList();
			foreach(ActivityGroup ag in Interface.Instance.CurrentProject.ActivityGroups)
			{
				SetBaselineDatesInternal(xiUnassignedOnly, commands, ag);
			}
			UpdateEventsAndUi(xiUnassignedOnly, commands);
		}
		
		/// <summary>
		/// Adds one command setting BaselineStartDate to StartDate and BaselineEndDate to the date
		/// part of EndDate. In unassigned-only mode, a baseline counts as unset when it is at or
		/// before GlobalMinDate. For example, with a start baseline set and the end unset, only the
		/// end is changed. A group with nothing to change adds no command.
		/// </summary>
		private static void SetBaselineDatesInternal(bool xiUnassignedOnly, ArrayList lCommands, ActivityGroup lAG)
		{
			ListDictionary modifications = new ListDictionary();

			if(!xiUnassignedOnly || lAG.BaselineStartDate <= DateFormat.GlobalMinDate)
			{
				modifications.Add(typeof(ActivityGroup).GetProperty("BaselineStartDate"), lAG.StartDate);
			}

			if(!xiUnassignedOnly || lAG.BaselineEndDate <= DateFormat.GlobalMinDate)
			{
				modifications.Add(typeof(ActivityGroup).GetProperty("BaselineEndDate"), lAG.EndDate.Date);
			}
			if(modifications.Count > 0)
			{
				lCommands.Add(new UpdateCommand(lAG, modifications));
			}
		}

		/// <summary>
		/// Adds a BaselineDueDate = DueDate command for each milestone, under the same unassigned
		/// rule. It also hides the review-mode dates box on the timeline body state, then runs
		/// everything as one group with the SetBaselineUndo description.
		/// </summary>
		private static void UpdateEventsAndUi(bool xiUnassignedOnly, ArrayList lCommands)
		{
			ListDictionary modifications;

			foreach(Event e in Interface.Instance.CurrentProject.Events)
			{
				if(e.EventType == eEventType.Milestone)
				{
					if(!xiUnassignedOnly || e.BaselineDueDate <= DateFormat.GlobalMinDate)
					{
						modifications = new ListDictionary();
						modifications.Add(typeof(Event).GetProperty("BaselineDueDate"), e.DueDate);

						lCommands.Add(new UpdateCommand(e, modifications));
					}
				}
			}

			// Turn off the review mode datebox, if it's on
			// 25jan08, This gets missed in the pdbvs, so make sure any visible one on it's own becomes not visible.
			TimelineViewController vc = ViewControllerManager.Instance.GetViewController(eViewType.Timeline) as TimelineViewController;
			// The dates box is hidden through a command, so undoing the baseline shows it again.
			if(vc != null)
			{
				TimelineControlState tcs = vc.GetBodyControlState() as TimelineControlState;
				if(tcs != null && tcs.ShowReviewModeDatesBox)
				{
					modifications = new ListDictionary();
					modifications.Add(typeof(TimelineControlState).GetProperty("ShowReviewModeDatesBox"), false);
					lCommands.Add(new UpdateCommand(tcs, modifications));
				}
			}
						
			if(lCommands.Count > 0)
			{
				CommandGroup change = new CommandGroup(lCommands);
				change.UndoDescription = StringCache.Instance["SetBaselineUndo"];
				CommandManager.Instance.ExecuteCommand(change);
			}
		}

		/// <summary>
		/// Unchecking the painter button returns to normal mode. Checking it picks up font and
		/// colour from the first selected event's description or bullet. Any other selection leaves
		/// the mode unchanged even though the button shows checked.
		/// </summary>
		public static void FormatPainter(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FormatPainter()");

			if(sender is TalraBexStateButton)
			{
				if(((TalraBexStateButton) sender).Checked == false)
				{
					ApplicationStateManager.Instance.ChangeToNormalMode();
				}
				else
				{
					IProjectDataObjectBaseRO[] objectsSelected = ViewControllerManager.Instance.ActiveViewController.CurrentSelection(false);

					if(objectsSelected != null && objectsSelected.Length > 0)
					{
						if(objectsSelected[0] is IEventRO)
						{
							IBulletRO bullet = ((IEventRO) objectsSelected[0]).Description;
							ApplicationStateManager.Instance.ChangeToFormatPainterMode(bullet.Font, bullet.Colour);
						}
						else if(objectsSelected[0] is IBulletRO)
						{
							ApplicationStateManager.Instance.ChangeToFormatPainterMode(((IBulletRO) objectsSelected[0]).Font, 
								((IBulletRO) objectsSelected[0]).Colour);
						}
					}
				}
			}
		}

		/// <summary>
		/// Same as Find, with the replace part of the dialogue opened first.
		/// </summary>
		public static void Replace(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.Replace()");

			// Launch the FND & Replace dialogue
			FindAndReplace.FindAndReplace fr = new FindAndReplace.FindAndReplace();
			fr.OpenReplaceFunctions();

			try
			{
				Interface.Instance.FindReplaceFlag = true;
				fr.Closing += new System.ComponentModel.CancelEventHandler(FindReplaceDialogue_Closing);
				fr.ShowDialog(ApplicationStateManager.Instance.MainForm);
			}
			finally
			{
				Interface.Instance.FindReplaceFlag = false;
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.Replace()");
		}

		/// <summary>
		/// Commits edits, then raises delete for the subscriber to remove the current selection.
		/// </summary>
		public static void Delete(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxDeleteRequested != null)
			{
				mInstance.mcxDeleteRequested(mInstance, new EventArgs());
			}
		}

		/// <summary>
		/// Commits edits, then raises the back step through the view history.
		/// </summary>
		public static void PreviousView(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxPreviousView != null)
			{
				mInstance.mcxPreviousView(mInstance, new EventArgs());
			}
		}

		/// <summary>
		/// Commits edits, then raises the forward step through the view history.
		/// </summary>
		public static void NextView(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxNextView != null)
			{
				mInstance.mcxNextView(mInstance, new EventArgs());
			}
		}

		/// <summary>
		/// Central view switch, which accepts three kinds of sender. A menu control names its
		/// target through attributes. A nav bar button names its target view and reuses the last
		/// remembered modes. Otherwise a ViewChangeEventArgs passed as the args is forwarded
		/// unchanged. Some targets first pick or build the state to open with.
		/// </summary>
		public static void GoTo(object xiSender, EventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.GoTo()");

			CommitActiveControl(eCutCopyPaste.None);

			// Sender will be a IPUIC from the MainForm
			if(xiSender is ITalraBexUIControl)
			{
				ITalraBexUIControl sendVar = xiSender as ITalraBexUIControl; // This is a hack because I think it is a real hack to try to do the calls this way
				eViewType newView = (eViewType) sendVar.RetrieveAttributeValue(ContextViewAttribute.LookupName);
		
				object newState = null;
				bool doChange = true;

				if(newView == eViewType.Timeline)
				{
					// Try to revert to the previous state if there's one saved
					newState = sendVar.RetrieveAttributeValue(ContextTimelineViewModeAttribute.LookupName);
					// A bare ReviewMode request keeps the timeline's current core mode and adds
					// review on top. If no core mode is set, or no timeline controller exists yet,
					// ProjectTimeline is used.
					if((eTimelineViewMode) newState == eTimelineViewMode.ReviewMode)
					{
						if(ViewControllerManager.Instance.GetViewController(eViewType.Timeline) != null)
						{
							TimelineViewState vs = ViewControllerManager.Instance.GetViewController(eViewType.Timeline).State as TimelineViewState;
							TimelineControlState cs = (TimelineControlState) vs.GetControlState(eControlType.Timeline);
							
							// ReviewMode is removed and the rest masked with MaskCore. A non-zero
							// result means a core mode is present.
							if((cs.TimelineMode & ~eTimelineViewMode.ReviewMode & 
								eTimelineViewMode.MaskCore) != 0)
							{
								newState = cs.TimelineMode | eTimelineViewMode.ReviewMode;
							}
							// This shouldn't be possible
							else
							{
								newState = eTimelineViewMode.ReviewMode | eTimelineViewMode.ProjectTimeline;
							}
						}
						// For when there's no timeline VC yet
						else
						{
							newState = eTimelineViewMode.ReviewMode | eTimelineViewMode.ProjectTimeline;
						}
					}
				}
				else if(newView == eViewType.ActionListOverTime)
				{
					newState = sendVar.RetrieveAttributeValue(ContextActionListOverTimeViewModeAttribute.LookupName);
				}
				else if(newView == eViewType.ProjectStatus)
				{
					// Opening a status report first offers to set a baseline while the review
					// dates box is showing. Declining cancels the whole switch.
					bool ok = true;

					// 25jan08, This will probably fail more gracefully, but us thinking of exporting
					// may well want a baseline set
					TimelineViewController tvc = ViewControllerManager.Instance.GetViewController(eViewType.Timeline) as TimelineViewController;

					if(tvc != null)
					{
						TimelineControlState tcs = tvc.GetBodyControlState() as TimelineControlState;
					
						if(tcs != null && tcs.ShowReviewModeDatesBox)
						{
							if(MessageBox.Show(StringCache.Instance["MessageBoxReportNoBaselineSetText"], StringCache.Instance["MenuEditSetBaselineText"], 
								MessageBoxButtons.YesNo) == DialogResult.Yes)
							{
								SetBaseline(mInstance, new EventArgs());

								ListDictionary modifications = new ListDictionary();
								modifications.Add(typeof(TimelineControlState).GetProperty("ShowReviewModeDatesBox"), false);
								// The box is hidden with Discard as its undo behaviour, apart from
								// the baseline group just run.
								CommandManager.Instance.ExecuteCommand(new UpdateCommand(tcs, modifications, eUndoBehaviour.Discard));
							}
							else
							{
								ok = false;
							}
						}
					}

					if(ok)
					{
						// Bad if more basing is done, but more sane that just breaking
						bool lastReportDateIsUnset = ApplicationStateManager.Instance.LastReportDatePreviouslyUnset;

						if(Interface.Instance.CurrentProject.LastStatusReportDate == DateFormat.GlobalMinDate)
						{
							ApplicationStateManager.Instance.LastReportDatePreviouslyUnset = true;
						}

						NewReportWizard wizard = new NewReportWizard();
					
						if(wizard.ShowDialog() == DialogResult.OK)
						{
							ApplicationStateManager.Instance.UpdateStatusReportMenuItems();
							// The new report from the wizard becomes the state the status view
							// opens with.
							newState = wizard.Report;
						}
						else
						{
							// Revert back, like nothing happened
							ApplicationStateManager.Instance.LastReportDatePreviouslyUnset=lastReportDateIsUnset;
							doChange = false;
						}
					}
					else
					{
						doChange = false;
					}
				}
				else if(newView == eViewType.ActivityGroupDetail)
				{
					ControlState active = ViewControllerManager.Instance.GetViewController(eViewType.ActivityGroupDetail).GetBodyControlState();

					if ((active is ActivityGroupDetailControlState) && 
						(((ActivityGroupDetailControlState) active).ActivityGroup == null))
					{
						// An activity group detail view with no group opens on the project's
						// PPActivityGroup.
						newState = Interface.Instance.CurrentProject.PPActivityGroup;
					}
				}

				if(doChange)
				{
					mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(newView, newState));
				}
			}
			else if(xiSender is NavBarButton)
			{
                NavBarButton sendVar = xiSender as NavBarButton;
                eViewType newView = sendVar.ViewTarget;

				object newState = null;

				if(newView == eViewType.Timeline)
				{
					// Nav bar buttons reopen the timeline in its last valid mode, rather than a
					// mode carried by the button.
					newState = ApplicationStateManager.Instance.LastValidTimelineViewMode;
				}
				else if(newView == eViewType.ActionListOverTime)
				{
					newState = ApplicationStateManager.Instance.ActionListOverTimeViewMode;
				}
				else if(newView == eViewType.ActivityGroupDetail)
				{
					ControlState active = ViewControllerManager.Instance.GetViewController(eViewType.ActivityGroupDetail).GetBodyControlState();

					if ((active is ActivityGroupDetailControlState) && 
                        (((ActivityGroupDetailControlState)active).ActivityGroup == null))
					{
						newState = Interface.Instance.CurrentProject.PPActivityGroup;
					}
				}

				mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(newView, newState));
			}
			// sender will be a ViewChangeEventArgs because of certain bodge-type things that happen in EventPanelPopup
			else if(xiArgs is ViewChangeEventArgs)
			{
				mInstance.mcxViewChange.Invoke(mInstance, xiArgs as ViewChangeEventArgs);
			}


			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.GoTo()");
		}

		/// <summary>
		/// Opens the report editor on activity groups. It works only when the active view's state
		/// is a status report state with a report.
		/// </summary>
		public static void ReportingEditAGs(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ReportingEditAGs()");

			ProjectStatusReportViewState vs = ViewControllerManager.Instance.ActiveViewController.State as ProjectStatusReportViewState;

			if(vs != null && vs.StatusReport != null)
			{
				EditReportDialogue rptEditDlg = new EditReportDialogue();
				rptEditDlg.Initialise(vs.StatusReport, EditReportDialogue.eDisplayMode.ActivityGroup);				
				rptEditDlg.ShowDialog();
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ReportingEditAGs()");
		}

		/// <summary>
		/// Same as ReportingEditAGs, in milestone mode.
		/// </summary>
		public static void ReportingEditMilestones(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ReportingEditMilestoness()");

			ProjectStatusReportViewState vs = ViewControllerManager.Instance.ActiveViewController.State as ProjectStatusReportViewState;

			if(vs != null && vs.StatusReport != null)
			{
				EditReportDialogue rptEditDlg = new EditReportDialogue();
				rptEditDlg.Initialise(vs.StatusReport, EditReportDialogue.eDisplayMode.MilestoneEvent);				
				rptEditDlg.ShowDialog();
			}
			
			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ReportingEditMilestoness()");
		}


		/// <summary>
		/// Same as ReportingEditAGs, in dates mode.
		/// </summary>
		public static void ReportingEditDates(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ReportingEditDates()");

			ProjectStatusReportViewState vs = ViewControllerManager.Instance.ActiveViewController.State as ProjectStatusReportViewState;

			if(vs != null && vs.StatusReport != null)
			{
				EditReportDialogue rptEditDlg = new EditReportDialogue();
				rptEditDlg.Initialise(vs.StatusReport, EditReportDialogue.eDisplayMode.Dates);				
				rptEditDlg.ShowDialog();
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ReportingEditDates()");
		}

		/// <summary>
		/// Opens the activity group detail view for the object under the right-click. An event
		/// leads to its sub-group's activity group, and a group to itself. Any other object does
		/// nothing.
		/// </summary>
		public static void GoToAGD(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.GoToAGD()");

			CommitActiveControl(eCutCopyPaste.None);

			IProjectDataObjectBaseRO sv = ViewControllerManager.Instance.ActiveViewController.GetDataObjectFromPosition(mInstance.mRightClickPosition);
			
			if(sv != null)
			{
				IActivityGroupRO ag = null;

				if(sv is IEventRO)
				{
					ag = ((IEventRO) sv).SubActivityGroup.ActivityGroup;
				}
				else if(sv is IActivityGroupRO)
				{
					ag = (IActivityGroupRO) sv;
				}

				if( ag != null ) // Yes, it MIGHT be null
				{
					mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(eViewType.ActivityGroupDetail, ag));
				}
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.GoToAGD()");
		}

		/// <summary>
		/// Commits edits and switches to the Contacts view with no state.
		/// </summary>
		public static void GoToContact(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.GoToContacts()");
			
			CommitActiveControl(eCutCopyPaste.None);

			mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(eViewType.Contacts, null));	

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.GoToContacts()");
		}

		/// <summary>
		/// Enters add mode for the type named by the sender. A Generic type in the Schedule view
		/// becomes Action. No object is created here.
		/// </summary>
		public static void Insert(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			ITalraBexUIControl context = sender as ITalraBexUIControl;
			if(context != null)
			{
				eDataModelItemType createType = (eDataModelItemType) context.RetrieveAttributeValue(ContextObjectTypeAttribute.LookupName);

				if(createType == eDataModelItemType.Generic && ViewControllerManager.Instance.ActiveViewControllerType == eViewType.Schedule)
				{
					createType = eDataModelItemType.Action;
				}

				ApplicationStateManager.Instance.ChangeToAddMode(createType);					
			}
		}

		/// <summary>
		/// Unlike Insert, the object is created at once and raised with the right-click point for
		/// the subscriber to place.
		/// </summary>
		public static void ContextMenuAdd(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			ITalraBexUIControl context = sender as ITalraBexUIControl;
			if(context != null)
			{
				eDataModelItemType createType = (eDataModelItemType) context.RetrieveAttributeValue(ContextObjectTypeAttribute.LookupName);
				// The object is created here but not yet added to the model, as add mode makes it. The
				// listener on mcxAddObject places it at the right-click position. Unknown types pass a
				// null object.
				TalraBex.DataModel.IProjectDataObjectBaseRO createdObject = (TalraBex.DataModel.IProjectDataObjectBaseRO) ApplicationStateManager.CreateAddObject(createType);
				// A contact added from the context menu joins the project at once.
				if(createdObject is Contact)
				{
					((Contact)createdObject).Project = (Project) Interface.Instance.CurrentProject;
				}

				if(mInstance.mcxAddObject != null)
				{
					mInstance.mcxAddObject.Invoke(mInstance, new ContextMenuAddItemEventArgs(createdObject, mInstance.mRightClickPosition));
				}
			}
		}
		
		/// <summary>
		/// Raises an indent step. Unlike the sort handlers, it does not commit edits first.
		/// </summary>
		public static void IndentBullet(object sender, EventArgs e)
		{
			if(mInstance.mcxIndentChange != null)
			{
				mInstance.mcxIndentChange.Invoke(mInstance, new ChangeItemIndentEventArgs(eChangeIndent.Increase));
			}
		}

		/// <summary>
		/// Raises an outdent step, also without committing first.
		/// </summary>
		public static void OutdentBullet(object sender, EventArgs e)
		{
			if(mInstance.mcxIndentChange != null)
			{
				mInstance.mcxIndentChange.Invoke(mInstance, new ChangeItemIndentEventArgs(eChangeIndent.Decrease));
			}
		}

		/// <summary>
		/// Toolbar sorts raise a sort order with no position. The context versions below also pass
		/// the click point.
		/// </summary>
		public static void SortAZ(object sender, EventArgs e)
		{	
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxSortChange != null)
			{
				mInstance.mcxSortChange.Invoke(mInstance, new SortChangeEventArgs(GridControlState.eSortOrder.AZ));
			}
		}

		public static void SortZA(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxSortChange != null)
			{
				mInstance.mcxSortChange.Invoke(mInstance, new SortChangeEventArgs(GridControlState.eSortOrder.ZA));
			}
		}

		public static void ContextMenuSortAZ(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxContextMenuSortChange != null)
			{
				mInstance.mcxContextMenuSortChange(mInstance, new ContextMenuSortChangeEventArgs(mInstance.mRightClickPosition, GridControlState.eSortOrder.AZ));
			}
		}

		public static void ContextMenuSortZA(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxContextMenuSortChange != null)
			{
				mInstance.mcxContextMenuSortChange(mInstance, new ContextMenuSortChangeEventArgs(mInstance.mRightClickPosition, GridControlState.eSortOrder.ZA));
			}
		}

		/// <summary>
		/// None as the order clears the sort.
		/// </summary>
		public static void RemoveSort(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxSortChange != null)
			{
				mInstance.mcxSortChange.Invoke(mInstance, new SortChangeEventArgs(GridControlState.eSortOrder.None));
			}
		}

		/// <summary>
		/// Commits edits, then asks the subscriber to clear all filters.
		/// </summary>
		public static void RemoveFilters(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxClearFilters != null)
			{
				mInstance.mcxClearFilters.Invoke(mInstance, new EventArgs());
			}
		}

		/// <summary>
		/// Commits edits, then raises the unhide request.
		/// </summary>
		public static void Unhide(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			// UnHide
			if(mInstance.mcxUnhideRequested != null)
			{
				mInstance.mcxUnhideRequested(mInstance, new EventArgs());
			}
		}

		/// <summary>
		/// Commits edits, then raises the hide request.
		/// </summary>
		public static void Hide(object sender, EventArgs e)
		{
			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxHideRequested != null)
			{
				mInstance.mcxHideRequested(mInstance, new EventArgs());
			}
		}

        /// <summary>
        /// Writes every grid of the active view to one CSV file, page by page and in control order.
        /// A file in use or access denied becomes a message. The suggested name is "&lt;project
        /// title&gt; - &lt;view name&gt;.csv".
        /// </summary>
        public static void ExportCSV(object sender, EventArgs e)
        {
            try
            {
                using(SaveFileDialog sfd = new SaveFileDialog())
				{
                    sfd.OverwritePrompt = true;
                    sfd.Filter = StringCache.Instance.GetString("ExportToCSVFilterTag") + "|*.csv |All Files(*.*)|*.*";
					sfd.DefaultExt = ".csv";

					// Try to come up with a filename based on the information / title of the project
					string suggestedTitle = ViewControllerManager.Instance.ActiveViewController.ViewName;

                	if(ViewControllerManager.Instance.ActiveViewControllerType == eViewType.ActivityGroupDetail)
                	{
                		// For activity group detail, the view title replaces the view name and is
                		// cut to its first 50 characters.
                		suggestedTitle = ((ActivityGroupDetailViewController) ViewControllerManager.Instance.ActiveViewController).ViewTitle;

						// Nice long name, max should prevent over-running maximum path lengths
						if(suggestedTitle.Length > 50)
						{
							suggestedTitle = suggestedTitle.Substring(0, 50);
						}
                	}

                    sfd.FileName = string.Format("{0} - {1}.csv", Interface.Instance.CurrentProject.Title, suggestedTitle);

                    DialogResult result = sfd.ShowDialog();

                    if(result == DialogResult.OK && sfd.FileName != "")
                    {
                        // false means an existing file is overwritten, which the dialogue has
                        // already confirmed.
                        StreamWriter info = new StreamWriter(sfd.FileName, false);
                        info.AutoFlush = true;

                        foreach(PageControlBase pcb in ViewControllerManager.Instance.ActiveViewController.Pages)
                        {
                            // Stored control item assignments are bound before reading, so each
                            // grid writes its current rows.
                            pcb.BindStoredControlItemAssignments();

                            foreach(TalraBexComplexControlBase pcxcb in pcb.ComplexControls())
                            {
                                if(pcxcb is GridBase)
                                {
                                    ((GridBase) pcxcb).OutputCSV(info);
                                }
                            }
                        }

	                    info.Close();
                    }
				}
            }
            catch(System.IO.IOException)
            {
                MessageBox.Show(StringCache.Instance[KeyTags.ExportFileInUseFirstLineTag] + "\n" + StringCache.Instance[KeyTags.ExportFileInUseSecondLineTag]);
            }
            catch(UnauthorizedAccessException)
            {
                MessageBox.Show(
                    StringCache.Instance.GetString("MessageBoxFileAccessDeniedText"),
                    StringCache.Instance.GetString("MessageBoxFileAccessDeniedCaption")
                    );
            }
        }
        
		/// <summary>
		/// Loads a saved status report into the status view. If the report is a draft whose project
		/// data has changed since, the user is asked whether to update it first. Finalised reports
		/// open as they are. A wait cursor is shown throughout and then restored.
		/// </summary>
		public static void OpenStatusReport(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.OpenStatusReport()");

			Cursor oldCursor = Cursor.Current;
			try
			{
				Cursor.Current = ApplicationStateManager.Instance.WaitCursor;
				SelectReportDialogue selReportDlg = new SelectReportDialogue();
			
				selReportDlg.Initialise(SelectReportDialogue.eSelectReportDialogueType.Load);
			
				if(selReportDlg.ShowDialog() == DialogResult.OK)
				{
					IStatusReportRO[] selRpts = selReportDlg.GetSelectedReports();
					// Only the first selected report is opened.
					if(selRpts != null && selRpts.Length > 0 && selRpts[0] != null)
					{
						IStatusReportRO selRpt = selRpts[0];

						if(selRpt.SaveState == eStatusReportSaveState.Draft)
						{
							if(selRpt.ReportDataChangedInProject())
							{
								if(MessageBox.Show(StringCache.Instance["MessageBoxUpdateStatusReportTag"], 
									StringCache.Instance["MessageBoxUpdateStatusReportTitleTag"], MessageBoxButtons.YesNo) == DialogResult.Yes)
								{
									selRpt.UpdateReportFromProjectData();
								}
							}
						}

						if(mInstance.mcxViewChange != null)
						{
							mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(eViewType.ProjectStatus, selRpt));
							// The view is repaginated with false right after the switch, so its
							// pages fit the new report.
							ViewControllerManager.Instance.ActiveViewController.Repaginate(false);
						}
					}
				}
			}
			finally
			{
				Cursor.Current = oldCursor;
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.OpenStatusReport()");
		}

		/// <summary>
		/// Finalises the report in the active status view and refreshes the report menu items.
		/// Other views do nothing.
		/// </summary>
		public static void FinaliseStatusReport(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FinaliseStatusReport()");		
		
			ProjectStatusReportViewController vc = ViewControllerManager.Instance.ActiveViewController as ProjectStatusReportViewController;
			
			if(vc != null)
			{
				vc.FinaliseReport();
				ApplicationStateManager.Instance.UpdateStatusReportMenuItems();
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.FinaliseStatusReport()");
		}

		/// <summary>
		/// Makes the active finalised report editable again. It only runs in the status view.
		/// </summary>
		public static void EditFinalisedStatusReport(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FinaliseStatusReport()");		

			ProjectStatusReportViewController vc = ViewControllerManager.Instance.ActiveViewController as ProjectStatusReportViewController;
			
			if(vc != null)
			{
				vc.MakeFinalisedReportEditable();
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.FinaliseStatusReport()");
		}
		
		/// <summary>
		/// Saves the active report as a draft and refreshes the menu items. It only runs in the
		/// status view.
		/// </summary>
		public static void SaveStatusReport(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.SaveStatusReport()");
	
			ProjectStatusReportViewController vc = ViewControllerManager.Instance.ActiveViewController as ProjectStatusReportViewController;
			
			if(vc != null)
			{
				vc.SaveDraft();
				ApplicationStateManager.Instance.UpdateStatusReportMenuItems();
			}	
		
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.SaveStatusReport()");
		}

		/// <summary>
		/// Deletes the chosen reports as one undo step, with two commands per report: Deleted set
		/// to true, then a destroy. If the report on screen is among them, the view moves to the
		/// last remaining report in the project's order. If none remain, it moves to the timeline,
		/// with a message either way.
		/// </summary>
		public static void DeleteStatusReport(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.DeleteStatusReport()");
	
			SelectReportDialogue selReportDlg = new SelectReportDialogue();
			selReportDlg.Initialise(SelectReportDialogue.eSelectReportDialogueType.Delete);
			
			if(selReportDlg.ShowDialog() == DialogResult.OK)
			{
				IStatusReportRO[] selRpts = selReportDlg.GetSelectedReports();
				IStatusReportRO currRpt = null;

				// Set the 'current' report if in status report view controller
				IStatusReportRO newRpt = null;
				// Outside the status view this cast gives null, so the current report can never be
				// counted as deleted.
				ProjectStatusReportControlState rs = ViewControllerManager.Instance.ActiveViewController.GetBodyControlState() as ProjectStatusReportControlState;
				if (rs != null)
				{
					currRpt = rs.StatusReport;
				}

				if(selRpts != null)
				{
					ArrayList deleteCmds = new ArrayList();
					bool deletecurrentReport = false;
					
					foreach(IStatusReportRO selRpt in selRpts)
					{
						if(selRpt == currRpt)
						{
							deletecurrentReport = true;
						}

						ListDictionary properties = new ListDictionary();
						properties.Add(selRpt.GetType().GetProperty("Deleted"), true);

						deleteCmds.Add(new UpdateCommand(selRpt, properties));
						deleteCmds.Add(new DestroyCommand((ProjectDataObjectBase) selRpt));
					}

					if(deletecurrentReport)
					{
						bool isDeleted = false;
						
						//Find next latest created StatusReport
						foreach(IStatusReportRO statusReport in Interface.Instance.CurrentProject.StatusReports)
						{
							isDeleted = false;
							foreach(IStatusReportRO deleteReport in selRpts)
							{
								if(statusReport == deleteReport)
								{
									isDeleted = true;
									break;
								}
							}
							if(!isDeleted)
							{
								newRpt = statusReport;
							}
						}
					}

					// Added to allow undo if an exception is thrown when it is being destroyed.
					if (deleteCmds.Count > 0)
					{
						CommandManager.Instance.ExecuteCommand(new CommandGroup(deleteCmds));
						ApplicationStateManager.Instance.UpdateStatusReportMenuItems();
					}

					if(deletecurrentReport)
					{
						if(newRpt != null)
						{
							MessageBox.Show(string.Format(StringCache.Instance["MessageBoxDeletedActiveReportTag"], newRpt.ReportDate.ToString(DateFormat.GetSystemDateFormat().Format)), StringCache.Instance["MessageBoxDeletedReportTitleTag"]);

							if(mInstance.mcxViewChange != null)
							{
								mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(eViewType.ProjectStatus, newRpt));
							}
						}
						// else, user has deleted ALL reports
						// Go to Timeline
						else
						{
							MessageBox.Show(StringCache.Instance["MessageBoxDeletedAllReportsTag"], StringCache.Instance["MessageBoxDeletedReportTitleTag"]);

							if(mInstance.mcxViewChange != null)
							{
								mInstance.mcxViewChange.Invoke(mInstance, new ViewChangeEventArgs(eViewType.Timeline, null));
							}

						}
					}
				}
            }

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.OpenStatusReport()");
		}

		/// <summary>
		/// Commits edits, then raises a clear of the bullet box at the right-click point.
		/// </summary>
		public static void ClearBulletBox(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ClearBulletBox()");

			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxClearBulletBox != null)
			{
				mInstance.mcxClearBulletBox.Invoke(mInstance, new ContextMenuEventArgs(mInstance.mRightClickPosition));
			}
			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.ClearBulletBox()");
		}

		/// <summary>
		/// Shows the standard font dialogue with colour and raises the choice for the bullet box at
		/// the click point. The dialogue opens only when a subscriber exists.
		/// </summary>
		public static void FormatBulletBox(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.FormatBulletBox()");

			CommitActiveControl(eCutCopyPaste.None);

			if(mInstance.mcxFormatBulletBox != null)
			{
				FontDialog d = new FontDialog();
				d.ShowColor = true;
				if(d.ShowDialog() == DialogResult.OK)
				{
					Font font = d.Font;
					Color color = d.Color;
					mInstance.mcxFormatBulletBox.Invoke(mInstance, new ContextMenuFontChangeEventArgs(mInstance.mRightClickPosition, font, color, false));
				}
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.FormatBulletBox()");
		}

		/// <summary>
		/// The button's Tag carries a window handle. Only an IntPtr tag is acted on, and it is
		/// passed to WindowMenuHelper to bring that window forward.
		/// </summary>
		public static void ChangeActiveWindow(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ChangeActiveWindow()");

			if(sender is TalraBexButtonTool)
			{
				if(((TalraBexButtonTool) sender).SharedProps.Tag is IntPtr)
				{
					IntPtr sharedPtr = (IntPtr) ((TalraBexButtonTool) sender).SharedProps.Tag;
					WindowMenuHelper.SetActiveWindow(sharedPtr);
				}
			}

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.ChangeActiveWindow()");
		}

		/// <summary>
		/// Lists active processes from WindowMenuHelper in a modal dialogue over the main form.
		/// </summary>
		public static void ShowMoreWindowsDialogue(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.ShowMoreWindowsDialogue()");

			AllWindowsDialogue aw = new AllWindowsDialogue();
			aw.InitialiseWindowList(WindowMenuHelper.GetActiveProcesses());
			aw.ShowDialog(ApplicationStateManager.Instance.MainForm);

			Trace.Write(eTraceLevel.Low, "Exit:  UIControlHandler.ShowMoreWindowsDialogue()");
		}

		public static void OptionsDialogue(object sender, EventArgs e)
		{		
			OptionsDialogue od = new OptionsDialogue();
			od.ShowDialog();
		}
							
		/// <summary>
		/// Forwards the original sender and args unchanged, unlike the other raises, which pass
		/// mInstance.
		/// </summary>
		public static void ToolbarMenuClick(object sender, EventArgs e)
		{
			if(mInstance.mcxToolbarMenuClick != null)
			{
				mInstance.mcxToolbarMenuClick(sender, e);
			}
		}

		/// <summary>
		/// Public so that Exit can call it directly before quitting.
		/// </summary>
		public static void SaveToolbarConfig()
		{
			if(mInstance.mcxSaveToolbarConfig != null)
			{
				mInstance.mcxSaveToolbarConfig(mInstance, new EventArgs());
			}
		}

		public static void ShowPaletteClick(object sender, EventArgs e)
		{
			if(mInstance.mcxShowPaletteClick != null)
			{
				mInstance.mcxShowPaletteClick(mInstance, new EventArgs());
			}
		}

		public static void HelpContents(object sender, EventArgs e)
		{	
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.HelpContents()");

			if(mInstance.mcxHelpRequested != null)
			{
				mInstance.mcxHelpRequested(mInstance, new EventArgs());
			}

			Trace.Write(eTraceLevel.Low, "Exit : UIControlHandler.HelpContents()");
		}

		public static void About(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "Entry: UIControlHandler.About()");

			AboutDialogue dialogue = new AboutDialogue();

			dialogue.ShowDialog();

			Trace.Write(eTraceLevel.Low, "Exit: UIControlHandler.About()");
		}

		public static void TransferActivation(object sender, EventArgs e)
		{
			AboutDialogueHelper.TransferActivation(sender, e);
		}

		public static void PrivacyPolicy(object sender, EventArgs e)
		{
			AboutDialogueHelper.PrivacyPolicy(sender, e);
		}

		public static void LicenseAgreement(object sender, EventArgs e)
		{
			AboutDialogueHelper.LicenseAgreement(sender, e);
		}

		/// <summary>
		/// Builds the update page address from the first four parts of the product version, padding
		/// missing parts with 0. For example, 2.1 gives 2, 1, 0, 0, and parts after the fourth are
		/// ignored. Any failure to start the browser becomes a message.
		/// </summary>
		public static void HelpCheckForUpdates(object sender, EventArgs e)
		{
			try
			{
				string[] versionSplit = Application.ProductVersion.Split(new char[]{'.'});
				object[] v = new object[4];
				for(int i = 0 ; i < 4 ; i++)
				{
					if(versionSplit.Length > i)
					{
						v[i] = versionSplit[i];
					}
					else
					{
						v[i] = "0";
					}
				}

				Process.Start(string.Format("http://www.talrabex-updates.example/version_{0}_{1}_{2}_{3}.html", v));
			}
			catch
			{
				MessageBox.Show(StringCache.Instance[KeyTags.MessageBoxBrowserNotFoundText], StringCache.Instance[KeyTags.MessageBoxBrowserNotFoundTitle]); 
			}
		}

		/// <summary>
		/// Generate an error report containing a script and the current data set
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public static void ShowReportErrorDialogue(object sender, EventArgs e)
		{
			// Flush the command list
			string scriptFile = "";

			// The script is written out only with scripting on and a project open. The file name
			// holds a date and time stamp to the second.
			if(ScriptCommand.ScriptingEnabled && Interface.Instance.CurrentProject != null)
			{
				// Establish a filename and folder to save this to
				// create the folder if it doesn't already exist.
				string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\Torridon\Landevan"; 
				
				if(!Directory.Exists(folder))
				{
					Directory.CreateDirectory(folder);
				}

				scriptFile = folder + "\\ErrorReport-" + System.DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".txt" + ".pxs";
				ScriptCommand.FlushList(scriptFile);
			}

			string currentDataFile = "";

			if(Interface.Instance.CurrentProject != null)
			{
				try
				{
					// A copy of the current data is saved to a temp folder. If that fails, the
					// error is ignored and the script is still sent.
					currentDataFile = CommandManager.Instance.SaveToTempFolder();
				}
				// 23dec07, So what if we didn't save. Send the script off anyway.
				catch(System.Exception){}
			}

			// Both files are always listed, and either name may be empty when that part was not
			// produced.
			EmailErrorDialogue.ErrorFile [] toSend = new EmailErrorDialogue.ErrorFile[]
			{
				new EmailErrorDialogue.ErrorFile(scriptFile, false),
				new EmailErrorDialogue.ErrorFile(currentDataFile, true)
			};

			EmailErrorDialogue.Show(toSend, null, true);
		}

        #endregion

        #region event-related members
		
		/// <summary>
		/// Created during type initialisation, so the static handlers can raise events as soon as
		/// the class is used.
		/// </summary>
		private static readonly UIControlHandler mInstance = new UIControlHandler();

		private static bool mShowReviewModeDatesBox = true;

		/// <summary>
		/// Backing delegates for the events below. Each stays null until someone subscribes, which
		/// is why the handlers test for null before raising.
		/// </summary>
		private DeleteRequestedHandler mcxDeleteRequested;
		private DeleteTimelineRowRequestedHandler mcxDeleteTimelineRow;
		private AddTimelineRowRequestedHandler mcxAddTimelineRow;
		private ViewHistoryHandler mcxPreviousView;
		private ViewHistoryHandler mcxNextView;
		private CutRequestedHandler mcxCutRequested;
		private CopyRequestedHandler mcxCopyRequested;
		private ColourAGRequestedHandler mcxColourAG;
		private PasteRequestedHandler mcxPasteRequested;
		private HideRequestedHandler mcxHideRequested;
		private UnhideRequestedHandler mcxUnhideRequested;
		private HelpRequestedHandler mcxHelpRequested;
		private ToolbarMenuClickHandler mcxToolbarMenuClick;
		private SaveToolbarConfigHandler mcxSaveToolbarConfig;
		private ShowPaletteClickHandler mcxShowPaletteClick;
		private ViewChangeRequestedHandler mcxViewChange;
		private WeekRangeChangeRequestedHandler mcxWeekRangeChange;
		private FontChangeRequestedHandler mcxFontChange;
		private FontStyleChangeRequestedHandler mcxFontStyleChange;
		private SaveUDSORequestedHandler mcxSaveUDSORequested;
		private ApplyUDSORequestedHandler mcxApplyUDSORequested;
		private ChangeItemUDSOHandler mcxChangeItemUDSO;
		private IndentChangeRequestedHandler mcxIndentChange;
		private SortChangeRequestedHandler mcxSortChange;
		private ContextMenuSortChangeRequestedHandler mcxContextMenuSortChange;
		private ClearFiltersRequestedHandler mcxClearFilters;
		private AddObjectRequestedHandler mcxAddObject;
		private ClearBulletBoxRequestedHandler mcxClearBulletBox;
		private FormatBulletBoxRequestedHandler mcxFormatBulletBox;
		private OutlookExportRequestedHandler mcxExportToOutlook;

		/// <summary>
		/// Synchronized accessors on instance members lock on the instance, so adding and removing
		/// subscribers are serialised.
		/// </summary>
		public event DeleteRequestedHandler OnDeleteRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxDeleteRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxDeleteRequested -= value; }
		}

		public event DeleteTimelineRowRequestedHandler OnDeleteTimelineRowRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxDeleteTimelineRow += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxDeleteTimelineRow -= value; }
		}

		public event AddTimelineRowRequestedHandler OnAddTimelineRowRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxAddTimelineRow += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxAddTimelineRow -= value; }
		}

		public event ViewHistoryHandler OnPreviousViewRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxPreviousView += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxPreviousView -= value; }
		}

		public event ViewHistoryHandler OnNextViewRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxNextView += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxNextView -= value; }
		}

		public event CutRequestedHandler OnCutRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxCutRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxCutRequested -= value; }
		}

		public event CopyRequestedHandler OnCopyRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxCopyRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxCopyRequested -= value; }
		}

		public event ColourAGRequestedHandler OnColourAGRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxColourAG += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxColourAG -= value; }
		}

		public event PasteRequestedHandler OnPasteRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxPasteRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxPasteRequested -= value; }
		}

        public event HideRequestedHandler OnHideRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxHideRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxHideRequested -= value; }
		}

        public event UnhideRequestedHandler OnUnhideRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxUnhideRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxUnhideRequested -= value; }
		}

        public event HelpRequestedHandler OnHelpRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxHelpRequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxHelpRequested -= value; }
		}

		public event ToolbarMenuClickHandler OnToolbarMenuClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxToolbarMenuClick += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxToolbarMenuClick -= value; }
		}

		public event SaveToolbarConfigHandler OnSaveToolbarConfig
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxSaveToolbarConfig += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxSaveToolbarConfig -= value; }
		}

		public event ShowPaletteClickHandler OnShowPaletteClick
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxShowPaletteClick += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxShowPaletteClick -= value; }
		}

		public event ViewChangeRequestedHandler OnViewChangeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxViewChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxViewChange -= value; }
		}

		public event WeekRangeChangeRequestedHandler OnWeekRangeChangeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxWeekRangeChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxWeekRangeChange -= value; }
		}

		public event FontChangeRequestedHandler OnFontChangeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxFontChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxFontChange -= value; }
		}

		public event FontStyleChangeRequestedHandler OnFontStyleChangeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxFontStyleChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxFontStyleChange -= value; }
		}

		public event SaveUDSORequestedHandler OnSaveUDSORequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxSaveUDSORequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxSaveUDSORequested -= value; }
		}

		public event ApplyUDSORequestedHandler OnApplyUDSORequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxApplyUDSORequested += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxApplyUDSORequested -= value; }
		}

		public event ChangeItemUDSOHandler OnChangeItemUDSORequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxChangeItemUDSO += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxChangeItemUDSO -= value; }
		}

		public event IndentChangeRequestedHandler OnIndentChangeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxIndentChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxIndentChange -= value; }
		}

		public event SortChangeRequestedHandler OnSortChangeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxSortChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxSortChange -= value; }
		}

		public event ContextMenuSortChangeRequestedHandler OnContextMenuSortChangeRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxContextMenuSortChange += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxContextMenuSortChange -= value; }
		}

		public event ClearFiltersRequestedHandler OnClearFiltersRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxClearFilters += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxClearFilters -= value; }
		}

		public event AddObjectRequestedHandler OnAddObjectRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxAddObject += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxAddObject -= value; }
		}

		public event ClearBulletBoxRequestedHandler OnClearBulletBoxRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxClearBulletBox += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxClearBulletBox -= value; }
		}

		public event FormatBulletBoxRequestedHandler OnFormatBulletBoxRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxFormatBulletBox += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxFormatBulletBox -= value; }
		}

		public event OutlookExportRequestedHandler OnOutlookExportRequested
		{
			[MethodImpl(MethodImplOptions.Synchronized)] add { mcxExportToOutlook += value; }
			[MethodImpl(MethodImplOptions.Synchronized)] remove { mcxExportToOutlook -= value; }
		}

		/// <summary>
		/// Each delegate's args type shows what a subscriber receives. Context-menu variants carry
		/// the right-click point.
		/// </summary>
		public delegate void DeleteRequestedHandler(object sender, EventArgs e);
		public delegate void DeleteTimelineRowRequestedHandler(object sender, ContextMenuEventArgs e);
		public delegate void AddTimelineRowRequestedHandler(object sender, ContextMenuEventArgs e);
		public delegate void ViewHistoryHandler(object sender, EventArgs e);
		public delegate void CutRequestedHandler(object sender, EventArgs e);
		public delegate void CopyRequestedHandler(object sender, EventArgs e);
		public delegate void ColourAGRequestedHandler(object sender, ColourAGEventArgs e);
		public delegate void PasteRequestedHandler(object sender, EventArgs e);
		public delegate void HideRequestedHandler(object sender, EventArgs e);
		public delegate void UnhideRequestedHandler(object sender, EventArgs e);
		public delegate void HelpRequestedHandler(object sender, EventArgs e);
		public delegate void ToolbarMenuClickHandler(object sender, EventArgs e);
		public delegate void SaveToolbarConfigHandler(object sender, EventArgs e);
		public delegate void ShowPaletteClickHandler(object sender, EventArgs e);
		public delegate void ViewChangeRequestedHandler(object sender, ViewChangeEventArgs e);
		public delegate void WeekRangeChangeRequestedHandler(object sender, WeekRangeChangeEventArgs e);
        public delegate void FontChangeRequestedHandler(object sender, FontChangeEventArgs e);
		public delegate void FontStyleChangeRequestedHandler(object sender, FontStyleChangeEventArgs e);
		public delegate void SaveUDSORequestedHandler(object sender, EventArgs e);
		public delegate void ApplyUDSORequestedHandler(object sender, EventArgs e);
		public delegate void ChangeItemUDSOHandler(object sender, ChangeItemUDSOEventArgs e);
		public delegate void IndentChangeRequestedHandler(object sender, ChangeItemIndentEventArgs e);
		public delegate void SortChangeRequestedHandler(object sender, SortChangeEventArgs e);
		public delegate void ContextMenuSortChangeRequestedHandler(object sender, ContextMenuSortChangeEventArgs e);
		public delegate void ClearFiltersRequestedHandler(object sender, EventArgs e);
		public delegate void AddObjectRequestedHandler(object sender, ContextMenuAddItemEventArgs e);
		public delegate void ClearBulletBoxRequestedHandler(object sender, ContextMenuEventArgs e);
		public delegate void FormatBulletBoxRequestedHandler(object sender, ContextMenuFontChangeEventArgs e);
		public delegate void OutlookExportRequestedHandler(object sender, EventArgs e);
		#endregion

		#region UI Functions
		/// <summary>
		/// Nothing in this class writes it. Every context handler here reads it as the point the
		/// menu was opened at.
		/// </summary>
		public Point mRightClickPosition;
		#endregion

		#region TalraBex's api function for getting focus of control
		/// <summary>
		/// Win32 GetFocus returns the handle of the window with keyboard focus on the calling
		/// thread, or zero.
		/// </summary>
		[DllImport("user32.dll", CharSet = CharSet.Auto, EntryPoint = "GetFocus")]
		internal extern static IntPtr GetFocus();
		#endregion	
	
		#region Local functions
		/// <summary>
		/// Returns the WinForms control that has focus, or null. Control.FromHandle gives null for
		/// handles that are not controls of this process.
		/// </summary>
		public static Control GetFocusedControl()
		{
			Control result = null;

			IntPtr handleOfControlInFocus;
			try
			{
				handleOfControlInFocus = GetFocus();
			}
			catch(EntryPointNotFoundException)
			{
				// No user32 (Mono off Windows): the chain of active controls from the active form
				// leads to the focused one.
				for(result = Form.ActiveForm ?? ApplicationStateManager.Instance.MainForm; result is ContainerControl && ((ContainerControl) result).ActiveControl != null; result = ((ContainerControl) result).ActiveControl) {}
				return result;
			}

			if(handleOfControlInFocus != IntPtr.Zero)
			{
				result = Control.FromHandle(handleOfControlInFocus);
			}

			return result;
		}

		/// <summary>
		/// Finds the outermost committable control around the focus and commits its edits in the
		/// given cut, copy or paste mode. This runs under the model's SyncRoot lock, with view
		/// pagination suspended, so the view does not repaginate partway through a commit.
		/// </summary>
		internal static void CommitActiveControl(eCutCopyPaste xiCutCopyPaste = eCutCopyPaste.None)
		{
			ICommittable active = GetCommittableControl(GetFocusedControl());
				
			if(active != null)
			{
				lock(Interface.Instance.SyncRoot)
				{
					Interface.Instance.ActiveViewPaginationSuspended = true;
					active.CommitChanges(xiCutCopyPaste);
					Interface.Instance.ActiveViewPaginationSuspended = false;
				}
			}
		}

		/// <summary>
		/// Same lookup and locking as CommitActiveControl, but throws the pending edits away.
		/// </summary>
		private static void DiscardActiveChanges()
		{
			ICommittable active = GetCommittableControl(GetFocusedControl());
				
			if(active != null)
			{
                lock (Interface.Instance.SyncRoot)
                {
                    Interface.Instance.ActiveViewPaginationSuspended = true;
                    active.DiscardChanges();
                    Interface.Instance.ActiveViewPaginationSuspended = false;
                }
			}
		}

		/// <summary>
		/// Walks from the start control up to the top and keeps overwriting the result, so the
		/// outermost ICommittable wins. For example, with a text box inside a committable grid
		/// inside a committable page, the page is returned. A chain with none returns null.
		/// </summary>
		private static ICommittable GetCommittableControl(Control xiStartControl)
		{
			Control walk = xiStartControl;
			Control result = null;

			while(walk != null)
			{
				if(walk is ICommittable)
				{
					result = walk;
				}

				walk = walk.Parent;
			}
			
			return result as ICommittable;
		}

		#endregion

		
		#region Event Handlers
		/// <summary>
		/// Clears the find flag when the dialogue closes. The finally block in Find and Replace
		/// clears it again.
		/// </summary>
		private static void FindReplaceDialogue_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Interface.Instance.FindReplaceFlag = false;
		}

        #endregion
        #region Events

        /// <summary>
        /// Static events with Synchronized accessors lock on the type. Raised after a project is
        /// created or loaded.
        /// </summary>
        public static event EventHandler ProjectLoaded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				mCallbackProjectLoaded += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mCallbackProjectLoaded -= value;
			}
		}

		/// <summary>
		/// Raised by CloseFile after the model and views are reset.
		/// </summary>
		public static event EventHandler ProjectClosed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add 
			{
				mCallbackProjectClosed += value;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mCallbackProjectClosed -= value;
			}
		}

		/// <summary>
		/// Raised directly by name in the open and new paths.
		/// </summary>
		static EventHandler mCallbackProjectLoaded;
		static EventHandler mCallbackProjectClosed;

        #endregion
	}
}
