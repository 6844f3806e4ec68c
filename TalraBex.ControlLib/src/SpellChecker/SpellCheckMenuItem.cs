using System;
using System.Windows.Forms;

namespace TalraBex.ControlLib.SpellChecker
{
    /// <summary>
    /// Implementation of the menu item which is used to provie
    /// spell checking functionality
    /// </summary>
    public class SpellCheckMenuItem : MenuItem
    {
        #region Public Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public SpellCheckMenuItem()
            : base()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiText"></param>
        public SpellCheckMenuItem(string xiText)
            : base(xiText)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="xiText"></param>
        /// <param name="xiHandler"></param>
        public SpellCheckMenuItem(string xiText, EventHandler xiHandler)
            : base(xiText, xiHandler)
        {
        }

        #endregion
    }
}
