using System;
using System.Text;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

using Infragistics.Shared; 	
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinToolbars;	
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Object that contains properties related to the File Menu Area.
    /// </summary>
	[Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
	public partial class ApplicationMenuAreaSettings : SettingsBase, System.Runtime.Serialization.ISerializable
	{
        #region Private Members

        private DefaultableBoolean showIconArea;
        private LabelMenuDisplayStyle labelDisplayStyle = LabelMenuDisplayStyle.Default;

        #endregion Private Members

        #region Constructor

		/// <summary>
		/// Initializes a new <b>ApplicationMenuAreaSettings</b>
		/// </summary>
        internal ApplicationMenuAreaSettings(Object owner) : base(owner) { }

        #endregion Constructor

        #region Constructor for Deserialization

        /// <summary>
        /// Initializes a new instance of the class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <remarks>
        /// <p class="note"><b>Note:</b> If you inherit from this class and add new properties you should also override this constructor to call the engine to properly deserialize the new properties.</p>
        /// </remarks>
        protected ApplicationMenuAreaSettings(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // Walks every stored entry instead of calling GetValue by name, so a stream that lacks
            // either property leaves its field initialized rather than throwing.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();

            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;

                switch (entry.Name)
                {
                    // The entry names must match the strings written in GetObjectData, or the
                    // value is silently skipped on load.
                    case "ShowIconArea":
                        this.showIconArea = (DefaultableBoolean)Utils.DeserializeProperty(entry,
                            typeof(DefaultableBoolean), this.showIconArea);
                        break;
                    case "LabelDisplayStyle":
                        this.labelDisplayStyle = (LabelMenuDisplayStyle)Utils.DeserializeProperty(entry,
                            typeof(LabelMenuDisplayStyle), this.labelDisplayStyle);
                        break;
                }
            }
        }

        #endregion Constructor for Deserialization

        #region Base Class Overrides

        /// <summary>
        /// Resets all properties to their default values.
        /// </summary>
        public override void Reset()
        {
            // Goes through the public setters, so each reset raises a property change notification
            // and ShowIconArea also runs its modification check.
            base.Reset();
            this.ResetLabelDisplayStyle();
            this.ResetShowIconArea();
        }

        /// <summary>
        /// Serialization/deserialization support.
        /// </summary>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Only non-default values are written; on load a missing entry leaves the field at its
            // initial Default value.
            if (this.ShouldSerializeShowIconArea())
                Utils.SerializeProperty(info, "ShowIconArea", this.showIconArea);

            if (this.ShouldSerializeLabelDisplayStyle())
                Utils.SerializeProperty(info, "LabelDisplayStyle", this.labelDisplayStyle);

            // The derived values are added before the base class writes its own entries.
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Indicates whether any of the properties on this instance have been set to a non-default value.
        /// </summary>
        protected internal override bool ShouldSerialize()
        {
            // Any one non-default value here or in the base settings makes the whole object
            // serializable.
            return base.ShouldSerialize()
                || ShouldSerializeLabelDisplayStyle()
                || ShouldSerializeShowIconArea();
        }

        #endregion Base Class Overrides

        #region LabelDisplayStyle

        /// <summary>
        /// Returns or sets a value that indicates the label style to be used when displaying tools on menus associated with the Application Menu.
        /// </summary>
        /// <remarks>
        /// <p class="body">This setting can be overridden by setting the <see cref="MenuSettings.LabelDisplayStyle"/> property on the MenuSettings object.</p>
        /// </remarks>
        /// <seealso cref="LabelMenuDisplayStyle"/>
        /// <seealso cref="MenuSettings.LabelDisplayStyle"/>
        [LocalizedDescription("LD_ApplicationMenuAreaSettings_P_LabelDisplayStyle")]
        [LocalizedCategory("LC_Appearance")]
        public LabelMenuDisplayStyle LabelDisplayStyle
        {
            get
            {
                return this.labelDisplayStyle;
            }

            set
            {
                // Setting the current value is a no-op, so no validation and no notification
                // happen.
                if (value != this.labelDisplayStyle)
                {
                    // Validation runs only for a changed value, so an undefined value already
                    // stored by deserialization is not rejected here.
                    if (!Enum.IsDefined(typeof(LabelMenuDisplayStyle), value))
                    {
                        throw new InvalidEnumArgumentException(SR.GetString("LE_V2_Exception_128"));
                    }

                    this.labelDisplayStyle = value;
                    this.NotifyPropChange(PropertyIds.LabelDisplayStyle);
                }
            }
        }

        /// <summary>
        /// Returns true if the who serializer should serialize the <see cref="LabelDisplayStyle"/> property.
        /// </summary>
        protected internal bool ShouldSerializeLabelDisplayStyle()
        {
            // Default means "not set here"; the resolved value then falls back to the menu
            // settings and finally to Standard.
            return this.labelDisplayStyle != LabelMenuDisplayStyle.Default;
        }

        /// <summary>
        /// Resets the LabelDisplayStyle to its default value.
        /// </summary>
        /// <seealso cref="LabelDisplayStyle"/>
        /// <seealso cref="ShouldSerializeLabelDisplayStyle"/>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetLabelDisplayStyle()
        {
            this.LabelDisplayStyle = LabelMenuDisplayStyle.Default;
        }
        #endregion // LabelDisplayStyle

        #region ShowIconArea
        /// <summary>
        /// Indicates whether the File Menu Area displays space for icons.
        /// </summary>
        [LocalizedDescription("LD_ApplicationMenuAreaSettings_P_DefaultableBoolean")]
        [LocalizedCategory("LC_Behavior")]
        public DefaultableBoolean ShowIconArea
        {
            get { return this.showIconArea; }
            set
            {
                // Can't change this setting for the FileMenuArea after it has been created
                if (value != this.showIconArea)
                {
                    // Checked before the enum is validated, so a locked object throws for any
                    // changed value, even an invalid one.
                    this.VerifyCanBeModified();

                    if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
                        throw new InvalidEnumArgumentException(SR.GetString("InvalidDefaultableBooleanValue"));

                    this.showIconArea = value;
                    this.NotifyPropChange(PropertyIds.ShowIconArea);
                }
            }
        }

        /// <summary>
        /// Determines if the ShowIconArea should be serialized by the code serializer.
        /// </summary>
        protected bool ShouldSerializeShowIconArea()
        {
            // Reads through the property getter, which returns the backing field.
            return this.ShowIconArea != DefaultableBoolean.Default;
        }

        /// <summary>
        /// Restores the ShowIconArea to its original default value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetShowIconArea()
        {
            this.ShowIconArea = DefaultableBoolean.Default;
        }

        #endregion ShowIconArea

        #region ISerializable Members

        /// <summary>
        /// Explicit interface entry point that forwards to the protected override, so derived
        /// classes that override GetObjectData are still called.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
        { 
            this.GetObjectData( info, context );
        }

        #endregion // ISerializable Members
    }
}
