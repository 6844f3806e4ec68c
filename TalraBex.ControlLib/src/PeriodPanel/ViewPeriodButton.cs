/*
 * Shows a picture-box button for one kind of timeline period change, and picks its icon and
 * tooltip text from the period-change and time values it holds. The constructor stores the change
 * kind, then builds the tooltip and loads the icon. The icon choice depends on BackColor, so
 * BackColor must be set first. The properties only store values, except ShowToolTip, which
 * rebuilds the tooltip at once. So after a change to ViewPeriodChange, ViewPeriodChangeTime or
 * BackColor, a caller has to call SetToolTip or UpdateImage to bring the display up to date.
 * Dispose clears and releases the lazily created ToolTip.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.PeriodPanel
{
    public class ViewPeriodButton : System.Windows.Forms.PictureBox
    {

        #region Class Member Declarations
        /// <summary>
        /// Created on the first SetToolTip call and reused afterwards; released in Dispose.
        /// </summary>
        protected System.Windows.Forms.ToolTip mToolTip;
        protected eViewPeriodChange mViewPeriodChange;
        /// <summary>
        /// Left at the enum's default until set, and read only when the tooltip text is built.
        /// </summary>
        protected eTimelineViewPeriodTimeChange mViewPeriodChangeTime;

        /// <summary>
        /// When false, SetToolTip removes any tooltip text from the control instead of building
        /// one.
        /// </summary>
        protected bool mShowToolTip = true;

        private System.ComponentModel.Container components;

        #endregion

        #region Class Properties
        /// <summary>
        /// Storing a new value does not reload the icon or tooltip; call UpdateImage and SetToolTip
        /// afterwards.
        /// </summary>
        public eViewPeriodChange ViewPeriodChange
        {
            get
            {
                Trace.Write(eTraceLevel.eAPIEntryExit, "Get the property ViewPeriodChange");
                return mViewPeriodChange;
            }
            set
            {
                Trace.Write(eTraceLevel.eAPIEntry, "Set the property ViewPeriodChange");
                mViewPeriodChange = value;
            }
        }
        /// <summary>
        /// Only the tooltip uses this value, and it takes effect on the next SetToolTip call.
        /// </summary>
        public eTimelineViewPeriodTimeChange ViewPeriodChangeTime
        {
            get
            {
                Trace.Write(eTraceLevel.eAPIEntryExit, "Get the property ViewPeriodChangeTime");
                return mViewPeriodChangeTime;
            }
            set
            {
                Trace.Write(eTraceLevel.eAPIEntry, "Set the property ViewPeriodChangeTime");
                mViewPeriodChangeTime = value;
            }
        }

        public bool ShowToolTip
        {
            get
            {
                Trace.Write(eTraceLevel.eAPIEntryExit, "Get the property ShowToolTip");
                return mShowToolTip;
            }
            set
            {
                Trace.Write(eTraceLevel.eAPIEntry, "Get the property ShowToolTip");
                mShowToolTip = value;
                // Refreshed at once, so turning the flag off clears the visible tooltip and
                // turning it on restores the text.
                SetToolTip();
            }
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// xiViewPeriodChange is stored before SetToolTip and UpdateImage run, since both switch on
        /// it.
        /// </summary>
        public ViewPeriodButton(eViewPeriodChange xiViewPeriodChange)
        {
            Trace.Write(eTraceLevel.Debug, "Entry: ViewPeriodButton.ViewPeriodButton()");
            InitializeComponent();
            // BackColor is set before UpdateImage because the icon variant is chosen from how
            // white text contrasts with it.
            BackColor = ConfigLibrary.CustomSettings.Colours.GridTitle;
            mViewPeriodChange = xiViewPeriodChange;
            SetToolTip();
            UpdateImage();
        }

        /// <summary>
        /// Replaces Image with the embedded PNG for the current change kind, and chooses between
        /// two variants per kind from the background colour. A new Bitmap is made from a manifest
        /// resource stream on every call. For eViewPeriodChange.Null, or a value no case covers,
        /// Image keeps whatever it already held.
        /// </summary>
        public void UpdateImage()
        {
            bool lLightBackground = true;
            // lLightBackground stays true only when GetSuitableTextColour returns White for the
            // current BackColor. Any other colour sends each case to its resource name ending in
            // LightBackground.
            if (ConfigLibrary.CustomSettings.Colours.GetSuitableTextColour(Color.White, BackColor) != Color.White)
            {
                lLightBackground = false;
            }

            Assembly lAssembly = Assembly.GetExecutingAssembly();
            switch (mViewPeriodChange)
            {
                case eViewPeriodChange.ContractAtEnd:
                    if (lLightBackground)
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ContractAtEnd.png"));
                    }
                    else
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ContractAtEndLightBackground.png"));
                    }
                    break;
                case eViewPeriodChange.ContractAtStart:
                    if (lLightBackground)
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ContractAtStart.png"));
                    }
                    else
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ContractAtStartLightBackground.png"));
                    }
                    break;
                case eViewPeriodChange.ExtendBackPeriod:
                    if (lLightBackground)
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ExtendBackPeriod.png"));
                    }
                    else
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ExtendBackPeriodLightBackground.png"));
                    }
                    break;
                case eViewPeriodChange.ExtendForwardPeriod:
                    if (lLightBackground)
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ExtendForwardPeriod.png"));
                    }
                    else
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.ExtendForwardPeriodLightBackground.png"));
                    }
                    break;
                case eViewPeriodChange.MoveBackPeriod:
                    if (lLightBackground)
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.MoveBackPeriod.png"));
                    }
                    else
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.MoveBackPeriodLightBackground.png"));
                    }
                    break;
                case eViewPeriodChange.MoveForwardPeriod:
                    if (lLightBackground)
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.MoveForwardPeriod.png"));
                    }
                    else
                    {
                        Image = new Bitmap(lAssembly.GetManifestResourceStream("TalraBex.ControlLib.Timeline.Icons.MoveForwardPeriodLightBackground.png"));
                    }
                    break;
                case eViewPeriodChange.Null:
                    break;
            }
            // StretchImage scales the icon to the control's size, whatever the PNG's pixel size.
            SizeMode = PictureBoxSizeMode.StretchImage;
            Trace.Write(eTraceLevel.Debug, "Exit: ViewPeriodButton.ViewPeriodButton()");
        }

        /// <summary>
        /// Builds the tooltip text as the change-kind phrase, a space, then the time-period phrase,
        /// each looked up by key in StringCache. For example, MoveForwardPeriod with Second gives
        /// the TimelineMoveForwardTag text, a space, and the TimelineSecondTimePeriodTag text.
        /// </summary>
        public void SetToolTip()
        {
            Trace.Write(eTraceLevel.Debug, "Entry: TimelimeViewPeriodButton.SetToolTip()");
            if (mToolTip == null)
            {
                mToolTip = new System.Windows.Forms.ToolTip();
                // ShowAlways lets the tip appear even when the containing form is not active.
                mToolTip.ShowAlways = true;
            }

            string lTip = "";
            if (mShowToolTip)
            {
                switch (mViewPeriodChange)
                {
                    case eViewPeriodChange.MoveForwardPeriod:
                        lTip = StringCache.Instance["TimelineMoveForwardTag"];
                        break;
                    case eViewPeriodChange.ExtendForwardPeriod:
                        lTip = StringCache.Instance["TimelineExtendForwardTag"];
                        break;
                    case eViewPeriodChange.ExtendBackPeriod:
                        lTip = StringCache.Instance["TimelineExtendBackTag"];
                        break;
                    case eViewPeriodChange.ContractAtStart:
                        lTip = StringCache.Instance["TimelineContractForwardTag"];
                        break;
                    case eViewPeriodChange.ContractAtEnd:
                        lTip = StringCache.Instance["TimelineContractBackTag"];
                        break;
                    case eViewPeriodChange.MoveBackPeriod:
                        lTip = StringCache.Instance["TimelineMoveBackTag"];
                        break;
                }
                // The space is appended even when no case matched, so a Null change kind yields a
                // tip that begins with a space.
                lTip = lTip + " ";

                switch (mViewPeriodChangeTime)
                {
                    case eTimelineViewPeriodTimeChange.First:
                        lTip = lTip + StringCache.Instance["TimelineFirstTimePeriodTag"];
                        break;
                    case eTimelineViewPeriodTimeChange.Second:
                        lTip = lTip + StringCache.Instance["TimelineSecondTimePeriodTag"];
                        break;
                    case eTimelineViewPeriodTimeChange.Third:
                        lTip = lTip + StringCache.Instance["TimelineThirdTimePeriodTag"];
                        break;
                    case eTimelineViewPeriodTimeChange.Fourth:
                        lTip = lTip + StringCache.Instance["TimelineFourthTimePeriodTag"];
                        break;
                }
                // SetToolTip is skipped when the text is unchanged, so repeated calls leave the
                // current tip in place.
                if (lTip != mToolTip.GetToolTip(this))
                {
                    mToolTip.SetToolTip(this, lTip);
                }
            }
            else
            {
                // Passing null removes this control's tooltip text.
                mToolTip.SetToolTip(this, null);
            }
            Trace.Write(eTraceLevel.Debug, "Exit: TimelimeViewPeriodButton.SetToolTip()");
        }
        #endregion
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (mToolTip != null)
                {
                    // RemoveAll drops the tip text of every control registered on this ToolTip
                    // before it is disposed.
                    mToolTip.RemoveAll();
                    mToolTip.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
