/*
 * Builds the context menu for an as-you-type spelling error. The error under the point supplies
 * the suggestions, and each suggestion becomes a menu item that replaces the error's text in the
 * target and raises WordCorrected. Suggestions beyond a limit move into a "more suggestions"
 * submenu or are dropped. Also declares the delegate used to post the modeless dialog through
 * BeginInvoke.
 */
namespace Infragistics.Win.UltraWinSpellChecker
{
    using Infragistics.Shared;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.UltraWinSpellChecker.Design;
    using Infragistics.Win.UltraWinSpellChecker.FrameWorkSpecific;
    using System;
    using System.Collections;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class UltraSpellChecker
    {
        private MenuItemDefinition[] GetContextMenuItemsAt(object spellCheckTarget, Point location, int maxTopLevelItems, bool createSubmenus)
        {
            Error error = this.GetErrorAtPoint(spellCheckTarget, location);
            // Returns null when no spelling error with a suggestion list lies at the point, or
            // when that list is empty.
            if ((error == null) || (error.Type != ErrorType.Spelling) || (error.Suggestions == null))
            {
                return null;
            }
            ArrayList items = new ArrayList();
            foreach (string suggestion in error.Suggestions)
            {
                items.Add(new SpellCheckMenuItemDefinition(suggestion, error, this, spellCheckTarget));
            }
            if (items.Count == 0)
            {
                return null;
            }
            // With eight suggestions, a limit of five and submenus on, the limit drops to four to
            // leave room for the submenu entry. Items 4 to 7 move into the submenu, giving four
            // suggestions plus "more" at the top level. With submenus off, the first five are kept
            // and the rest are discarded. A limit of 0 or less keeps everything.
            if ((maxTopLevelItems > 0) && (items.Count > maxTopLevelItems))
            {
                if (createSubmenus)
                {
                    maxTopLevelItems--;
                }
                ArrayList overflowItems = new ArrayList();
                for (int i = maxTopLevelItems; i < items.Count; i++)
                {
                    overflowItems.Add(items[i]);
                }
                items.RemoveRange(maxTopLevelItems, items.Count - maxTopLevelItems);
                if (createSubmenus)
                {
                    SpellCheckSubMenuItemDefinition subMenu = new SpellCheckSubMenuItemDefinition(SR.GetString("SpellCheckerContextSubMenuItem_MoreSuggestions"));
                    subMenu.SubMenuItems = (MenuItemDefinition[])overflowItems.ToArray(typeof(MenuItemDefinition));
                    items.Add(subMenu);
                }
            }
            return (MenuItemDefinition[])items.ToArray(typeof(MenuItemDefinition));
        }

        // Nested Types
        private class SpellCheckMenuItemDefinition : MenuItemDefinition
        {
            // Fields
            private Error error;
            private UltraSpellChecker spellChecker;
            private object spellCheckTarget;
            private string suggestedWord = null;

            // Methods
            public SpellCheckMenuItemDefinition(string suggestedWord, Error error, UltraSpellChecker spellChecker, object spellCheckTarget)
            {
                this.error = error;
                this.spellChecker = spellChecker;
                this.spellCheckTarget = spellCheckTarget;
                this.suggestedWord = suggestedWord;
                this.DisplayText = suggestedWord;
            }

            public override void OnClick()
            {
                // The target is resolved again at click time, which registers it if it has been
                // removed since the menu was built.
                ISpellCheckTarget target = this.spellChecker.ResolveSpellCheckTargetImplementation(this.spellCheckTarget);
                if (target != null)
                {
                    // Error indexes include both ends, so the replaced length is EndIndex -
                    // StartIndex + 1: StartIndex 6 and EndIndex 9 replace four characters.
                    target.Replace(this.error.StartIndex, 1 + (this.error.EndIndex - this.error.StartIndex), this.suggestedWord);
                    WordCorrectedEventArgs e = new WordCorrectedEventArgs(this.error.CheckedWord, this.suggestedWord, WordCorrectionSource.ContextMenu, this.spellCheckTarget);
                    this.spellChecker.OnWordCorrected(e);
                }
            }
        }

        private class SpellCheckSubMenuItemDefinition : MenuItemDefinition
        {
            // Methods
            public SpellCheckSubMenuItemDefinition(string submenuDisplayText)
            {
                this.DisplayText = submenuDisplayText;
            }

            /// <summary>
            /// Clicking the submenu entry itself does nothing; only its child items act.
            /// </summary>
            public override void OnClick()
            {
            }
        }

        /// <summary>
        /// Matches ShowSpellCheckAsynch, so ShowSpellCheckInternal can pass the sender and the
        /// resolved target through Control.BeginInvoke.
        /// </summary>
        private delegate void ShowSpellCheckAsynchInvoker(object sender, ISpellCheckTarget spellCheckTargetImplementation);
    }
}
