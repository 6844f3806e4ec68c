/*
 * Guards the design-time collection editor for time scale rows so that rows can only be edited
 * while the owning TimeScale uses the Manual row policy. Otherwise editing is left to the standard
 * collection editor.
 */
namespace ILOG.Views.Gantt.Windows.Forms
{
  using System;
  using System.ComponentModel;
  using System.ComponentModel.Design;

  internal class TimeScaleRowCollectionEditor: CollectionEditor
  {
    #region Methods

    public TimeScaleRowCollectionEditor(Type type):base(type)
    {
    }
    public override object EditValue(ITypeDescriptorContext context,
                                     IServiceProvider provider,
                                     object value)
    {
      TimeScaleRowCollection collection = value as TimeScaleRowCollection;
      // A value that is not a row collection, or one with no owning TimeScale, skips this check
      // and goes straight to the base editor.
      if (collection != null && collection.TimeScale != null &&
          collection.TimeScale.RowPolicy != TimeScaleRowPolicy.Manual)
      {
        throw new NotSupportedException("Cannot modify rows of a TimeScale if RowPolicy is not Manual.");
      }
      return base.EditValue(context, provider, value);
    }

    #endregion
  }
}
