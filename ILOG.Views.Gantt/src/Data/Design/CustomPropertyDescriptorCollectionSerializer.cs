/*
 * Controls how a custom property descriptor collection is written to and read from designer code.
 * Deserialization is handed to the serializer registered for the collection's base type. Serialize
 * emits an Add call on an expression referring to the collection for each CustomPropertyDescriptor
 * and returns these calls as a statement list.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.CodeDom;

namespace ILOG.Views.Gantt.Data.Design { 
  /// <exclude/>
  internal class CustomPropertyDescriptorCollectionSerializer: 
    CodeDomSerializer {
    
    public override object Deserialize(
      IDesignerSerializationManager manager, object codeDomObject) {
      CodeDomSerializer baseSerializer = (CodeDomSerializer)manager.GetSerializer(
        typeof(CustomPropertyDescriptorCollection).BaseType, 
        typeof(CodeDomSerializer));
      return baseSerializer.Deserialize(manager, codeDomObject);
    }
    
    public override object Serialize(
      IDesignerSerializationManager manager, object value) {
      CodeDomSerializer baseSerializer = (CodeDomSerializer)manager.GetSerializer(
        typeof(CustomPropertyDescriptorCollection).BaseType, 
        typeof(CodeDomSerializer));
      CodeStatementCollection statements = new CodeStatementCollection();
      CustomPropertyDescriptorCollection descriptors = (CustomPropertyDescriptorCollection)value;
      CodeExpression collection = SerializeToReferenceExpression(manager, value);
      // Descriptors that are not CustomPropertyDescriptor produce no statement.
      foreach (PropertyDescriptor desc in descriptors) {
        CustomPropertyDescriptor customDesc = desc as CustomPropertyDescriptor;
        if (customDesc != null) {
          CodePrimitiveExpression s = new CodePrimitiveExpression(desc.Name);
          CodeTypeOfExpression returnType = new CodeTypeOfExpression(customDesc.PropertyType);
          // A primitive default becomes a literal cast to the property type, so an int property
          // named Level with default 0 yields collection.Add("Level", typeof(int), ((int)(0))).
          // The serialization manager turns any other default into an expression.
          CodeExpression propertyDefaultValue = customDesc.PropertyType.IsPrimitive ?
            (CodeExpression)new CodeCastExpression(
            customDesc.PropertyType, new CodePrimitiveExpression(customDesc.DefaultValue)) :
            SerializeToExpression(manager, customDesc.DefaultValue);
          CodeMethodInvokeExpression addMethod = new CodeMethodInvokeExpression();
          addMethod.Method = new CodeMethodReferenceExpression(collection, "Add");
          addMethod.Parameters.Add(s);
          addMethod.Parameters.Add(returnType);
          addMethod.Parameters.Add(propertyDefaultValue);
          statements.Add(new CodeExpressionStatement(addMethod));
        }
      }
      return statements;
    }
  }
}
