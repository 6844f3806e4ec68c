/*
 * Defines three event argument types that carry data from control events to their handlers: a
 * performance value, the data object whose control is being destroyed, and a pair of bullets with
 * their texts. The first two take their value once in the constructor and expose it read-only. The
 * bullet arguments can be reassigned by handlers after construction. The constructors and the
 * bullet property accessors write trace messages through the shared Trace utility.
 */
using System;

using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.ControlLib.Events
{
    public class PerformanceChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Set only by the constructor and has no setter, so every handler sees the value given
        /// when the args were created.
        /// </summary>
        private DataModel.Objects.ePerformance mPerformance;

        public PerformanceChangedEventArgs(ePerformance xiPerformance)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: PerformanceChangedEventArgs.PerformanceChangedEventArgs()");

            mPerformance = xiPerformance;

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit : PerformanceChangedEventArgs.PerformanceChangedEventArgs()");
        }

        public DataModel.Objects.ePerformance Performance
        {
            get
            {
                return mPerformance;
            }
        }
    }

    public class ControlDestroyedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Stored exactly as passed in, so ObjectToDestroy returns null if the raiser supplied
        /// null.
        /// </summary>
        private DataModel.DataObjectBase mObject;

        public ControlDestroyedEventArgs(DataModel.DataObjectBase xiObject)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: ControlDestroyedEventArgs.Cstr");

            mObject = xiObject;

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: ControlDestroyedEventArgs.Cstr");
        }

        public DataModel.DataObjectBase ObjectToDestroy
        {
            get { return mObject; }
        }
    }

    // Wraps the event args used to initialise the Bullet Moved Event
    public class BulletMovedEventArgs : System.EventArgs
    {

        /// <summary>
        /// Protected, so derived args types can read or replace the bullets directly without going
        /// through the tracing properties.
        /// </summary>
        protected IBulletRO mBulletOne;
        protected IBulletRO mBulletTwo;
        protected string mBulletOneText;
        protected string mBulletTwoText;

        /// <summary>
        /// Each bullet is paired with the text argument that follows it. Nothing checks that the
        /// bullets are non-null or different from each other.
        /// </summary>
        public BulletMovedEventArgs(IBulletRO xiBulletOne, string xiBulletOneText,
                                  IBulletRO xiBulletTwo, string xiBulletTwoText) : base()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "Entry: BulletMovedEventArgs.BulletMovedEventAgrs()");

            mBulletOne = xiBulletOne;
            mBulletOneText = xiBulletOneText;
            mBulletTwo = xiBulletTwo;
            mBulletTwoText = xiBulletTwoText;

            Trace.Write(eTraceLevel.METHOD_ENTRY, "Exit: BulletMovedEventArgs.BulletMovedEventAgrs()");
        }

        /// <summary>
        /// Unlike the other args types here, these properties have setters. A handler can change
        /// the bullets or texts, and any later handler given the same args instance sees the
        /// change.
        /// </summary>
        public IBulletRO BulletOne
        {
            get
            {
                Trace.Write(eTraceLevel.METHOD_ENTRY, "Get the property BulletOne");
                return mBulletOne;
            }
            set
            {
                Trace.Write(eTraceLevel.METHOD_EXIT,"Set the property BulletOne");
                mBulletOne = value;
            }
        }

        public IBulletRO BulletTwo
        {
            get
            {
                Trace.Write(eTraceLevel.METHOD_RETURN, "Get the property BulletTwo");
                return mBulletTwo;
            }
            set
            {
                Trace.Write(eTraceLevel.METHOD_EXIT, "Set the property BulletTwo");
                mBulletTwo = value;
            }
        }

        public string BulletOneText
        {
            get 
            {
                Trace.Write(eTraceLevel.METHOD_RETURN, "Get the property BulletOneText");
                return mBulletOneText;
            }
            set
            {
                Trace.Write(eTraceLevel.METHOD_EXIT, "Set the property BulletOneText");
                mBulletOneText = value;
            }
        }

        public string BulletTwoText
        {
            get
            {
                Trace.Write(eTraceLevel.METHOD_RETURN, "Get the property BulletTwoText");
                return mBulletTwoText;
            }
            set
            {
                Trace.Write(eTraceLevel.METHOD_EXIT, "Set the property BulletTwoText");
                mBulletTwoText = value;
            }
        }
    }
}
