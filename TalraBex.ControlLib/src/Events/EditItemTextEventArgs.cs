/*
 * Event data pairing the text an item held before an edit with the text entered for it. The
 * constructor sets neither value, so both start null, and the code raising the event fills them
 * through the setters before handlers read them. Every get and set writes a trace line.
 */
using System;
using TalraBex.Utils;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Events
{
    public class EditItemTextEventArgs : EventArgs
    {
        /// <summary>
        /// Null until OriginalText is assigned; a handler comparing it with NewText must allow for
        /// that.
        /// </summary>
        protected string mOriginalText;
        protected string mNewText;

        public EditItemTextEventArgs() : base()
        { 
            Trace.Trace.Write(Trace.eTraceLevel.Low, "Entry: EditItemTextEventArgs.EditItemTextEventArgs()");
			Trace.Trace.Write(Trace.eTraceLevel.Low, "Exit: EditItemTextEventArgs.EditItemTextEventArgs()");
        }

            #region Public Properties
            /// <summary>
            /// Public Property OriginalText.
            /// </summary>
            public string OriginalText	
            {
                // Reads trace at the High level and writes at Med, the same split used by every
                // property in these event classes.
                get 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.High, "Get the property OriginalText");
                    return mOriginalText; 
                }
                set 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.Med, "Set the property OriginalText");
                    mOriginalText = value; 
                }
            }
            /// <summary>
            /// Public Property NewText.
            /// </summary>
            public string NewText	
            {
                get 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.High, "Get the property NewText");
                    return mNewText; 
                }
                set 
                { 
                    Trace.Trace.Write(Trace.eTraceLevel.Med, "Set the property NewText");
                    mNewText = value; 
                }
            }
            #endregion

    }
}
