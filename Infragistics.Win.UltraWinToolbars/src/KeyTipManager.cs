using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	internal class KeyTipManager
	{
		#region Constants

		/// <summary>
		/// The delay is in milliseconds and is used as the show timer's interval.
		/// </summary>
		private const	int	ShowDelay = 500;

		#endregion Constants

		#region Private member variables

		private IKeyTipContainer currentKeyTipContainer;
		private string currentKeyTipValue = string.Empty;
		private KeyTipCollection currentKeyTips;
		private bool isHiding;
		private KeyTipForm keyTipForm;
		private Stack parentContainers;
		private Stack parentKeyTips;
		private IKeyTipContainer startingKeyTipContainer;
		private UltraToolbarsManager toolbarsManager;
		
		private IKeyTipProvider providerPendingActivation;
		private Timer showKeyTipsTimer;
		private bool ignoreNextHiding;
		private KeyTipCollection reservedKeyTips;
		private Stack parentReservedKeyTips;
		private string currentActivateKeyTip;
		private Stack activatedKeyTips;
		private bool displayingToolTip;

		#endregion Private member variables

		#region Constructor

		public KeyTipManager( IKeyTipContainer startingKeyTipContainer, UltraToolbarsManager toolbarsManager )
		{
			this.startingKeyTipContainer = startingKeyTipContainer;
			this.toolbarsManager = toolbarsManager;
		}

		#endregion Constructor

		#region Public interface

		public void ActivateKeyTipProvider( IKeyTipProvider provider )
		{
			this.ActivateKeyTipProvider( provider, true );
		}

        /// <summary>
        /// Hides currently visible keytips.
        /// </summary>
		public void HideKeyTips()
        {
            this.HideKeyTips( false );
        }

		public bool IsReserved( char c )
		{
			if ( this.reservedKeyTips != null )
			{
				foreach ( KeyTip keyTip in this.reservedKeyTips )
				{
					if ( string.Compare( c.ToString(), keyTip.Value, true, CultureInfo.CurrentCulture ) == 0 )
						return true;
				}
			}

			return false;
		}
        
		public void ProcessEscKey()
		{
			if ( !this.IsActive )
				return;

			if ( this.currentKeyTipContainer is ReservedMnemonicKeyTipProvider )
			{
				// Hide a reserved mnemonic tool tip.
				this.HideReservedMnemonicToolTip();
				this.HideKeyTips();
				this.toolbarsManager.Ribbon.ClearItemWithFocus();
				return;
			}

			// If a key has been entered, remove it and update the display. Otherwise,
			// back up to the parent container. If there is not parent container, close
			// the key tip form.
			this.BackUpToParentContainer( true );

			if ( this.currentKeyTipContainer == null )
				this.CloseKeyTipForm();
			else
				this.ShowKeyTipsInCurrentContainer();
		}

		public void ProcessKey( char charCode )
		{
			this.ProcessKey( charCode, true );
		}

		/// <summary>
		/// Returns true when the key either activated a provider or narrowed the typed value. With
		/// beepOnFail false, a failure makes no sound, so a pending show can fail without noise.
		/// </summary>
		private bool ProcessKey( char charCode, bool beepOnFail )
		{
			// If the control key is down, fail...
			if ( ( Control.ModifierKeys & Keys.Control ) != 0 )
			{
				if ( beepOnFail )
					Beep();

				return false;
			}

			// If the key is an invalid key tip char, fail...
			if ( !IsValidKeyTipChar( charCode ) )
			{
				if ( beepOnFail )
					Beep();

				return false;
			}

			// If the key tip value so far with the new character added does not begin
			// any key tips, fail.
			string value = this.currentKeyTipValue + charCode.ToString();
			// Typed input is upper-cased so it matches the upper-cased generated values. Values
			// taken from provider.KeyTipValue or from mnemonics are not upper-cased here, so they
			// only match if they are already upper case.
			value = value.ToUpper( System.Globalization.CultureInfo.CurrentCulture );

			bool hasPossibleMatch = false;
			// The loop checks exact matches and prefix matches in one pass, and stops at the first
			// enabled tip that still starts with the typed value. An exact match that comes after
			// that prefix match in the collection is not reached on this key press.
			foreach ( KeyTip keyTip in this.CurrentKeyTips )
			{
                // Check the IsEnabled regardless of the key. If you pressed the activate key
                // for the disabled tool we would show the message. Also, we did show the 
                // message if you click on the item with the mouse after pressing the 
                // activate key.
                //
                if (!keyTip.Provider.IsEnabled)
                    continue;

				string testKeyTipValue = keyTip.Value;

				if (testKeyTipValue == value)
				{
					// This records the full value that activated the provider.
					// GetReservedKeyTipToolTipTitle uses it to build the sequence shown in the
					// reserved tooltip title.
					this.currentActivateKeyTip = value;

					this.providerPendingActivation = keyTip.Provider;
					// Passing false skips the lookup in CurrentKeyTips, because the tip was just
					// found there.
					this.ActivateKeyTipProvider( this.providerPendingActivation, false );
					return true;
				}
				
				if ( testKeyTipValue.StartsWith( value ) )
				{
					hasPossibleMatch = true;
					break;
				}
			}

			if ( !hasPossibleMatch )
			{
				if ( beepOnFail )
					Beep();

				return false;
			}

			// Store the updated key tip string.
			this.currentKeyTipValue = value;

			// Update the display.
			this.UpdateVisibleKeyTips();
			return true;
		}

		// We need to ignore an appropriate number of the following keys if the timer started.
		public void ProcessKeyDuringPendingShow(char charCode)
		{ 
			// If it is the escape key, cancel the show
			// regardless.
			if (charCode == 0)
			{
				this.HideKeyTips();
				return;
			}

			// Show the keytips without activating the keytips window.
			this.ShowKeyTips(false);

			// Try to process the current key.
			if (this.ProcessKey(charCode, false))
			{ 
				// Show the actual window if the processing of the key
				// actually changed some tips.
				this.ShowKeyTipsInCurrentContainer();
			}
			else
			{
				// Otherwise, hide the key tips altogether.
				this.HideKeyTips();
			}
		}

		public void ShowKeyTips()
		{
            this.ShowKeyTips(true);
		}
		/// <summary>
		/// The navigation stacks are cleared so the new display starts again from the starting
		/// container with no parent levels. The stacks are created together through their lazy
		/// properties, so checking one of them for null is enough here.
		/// </summary>
		private void ShowKeyTips(bool showKeyTipWindow)
		{

			// Cancel any pending show.
			this.CancelPendingShow();

			// Remove any current tips.
			this.currentKeyTips = null;

            if ( null != this.parentContainers )
            {
			    this.parentContainers.Clear();
			    this.parentKeyTips.Clear();
			    this.parentReservedKeyTips.Clear();
			    this.activatedKeyTips.Clear();
            }

			// Show the key tips.
			this.ShowKeyTipsInContainer( this.startingKeyTipContainer, showKeyTipWindow );
		}

		/// <summary>
		/// Starts a timer to show the keytips after a delay.
		/// </summary>
		internal void ShowKeyTipsAfterDelay()
		{
			if ( !this.ShowKeyTipsTimer.Enabled )
				this.ShowKeyTipsTimer.Start();
		}

        /// <summary>
        /// Hides currently visible keytips.
        /// </summary>
        internal bool TryHideKeyTips()
        {
            if (this.ignoreNextHiding)
            {
                this.ignoreNextHiding = false;
                return false;
            }

            this.HideKeyTips();
            return true;
        }

        internal void UpdateVisibleKeyTips()
		{
			if ( this.keyTipForm == null )
				return;

            // The form is hidden before refreshing and then shown again, so it redraws with the
            // narrowed set of tips.
            this.keyTipForm.Visible = false;
			this.keyTipForm.RefreshVisibleKeyTips();
			this.keyTipForm.Show();
		}

		#endregion Public interface

		#region Private interface

		public void ActivateKeyTipProvider( IKeyTipProvider provider, bool verifyProviderExists )
		{
			if ( verifyProviderExists && this.CurrentKeyTips.Search( provider ) == null )
				return;

			IKeyTipContainer container = provider.GetContainer();

			// Hide the key tips window regardless.
			if ( this.keyTipForm != null )
				this.keyTipForm.Hide();

			// When there is no child container, the activation may open a modal dialog. The whole
			// key tip state is torn down first, so it is not left showing while the dialog runs.
			if ( container == null )
				this.HideKeyTips( provider.DeactivateParentContainersOnActivate );

			bool success = provider.Activate();

			// When there is no container, we are showing modal dialogs so we may
			// not get back here for a while. This could cause the element to no
			// longer be valid by the time the ProviderPendingActivation is
			// checked. To fix this, we just clear out this flag after the activation 
			// code is completed...

			if ( provider == this.providerPendingActivation )
				this.providerPendingActivation = null;

			if ( !success )
				return;

			if ( container != null )
			{
				this.ShowKeyTipsInContainer( container );

				// The pending provider is set again only by a recursive call made during Activate.
				// In that case it is looked up in the new container's tips, because the provider
				// that displays it there may be a different object.
				if ( providerPendingActivation != null )
				{
					// This assumes Search finds the pending provider among the new container's
					// tips. If it returns null, .Provider throws.
					IKeyTipProvider replacementProvider = this.CurrentKeyTips.Search( providerPendingActivation ).Provider;

					// The keytip provider may have been replaced at this point... e.g.
					// a build tool was added to the keytip collection with a different 
					// provider to the associated tool. In this case, we want to activate
					// the provider which actually displays the key tip since that might
					// happen now after adding the build tool while, when the key was
					// pressed, the keytips were shown including tools that could also
					// have the build tool (e.g. popup tool and mdi window list).
					if (replacementProvider != null &&
						replacementProvider != providerPendingActivation )
					{
						this.providerPendingActivation = replacementProvider;
						this.ActivateKeyTipProvider( this.providerPendingActivation, false );
					}
				}
			}
		}

		private void AddInReservedKeyTips()
		{
			// If there are no reserved key tips, there is nothing to add.
			if ( this.reservedKeyTips == null || this.reservedKeyTips.Count <= 0 )
				return;

			foreach ( KeyTip keyTip in this.reservedKeyTips )
			{
				this.CurrentKeyTips.Add(keyTip);
			}

			// Re-sort the current key tips.
			this.CurrentKeyTips.Sort();
		}

		/// <summary>
		/// This restores the parent level from three stacks that ShowKeyTipsInContainer pushes
		/// together, so the stacks stay the same depth. ActivatedKeyTips is not popped here.
		/// </summary>
		private void BackUpToParentContainer( bool deactivateCurrentContainer )
		{
			// When this is called with true, currentKeyTipContainer must not be null.
			if ( deactivateCurrentContainer )
				this.currentKeyTipContainer.Deactivate();

			this.DisposeCurrentKeyTips();

			if ( this.parentContainers == null || this.parentContainers.Count == 0 )
			{
				this.currentKeyTips = null;
				this.currentKeyTipContainer = null;
				// We want to clear out the reserved key tips too.
				//
				this.reservedKeyTips = null;
			}
			else
			{
				// The pops happen in the same order as the pushes in ShowKeyTipsInContainer. Each
				// level saves a container, its key tips and its reserved tips.
				this.currentKeyTipContainer = (IKeyTipContainer)this.ParentContainers.Pop();
				this.currentKeyTips = (KeyTipCollection) ParentKeyTips.Pop();
				this.reservedKeyTips = (KeyTipCollection)this.ParentReservedKeyTips.Pop();
			}
		}

		private static void Beep()
		{
			NativeWindowMethods.MessageBeepApi( 0 );
		}

		private void CancelPendingShow()
		{
			if ( this.showKeyTipsTimer != null && this.showKeyTipsTimer.Enabled )
				this.showKeyTipsTimer.Enabled = false;
		}

		private void CloseKeyTipForm()
		{
			if ( this.keyTipForm != null )
			{
				this.keyTipForm.Close();
				this.keyTipForm.Dispose();
				this.keyTipForm = null;
			}
		}

		/// <summary>
		/// Order matters here. Reserved tips are generated first, so every later IsReserved check
		/// avoids those letters. Invalid tips are removed before ResolveConflicts, which needs a
		/// non-null Value on each tip. Reserved tips are added last, so their values are never
		/// renumbered.
		/// </summary>
		private void CreateKeyTipsForContainer( IKeyTipContainer container )
		{
			// Generate the reserved key tips for the ribbon.
			if ( container is Ribbon )
				this.GenerateReservedKeyTips( (Ribbon)container );

			// Start with existing key tips.
			foreach ( IKeyTipProvider provider in container.GetKeyTipProviders() )
				this.CurrentKeyTips.Add( new KeyTip( this, provider ) );

			// Reuse key tips in parent is specified...
			if ( container.ReuseParentKeyTips )
				this.ReuseKeyTipsInParent();
			else
			{
				// First, initialize key tips value using key tips as specified on provider.
				this.InitializeKeyTipsUsingKeyTips();

				if ( this.ToolbarsManager.AutoGenerateKeyTipsResolved )
				{
					// Next, initialize blank key tips using the mnemonic values.
					this.InitializeKeyTipsUsingMnemonics();

					// Next, initialize key tips based on captions...
					this.InitializeKeyTipsUsingCaptions();

					// Finally, auto-generate remaining key tips.
					this.InitializeRemainingKeyTips();
				}
			}

			// Remove key tips with invalid values.
			this.RemoveInvalidKeyTips();

			// Resolve conflicts that occur as a result of the above processing.
			this.ResolveConflicts();

			// Add reserved key tips to current key tips.
			this.AddInReservedKeyTips();
		}

		private void DisplayReservedMnemonicToolTip()
		{
			// Hide the tool tip first if it's already visible...
			this.HideReservedMnemonicToolTip();

			// Initialize the tooltip with the desired text.
			this.toolbarsManager.InitializeToolTip( this.toolbarsManager.Ribbon.ReservedKeyTipToolTipTextResolved, this.GetReservedKeyTipToolTipTitle(), true );
			this.toolbarsManager.ToolTip.DisplayShadow = true;

			RibbonAreaUIElement ribbonAreaUIElement = this.toolbarsManager.Ribbon.UIElement as RibbonAreaUIElement;

			if ( ribbonAreaUIElement != null )
			{
				// Position the tooltip on the ribbon tabs ui element.
				Rectangle rect = ribbonAreaUIElement.Control.RectangleToScreen( ribbonAreaUIElement.Rect );

				// Adjust location based on required size...
				Size size = this.toolbarsManager.ToolTip.CalcRequiredSize();
				Rectangle rect2 = new Rectangle( rect.X + (rect.Width - size.Width) / 2, rect.Y + (rect.Height - size.Height) / 2, size.Width, size.Height );
				this.toolbarsManager.ToolTip.Show( rect2 );
				this.displayingToolTip = true;
			}
		}

		private void DisposeCurrentKeyTips()
		{
			if ( this.currentKeyTips != null )
			{
				foreach ( KeyTip keyTip in this.currentKeyTips )
					keyTip.Dispose();
			}
		}

		/// <summary>
		/// Reserved tips are only built when the main menu bar exists but is hidden, and the ribbon
		/// being shown is the manager's own ribbon with ReserveMenuBarKeyTips set. Their letters
		/// then stay the same as the hidden menu bar's mnemonics.
		/// </summary>
		private void GenerateReservedKeyTips( Ribbon ribbon )
		{
			// The ReserveMenuBarKeyTips only applies for the ribbon on the menu structure.
			if ( this.toolbarsManager.MainMenuBar == null ||
				this.toolbarsManager.MainMenuBar.VisibleResolved == true ||
				this.toolbarsManager.HasRibbon == false ||
				this.toolbarsManager.Ribbon != ribbon ||
				ribbon.ReserveMenuBarKeyTips == false )
				return;

			ToolsCollection toolsCollection = this.toolbarsManager.MainMenuBar.Tools;

			ToolEnumerator toolEnumerator = toolsCollection.GetEnumerator();

			while ( toolEnumerator.MoveNext() )
			{
				ToolBase tool = toolEnumerator.Current;
				char c = Utilities.GetFirstMnemonicChar( tool.CaptionResolved );

				// If there is no mnemonic char, skip it
				if ( c == '\0' )
					continue;

				// Okay, we've got a reserved tool with a valid key tip chracter, add it to our holding
				// area for reserved key tips.
				if ( this.reservedKeyTips == null )
					this.reservedKeyTips = new KeyTipCollection( this );

				KeyTip keyTip = new KeyTip( this, new ReservedMnemonicKeyTipProvider( tool, c, this ) );
				keyTip.Value = c.ToString();
				this.reservedKeyTips.Add( keyTip );
			}

			if ( this.reservedKeyTips != null )
				this.reservedKeyTips.Sort();
		}

        private string GetReservedKeyTipToolTipTitle()
        {
            StringBuilder sbTitle = new StringBuilder(this.toolbarsManager.Ribbon.ReservedKeyTipToolTipTitleResolved);
            string sequenceSpacer = SR.GetString("ReservedKeyTipSequenceSeparator");
            sbTitle.Append(SR.GetString("ReservedKeyTipSequencePrefix") + sequenceSpacer);

            foreach (string keyTip in this.ActivatedKeyTips)
                sbTitle.AppendFormat(" {0}{1}", keyTip, sequenceSpacer);

            sbTitle.AppendFormat(" {0}{1}", this.currentActivateKeyTip, sequenceSpacer);

            return sbTitle.ToString();
        }

		private char GetNonReservedChar()
		{
			// The search counts down from 'Z' until it reaches a character that is not a letter,
			// which is '@' just below 'A'. It returns '\0' if every letter from A to Z is
			// reserved.
			for ( char c = 'Z'; true; c-- )
			{
				if ( !char.IsLetter(c) )
					return '\0';

				if ( !this.IsReserved(c) )
					return c;
			}
		}

		/// <summary>
		/// Builds a prefix of at most two valid characters. A reserved character is dropped only in
		/// the first position, so a prefix never starts with a reserved letter. Example: with "F"
		/// reserved, "F1X" gives "1X".
		/// </summary>
		private string GetValidAutoGeneratePrefix( IKeyTipProvider provider )
		{
			string autoGeneratePrefix = provider.AutoGeneratePrefix;
			string prefix = string.Empty;

			if ( autoGeneratePrefix == null )
				return prefix;

			char[] chars = autoGeneratePrefix.ToCharArray();

			foreach ( char c in chars )
			{
				if ( prefix.Length == 0 && this.IsReserved(c) )
					continue;
				if ( prefix.Length == 2 )
					break;

				if ( IsValidKeyTipChar( c ) )
					prefix += c;
			}

			return prefix;
		}

		#region HideKeyTips

		/// <summary>
		/// The isHiding guard stops re-entry. Deactivate calls made while backing out may cause
		/// HideKeyTips to be called again.
		/// </summary>
		private void HideKeyTips( bool deactivateParentContainers )
		{
			this.CancelPendingShow();

			if ( this.isHiding == true )
				return;

			this.isHiding = true;

			// This backs out level by level until no container is left, so the parent stacks are
			// emptied as well.
			while ( this.currentKeyTipContainer != null )
				this.BackUpToParentContainer( deactivateParentContainers );

			this.CloseKeyTipForm();

			this.isHiding = false;
		}

		private void HideReservedMnemonicToolTip()
		{
			this.displayingToolTip = false;

			// Hide the tooltip if its visible.
			if ( this.toolbarsManager.ToolTip.IsVisible )
				this.toolbarsManager.ToolTip.Hide();
		}

		#endregion HideKeyTips

		private void InitializeKeyTipsUsingCaptions()
		{
			// Collect the key tips that have no value yet but have a caption.
			KeyTipCollection keyTips = new KeyTipCollection(this);

			for (int i = 0; i < this.CurrentKeyTips.Count; i++)
			{
				KeyTip keyTip = this.CurrentKeyTips[i];

				if ( keyTip.Value != null )
					continue;
   
				string caption = keyTip.Provider.Caption;

				if ( caption == null || caption.Length == 0 )
					continue;

				keyTips.Add(keyTip);
			}   

			// Now process the collected key tips and check the entire current
			// collection of keytips to see if the keytip value conflicts with
			// an existing value...
			for ( int i = 0; i < keyTips.Count; i++ )
			{
				KeyTip keyTip = keyTips[i];
				
				string validPrefix = this.GetValidAutoGeneratePrefix(keyTip.Provider);
				string firstValue = string.Empty;

				string caption = keyTip.Provider.Caption;

				// Loop through each character of the caption...
				for (int j = 0; j < caption.Length; j++)
				{
					char c = caption[j];

					if ( !IsValidKeyTipChar( c ) )
						continue;

					// Skip over any characters that conflict with reserved keytips
					// since we would not try to assign that as the actual keytip.
					if ( this.IsReserved(c) )
						continue;

					// The candidate is the prefix plus one caption character. Candidates that are
					// a prefix of an existing value are rejected, which avoids clashes that could
					// never be typed.
					string value = ( validPrefix + c ).ToUpper( CultureInfo.CurrentCulture );

					if ( firstValue.Length == 0 )
						firstValue = value;

					bool valueMatched = false;

					foreach ( KeyTip existingKeyTip in this.CurrentKeyTips )
					{
						if ( existingKeyTip.Value == null )
							continue;

						if ( existingKeyTip.Value.StartsWith( value ) )
						{
							valueMatched = true;
							break;
						}
					}

					// If the match did not occur, set the key tip value with
					// the character selected. otherwise, try the next character
					// in the caption.
					if ( !valueMatched )
					{
						keyTip.Value = value;
						break;
					}
				}

				// If every candidate was taken, the first candidate is used anyway and
				// ResolveConflicts will number it. If the caption has no usable characters, the
				// prefix alone is used, and an empty prefix stays "".
				if ( keyTip.Value == null )
				{
					if (firstValue.Length == 0)
						// Give it a value which can be resolved later.
						keyTip.Value = validPrefix;
					else
						keyTip.Value = firstValue;
				}
			}
		}

		private void InitializeKeyTipsUsingKeyTips()
		{
			for ( int i = 0; i < this.CurrentKeyTips.Count; i++ )
			{
				KeyTip keyTip = this.CurrentKeyTips[i];

				if ( keyTip.Value != null )
					continue;

				string provKeyTip = keyTip.Provider.KeyTipValue;

				if ( provKeyTip == null || provKeyTip.Length == 0 )
					continue;

				if (this.IsReserved(provKeyTip[0]))
					continue;
				
				keyTip.Value = provKeyTip;
			}
		}

		private void InitializeKeyTipsUsingMnemonics()
		{
			for ( int i = 0; i < this.CurrentKeyTips.Count; i++ )
			{
				KeyTip keyTip = this.CurrentKeyTips[i];

				if ( keyTip.Value != null )
					continue;

				string validPrefix = this.GetValidAutoGeneratePrefix( keyTip.Provider );
				char mnemonic = keyTip.Provider.Mnemonic;

				if ( IsValidKeyTipChar( mnemonic ) && !this.IsReserved(mnemonic) )
					keyTip.Value = validPrefix + mnemonic;
			}
		}

		private void InitializeRemainingKeyTips()
		{
			for ( int i = 0; i < this.CurrentKeyTips.Count; i++ )
			{
				KeyTip keyTip = this.CurrentKeyTips[i];

				if ( keyTip.Value != null )
					continue;

				ToolBase tool = keyTip.Provider as ToolBase;

				// Auto-generated keytips do not apply to tools on the qat.
				if (tool != null && tool.IsOnQat)
					continue;

				string validPrefix = this.GetValidAutoGeneratePrefix(keyTip.Provider);

				if (validPrefix.Length == 0)
				{
					char c = this.GetNonReservedChar();

					if (c != '\0')
						validPrefix = c.ToString();
				}

				keyTip.Value = validPrefix;
			}
		}

		private static bool IsValidKeyTipChar( char c )
		{
			return char.IsLetterOrDigit( c );
		}



		private void RemoveInvalidKeyTips()
		{
			for ( int i = 0; i < this.CurrentKeyTips.Count; i++ )
			{
				KeyTip keyTip = this.CurrentKeyTips[i];

				if ( keyTip.Value != null )
					continue;

				// The index is stepped back after RemoveAt so the entry that moves into this slot
				// is not skipped.
				this.CurrentKeyTips.RemoveAt( i );
				i--;
			}
		}

		private void ResolveConflicts()
		{
			// Conflicts are resolved on a sorted clone, so the order of CurrentKeyTips is left as
			// it was. The KeyTip objects are shared with the clone, so value changes show up in
			// both.
			KeyTipCollection clonedKeyTips = this.CurrentKeyTips.Clone();
			
			int previousIndex = 0;
			
			// Iterate over each key tip and try to resolve conflicts.
			bool restart;

			do
			{
				restart = false;

				// Sort the cloned list of key tips.
				clonedKeyTips.Sort();

				// Start w/ the previous key tip since the next key tip may have been a conflict.
				ArrayList conflicts = null;

				// Adjacent pairs are compared after sorting, so equal values and prefix pairs sit
				// next to each other. Scanning restarts from previousIndex rather than zero
				// because entries before it were already checked and found free of conflicts.
				for ( int i = previousIndex; i < clonedKeyTips.Count - 1; i++ )
				{
					KeyTip keyTip1 = clonedKeyTips[i];
					KeyTip keyTip2 = clonedKeyTips[i + 1];

					if ( keyTip1.Value == keyTip2.Value )
					{
						if (conflicts == null)
							conflicts = new ArrayList();
						else
							conflicts.Clear();

						conflicts.Add(keyTip1);
						conflicts.Add(keyTip2);

						// This skips the two entries already added; the inner loop then gathers
						// any further entries that have the same value.
						i = i + 2;

						for (; i < clonedKeyTips.Count; i++)
						{
							KeyTip keyTip = clonedKeyTips[i];

							// Process over all matching keytips
							if (keyTip.Value != keyTip1.Value)
								break;

							// Add it to our list of conflicts
							conflicts.Add(keyTip);
						}

						// Suffix width comes from the largest index, counted from zero. With 10
						// conflicts, (10-1) gives width 1 and suffixes "1".."9", then "10" is
						// trimmed to "0". With 3 conflicts the suffixes are "1","2","3". Every
						// suffix has the same width, so one numbered value can never be a prefix
						// of another.
						int numLength = (conflicts.Count-1).ToString(CultureInfo.CurrentCulture).Length;
						string format = new string('0', numLength);

						// In the case of conflicts, all of the keytips to
						// which the value is the same will be uniquely numbered.
						for (int j = 0; j < conflicts.Count; j++)
						{
							KeyTip keyTip = (KeyTip)conflicts[j];
							string val = (j+1).ToString(format, CultureInfo.CurrentCulture);
							if (val.Length > numLength)
								val = val.Substring(val.Length - numLength);

							keyTip.Value += val;
						}

						// Appending suffixes changes values and so the sort order. The list is
						// sorted again and the scan restarts so that new prefix clashes with other
						// values are found.
						restart = true;
						break;
					}
					else if ( keyTip2.Value.StartsWith( keyTip1.Value ) )
					{
						// We need to tack on a 1 and then recheck all of the values to
						// make sure we don't conflict with any other pattern.
						keyTip1.Value += 1.ToString( CultureInfo.CurrentCulture );
						restart = true;
						break;
					}

					previousIndex = i + 1;
				}
			} while ( restart == true );
		}

		private void ReuseKeyTipsInParent()
		{
			if ( this.parentKeyTips == null || this.parentKeyTips.Count == 0 )
				return;

			// Only the nearest parent level is consulted, and only tips that still have no value
			// are filled in.
			KeyTipCollection parentKeyTips = this.parentKeyTips.Peek() as KeyTipCollection;

			if ( parentKeyTips == null )
				return;

			for ( int i = 0; i < this.CurrentKeyTips.Count; i++ )
			{
				KeyTip keyTip = this.CurrentKeyTips[i];

				if ( keyTip.Value != null )
					continue;

				KeyTip parentKeyTip = parentKeyTips.Search( keyTip.Provider );

				if ( parentKeyTip != null )
					keyTip.Value = parentKeyTip.Value;
			}
		}

		private void ShowKeyTipsInContainer( IKeyTipContainer container )
		{
			this.ShowKeyTipsInContainer(container, true);
		}

		private void ShowKeyTipsInContainer( IKeyTipContainer container, bool showKeyTipWindow )
		{
			// Remember the current container so we can back into it.
			if ( this.currentKeyTipContainer != null )
			{
				this.ParentContainers.Push( this.currentKeyTipContainer );
				this.ParentKeyTips.Push( this.currentKeyTips );
				this.ParentReservedKeyTips.Push( this.reservedKeyTips );
				this.ActivatedKeyTips.Push( this.currentActivateKeyTip );

				this.currentKeyTips = null;
				this.reservedKeyTips = null;

				// If we create a sort of recursion between the Activate* methods
				// then we could not find the correct key tip provider. As such
				// we need keep track of the currently activated key tip so we
				// can initial the provider pending.
				this.currentActivateKeyTip = null;
			}

			this.currentKeyTipContainer = container;

			// Create the key tips.
			this.CreateKeyTipsForContainer( this.currentKeyTipContainer );

			this.ShowKeyTipsInCurrentContainer(showKeyTipWindow);
		}

		private void ShowKeyTipsInCurrentContainer()
		{
            this.ShowKeyTipsInCurrentContainer(true);
		}
		private void ShowKeyTipsInCurrentContainer(bool showKeyTipWindow)
		{
			// Clear out any characters already pressed.
			this.currentKeyTipValue = string.Empty;

            // Typed characters are cleared even when the window is not shown, so a pending show
            // starts from an empty value.
            if (!showKeyTipWindow)
                return;

			// Show/Init the window and force the display update.
			if ( this.keyTipForm == null )
				this.keyTipForm = new KeyTipForm( this );
			else
				this.keyTipForm.RefreshVisibleKeyTips();

			// No subsequent showing is necessary since the visibility
			// is determined during RefreshVisibleKeyTips.
			this.keyTipForm.Show();
		}

		#endregion Private interface

		#region Internal interface

		public int CurrentContainerLevel
		{
			get
			{
				return this.parentContainers != null ? this.parentContainers.Count : 0;
			}
		}

		public KeyTipCollection CurrentKeyTips
		{
			get
			{
				if ( this.currentKeyTips == null )
					this.currentKeyTips = new KeyTipCollection( this );

				return this.currentKeyTips;
			}
		}

		public string CurrentKeyTipValue
		{
			get
			{
				return this.currentKeyTipValue;
			}
		}

		public bool DisplayingToolTip
		{
			get { return this.displayingToolTip; }
			set { this.displayingToolTip = value; }
		}

		public bool IsActive
		{
			get
			{
				return this.currentKeyTipContainer != null;
			}
		}

		public bool IsShowPending
		{
			get
			{
				return this.showKeyTipsTimer != null && this.showKeyTipsTimer.Enabled;
			}
		}

		public IKeyTipProvider ProviderPendingActivation
		{
			get
			{
				return this.providerPendingActivation;
			}
		}

		private Timer ShowKeyTipsTimer
		{
			get
			{
				if (this.showKeyTipsTimer == null)
				{
					this.showKeyTipsTimer = Utilities.CreateTimer();
					this.showKeyTipsTimer.Interval = KeyTipManager.ShowDelay;
					this.showKeyTipsTimer.Tick += new EventHandler(OnShowKeyTipsTimerTick);
				}

				return this.showKeyTipsTimer;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				return this.toolbarsManager;
			}
		}

		#endregion Internal interface

		#region Private Properties

		private Stack ActivatedKeyTips
		{
			get
			{
				if (this.activatedKeyTips == null)
					this.activatedKeyTips = new Stack();

				return this.activatedKeyTips;
			}
		}

		private Stack ParentContainers
		{
			get
			{
				if ( this.parentContainers == null )
					this.parentContainers = new Stack();

				return this.parentContainers;
			}
		}

		private Stack ParentKeyTips
		{
			get
			{
				if ( this.parentKeyTips == null )
					this.parentKeyTips = new Stack();

				return this.parentKeyTips;
			}
		}

		private Stack ParentReservedKeyTips
		{
			get
			{
				if ( this.parentReservedKeyTips == null )
					this.parentReservedKeyTips = new Stack();

				return this.parentReservedKeyTips;
			}
		}

		#endregion Private Properties

		#region Event Handling

		private void OnShowKeyTipsTimerTick( object sender, EventArgs e )
		{
			// The tips are only shown on the timer tick if none are showing and the form is
			// active. The timer is always stopped afterwards, so it fires once for each
			// ShowKeyTipsAfterDelay.
			if ( !this.IsActive && this.ToolbarsManager.IsFormActiveInternal )
			{
				this.ShowKeyTips();

				// Set this flag to true because we have to prevent the ui elements
				// from removing the keytips as a result of notifications that it is
				// losing focus due to the show keytips activating
				this.ignoreNextHiding = true;
			}

			this.ShowKeyTipsTimer.Enabled = false;
		}

		#endregion Event Handling

		#region ReservedMnemonicKeyTipProvider Class

		/// <summary>
		/// Stands in for a menu-bar tool's mnemonic. A popup tool opens as a container of its
		/// sub-items' mnemonics and shows the reserved tooltip. Any other tool is clicked and
		/// closes the key tips.
		/// </summary>
		private class ReservedMnemonicKeyTipProvider : IKeyTipProvider, IKeyTipContainer
		{
			#region Member Variables

			private ToolBase tool;
			private bool isMenuTool;
			private string keyTipValue;
			private KeyTipManager manager;

			#endregion Member Variables

			#region Constructor

			public ReservedMnemonicKeyTipProvider( ToolBase tool, char mnemonic, KeyTipManager manager )
			{
				this.tool = tool;
				this.keyTipValue = mnemonic.ToString();
				this.manager = manager;

                this.isMenuTool = tool is PopupToolBase;
			}

			#endregion Constructor

			#region Implementation of IKeyTipProvider

			public bool Activate()
			{
				// Popup shows the reserved key tip info of its subitems. Other tool
				// types invoke tool click to activate the tool itself.
				if ( this.isMenuTool )
					this.manager.DisplayReservedMnemonicToolTip();
				else
					tool.OnToolClick();

				return true;
			}

			public ContentAlignment Alignment
			{
				get { return ContentAlignment.TopLeft; }
			}

			public string AutoGeneratePrefix
			{
				get { return null; }
			}

			public string Caption
			{
				get { return null; }
			}

			public bool DeactivateParentContainersOnActivate
			{
				get { return !this.isMenuTool; }
			}

			public bool Equals( IKeyTipProvider provider )
			{
				return object.ReferenceEquals( provider, this );
			}

			public IKeyTipContainer GetContainer()
			{
				return this.isMenuTool ? (IKeyTipContainer)this : null;
			}

			public bool IsEnabled
			{
				get
				{
					return this.tool.EnabledResolved;
				}
			}

			/// <summary>
			/// Indicates whether the element is visible.
			/// </summary>
			public bool IsVisible
			{
				// This always returns false, so reserved providers are never drawn as key tips.
				// Their only visible result is the tooltip.
				get { return false; }
			}

			public string KeyTipValue
			{
				get { return this.keyTipValue; }
			}

			public Point Location
			{
				get { return Point.Empty; }
			}

			public char Mnemonic
			{
				get { return '\0'; }
			}

			#endregion Implementation of IKeyTipProvider

			#region Implementation of IKeyTipContainer

			public void Deactivate()
			{
			}

			public IKeyTipProvider[] GetKeyTipProviders()
			{
				if ( !this.isMenuTool )
					return new IKeyTipProvider[0];

				ArrayList array = new ArrayList();

				// Only sub-items that are ToolBase and have a mnemonic character are kept. Each
				// one becomes another reserved provider, so deeper menus follow the same rules.
				foreach ( IKeyTipProvider provider in ((IKeyTipContainer)this.tool).GetKeyTipProviders() )
				{
					ToolBase subTool = provider as ToolBase;

					if ( subTool != null )
					{
						char c = Utilities.GetFirstMnemonicChar( subTool.CaptionResolved );

						if ( c != '\0' )
							array.Add( new ReservedMnemonicKeyTipProvider( subTool, c, this.manager ) );
					}
				}

				return (IKeyTipProvider[])array.ToArray( typeof( IKeyTipProvider ) );
			}

			public bool ReuseParentKeyTips
			{
				get { return false; }
			}

			#endregion Implementation of IKeyTipContainer
		}

		#endregion ReservedMnemonicKeyTipProvider Class
	}
}
