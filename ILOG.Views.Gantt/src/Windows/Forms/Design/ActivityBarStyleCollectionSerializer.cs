/*
 * Writes an activity bar style collection into designer code in three steps. First comes a
 * reassignment of GanttSheet.PercentCursor for each style that uses it, then Clear on the
 * collection, then one AddRange with all the styles. Reading the code back is handed to the
 * serializer registered for the collection's base type.
 */
namespace ILOG.Views.Gantt.Windows.Forms.Design {
  using System;
  using System.Collections;
  using System.CodeDom;
  using System.ComponentModel.Design.Serialization;
  using System.Drawing.Design;
  using System.Windows.Forms.Design;

  internal class ActivityBarStyleCollectionSerializer :
    CodeDomSerializer {

    /// <include file='Doc/ActivityBarStyleCollection/ctor0/*' path='Gantt/ActivityBarStyleCollection/ctor0/*' />
    public ActivityBarStyleCollectionSerializer() {}

    public override object Deserialize(
      IDesignerSerializationManager manager,
      object codeDomObject) {

      CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(
        typeof(ActivityBarStyleCollection).BaseType,
        typeof(CodeDomSerializer));

      return serializer.Deserialize(manager, codeDomObject);
    }

    public override object Serialize(
      IDesignerSerializationManager manager,
      object value) {

      CodeStatementCollection statements = new CodeStatementCollection();
      ActivityBarStyleCollection styles =(ActivityBarStyleCollection)value;

      ArrayList expressions = new ArrayList(styles.Count);
      int resetIndex = 0;

      foreach (ActivityBarStyle style in styles) {
        CodeExpression expression =
          SerializeToExpression(manager, style);

        if (expression != null) {
          // If ToPropertyCursor is not initialized by the user, set it to
          // GanttSheet.PercentCursor to have it reflect the GanttSheet.PercentCursor,
          // because PercentCursor is a non-constant value.
          if (style.ToPropertyCursor == GanttSheet.PercentCursor) {
            CodeFieldReferenceExpression fieldRef =
              new CodeFieldReferenceExpression(
              new CodeTypeReferenceExpression(
              typeof(GanttSheet)),
              "PercentCursor");

            CodePropertyReferenceExpression styleRef =
              new CodePropertyReferenceExpression(
              expression,
              "ToPropertyCursor");

            CodeAssignStatement assign =
              new CodeAssignStatement(
              styleRef,
              fieldRef);
            // resetIndex counts the PercentCursor assignments so that Clear can be placed right
            // after them.
            resetIndex++;
            statements.Add(assign);
          }
          expressions.Add(expression);
        }
      }

      CodeExpression refObject = SerializeToReferenceExpression(
        manager,
        value);

      // A reference of the form X.P.P, with the same property name twice, is shortened to X.P.
      if (refObject is CodePropertyReferenceExpression) {
        CodePropertyReferenceExpression propRef =
          (refObject as CodePropertyReferenceExpression);

        if ((propRef.TargetObject is CodePropertyReferenceExpression)) {
          CodePropertyReferenceExpression targetPropRef =
            (propRef.TargetObject as CodePropertyReferenceExpression);
          if (propRef.PropertyName == targetPropRef.PropertyName) {
            refObject = propRef.TargetObject;
          }
        }
      }

      // An empty collection emits no AddRange, leaving only Clear.
      if (expressions.Count > 0) {
        CodeArrayCreateExpression arrayCreate = new
          CodeArrayCreateExpression();
        arrayCreate.CreateType = new CodeTypeReference(
          typeof(ActivityBarStyle));

        foreach (CodeExpression expression in expressions)
          arrayCreate.Initializers.Add(expression);

        CodeMethodInvokeExpression invoke = new CodeMethodInvokeExpression();
        invoke.Method = new CodeMethodReferenceExpression(refObject, "AddRange");
        invoke.Parameters.Add(arrayCreate);
        statements.Add(new CodeExpressionStatement(invoke));
      }

      if (refObject != null) {
        CodeMethodInvokeExpression invoke =
          new CodeMethodInvokeExpression(refObject, "Clear");

        CodeExpressionStatement clear = new CodeExpressionStatement(invoke);
        // Example: three styles, two of them using PercentCursor, give [assign, assign, AddRange].
        // Inserting at index 2 yields [assign, assign, Clear, AddRange], so the collection is
        // emptied just before it is refilled.
        statements.Insert(resetIndex, clear);
      }

      return statements;
    }
  } // ActivityBarStyleCollectionSerializer
}
