/*
 * Adds rubber-band drag selection to a complex control by hooking mouse and paint events on each
 * control returned by DragSelectTargets once the control is created. A press that
 * CanStartDragSelect accepts records a start point. A left-button move beyond half the system drag
 * size starts the selection, and later moves refresh the target and record the current point,
 * which the paint handler uses to draw a hatched rectangle. Releasing the button calls
 * DragSelectEnd with that target and clears both points. The start point, current point and
 * in-progress flag are shared by all targets, so only one selection is tracked at a time.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using TalraBex.ConfigLibrary;

namespace TalraBex.ControlLib
{
    public abstract class TalraBexDragSelectControlBase : TalraBexComplexControlBase
    {
        #region Private variables

        /// <summary>
        /// True from the move that passes the drag threshold until mouse up. Painting and
        /// DragSelectEnd happen only while it is set.
        /// </summary>
        private bool mDragSelectInProgress;

        #endregion

        #region Protected variables

        /// <summary>
        /// Point.Empty, which is (0,0), means no start is recorded, so a press recorded at exactly
        /// (0,0) is treated the same as no start.
        /// </summary>
        protected Point mDragStart = Point.Empty;
        /// <summary>
        /// Latest mouse position in the target's client coordinates. It stays Empty until the
        /// threshold is passed.
        /// </summary>
        protected Point mDragPos = Point.Empty;

        #endregion

        #region Abstract members

        /// <summary>
        /// Gets the controls on which drag selection is enabled
        /// </summary>
        public abstract Control[] DragSelectTargets { get; }

        /// <summary>
        /// Called when a drag selection process has finished at the specified Target
        /// </summary>
        /// <param name="xiTarget">The Target calling</param>
        public abstract void DragSelectEnd(Control xiTarget);

        /// <summary>
        /// Called to determine if a drag selection process can start
        /// </summary>
        /// <param name="xiTarget">The Target calling</param>
        /// <param name="x">The X coord at which the process is starting</param>
        /// <param name="y">The Y coord at which the process is starting</param>
        /// <returns>True, if the drag select process can start, otherwise false</returns>
        public abstract bool CanStartDragSelect(Control xiTarget, int x, int y);

        #endregion

        #region Constructor

        public TalraBexDragSelectControlBase(FormatDialogueDisplay xiDialogueDisplay)
            : base(xiDialogueDisplay)
        {
        }

        #endregion

        #region Overridden methods

        /// <summary>
        /// DragSelectTargets is read after the base control is created. Null entries are skipped by
        /// RegisterDragSelectionEvents.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            foreach (Control cont in this.DragSelectTargets)
            {
                this.RegisterDragSelectionEvents(cont);
            }
        }

        /// <summary>
        /// Builds a rectangle from the two points in either drag direction: start (50,40) and
        /// current (20,70) give x=20, y=40, width 30, height 30.
        /// </summary>
        public void DrawSelectionRectangle(Graphics g)
        {
            int x, y, width, height;

            if (mDragPos.X < mDragStart.X)
            {
                x = mDragPos.X;
            }
            else
            {
                x = mDragStart.X;
            }

            if (mDragPos.Y < mDragStart.Y)
            {
                y = mDragPos.Y;
            }
            else
            {
                y = mDragStart.Y;
            }

            height = mDragPos.Y - mDragStart.Y;
            if (height < 0)
            {
                height = height * -1;
            }

            width = mDragPos.X - mDragStart.X;
            if (width < 0)
            {
                width = width * -1;
            }

            // Hatched ResizeOutline lines over a transparent background, so the target's content
            // stays visible inside the outline.
            HatchBrush brush = new HatchBrush(HatchStyle.BackwardDiagonal,
                                              CustomSettings.Colours.ResizeOutline,
                                              Color.Transparent);
            Pen p = new Pen(brush, 2.5f);

            g.DrawRectangle(p, new Rectangle(x, y, width, height));
        }

        #endregion

        #region Register events

        /// <summary>
        /// Derived classes can override this to hook further events. A null target is ignored.
        /// </summary>
        protected virtual void RegisterDragSelectionEvents(Control xiTarget)
        {
            if (xiTarget != null)
            {
                xiTarget.MouseDown += new System.Windows.Forms.MouseEventHandler(DragTarget_MouseDown);
                xiTarget.MouseMove += new System.Windows.Forms.MouseEventHandler(DragTarget_MouseMove);
                xiTarget.MouseUp += new System.Windows.Forms.MouseEventHandler(DragTarget_MouseUp);
                xiTarget.Paint += new System.Windows.Forms.PaintEventHandler(DragTarget_Paint);
            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// No button is checked here, so any button press asks CanStartDragSelect. A refusal clears
        /// the start point, so later moves do nothing.
        /// </summary>
        private void DragTarget_MouseDown(object sender, MouseEventArgs e)
        {
            if (CanStartDragSelect((Control)sender, e.X, e.Y))
            {
                mDragStart = new Point(e.X, e.Y);
            }
            else
            {
                mDragStart = Point.Empty;
            }
        }

        /// <summary>
        /// Movement must exceed half of SystemInformation.DragSize on either axis before a
        /// selection begins. If DragSize were 4x4 and the start were (10,10), a move to (13,10)
        /// gives 3 &gt; 2 and starts the selection, while (12,11) does not.
        /// </summary>
        private void DragTarget_MouseMove(object sender, MouseEventArgs e)
        {
            if ((mDragStart != Point.Empty) && (e.Button == MouseButtons.Left))
            {
                if (mDragSelectInProgress == false)
                {
                    if ((Math.Abs(e.X - mDragStart.X) > SystemInformation.DragSize.Width / 2) 
                        || (Math.Abs(e.Y - mDragStart.Y) > SystemInformation.DragSize.Height / 2))
                    {
                        mDragSelectInProgress = true;
                        this.mDragPos = new Point(e.X, e.Y);
                    }
                }
                else
                {
                    ((Control)sender).Refresh();
                    this.mDragPos = new Point(e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// Both points are cleared only after DragSelectEnd returns, so the override can still read
        /// mDragStart and mDragPos. A release before the threshold was passed leaves mDragStart
        /// unchanged.
        /// </summary>
        private void DragTarget_MouseUp(object sender, MouseEventArgs e)
        {
            if (mDragSelectInProgress)
            {
                mDragSelectInProgress = false;
                DragSelectEnd((Control)sender);

                mDragPos = Point.Empty;
                mDragStart = Point.Empty;
            }
        }

        /// <summary>
        /// Runs on every Paint of each target, including the repaint forced by Refresh in
        /// MouseMove, and draws the rectangle only while a selection is in progress.
        /// </summary>
        private void DragTarget_Paint(object sender, PaintEventArgs e)
        {
            if (mDragSelectInProgress)
            {
                DrawSelectionRectangle(e.Graphics);
            }
        }

        #endregion
    }
}
