/*
 * Edits a custom property descriptor collection in a modal dialog at design time. EditValue builds
 * the dialog on first use and keeps it for later edits. It loads the dialog with the current
 * collection, and on OK copies the dialog's descriptors back into that same collection, with
 * change notifications when a context exists.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Design = System.Windows.Forms.Design;

namespace ILOG.Views.Gantt.Data.Design {
  /// <exclude/>
  internal abstract class CustomPropertyDescriptorCollectionEditor:
    UITypeEditor {

    private CustomPropertyDescriptorDialog editor = null;

    protected abstract Type GetPropertyBaseType();

    public override object EditValue(
      ITypeDescriptorContext context, IServiceProvider provider, object value) {
      // Without a provider or a Windows Forms editor service the dialog cannot be shown, so null
      // is returned.
      if (provider != null) {
        IWindowsFormsEditorService svc = (IWindowsFormsEditorService)provider.GetService(
          typeof(IWindowsFormsEditorService));
        if (svc != null) {
          if (editor == null) {
            editor = new CustomPropertyDescriptorDialog(GetPropertyBaseType());
          }
          CustomPropertyDescriptorCollection descriptors = (CustomPropertyDescriptorCollection)value;
          editor.PropertyDescriptorCollection = descriptors;
          if (svc.ShowDialog(editor) == DialogResult.OK) {
            if (context != null) {
              // If OnComponentChanging returns false, the edit is dropped and the collection keeps
              // its old contents.
              if (context.OnComponentChanging()) {
                // Clearing and then re-adding updates the collection in place, so the returned
                // object is the instance that came in, even on Cancel.
                descriptors.Clear();
                CustomPropertyDescriptorCollection newDescriptors = editor.PropertyDescriptorCollection;
                foreach(PropertyDescriptor desc in newDescriptors) {
                  descriptors.Add(desc);
                }
                context.OnComponentChanged();
              }
            } else {
                descriptors.Clear();
                CustomPropertyDescriptorCollection newDescriptors = editor.PropertyDescriptorCollection;
                foreach(PropertyDescriptor desc in newDescriptors) {
                  descriptors.Add(desc);
                }
            }
          }
          return descriptors;
        }
      }
      return null;
    }

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
      return UITypeEditorEditStyle.Modal;
    }

  }
}
