/*
 * Supplies a design-time property grid tab that, while an UltraToolbarsManager's customize dialog
 * is open, shows the properties of the object selected in that dialog instead of the manager's
 * own. GetProperties wraps each descriptor of the selection in a SurrogatePropertyDescriptor. The
 * grid still passes the manager as the component, so each surrogate call swaps in the dialog's
 * current SelectedObject before delegating. Converters and UI type editors reached through those
 * descriptors are wrapped too. Their context then reports the selected object as Instance and the
 * underlying descriptor as PropertyDescriptor. The selection is looked up again on every call, so
 * a new choice in the dialog takes effect without rebuilding descriptors.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Used by the <see cref="UltraToolbarsManager"/> to allow the selection of objects within the <see cref="UltraToolbarsManager"/> itself, for review in the dialog or at design-time.
	/// </summary>
	internal class SelectedObjectPropertyTab : System.Windows.Forms.Design.PropertyTab
	{
		#region Member Variables

		/// <summary>
		/// Loaded once in the constructor, handed out by the Bitmap property and released in
		/// Dispose.
		/// </summary>
		private Bitmap bitmap;

		#endregion Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SelectedObjectPropertyTab"/>.
		/// </summary>
		public SelectedObjectPropertyTab()
		{
			// The two-argument overload resolves the resource name relative to
			// UltraToolbarsManager's namespace, so the string is the path below that namespace.
			Stream st = typeof(UltraToolbarsManager).Module.Assembly.
				GetManifestResourceStream( typeof(UltraToolbarsManager), "ToolboxBitmaps.CLR1.UltraToolbarsManager.bmp");
			
            // The "as" cast leaves the field null if the decoded image is not a Bitmap, in which
            // case the Bitmap property also returns null.
            this.bitmap = Image.FromStream(st) as Bitmap;
		}

		#endregion Constructor

		#region Base Class Event Handlers

		#region Dispose

		/// <summary>
		/// The image is released only on managed disposal. Nulling the field makes a second call do
		/// nothing and makes Bitmap return null afterwards.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
            if (disposing && this.bitmap != null)
            {
                this.bitmap.Dispose();
                this.bitmap = null;
            }

            base.Dispose(disposing);
		}

		#endregion Dispose

		#endregion Base Class Event Handlers

		#region Base Class Overrrides

        #region Override Properties

        /// <summary>
        /// Gets the specified image to display for this tab.
        /// </summary>
        public override Bitmap Bitmap
        {
            get
            {
                return this.bitmap;
            }
        }

        /// <summary>
        /// Gets the name of this tab.
        /// </summary>
        public override string TabName
        {
            get
            {
                // The tab caption comes from the localized string table rather than a literal.
                return Shared.SR.GetString("CustomizeDlgSelectObjectPropertyTab");
            }
        }

        #endregion Override Properties

        #region Override Methods

        #region GetProperties

        /// <summary>
        /// Gets the properties of the specific component.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attributes)
        {
            // Forwards with a null context, so the overload below takes the manager from the
            // component argument itself.
            return this.GetProperties( null, component, attributes );
        }

        /// <summary>
        /// Gets the properties of the specific component.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="component"></param>
        /// <param name="attributes"></param>
        /// <returns></returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attributes)
        {
            // Three cases: a manager shows its dialog selection's properties, any other Control
            // shows nothing, and any other object shows its own properties.
            if ( component is UltraToolbarsManager )
            {
                // When a context is supplied its Instance wins over the component. If that
                // instance is not a manager, manager is null, GetSelectedObject returns null and
                // the method returns null.
                UltraToolbarsManager manager = (context != null ? context.Instance : component) as UltraToolbarsManager;
                object selection = SelectedObjectPropertyTab.GetSelectedObject( manager );

                // Null, meaning no property list, is returned when the manager is not customizing,
                // has no dialog, or the dialog has nothing selected.
                if ( selection == null )
                {
                    return null;
                }

                TypeConverter selectionConverter = TypeDescriptor.GetConverter( selection );
                // The selection's own converter supplies the list, so a converter that shapes or
                // filters its properties is honoured here as well.
                PropertyDescriptorCollection selectionProperties = selectionConverter.GetProperties( null, selection, attributes );

                System.Collections.ArrayList surrogateDescriptors = new System.Collections.ArrayList();

                foreach( PropertyDescriptor descriptor in selectionProperties )
                {
                    // The original attributes are copied into an array so each surrogate keeps the
                    // same category, description, browsability and other metadata as the
                    // descriptor it wraps.
                    AttributeCollection attribCollection = descriptor.Attributes;

                    Attribute[] attributeArray = new Attribute[attribCollection.Count];
                    attribCollection.CopyTo(attributeArray, 0);

                    SelectedObjectPropertyTab.SurrogatePropertyDescriptor surrogateDescriptor = new SelectedObjectPropertyTab.SurrogatePropertyDescriptor(descriptor, attributeArray);

                    surrogateDescriptors.Add(surrogateDescriptor);
                }

                // ArrayList.ToArray with a type argument produces a typed PropertyDescriptor[],
                // which the collection constructor requires.
                PropertyDescriptor[] surrogateArray = (PropertyDescriptor[])surrogateDescriptors.ToArray(typeof(PropertyDescriptor));
                return new PropertyDescriptorCollection(surrogateArray);
            }
            else if ( component is System.Windows.Forms.Control )
            {
                // Controls other than the manager get no properties on this tab.
                return null;
            }
            else
            {
                // For other objects the converter's view is preferred, with TypeDescriptor's
                // reflection-based list used only if no converter is found.
                TypeConverter converter = TypeDescriptor.GetConverter( component );

                if ( converter != null )
                    return converter.GetProperties( context, component, attributes );
                else
                    return TypeDescriptor.GetProperties( component, attributes );
            }
        }

        #endregion GetProperties

        #region GetDefaultProperty

        /// <summary>
        /// Gets the default property of the specified component.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override PropertyDescriptor GetDefaultProperty(object component)
        {
            // Unlike GetProperties, the manager here is always the component argument; there is no
            // context to consult.
            UltraToolbarsManager manager = component as UltraToolbarsManager;

            if ( manager != null )
            {
                object selection = SelectedObjectPropertyTab.GetSelectedObject( manager );

                if ( selection == null )
                {
                    return null;
                }

                PropertyDescriptor descriptor = TypeDescriptor.GetDefaultProperty( selection );

                if ( descriptor == null )
                {
                    return null;
                }

                // The default-property surrogate is built with an empty attribute array, whereas
                // GetProperties copies the original's attributes.
                return new SelectedObjectPropertyTab.SurrogatePropertyDescriptor( descriptor, new Attribute[] { });
            }

            // Non-manager components get the base tab's default-property behaviour.
            return base.GetDefaultProperty(component);
        }

        /// <summary>
        /// Returns the dialog's selection only when the manager is in customize mode and its dialog
        /// exists; otherwise returns null. The same test is repeated in the nested descriptor and
        /// context classes.
        /// </summary>
        private static object GetSelectedObject(UltraToolbarsManager manager)
        {
            if ( manager != null &&
                manager.Customizing && 
                manager.CustomizeDialog != null )
            {
                return manager.CustomizeDialog.SelectedObject;
            }

            return null;
        }
        #endregion GetDefaultProperty

        #endregion Override Methods

        #endregion Base Class Overrrides		

		#region SurrogatePropertyDescriptor

        #region SurrogatePropertyDescriptor

        /// <summary>
        /// Keeps the wrapped descriptor's name. Every member that takes a component treats it as
        /// the manager and replaces it with the dialog's current selection before delegating to the
        /// wrapped descriptor.
        /// </summary>
        private class SurrogatePropertyDescriptor : PropertyDescriptor
		{
            private PropertyDescriptor baseDescriptor = null;

			/// <summary>
			/// The base constructor takes its attributes from the array passed in, not from
			/// baseDescriptor, so the caller decides what metadata the surrogate exposes.
			/// </summary>
			internal SurrogatePropertyDescriptor( PropertyDescriptor baseDescriptor, Attribute[] attributes ) : base( baseDescriptor.Name, attributes )
			{
                this.baseDescriptor = baseDescriptor;
			}

			public override bool CanResetValue(object component)
			{
                // With no active selection the wrapped descriptor receives null as its component.
                return baseDescriptor.CanResetValue( GetSelectedObject( component ) ); 
			}

			public override Type ComponentType
			{
				get
				{
                    return baseDescriptor.ComponentType;
				}
			}

			public override object GetValue(object component)
			{
                return baseDescriptor.GetValue( GetSelectedObject( component ) ); 
			}

			public override bool IsReadOnly
			{
				get 
				{
                    return baseDescriptor.IsReadOnly;
				}
			}

			public override Type PropertyType
			{
				get
				{
                    return baseDescriptor.PropertyType;
				}
			}

			public override void ResetValue(object component)
			{
                baseDescriptor.ResetValue( GetSelectedObject( component ) ); 
			}

			public override void SetValue(object component, object value)
			{
                baseDescriptor.SetValue( GetSelectedObject( component ), value );
			}

			/// <summary>
			/// Unlike the other members, this one checks for a missing selection and reports false
			/// instead of passing null on.
			/// </summary>
			public override bool ShouldSerializeValue(object component)
			{
                object selected = GetSelectedObject( component );

                if ( selected == null )
                    return false;

                return baseDescriptor.ShouldSerializeValue( selected );
			}

			/// <summary>
			/// The handler is attached to whichever object is selected at this moment.
			/// RemoveValueChanged looks the selection up again, so both reach the same object only
			/// if the selection has not changed in between.
			/// </summary>
			public override void AddValueChanged(object component, EventHandler handler)
			{
                baseDescriptor.AddValueChanged( GetSelectedObject( component ), handler );
			}

			public override void RemoveValueChanged(object component, EventHandler handler)
			{
                baseDescriptor.RemoveValueChanged( GetSelectedObject( component ), handler );
			}

			public override PropertyDescriptorCollection GetChildProperties(object instance, Attribute[] filter)
			{
                // The instance is translated like the component arguments, so nested properties
                // are read from the selected object.
                return baseDescriptor.GetChildProperties( GetSelectedObject( instance ), filter );
			}

			public override object GetEditor(Type editorBaseType)
			{
                // Only UITypeEditor instances are wrapped; editors of any other base type, and
                // null, are returned unchanged.
                object editor = baseDescriptor.GetEditor( editorBaseType ); 

                if (editor is System.Drawing.Design.UITypeEditor)
                {
                    return new SurrogateUITypeEditor(editor as System.Drawing.Design.UITypeEditor);
                }

                return editor; 
			}

			public override TypeConverter Converter
			{
				get 
				{
                    // we need to pass our own surrogate type descriptor that returns the correct instance
                    return new SurrogateTypeConverter(baseDescriptor.Converter);
				}
			}

			public override string ToString()
			{
				return baseDescriptor.ToString();
			}

			public override string DisplayName
			{
				get
				{
                    return baseDescriptor.DisplayName;
				}
			}

            /// <summary>
            /// Lets SurrogateTypeDescriptorContext.PropertyDescriptor unwrap a surrogate back to
            /// the descriptor it wraps.
            /// </summary>
            internal PropertyDescriptor OriginalDescriptor
            {
                get { return baseDescriptor;  }
            }

            /// <summary>
            /// Same rule as the outer helper but accepts any object, so a non-manager component
            /// yields null.
            /// </summary>
            private static object GetSelectedObject( object component )
            {
                UltraToolbarsManager manager = component as UltraToolbarsManager;

                if ( manager != null &&
                    manager.Customizing &&
                    manager.CustomizeDialog != null )
                {
                    return manager.CustomizeDialog.SelectedObject;
                }

                return null;
            }
        }
        #endregion // SurrogatePropertyDescriptor

        #region SurrogateTypeConverter
        /// <summary>
        /// Each override delegates to the wrapped converter with the same arguments, except that
        /// the context is wrapped. Converter code reading context.Instance or
        /// context.PropertyDescriptor therefore sees the selected object and the real descriptor.
        /// </summary>
        internal class SurrogateTypeConverter : TypeConverter
        {
            private TypeConverter original;
            internal SurrogateTypeConverter(TypeConverter original)
            {
                this.original = original;
            }
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                return this.original.CanConvertFrom(GetActualContext(context), sourceType);
            }

            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                return this.original.CanConvertTo(GetActualContext(context), destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                return this.original.ConvertFrom(GetActualContext(context), culture, value);
            }

            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                return this.original.ConvertTo(GetActualContext(context), culture, value, destinationType);
            }

            public override object CreateInstance(ITypeDescriptorContext context, System.Collections.IDictionary propertyValues)
            {
                return this.original.CreateInstance(GetActualContext(context), propertyValues);
            }

            public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
            {
                return this.original.GetCreateInstanceSupported(GetActualContext(context));
            }

            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Only the context is substituted; the value argument is passed through untouched.
                return this.original.GetProperties(GetActualContext(context), value, attributes);
            }

            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return this.original.GetPropertiesSupported(GetActualContext(context));
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                return this.original.GetStandardValues(GetActualContext(context));
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return this.original.GetStandardValuesExclusive(GetActualContext(context));
            }

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return this.original.GetStandardValuesSupported(GetActualContext(context));
            }

            public override bool IsValid(ITypeDescriptorContext context, object value)
            {
                return this.original.IsValid(GetActualContext(context), value);
            }

            /// <summary>
            /// A new wrapper is made on every call, including for a null context; the wrapper
            /// handles a null original itself.
            /// </summary>
            internal static ITypeDescriptorContext GetActualContext(ITypeDescriptorContext context)
            {
                return new SurrogateTypeDescriptorContext(context);
            }
        }
        #endregion // SurrogateTypeConverter

        #region SurrogateTypeDescriptorContext
        /// <summary>
        /// Passes container, services and change notifications straight to the wrapped context, and
        /// rewrites only Instance and PropertyDescriptor.
        /// </summary>
        private class SurrogateTypeDescriptorContext : System.ComponentModel.ITypeDescriptorContext, IServiceProvider
        {
            private ITypeDescriptorContext original;
            internal SurrogateTypeDescriptorContext(ITypeDescriptorContext context)
            {
                this.original = context;
            }
            #region ITypeDescriptorContext Members

            /// <summary>
            /// With no wrapped context the change notification is dropped.
            /// </summary>
            public void OnComponentChanged()
            {
                if ( this.original != null )	
                    this.original.OnComponentChanged(); 
            }

            public bool OnComponentChanging()
            {
                // With no wrapped context, false is returned.
                return this.original != null ? this.original.OnComponentChanging() : false;
            }

            public IContainer Container
            {
                get 
                {
                    if (this.original == null)
                        return null;

                    return this.original.Container; 
                }
            }

            public object Instance
            {
                get
                {
                    // Resolved again on each read, so it follows the dialog's current selection.
                    return this.GetActualInstance();
                }
            }

            public PropertyDescriptor PropertyDescriptor
            {
                get 
                {
                    if (this.original == null)
                        return null;

                    PropertyDescriptor descriptor = this.original.PropertyDescriptor;

                    // substitute our surrogate with the actual property used
                    // by the manager
                    SurrogatePropertyDescriptor surrogate = descriptor as SurrogatePropertyDescriptor;
                    if (surrogate != null)
                        return surrogate.OriginalDescriptor;

                    return descriptor;
                }
            }

            #endregion

            #region IServiceProvider Members

            /// <summary>
            /// Service lookups go to the wrapped context unchanged, and yield null when there is
            /// none.
            /// </summary>
            public object GetService(Type serviceType)
            {
                if (original == null)
                    return null;

                return original.GetService(serviceType);
            }

            #endregion

            /// <summary>
            /// For example, a wrapped Instance that is a manager in customize mode with a tool
            /// selected in the dialog yields that tool. A manager that is not customizing yields
            /// the manager itself. Any other object is returned as is, and a null wrapped context
            /// yields null.
            /// </summary>
            private object GetActualInstance()
            {
                if ( this.original != null )
                {
                    UltraToolbarsManager manager = this.original.Instance as UltraToolbarsManager;

                    if ( manager != null &&
                        manager.Customizing && 
                        manager.CustomizeDialog != null )
                    {
                        return manager.CustomizeDialog.SelectedObject;
                    }
                }
                else
                    return null;

                return this.original.Instance;
            }
        }
        #endregion // SurrogateTypeDescriptorContext

        #region SurrogateUITypeEditor
        /// <summary>
        /// Delegates each editor call to the wrapped editor with the context replaced by a
        /// SurrogateTypeDescriptorContext, so editors see the selected object as Instance.
        /// </summary>
        internal class SurrogateUITypeEditor : System.Drawing.Design.UITypeEditor
        {
            private System.Drawing.Design.UITypeEditor originalTypeEditor;

            internal SurrogateUITypeEditor( System.Drawing.Design.UITypeEditor originalTypeEditor )
            {
                this.originalTypeEditor = originalTypeEditor;
            }

            /// <summary>
            /// Same wrapping as SurrogateTypeConverter.GetActualContext.
            /// </summary>
            internal static System.ComponentModel.ITypeDescriptorContext GetActualContext(System.ComponentModel.ITypeDescriptorContext context)
            {
                return new SurrogateTypeDescriptorContext(context);
            }

            public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                // The provider and value are passed through; only the context is substituted.
                return this.originalTypeEditor.EditValue(GetActualContext(context), provider, value); 
            }

            public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
            {
                return this.originalTypeEditor.GetEditStyle(GetActualContext(context)); 
            }

            public override bool GetPaintValueSupported(System.ComponentModel.ITypeDescriptorContext context)
            {
                return this.originalTypeEditor.GetPaintValueSupported(GetActualContext(context));
            }

            public override void PaintValue(System.Drawing.Design.PaintValueEventArgs e)
            {
                // PaintValueEventArgs has no setter for Context, so a new instance is built that
                // carries the same value, graphics and bounds with the wrapped context.
                System.Drawing.Design.PaintValueEventArgs e2 =
                    new System.Drawing.Design.PaintValueEventArgs(GetActualContext(e.Context), e.Value, e.Graphics, e.Bounds);

                this.originalTypeEditor.PaintValue(e2);
            }
        }
        #endregion // SurrogateUITypeEditor

        #endregion // SurrogatePropertyDescriptor
	}
}
