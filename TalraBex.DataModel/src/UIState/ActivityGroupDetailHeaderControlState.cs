/*
 * Header state used on the activity group detail page. It is owned by an
 * ActivityGroupDetailControlState, which sets both the back-link to itself and the current
 * activity group. The constructor takes the header font sizes from CustomSettings, sets the slide
 * title height ratio to zero and marks the control type as ActivityGroupDetail. Filters passed to
 * AddFilter are not stored.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics;

using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.Utils;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;
using System.Xml.Serialization;

namespace TalraBex.DataModel.UIState
{
    [Serializable]
    [XmlType("ActivityGroupDetailHeaderControlState")]
    public class ActivityGroupDetailHeaderControlState : PageHeaderControlState
    {
        #region Declares
        // Dependency on ActivityGroupDetailControlState containing this header control state
        [NonSerialized]
        private ActivityGroupDetailControlState mParent;

        [NonSerialized]
        private IActivityGroupRO mActivityGroup;

        [NonSerialized]
        // Filter to only choose the current AG
        private TalraBexCollectionFilter mAGFilter;

        #endregion

        /// <summary>
        /// The font sizes are read from CustomSettings when the object is created, so changing the
        /// settings later does not affect a header that already exists.
        /// </summary>
        public ActivityGroupDetailHeaderControlState()
        {
            Trace.Write(eTraceLevel.DEBUG, "Entering ActivityGroupDetailHeaderControlState.Constructor");

            mSlideTitleHeightRatio = 0;
            mTitleLabelFontSize = CustomSettings.Font.Header.TitleSize;
            mTitleTextFontSize = CustomSettings.Font.Header.TitleLabelSize;
            mStatusFontSize = CustomSettings.Font.Header.StatusSize;
            mControlType = eControlType.ActivityGroupDetail;

            Trace.Write(eTraceLevel.DEBUG, "Leaving ActivityGroupDetailHeaderControlState.Constructor");
        }

        /// <summary>
        /// Unlike the parent and timeline states, this setter only stores the value and does not
        /// subscribe to the group's change events.
        /// </summary>
        public IActivityGroupRO ActivityGroup
        {
            get
            {
                return mActivityGroup;
            }
            set
            {
                mActivityGroup = value;
            }
        }

        public TalraBexCollectionFilter AGFilter
        {
            get
            {
                return mAGFilter;
            }
        }

        /// <summary>
        /// The parent's HeaderControlState setter assigns this, and clears it again when the header
        /// is replaced.
        /// </summary>
        public ActivityGroupDetailControlState ParentControlState
        {
            get
            {
                return mParent;
            }
            set
            {
                mParent = value;
            }
        }

        /// <summary>
        /// The filter is dropped and only trace lines are written. The base AddFilter is not
        /// called.
        /// </summary>
        public override void AddFilter(TalraBexCollectionFilter xiFilter)
        {
            Trace.Write(eTraceLevel.HIGH, "ActivityGroupDetailHeaderControlState.AddFilter");
            // Throw away
            Trace.Write(eTraceLevel.HIGH, "ActivityGroupDetailHeaderControlState::AddFilter : End");
        }
    }
}
