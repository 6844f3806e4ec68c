using System;
using System.ComponentModel;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Title
{
	/// <summary>
	/// Summary description for TitleControl.
	/// </summary>
	public abstract class TitleControlBase : UserControl
	{
		#region Attributes
		/// <summary>
		/// Keep track of last state entered
		/// </summary>
		private eDataModelItemType mPreviousState;
		#endregion
		#region Controls

		private System.ComponentModel.Container components = null;
		#endregion
		#region Abstract Methods
		/// <summary>
		/// DetermineLayout and RefreshFromData must be supplied by each derived title.
		/// </summary>
		public abstract void DetermineLayout();
		public abstract void RefreshFromData();

		#endregion
		#region Constructors
		public TitleControlBase()
		{
			Trace.Write(eTraceLevel.Details, "Entry: TitleControlBase.TitleControlBase()");

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Trace.Write(eTraceLevel.Details, "Exit: TitleControlBase.TitleControlBase()");
		}
		#endregion
		#region State management
		/// <summary>
		/// While a title has focus, ControlAccepts is set to None so that selection requests are
		/// refused. The previous value is saved here and restored in OnLeave.
		/// </summary>
		protected override void OnEnter(EventArgs e)
		{
			// all title controls do not accept selection requests
			mPreviousState = ApplicationStateManager.Instance.ControlAccepts;
			ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.None;
			base.OnEnter(e);
		}
		/// <summary>
		/// Restores the saved value. If OnEnter did not run first, this writes the field's default
		/// value.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			ApplicationStateManager.Instance.ControlAccepts = mPreviousState;
			base.OnLeave(e);
		}
		#endregion
		#region Properties
		/// <summary>
		/// Explorer unless a derived class overrides it.
		/// </summary>
		public virtual eTitleType TitleType
		{
			get
			{
				Trace.Write(eTraceLevel.Internals, "Get the property TitleType");
				return eTitleType.Explorer;
			}
		}

		#endregion
		#region Destructor
		/// <summary>
		/// Disposes the designer container before the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Trace.Write(eTraceLevel.Details, "Entry: TitleControlBase.Dispose()");

			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);

			Trace.Write(eTraceLevel.Details, "Exit : TitleControlBase.Dispose()");
		}
		#endregion
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Trace.Write(eTraceLevel.Details, "Entry: TitleControlBase.InitializeComponent()");

			components = new System.ComponentModel.Container();

			Trace.Write(eTraceLevel.Details, "Exit : TitleControlBase.InitializeComponent()");
		}
		#endregion
	}
}
