/*
 * Binds the shared modal collection editor to four data kinds: each subclass only supplies the
 * type (activity, resource, constraint or reservation) that the base editor hands to its dialog.
 */
using System;
using System.ComponentModel.Design.Serialization;

namespace ILOG.Views.Gantt.Data.Design {
  /// <exclude/>
  internal class BaseActivityPropertyDescriptorCollectionEditor: 
    CustomPropertyDescriptorCollectionEditor {
    /// <summary>
    /// Used only once per editor instance, because the dialog that receives this type is built on
    /// the first edit and then reused.
    /// </summary>
    protected override Type GetPropertyBaseType() {
      return typeof(BaseActivity);
    }
  }

  /// <exclude/>
  internal class BaseResourcePropertyDescriptorCollectionEditor:
    CustomPropertyDescriptorCollectionEditor {
    protected override Type GetPropertyBaseType() {
      return typeof(BaseResource);
    }
  }

  /// <exclude/>
  internal class BaseConstraintPropertyDescriptorCollectionEditor:
    CustomPropertyDescriptorCollectionEditor {
    protected override Type GetPropertyBaseType() {
      return typeof(BaseConstraint);
    }
  }

  /// <exclude/>
  internal class BaseReservationPropertyDescriptorCollectionEditor:
    CustomPropertyDescriptorCollectionEditor {
    protected override Type GetPropertyBaseType() {
      return typeof(BaseReservation);
    }
  }
}
