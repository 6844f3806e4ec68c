/*
 * Event data describing a header selection change as two before/after pairs, one for the title
 * selection item and one for the bullet selection item. All four values start null after
 * construction. The code raising the event sets whichever pairs apply, and handlers read them back
 * to compare the prior state with the new one. Each property read and write goes to the trace log,
 * reads at High and writes at Med.
 */
using System;
using TalraBex.Utils;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
    public class HeaderBaseStateEventArgs : EventArgs
    {
        /// <summary>
        /// Title selection before the change; stays null unless the raiser assigns it.
        /// </summary>
        protected DataModel.UIState.TitleSelectionItem mBeforeTitleItem;
        protected DataModel.UIState.TitleSelectionItem mAfterTitleItem;
        /// <summary>
        /// The bullet pair is independent of the title pair, so a handler may find one pair set and
        /// the other null.
        /// </summary>
        protected DataModel.UIState.BulletSelectionItem mBeforeBulletItem;
        protected DataModel.UIState.BulletSelectionItem mAfterBulletItem;

        /// <summary>
        /// Takes no arguments; the four items must be set through their properties after
        /// construction.
        /// </summary>
        public HeaderBaseStateEventArgs() : base()
        {
            Trace.Trace.Write(Trace.eTraceLevel.Low, "Entry: HeaderBaseStateEventArgs.HeaderBaseStateEventArgs()");
			Trace.Trace.Write(Trace.eTraceLevel.Low, "Exit: HeaderBaseStateEventArgs.HeaderBaseStateEventArgs()");
        }

            #region Public Properties
            /// <summary>
            /// Public Property BeforeTitleItem.
            /// </summary>
            public DataModel.UIState.TitleSelectionItem BeforeTitleItem	
            {
                // Returns the stored reference as is, so a null here means no prior title
                // selection was supplied.
                get 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.High, "Get the property BeforeTitleItem");
                    return mBeforeTitleItem; 
                }
                set 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.Med, "Set the property BeforeTitleItem");
                    mBeforeTitleItem = value; 
                }
            }

            /// <summary>
            /// Public Property AfterTitleItem.
            /// </summary>
            public DataModel.UIState.TitleSelectionItem AfterTitleItem	
            {
                get 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.High, "Get the property AfterTitleItem");
                    return mAfterTitleItem; 
                }
                set 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.Med, "Set the property AfterTitleItem");
                    mAfterTitleItem = value; 
                }
            }

            /// <summary>
            /// Public Property BeforeBulletItem.
            /// </summary>
            public DataModel.UIState.BulletSelectionItem BeforeBulletItem	
            {
                get 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.High, "Get the property BeforeBulletItem");
                    return mBeforeBulletItem; 
                }
                // Setting one side of a pair leaves the other untouched, because Before and After
                // are stored in separate fields.
                set 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.Med, "Set the property BeforeBulletItem");
                    mBeforeBulletItem = value; 
                }
            }

            /// <summary>
            /// Public Property AfterBulletItem.
            /// </summary>
            public DataModel.UIState.BulletSelectionItem AfterBulletItem	
            {
                get 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.High, "Get the property AfterBulletItem");
                    return mAfterBulletItem; 
                }
                set 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.Med, "Set the property AfterBulletItem");
                    mAfterBulletItem = value; 
                }
            }

            #endregion

    }
}
