/*
 * Base form for tabbed wizards. Subclasses add tabs to mUltraTabControl, and the Back, Next and
 * Cancel buttons sit on the shared controls page so they appear on every tab. Back and Next first
 * ask ValidateTab about the current tab and then move one tab. On the last tab, Next calls
 * WizardFinish, which sets OK and closes the form. A tab change hides Back on the first tab and
 * relabels Next on the last one. Subclasses customise the wizard by overriding ValidateTab,
 * WizardFinish, Next_Click and GetHelpString.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TalraBex.Utils.Trace;
using TalraBex.Language;

using Infragistics.Win.UltraWinTabControl;

namespace TalraBex.Dialogues{
	/// <summary>
	/// Base form for tabbed wizard dialogues.
	/// </summary>
	public class WizardBase : System.Windows.Forms.Form{

		/// <summary>
		/// Protected so derived wizards can reposition the buttons, relabel them or enable and
		/// disable them.
		/// </summary>
		protected System.Windows.Forms.Button btnBack;
		protected System.Windows.Forms.Button btnNext;
		protected System.Windows.Forms.Button btnCancel;

		protected UltraTabControl mUltraTabControl;
		/// <summary>
		/// Holds the buttons so the tab control shows them on every tab instead of only one.
		/// </summary>
		protected UltraTabSharedControlsPage mSharedControlsPage;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		protected System.ComponentModel.Container components = null;

		public WizardBase(){

			Trace.Write( eTraceLevel.METHOD_ENTRY, "WizardBase - WizardBase" );
			InitializeComponent();

			// Handlers are attached after InitializeComponent because the controls only exist from
			// that point.
			mUltraTabControl.SelectedTabChanged
				+= new SelectedTabChangedEventHandler( this.UltraTabControl_SelectedTabChanged );

			this.btnBack.Click += new EventHandler( this.Back_Click );
			this.btnNext.Click += new EventHandler( this.Next_Click );

			// Next starts with the same label, 4233, that non-last tabs use; the finish label is
			// applied only when SelectedTabChanged fires.
			this.btnBack.Text = StringCache.Instance[4232];
			this.btnNext.Text = StringCache.Instance[4233];
			this.btnCancel.Text = StringCache.Instance[4234];

			Trace.Write( eTraceLevel.METHOD_EXIT, "WizardBase - WizardBase" );
		}

		#region Windows-Generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.mUltraTabControl = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.mSharedControlsPage = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).BeginInit();
			this.mUltraTabControl.SuspendLayout();
			this.mSharedControlsPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// mUltraTabControl
			// 
			this.mUltraTabControl.Controls.Add(this.mSharedControlsPage);
			this.mUltraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mUltraTabControl.Location = new System.Drawing.Point(0, 0);
			this.mUltraTabControl.Name = "mUltraTabControl";
			this.mUltraTabControl.SharedControls.AddRange(new System.Windows.Forms.Control[] {
																								 this.btnCancel,
																								 this.btnNext,
																								 this.btnBack});
			this.mUltraTabControl.SharedControlsPage = this.mSharedControlsPage;
			this.mUltraTabControl.Size = new System.Drawing.Size(492, 386);
			this.mUltraTabControl.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
			this.mUltraTabControl.TabIndex = 0;
			// 
			// mSharedControlsPage
			// 
			this.mSharedControlsPage.Controls.Add(this.btnCancel);
			this.mSharedControlsPage.Controls.Add(this.btnNext);
			this.mSharedControlsPage.Controls.Add(this.btnBack);
			this.mSharedControlsPage.Location = new System.Drawing.Point(0, 0);
			this.mSharedControlsPage.Name = "mSharedControlsPage";
			this.mSharedControlsPage.Size = new System.Drawing.Size(492, 386);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(388, 350);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(78, 26);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// btnNext
			// 
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnNext.Location = new System.Drawing.Point(300, 350);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(78, 26);
			this.btnNext.TabIndex = 1;
			this.btnNext.Text = "Next >";
			// 
			// btnBack
			// 
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBack.Location = new System.Drawing.Point(212, 350);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(78, 26);
			this.btnBack.TabIndex = 0;
			this.btnBack.Text = "< Back";
			// 
			// WizardBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(492, 386);
			this.Controls.Add(this.mUltraTabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardBase";
			this.ShowInTaskbar = false;
			this.Text = "WizardBase";
			((System.ComponentModel.ISupportInitialize)(this.mUltraTabControl)).EndInit();
			this.mUltraTabControl.ResumeLayout(false);
			this.mSharedControlsPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Gets the help topic for the wizard.
		/// </summary>
		/// <returns>Help topic file name not including the extension.</returns>
		public virtual string GetHelpString(){
		
			// The empty default means the wizard gives no help topic unless a subclass overrides
			// this.
			return "";
		}

		#region Event Handlers
		protected void UltraTabControl_SelectedTabChanged
			(object sender, SelectedTabChangedEventArgs e){

			Trace.Write( eTraceLevel.METHOD_ENTRY, "WizardBase - UltraTabControl_SelectedTabChanged" );
			if( e.Tab.Index == 0 )
				btnBack.Visible = false;
			else btnBack.Visible = true;

			// With 3 tabs, index 2 gets label 4237 and indexes 0 and 1 get 4233; a single-tab
			// wizard hides Back and shows 4237 at once.
			if( e.Tab.Index >= mUltraTabControl.Tabs.Count - 1 )
				btnNext.Text = StringCache.Instance[4237];
			else btnNext.Text = StringCache.Instance[4233];

			Trace.Write( eTraceLevel.METHOD_EXIT, "WizardBase - UltraTabControl_SelectedTabChanged" );
		}

		protected void Back_Click( object sender, EventArgs e ){
		
			Trace.Write( eTraceLevel.METHOD_ENTRY, "WizardBase - Back_Click" );
			int selectedTabIndex = mUltraTabControl.SelectedTab.Index;
			// Going back also needs the current tab to validate, so a ValidateTab override that
			// returns false blocks Back as well as Next.
			if( this.ValidateTab( selectedTabIndex ) &&
				selectedTabIndex > 0 ){
			
				mUltraTabControl.SelectedTab =
					mUltraTabControl.Tabs[ selectedTabIndex - 1 ];
			}
			Trace.Write( eTraceLevel.METHOD_EXIT, "WizardBase - Back_Click" );
		}

		protected virtual void Next_Click( object sender, EventArgs e ){
		
			Trace.Write( eTraceLevel.METHOD_ENTRY, "WizardBase - Next_Click" );
			int selectedTabIndex = mUltraTabControl.SelectedTab.Index;

			// With 3 tabs, indexes 0 and 1 advance and index 2 calls WizardFinish; a failed
			// validation leaves the tab unchanged.
			if( this.ValidateTab( selectedTabIndex ) == true )	{
				//If we are not on the last tab yet - 'Continue'.
				if( selectedTabIndex < mUltraTabControl.Tabs.Count - 1 ){
				
					mUltraTabControl.SelectedTab =
						mUltraTabControl.Tabs[ selectedTabIndex + 1 ];
				}
				else if( selectedTabIndex == mUltraTabControl.Tabs.Count - 1 ){

					this.WizardFinish();
				}	
			}
			Trace.Write( eTraceLevel.METHOD_EXIT, "WizardBase - Next_Click" );
		}

		/// <summary>
		/// Accepts every tab by default; subclasses override this to keep the user on a tab with
		/// invalid input.
		/// </summary>
		protected virtual bool ValidateTab( int xiTabIndex ){		
		
			Trace.Write( eTraceLevel.METHOD_ENTRY, "WizardBase - ValidateTab" );

			Trace.Write( eTraceLevel.METHOD_EXIT, "WizardBase - ValidateTab" );
			return true;
		}

		protected virtual void WizardFinish(){
			
			Trace.Write( eTraceLevel.METHOD_ENTRY, "WizardBase - WizardFinish" );
				
			// Setting OK ends a ShowDialog call, and Close also ends the form if it was shown
			// modeless.
			this.DialogResult = DialogResult.OK;
			this.Close();

			Trace.Write( eTraceLevel.METHOD_EXIT, "WizardBase - WizardFinish" );
		}
		#endregion
	}
}
