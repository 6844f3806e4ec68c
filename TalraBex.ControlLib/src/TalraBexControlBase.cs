/*
 * Base user control that accepts drops and routes every drag event to overridable handlers.
 * Entering records the dragged read-only project objects in mDragData, picks Copy or Move, and
 * registers this control as the target with the shared DragDropManager. Leaving clears the target,
 * and dropping ends the drag and clears mDragData. It also uses reflection to find the
 * PrintAttribute on the field that holds a given child control.
 */
using System;
using System.Data;

using System.Windows.Forms;
using TalraBex.DataModel;
using TalraBex.Controller;
using TalraBex.Common;
using System.Reflection;

namespace TalraBex.ControlLib
{
    public abstract class TalraBexControlBase : UserControl
    {
        /// <summary>
        /// Dragged objects are read from the payload on enter and over. The value is null after a
        /// drop, or when the payload has no data in this array format.
        /// </summary>
        protected IProjectDataObjectBaseRO[] mDragData;

        public TalraBexControlBase ()
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Entry: TalraBexControlBase.TalraBexControlBase()");

            // register event handlers
            this.AllowDrop = true;
            // Each handler is virtual, so subclasses change drag behaviour by overriding rather
            // than adding subscriptions.
            this.DragDrop += new DragEventHandler(DragDropHandler);
            this.DragEnter += new DragEventHandler(DragEnterHandler);
            this.DragLeave += new EventHandler(DragLeaveHandler);
            this.DragOver += new DragEventHandler(DragOverHandler);
            this.GiveFeedback += new GiveFeedbackEventHandler(GiveFeedbackHandler);
            this.QueryContinueDrag += new QueryContinueDragEventHandler(QueryContinueDragHandler);

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Exit : TalraBexControlBase.TalraBexControlBase()");
        }

        protected virtual void DragDropHandler (object sender, DragEventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Entry: TalraBexControlBase.DragDropHandler()");

            // mDragData is cleared here, so overrides that need the dropped objects must read it
            // before calling the base handler.
            DragDropManager.Instance.EndDrag();
            mDragData = null;

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Exit : TalraBexControlBase.DragDropHandler()");
        }

        protected virtual void DragEnterHandler (object sender, DragEventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Entry: TalraBexControlBase.DragEnterHandler()");
            mDragData = (IProjectDataObjectBaseRO[])e.Data.GetData(typeof(IProjectDataObjectBaseRO[]));
            // A drag from another control copies. A drag back onto its own source, or any drag
            // over a ScheduleSheet, moves.
            if (DragDropManager.Instance.DragSource != sender && !(sender is ILOG.Views.Gantt.Windows.Forms.ScheduleSheet))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
            // Records where the drag currently is, so the manager can pair it with DragSource.
            DragDropManager.Instance.DragTarget = (Control)sender;
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Exit : TalraBexControlBase.DragEnterHandler()");
        }

        protected virtual void DragLeaveHandler (object sender, EventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Entry: TalraBexControlBase.DragLeaveHandler()");
            // Clears the target so a later drop elsewhere is not attributed to this control.
            DragDropManager.Instance.DragTarget = null;
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Exit : TalraBexControlBase.DragLeaveHandler()");
        }

        protected virtual void QueryContinueDragHandler (object sender, QueryContinueDragEventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Entry: TalraBexControlBase.QueryContinueDragHandler()");
            // Only Escape cancels, and any other key state leaves Action unchanged.
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
            }
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Exit : TalraBexControlBase.QueryContinueDragHandler()");
        }

        protected virtual void DragOverHandler (object sender, DragEventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Entry: TalraBexControlBase.DragOverHandler()");

            mDragData = (IProjectDataObjectBaseRO[])e.Data.GetData(typeof(IProjectDataObjectBaseRO[]));
            // DragOver fires repeatedly, so the data is refreshed each time. The base control then
            // refuses the drop, and subclasses override this handler to allow one.
            e.Effect = DragDropEffects.None;

            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Exit : TalraBexControlBase.DragOverHandler()");
        }

        protected virtual void GiveFeedbackHandler (object sender, GiveFeedbackEventArgs e)
        {
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Entry: TalraBexControlBase.GiveFeedbackHandler()");
            // The cursor is replaced on every feedback event with the one held by
            // ApplicationStateManager.
            this.Cursor = ApplicationStateManager.Instance.ActiveNoCursor;
            Utils.Trace.Trace.Write(Utils.Trace.eTraceLevel.DEBUG, "Exit : TalraBexControlBase.GiveFeedbackHandler()");
        }

        /// <summary>
        /// Searches the fields of this control for the one holding xiControl.
        /// </summary>
        public PrintAttribute FindPrintAttribute(Control xiControl)
        {
            return FindPrintAttribute(xiControl, this);
        }

        /// <summary>
        /// Scans instance fields, public and non-public, of the search control's runtime type.
        /// Comparing the fields as objects tests reference identity. It returns the attribute of
        /// the first field that holds the control and carries a PrintAttribute. A holding field
        /// without the attribute is skipped. If nothing matches, it returns a default
        /// PrintAttribute(true).
        /// </summary>
        public static PrintAttribute FindPrintAttribute(Control xiControlToFind, Control xiControlToSearch)
        {
            // GetFields IGNORES properties
            FieldInfo[] fields = xiControlToSearch.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            PrintAttribute pa = new PrintAttribute(true);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].GetValue(xiControlToSearch) == xiControlToFind)
                {
                    if (fields[i].GetCustomAttributes(typeof(PrintAttribute), true).Length > 0)
                    {
                        pa = fields[i].GetCustomAttributes(typeof(PrintAttribute), true)[0] as PrintAttribute;
                        return pa;
                    }
                }
            }

            return pa;
        }
    }
}
