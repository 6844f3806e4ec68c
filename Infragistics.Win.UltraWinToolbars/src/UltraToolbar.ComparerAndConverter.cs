/*
 * Provides two helpers nested in UltraToolbar. The first is a comparer that orders toolbars by
 * dock position, then docked row, then docked column. The second is a type converter that lets
 * designer code serialization recreate a toolbar by calling its one-string constructor with the
 * toolbar's key.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Reflection;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbar Class
	public partial class UltraToolbar
	{
		#region ToolbarDockPositionComparer

		#region ToolbarDockPositionComparer class
		
		/// <summary>
		/// Comparing DockedPosition first keeps all toolbars of one dock position together, and
		/// only then do row and column break ties.
		/// </summary>
		internal class ToolbarDockPositionComparer : IComparer
		{
			#region IComparer Members

			/// <summary>
			/// Example: toolbars at (Top, row 0, column 2) and (Top, row 0, column 1) tie on
			/// position and row, so column decides and the second sorts first. Equal triples return
			/// 0.
			/// </summary>
			public int Compare(object x, object y)
			{
				UltraToolbar tb1 = x as UltraToolbar;
				UltraToolbar tb2 = y as UltraToolbar;

				if (tb1.DockedPosition < tb2.DockedPosition)
					return -1;
				else if (tb1.DockedPosition > tb2.DockedPosition)
					return 1;

				if (tb1.DockedRow < tb2.DockedRow)
					return -1;
				else if (tb1.DockedRow > tb2.DockedRow)
					return 1;

				if (tb1.DockedColumn < tb2.DockedColumn)
					return -1;
				else if (tb1.DockedColumn > tb2.DockedColumn)
					return 1;

				return 0;
			}

			#endregion
		}
		#endregion // ToolbarDockPositionComparer class
		#endregion // ToolbarDockPositionComparer

		#region ToolbarConverter
		
		/// <summary>
		/// Type converter used to create code for an UltraToolbar.
		/// </summary>
		public class ToolbarConverter : ExpandableObjectConverter
	    {
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type.
			/// </summary>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				// InstanceDescriptor is the type CodeDOM serialization requests when it needs to
				// emit a constructor call for the value.
				if ( destinationType == typeof( InstanceDescriptor ) ) 
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given value object to the specified type.
			/// </summary>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
			{
				if ( destinationType == typeof( InstanceDescriptor ) ) 
				{
					// The one-string constructor is looked up on the value's runtime type, so a
					// derived toolbar type is recreated through its own constructor.
					ConstructorInfo constructorInfo = (value.GetType()).GetConstructor(new Type[] { typeof (string) });
					UltraToolbar toolbar = (UltraToolbar) value;
					// Passing false marks the descriptor as incomplete, so the serializer still
					// writes the toolbar's other properties after the constructor call.
					return new InstanceDescriptor( constructorInfo, new Object[] { toolbar.Key }, false ); 
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
	    }
		#endregion //ToolbarConverter
	}
	#endregion UltraToolbar Class
}
