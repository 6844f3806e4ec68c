// Stand-in for Infragistics' UltraWinSchedule: IEmbeddableEditorOwner, what a schedule control offers to
// the in-place editing of its activities, and UltraScheduleControlBaseEmbeddableEditorOwner, the editor
// owner that hands an activity's text to the editors and back. Written from UltraWinSchedule's callers
// (UltraMonthViewSingleBase implements the interface explicitly, the UI elements call it).
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSpellChecker;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial interface IEmbeddableEditorOwner
	{
		string GetActivityText(IEditableActivity activity);
		EmbeddableEditorBase GetEditor(IEditableActivity activity);
		bool IsActivityMultiline(IEditableActivity activity);
		bool IsActivityInEditMode(IEditableActivity activity);
		bool ExitEditMode(bool forceExit, bool applyChanges);
		void EnterEditModeOnActivity(IEditableActivity activity, EmbeddableUIElementBase embeddableElement);
		void ResolveEditAppearance(IEditableActivity activity, bool isInEditMode, ref AppearanceData appearance, ref AppearancePropFlags requestedProps);
		bool IsInEditMode { get; }
		bool IsKeyMapped(Keys keyData);
		bool OnEditorBeforeEnterEditMode(EmbeddableEditorBase editor, IEditableActivity activity);
		void OnActivityDoubleClick(IEditableActivity activity);
		bool WrapActivityText(IEditableActivity activity);
		IUltraSpellChecker GetSpellChecker(IEditableActivity activity);
		IEditableActivity ActivityInEditMode { get; }
	}

	internal partial class UltraScheduleControlBaseEmbeddableEditorOwner
	{
		private UltraScheduleControlBase control;

		public UltraScheduleControlBaseEmbeddableEditorOwner(UltraScheduleControlBase control)
		{
			this.control = control;
		}

		/// <summary>The schedule control whose activities are edited.</summary>
		internal UltraScheduleControlBase ScheduleControl
		{
			get { return this.control; }
		}

		private IEmbeddableEditorOwner EditorInfoProvider
		{
			get { return this.control != null ? this.control.EditorInfoProvider : null; }
		}

		/// <summary>The value an editor shows for an activity (the owner context): the activity's text.</summary>
		public override object GetValue(object ownerContext)
		{
			IEditableActivity activity = ownerContext as IEditableActivity;
			IEmbeddableEditorOwner provider = this.EditorInfoProvider;

			if (activity == null || provider == null)
				return null;

			return provider.GetActivityText(activity);
		}

		/// <summary>A double-click on an activity's editor goes to the control, which acts on the activity (the appointment dialog).</summary>
		public override void OnEditorDoubleClick(EmbeddableUIElementBase embeddableElem, EmbeddableClickEventArgs e)
		{
			IEditableActivity activity = embeddableElem == null ? null : embeddableElem.OwnerContext as IEditableActivity;
			IEmbeddableEditorOwner provider = this.EditorInfoProvider;

			if (activity != null && provider != null)
				provider.OnActivityDoubleClick(activity);
		}

		public override Control GetControl(object ownerContext)
		{
			return this.control;
		}

		public override bool IsEnabled(object ownerContext)
		{
			return this.control != null && this.control.Enabled;
		}

		public override bool IsKeyMapped(Keys keyData, EmbeddableUIElementBase element)
		{
			IEmbeddableEditorOwner provider = this.EditorInfoProvider;

			return provider != null && provider.IsKeyMapped(keyData);
		}

		public override bool DesignMode
		{
			get { return this.control != null && this.control.IsDesignMode; }
		}
	}
}
