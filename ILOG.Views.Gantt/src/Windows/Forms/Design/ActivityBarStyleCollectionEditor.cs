/*
 * Opens a modal dialog for editing a collection of activity bar styles and applies the result back
 * to the edited collection.
 */
namespace ILOG.Views.Gantt.Windows.Forms.Design {
  using System;
  using System.ComponentModel;
  using System.CodeDom;
  using System.ComponentModel.Design.Serialization;
  using System.Drawing.Design;
  using System.Windows.Forms;
  using System.Windows.Forms.Design;

  internal class ActivityBarStyleCollectionEditor : UITypeEditor {

    private ActivityBarStylesDialog editor;

    /// <include file='Doc/ActivityBarStyleCollection/ctor1/*' path='Gantt/ActivityBarStyleCollection/ctor1/*' />
    public ActivityBarStyleCollectionEditor() {
    }

    public override object EditValue(
      ITypeDescriptorContext context,
      IServiceProvider provider,
      object value) {

      if (provider != null) {
        IWindowsFormsEditorService editorService =
          (IWindowsFormsEditorService)provider.GetService(
          typeof(IWindowsFormsEditorService));
        if (editorService != null) {
          // The dialog is created on first use and reused for later edits by this editor.
          if (editor == null)
            editor = new ActivityBarStylesDialog();

          ActivityBarStyleCollection coll =
            (ActivityBarStyleCollection) value;

          editor.Styles = coll;

          if (editorService.ShowDialog(editor) == DialogResult.OK) {
            if (context != null) {
              // If the change notification is refused, the edit is dropped. Otherwise the new
              // styles are applied through GanttSheet and the change is announced.
              if (context.OnComponentChanging()) {
                GanttSheet.SetDesignTimeBarStyles(
                  context.Instance,
                  coll,
                  editor.Styles);
                context.OnComponentChanged();
              }
            }
            else coll.Set(editor.Styles);
          }

          // The same collection instance is returned, whether or not it changed.
          return coll;
        }
      }

      // Returns null when no provider or editor service is available.
      return null;
    }

    public override UITypeEditorEditStyle GetEditStyle(
      ITypeDescriptorContext context) {
      return UITypeEditorEditStyle.Modal;
    }
  } // ActivityBarStyleCollectionEditor
}
