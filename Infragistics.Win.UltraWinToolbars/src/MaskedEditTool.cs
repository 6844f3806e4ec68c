using System;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.UltraWinMaskedEdit;
using System.Runtime.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
    #region MaskedEditToolBase

    /// <summary>
    /// Abstract base class for tools used to display and edit values
    /// based on an input mask.
    /// </summary>
    /// <seealso cref="EditorWithMask"/>
    /// <seealso cref="EditorWithMask.MaskInput"/>
    /// <seealso cref="TextEditorTool"/>
    [Serializable()]
    public abstract partial class MaskedEditToolBase : TextEditorToolBase, IEditType
    {
        #region Private Members

        private MaskedEditToolBaseExtraSharedProps serializedProps = null;
        private bool inGetValue = false;

        #endregion // Private Members

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">The key of the new tool instance, which must
        /// be unique within the tool collection to which it will be added.</param>        
        public MaskedEditToolBase(string key)
            : base(key)
        {
        }

        /// <summary>
        /// Initializes a new <see cref="MaskedEditToolBase"/> from serialized data.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> object containing the property settings.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> object containing context information.</param>
        protected MaskedEditToolBase(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Deserialized settings go into a private holder rather than ExtraSharedProps, and
            // Initialize copies them across later. Only names listed here are read; any other
            // entry, including base class entries, is skipped by the default case.
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "MaskClipMode":
                        SerializedProps.maskClipMode = (MaskMode)Utils.DeserializeProperty(entry, typeof(MaskMode), SerializedProps.maskClipMode);
                        break;
                    case "MaskDisplayMode":
                        SerializedProps.maskDisplayMode = (MaskMode)Utils.DeserializeProperty(entry, typeof(MaskMode), SerializedProps.maskDisplayMode);
                        break;
                    case "MaskInput":
                        SerializedProps.maskInput = (string)Utils.DeserializeProperty(entry, typeof(string), SerializedProps.maskInput);
                        break;
                    case "PromptChar":
                        SerializedProps.promptChar = (char)Utils.DeserializeProperty(entry, typeof(char), SerializedProps.promptChar);
                        break;
                    case "SpinButtonDisplayStyle":
                        SerializedProps.spinButtonDisplayStyle = (SpinButtonDisplayStyle)Utils.DeserializeProperty(entry, typeof(SpinButtonDisplayStyle), SerializedProps.spinButtonDisplayStyle);
                        break;
                    case "Value":
                        // A stored Value may be of any serializable type, so it is read untyped
                        // instead of through a typed DeserializeProperty call with a fallback.
                        SerializedProps.toolValue = Utils.DeserializeObjectProperty(entry);
                        break;

                    default:
                        continue;
                }
            }
        }

        #region ExtraSharedProps

        private class MaskedEditToolBaseExtraSharedProps : SubObjectBase
        {
            #region Constants

            internal const MaskMode MaskDisplayModeDefault = MaskMode.IncludeLiterals;
            internal const MaskMode MaskClipModeDefault = MaskMode.Raw;
            internal const SpinButtonDisplayStyle SpinButtonDisplayStyleDefault = SpinButtonDisplayStyle.None;
            internal const char PromptCharDefault = '_';

            #endregion // Constants

            #region Private Vars
            
            internal object toolValue;

            private EditorWithMask editor;
            private MaskedEditToolBase owningTool = null;

            #endregion Private Vars

            #region Constructor

            internal MaskedEditToolBaseExtraSharedProps(MaskedEditToolBase owningTool)
            {
                this.owningTool = owningTool;                
                // The starting value comes from the owning tool's virtual DefaultValue, so a
                // derived tool's default applies before any value is set.
                this.toolValue = owningTool.DefaultValue;
            }

            #endregion

            #region Editor
            
            /// <summary>
            /// The editor is created lazily and once per shared props, so all instances share one
            /// editor. OnEditorCreated runs right after creation so the editor picks up the current
            /// spin style.
            /// </summary>
            public EditorWithMask Editor
            {
                get
                {
                    if (this.editor == null)
                    {
                        this.editor = owningTool.CreateEditor();
                        owningTool.OnEditorCreated(editor);
                    }

                    return this.editor;
                }
            }
            #endregion // Editor

            #region MaskInput

            internal string MaskInput
            {
                get
                {
                    return this.maskInput;
                }
                set
                {
                    if (this.maskInput != value)
                    {
                        owningTool.VerifyCanBeModified();

                        this.maskInput = value;
                        owningTool.CallNotifyPropChange(PropertyIds.MaskInput);
                    }
                }

            }
            #endregion // MaskInput

            #region MaskDisplayMode
            internal MaskMode MaskDisplayMode
            {
                get { return this.maskDisplayMode; }
                set
                {
                    if (this.maskDisplayMode != value)
                    {
                        // Undefined enum values are rejected before the modify check, so a bad
                        // cast such as (MaskMode)99 throws InvalidEnumArgumentException whether or
                        // not the tool can be modified.
                        if (!Enum.IsDefined(typeof(MaskMode), value))
                            throw new InvalidEnumArgumentException("value", (int)value, typeof(MaskMode));

                        owningTool.VerifyCanBeModified();

                        this.maskDisplayMode = value;
                        owningTool.CallNotifyPropChange(PropertyIds.MaskDisplayMode);
                    }
                }
            }
            #endregion // MaskDisplayMode

            #region MaskClipMode
            internal MaskMode MaskClipMode
            {
                get { return this.maskClipMode; }
                set
                {
                    if (this.maskClipMode != value)
                    {
                        if (!Enum.IsDefined(typeof(MaskMode), value))
                            throw new InvalidEnumArgumentException("value", (int)value, typeof(MaskMode));

                        owningTool.VerifyCanBeModified();

                        this.maskClipMode = value;
                        owningTool.CallNotifyPropChange(PropertyIds.MaskClipMode);
                    }
                }
            }
            #endregion // MaskClipMode

            #region PromptChar
            internal char PromptChar
            {
                get { return this.promptChar; }
                set
                {
                    if (this.promptChar != value)
                    {
                        // This runs before the null-char coercion, so setting '\0' when the prompt
                        // is already ' ' still goes through the modify check and then finds
                        // nothing to change.
                        owningTool.VerifyCanBeModified();

                        // A null prompt char is coerced to a blank.
                        //
                        if ( value == '\0' )
                            value = ' ';

                        // Validation runs after the modify check, so an invalid char can throw
                        // after VerifyCanBeModified has already passed, and the stored value stays
                        // unchanged.
                        if (!EditorWithMask.IsValidPromptChar(value))
                            throw new ArgumentException("LE_Exception_1");

                        this.promptChar = value;
                        owningTool.CallNotifyPropChange(PropertyIds.PromptChar);
                    }
                }
            }
            #endregion // PromptChar

            #region SpinButtonDisplayStyle
            internal SpinButtonDisplayStyle SpinButtonDisplayStyle
            {
                get { return this.spinButtonDisplayStyle; }
                set
                {
                    if (this.spinButtonDisplayStyle != value)
                    {
                        if (!Enum.IsDefined(typeof(SpinButtonDisplayStyle), value))
                            throw new InvalidEnumArgumentException("value", (int)value, typeof(SpinButtonDisplayStyle));

                        owningTool.VerifyCanBeModified();

                        this.spinButtonDisplayStyle = value;

                        // Only an editor that already exists is updated. One created later gets
                        // the style through OnEditorCreated.
                        if (this.editor != null)
                            this.editor.SpinButtonDisplayStyle = value;

                        owningTool.CallNotifyPropChange(PropertyIds.SpinButtonDisplayStyle);
                    }
                }
            }
            #endregion // SpinButtonDisplayStyle

            #region Value

            internal object Value
            {
                get
                {
                    return this.toolValue;
                }
            }

            internal void SetValue(object value, MaskedEditToolBase tool)
            {
                // Object.Equals handles null on either side; an equal value is ignored, so no
                // event fires and no modify check runs. The event is raised with the tool that
                // made the call, not owningTool, which may be the root.
                if (!Object.Equals(value, this.toolValue))
                {
                    this.owningTool.VerifyCanBeModified();

                    this.toolValue = value;

					if ( null != this.owningTool.ToolbarsManager )
						this.owningTool.ToolbarsManager.FireEvent( ToolbarEventIds.ToolValueChanged, new ToolEventArgs( tool ) );

				}
			}

			internal bool ShouldSerializeValue()
			{
				// Only a non-null value of a serializable type that differs from the tool's
				// DefaultValue is written. For example, null or a value equal to DefaultValue
				// produces no "Value" entry.
				return this.toolValue != null && this.toolValue.GetType().IsSerializable && !Object.Equals(this.toolValue, this.owningTool.DefaultValue);
			}

			#endregion // Value

			#region Private Vars

			internal MaskMode maskDisplayMode = MaskDisplayModeDefault;
			internal MaskMode maskClipMode = MaskClipModeDefault;
			internal string maskInput = null;
			internal char promptChar = PromptCharDefault;
			internal SpinButtonDisplayStyle spinButtonDisplayStyle = SpinButtonDisplayStyleDefault;

			#endregion // Private Vars
		} 

		#endregion // ExtraSharedProps

		#region Properties

		#region CurrentEditText

        /// <summary>
        /// <para>Returns the text that is currently displayed in the editor associated
        /// with this tool.</para>
        /// </summary>
        /// <remarks>
        /// <para class="body">This property returns the text that is displayed in the editor
        /// associated with this control. In This allows you to access the text the 
        /// user has typed.</para>
        /// </remarks>
        /// <seealso cref="Value"/>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CurrentEditText
        {
            get { return this.Editor.CurrentEditText; }
        }


		#endregion // CurrentEditText

		#region MaskInput

		/// <summary>
		/// <para>A string determining the input mask and range limits.</para>
		/// </summary>
		/// <remarks>
		/// <para class="body">This property specifies the input string as well as the mask type and underlying data type. 
		/// If you do not set a mask then the Tool will fall back to regular TextEdit behaviour.</para>
		/// </remarks>		
		/// <seealso cref="EditorWithMask.MaskInput"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_MaskedEditToolBase_P_MaskInput")]
        [TypeConverter(typeof(Infragistics.Win.MaskTypeConverter))]
		[EditorAttribute(typeof(Infragistics.Win.MaskUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Localizable(true)]
		public string MaskInput
		{
			get
			{
				return this.ExtraSharedProps.MaskInput;
			}
			set
			{
				this.ExtraSharedProps.MaskInput = value;
			}
		}

		/// <summary>
		/// Returns true if the MaskInput differs from its default value and should be serialized.
		/// </summary>
		/// <seealso cref="MaskInput" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeMaskInput()
		{
			// Only the root tool writes shared settings, so each setting is saved once per tool
			// rather than once per instance. A null or empty mask counts as default.
			if ( this.IsRootTool && this.ExtraSharedProps.MaskInput != null && this.ExtraSharedProps.MaskInput.Length > 0 )
				return true;

			return false;
		}

		/// <summary>
		/// Resets MaskInput to its default value ( <b>null</b> ).
		/// </summary>
		/// <seealso cref="MaskInput" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetMaskInput()
		{
			this.MaskInput = null;
		}

		#endregion // MaskInput

		#region MaskInputResolved

		/// <summary>
		/// Returns the resolved MaskInput setting. If MaskInput property is not set, MaskInputResolved
        /// returns the non-empty value that the MaskInput is set to by default.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public string MaskInputResolved
		{
			get
			{
                string tmp = this.MaskInput;
                
                // Null and empty are treated the same: either falls back to the derived tool's
                // DefaultMask, which may itself be null, as in MaskedEditTool.
                if ( null == tmp || 0 == tmp.Length )
                    tmp = this.DefaultMask;

                return tmp;
			}
		}

		#endregion // MaskInputResolved

		#region MaskDisplayMode

		/// <summary>
		/// <para>The input mask type used for the editor.</para>
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is used to specify the characters used for the mask.</para>
		/// </remarks>
		/// <seealso cref="EditorWithMask.MaskInput"/>
		/// <seealso cref="EditorWithMask.MaskDisplayMode"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_MaskedEditToolBase_P_MaskDisplayMode")]
		[Localizable(true)]
		public MaskMode MaskDisplayMode
		{
			get
			{
				return this.ExtraSharedProps.MaskDisplayMode;
			}
			set
			{
				this.ExtraSharedProps.MaskDisplayMode = value;
			}
		}

		/// <summary>
		/// Returns true if the MaskDisplayMode differs from its default value and should be serialized.
		/// </summary>
		/// <seealso cref="MaskDisplayMode" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeMaskDisplayMode()
		{
			if ( this.IsRootTool && this.ExtraSharedProps.MaskDisplayMode != MaskedEditToolBaseExtraSharedProps.MaskDisplayModeDefault )
				return true;

			return false;
		}

		/// <summary>
		/// Resets MaskDisplayMode to its default value ( <b>MaskMode.IncludeLiterals</b> ).
		/// </summary>
		/// <seealso cref="MaskDisplayMode" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetMaskDisplayMode()
		{
			this.MaskDisplayMode = MaskedEditToolBaseExtraSharedProps.MaskDisplayModeDefault;
		}

		#endregion // MaskDisplayMode

		#region MaskClipMode

		/// <summary>
		/// <para>The mask mode that determines which characters are included when the text is clipped.</para>
		/// </summary>
		/// <seealso cref="EditorWithMask.MaskInput"/>
		/// <seealso cref="EditorWithMask.MaskClipMode"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_MaskedEditToolBase_P_MaskClipMode")]
		[Localizable(true)]
		public MaskMode MaskClipMode
		{
			get
			{
				return this.ExtraSharedProps.MaskClipMode;
			}
			set
			{
				this.ExtraSharedProps.MaskClipMode = value;
			}
		}

		/// <summary>
		/// Returns true if the MaskClipMode differs from its default value and should be serialized.
		/// </summary>
		/// <seealso cref="MaskClipMode" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeMaskClipMode()
		{
			if ( this.IsRootTool && this.ExtraSharedProps.MaskClipMode != MaskedEditToolBaseExtraSharedProps.MaskClipModeDefault )
				return true;

			return false;
		}

		/// <summary>
		/// Resets MaskClipMode to its default value ( <b>MaskMode.Raw</b> ).
		/// </summary>
		/// <seealso cref="MaskClipMode" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetMaskClipMode()
		{
			this.MaskClipMode = MaskedEditToolBaseExtraSharedProps.MaskClipModeDefault;
		}

		#endregion // MaskClipMode

		#region SpinButtonDisplayStyle

		/// <summary>
		/// Determines how the spin buttons are displayed when the editor
		/// is active.
		/// </summary>
		/// <remarks>
		/// <seealso cref="EditorWithMask.SpinButtonDisplayStyle"/>
		/// </remarks>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_MaskedEditToolBase_P_SpinButtonDisplayStyle")]
		[Localizable(true)]
		public SpinButtonDisplayStyle SpinButtonDisplayStyle
		{
			get
			{
				return this.ExtraSharedProps.SpinButtonDisplayStyle;
			}
			set
			{
				this.ExtraSharedProps.SpinButtonDisplayStyle = value;
			}
		}

		/// <summary>
		/// Returns true if the SpinButtonDisplayStyle differs from its default value and should be serialized.
		/// </summary>
		/// <seealso cref="SpinButtonDisplayStyle" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeSpinButtonDisplayStyle()
		{
			if ( this.IsRootTool && this.ExtraSharedProps.SpinButtonDisplayStyle != MaskedEditToolBaseExtraSharedProps.SpinButtonDisplayStyleDefault )
				return true;

			return false;
		}

		/// <summary>
		/// Resets SpinButtonDisplayStyle to its default value ( <b>SpinButtonDisplayStyle.None</b> ).
		/// </summary>
		/// <seealso cref="SpinButtonDisplayStyle" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetSpinButtonDisplayStyle()
		{
			this.SpinButtonDisplayStyle = MaskedEditToolBaseExtraSharedProps.SpinButtonDisplayStyleDefault;
		}

		#endregion // SpinButtonDisplayStyle

		#region PromptChar

		/// <summary>
		/// <para>The prompt characters used for the mask.</para>
		/// </summary>
		/// <remarks>
		/// <para class="body">This property is used to specify the prompt character that will be used for the 
		/// mask. This character can not be any of the Mask or data editing characters since those form part 
		/// of the actual input mask.</para>
		/// </remarks>
		/// <seealso cref="EditorWithMask.MaskInput"/>
		/// <seealso cref="EditorWithMask.PromptChar"/>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_MaskedEditToolBase_P_PromptChar")]
		[Localizable(true)]
		public char PromptChar
		{
			get
			{
				return this.ExtraSharedProps.PromptChar;
			}
			set
			{
				this.ExtraSharedProps.PromptChar = value;
			}
		}

		/// <summary>
		/// Returns true if the PromptChar differs from its default value and should be serialized.
		/// </summary>
		/// <seealso cref="PromptChar" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializePromptChar()
		{
			// The literal '_' matches PromptCharDefault; if one changes, this check and
			// ResetPromptChar must change with it.
			if ( this.IsRootTool && (char)'_' != (char)this.ExtraSharedProps.PromptChar )
				return true;

			return false;
		}

		/// <summary>
		/// Resets PromptChar to its default value ( <b>underscore</b> ).
		/// </summary>
		/// <seealso cref="PromptChar" />
		/// 
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetPromptChar()
		{
			this.PromptChar = (char)'_';
		}

		#endregion // PromptChar

		#region Value

		/// <summary>
		/// <para>Gets or sets the value of the tool.</para>
		/// </summary>
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public object Value
		{
			get
            {
                // The flag blocks re-entry. If reading the editor's state leads back into Value,
                // the nested call skips the editor branch and returns the stored value, which
                // prevents endless recursion.
                if ( !this.inGetValue )
                {
                    try
                    {
                        this.inGetValue = true;

                        // While the editor is entering edit mode or holds invalid text, the stored
                        // value is returned instead of the editor's. The IsValid test inside the
                        // branch is always true at that point, so the branch always returns
                        // Editor.Value.
                        if ( this.IsInEditMode && !this.Editor.IsEnteringEditMode && this.Editor.IsValid )
                        {
                            return this.Editor.IsValid
                                ? this.Editor.Value
                                : null;
                        }
                    }
                    finally
                    {
                        // Reset in finally so an exception from the editor cannot leave later
                        // reads stuck on the stored value.
                        this.inGetValue = false;
                    }
                }

				return ExtraSharedProps.Value;
			}
			set
			{
                // In edit mode the editor is pushed first so its displayed text matches. It is
                // also pushed when its text is invalid, even if its value equals the new one, so
                // the bad text is replaced.
                if ( this.IsInEditMode )
                {
                    if ( !this.Editor.IsValid || !object.Equals( value, this.Editor.Value ) )
                        this.Editor.Value = value;
                }

                // Only a real change updates the shared store, fires ToolValueChanged and marks
                // each instance's elements dirty. Setting an equal value does nothing here.
                if ( !object.Equals( ExtraSharedProps.Value, value ) )
				{
					ExtraSharedProps.SetValue(value, this);

					if ( this.SharedProps != null )
					{				
						// let each tool instance know that its child elements are dirty
						foreach( ToolBase toolInstance in this.SharedProps.ToolInstances )
						{
							// All instances share one value, so every copy on every toolbar or
							// menu needs its child elements redrawn, not just this one.
							Infragistics.Win.UIElement element = toolInstance.UIElement;
							
							if ( element != null )
								element.DirtyChildElements();
						}
					}
				}
			}
		}

        /// <summary>
        /// Returns true if the value of this tool should be serialized.
        /// </summary>
        /// <returns>True if the value of this tool should be serialized.</returns>
        /// <seealso cref="Value"/>
		protected bool ShouldSerializeValue()
		{
			return this.IsRootTool && ExtraSharedProps.ShouldSerializeValue( );
		}

		/// <summary>
		/// Returns the default value specific to this tool.
		/// </summary>
		protected virtual object DefaultValue
		{
			get { return null; }
		}

		#endregion // Value

		#region SerializedProps

		private MaskedEditToolBaseExtraSharedProps SerializedProps
		{ 
			get
			{
				if (null == this.serializedProps)
					this.serializedProps = new MaskedEditToolBaseExtraSharedProps(this);

				return this.serializedProps;
			}
		}

		#endregion SerializedProps

		#endregion // Properties

        #region Methods

		#region CreateEditor

		/// <summary>
		/// Creates the editor instance to use for the tool.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This method is faciliated for creating tools that derive from MaskedEditTool
		/// but use a different embeddable editor.
		/// </para>
		/// </remarks>
		protected virtual EditorWithMask CreateEditor()
		{
			return new EditorWithMask();
		}

		#endregion // CreateEditor

		#region OnCreateEditor

		/// <summary>
		/// Called when an EditorWithMask is created.
		/// </summary>
		protected virtual void OnEditorCreated(EditorWithMask editor)
		{
			editor.SpinButtonDisplayStyle = this.SpinButtonDisplayStyle;
		}

		#endregion // OnCreateEditor

		#region Editor

		/// <summary>
		/// Returns the editor instance associated with this tool.
		/// </summary>
		/// <see cref="Infragistics.Win.EditorWithMask"/>
		/// <see cref="ExtraSharedProps"/>
		/// <see cref="SharedProps"/>
		protected internal override Infragistics.Win.EmbeddableEditorBase Editor
		{
            get
			{
				return this.ExtraSharedProps.Editor;
			}
		}
		#endregion // Editor

        #region EditValue

        /// <internal></internal>
        protected internal override object EditValue
        {
            get { return this.Value; }
            set { this.Value = value; }
        }

        #endregion // EditValue

		#region GetObjectData

		/// <summary>
		/// Used for serializing a tool
		/// </summary>
		/// <param name="info">SerializationInfo object</param>
		/// <param name="context">StreamingContext object</param>
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// Each entry is written only when its ShouldSerialize test passes, and those tests are
			// false for non-root instances, so instances store no copies. The names must match the
			// case labels in the deserializing constructor.
			if (this.ShouldSerializeMaskClipMode())
				Utils.SerializeProperty(info, "MaskClipMode", this.MaskClipMode);

			if (this.ShouldSerializeMaskDisplayMode())
				Utils.SerializeProperty(info, "MaskDisplayMode", this.MaskDisplayMode);

			if (this.ShouldSerializeMaskInput())
				Utils.SerializeProperty(info, "MaskInput", this.MaskInput);

			if (this.ShouldSerializePromptChar())
				Utils.SerializeProperty(info, "PromptChar", this.PromptChar);

			if (this.ShouldSerializeSpinButtonDisplayStyle())
				Utils.SerializeProperty(info, "SpinButtonDisplayStyle", this.SpinButtonDisplayStyle);

			// Value is read through the property, so in edit mode the editor's current value is
			// what gets saved.
			if (this.ShouldSerializeValue())
				Utils.SerializeProperty(info, "Value", this.Value);
		}
		#endregion GetObjectData

		#region Initialize

		/// <summary>
		/// Called when the toolbar that owns the tool(s) is loaded.
		/// </summary>
		/// <param name="parentCollection">The toolbar’s ToolsCollection.</param>
		/// <seealso cref="UltraToolbarsManager.Load(string)"/>
		/// <seealso cref="UltraToolbarsManager.Load(Infragistics.Shared.MemStreamReader)"/>
		/// <seealso cref="UltraToolbarsManager.Load(System.IO.Stream)"/>
		protected internal override void Initialize(Infragistics.Win.UltraWinToolbars.ToolsCollectionBase parentCollection)
		{
			base.Initialize(parentCollection);

			// The holder is non-null only when the tool came from serialized data, because the
			// SerializedProps getter is used only by the deserializing constructor. The values are
			// copied into the fields, skipping the setters, so loading raises no change
			// notifications and no modify check. The holder is then dropped so a second Initialize
			// does not apply them again.
			if (this.serializedProps != null)
			{
				this.ExtraSharedProps.maskClipMode = this.serializedProps.maskClipMode;
				this.ExtraSharedProps.maskDisplayMode = this.serializedProps.maskDisplayMode;
				this.ExtraSharedProps.maskInput = this.serializedProps.maskInput;
				this.ExtraSharedProps.promptChar = this.serializedProps.promptChar;
				this.ExtraSharedProps.spinButtonDisplayStyle = this.serializedProps.spinButtonDisplayStyle;

				// Initialize the extra-shared-props value
				// 
				this.ExtraSharedProps.toolValue = this.serializedProps.toolValue;

				this.serializedProps = null;
			}
		}
		#endregion Initialize

		#region InitializeFrom

		/// <summary>
		/// Called to initialize the tool based on another tool
		/// </summary>
		/// <param name="sourceTool">The tool that serves as the source of the initialization</param>
		/// <param name="cloneNewInstance">If true, initialize as a cloned instance</param>
		/// <seealso cref="ToolBase.Clone"/>
		protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			MaskedEditToolBase propertyTool = sourceTool as MaskedEditToolBase;

			// A cloned instance shares the source's props through SharedProps, so copying applies
			// only when a separate tool takes on another tool's settings. As in Initialize, the
			// fields are assigned directly with no notifications.
			if (!cloneNewInstance && propertyTool != null)
			{
				this.ExtraSharedProps.maskClipMode = propertyTool.ExtraSharedProps.maskClipMode;
				this.ExtraSharedProps.maskDisplayMode = propertyTool.ExtraSharedProps.maskDisplayMode;
				this.ExtraSharedProps.maskInput = propertyTool.ExtraSharedProps.maskInput;
				this.ExtraSharedProps.promptChar = propertyTool.ExtraSharedProps.promptChar;
				this.ExtraSharedProps.spinButtonDisplayStyle = propertyTool.ExtraSharedProps.spinButtonDisplayStyle;

				// Initialize the extra-shared-props value
				// 
				this.ExtraSharedProps.toolValue = propertyTool.ExtraSharedProps.toolValue;
			}
		}
		#endregion InitializeFrom

        #region Reset

        /// <summary>
        /// Resets the properties to their default values.
        /// </summary>
        public override void Reset()
        {
            // Shared settings are reset only through the root tool, because the Reset calls go
            // through setters that change state for every instance. Value is reset last, after the
            // mask settings, and is applied to the editor when in edit mode.
            if ( this.IsRootTool )
            {
			    this.ResetMaskClipMode();
			    this.ResetMaskDisplayMode();
                this.ResetMaskInput();
			    this.ResetPromptChar();
			    this.ResetSpinButtonDisplayStyle();

                this.Value = this.DefaultValue;
            }

			base.Reset();
		}
		#endregion // Reset

		#region ResolveEditorAppearance

		/// <summary>
		/// Resolves appearance based upon the attributes of the derived tool.
		/// This method is called during draw operations to resolve all the appearance
		/// attributes of the editor, such as foreground color, background color, etc.
		/// The resolved values for each attribute are passed back to the caller in the appData parameter
		/// and flags are passed back to indicate which attributes were resolved by this call.
		/// </summary>
		/// <param name="appearance">To initialize the appearance with current values an appearance object is passed in. When this method returns the object that was passed in will reflect the resolved property values. </param>
		/// <param name="requestedProps">Indicates the appearance attributes that are being requested for resolution. </param>
		/// <param name="area">Indicates the area of the cell/row that the editor will be drawn in. </param>
		/// <param name="hotTracking">Indicates that the cell/row is currently under the mouse. </param>
		/// <param name="customArea">The custom area being resolved.</param>
		/// <returns>Returns true if the editor has handled its appearance attributes. If false is 
		/// returned the caller is responsible for resolving the border appearance.</returns>
		protected internal override bool ResolveEditorAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea)
		{
			// Text and default areas resolve through the tool's own appearance using its active
			// state. Every other area is left to the base class.
			switch ( area )
			{
				case EmbeddableEditorArea.Default:
				case EmbeddableEditorArea.Text:
					this.ResolveAppearance(true, ref appearance, ref requestedProps, this.IsActiveTool, false);
					return true;
			}
			return base.ResolveEditorAppearance(ref appearance, ref requestedProps, area, hotTracking, customArea);
		}
		#endregion ResolveEditorAppearance

        #endregion // Methods

		#region Non-Browsable

		Type IEditType.EditType
		{
			get { return this.EditType; }
		}

		#region ExtraSharedPropsCount

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		protected override int ExtraSharedPropsCount
		{
			get
			{
				return base.ExtraSharedPropsCount + 1;
			}
		}

		#endregion ExtraSharedPropsCount

		#region ExtraSharedProps

		/// <summary>
		/// Settings live in the shared-props slot at index base.ExtraSharedPropsCount, one past the
		/// base class slots; ExtraSharedPropsCount adds 1 to reserve it. Changing either index
		/// alone makes this getter read the wrong slot or another class's object.
		/// </summary>
		private MaskedEditToolBaseExtraSharedProps ExtraSharedProps
		{
			get
			{
				MaskedEditToolBaseExtraSharedProps props = this.GetExtraSharedProps( base.ExtraSharedPropsCount ) as MaskedEditToolBaseExtraSharedProps;

				if ( null == props )
				{
					// A props object created for a non-root instance is bound to the root tool, so
					// VerifyCanBeModified, change notification and DefaultValue always go through
					// the root, whichever copy touched it first.
					if( this.SharedProps.RootTool != null )
					{
						props = new MaskedEditToolBaseExtraSharedProps( this.SharedProps.RootTool as MaskedEditToolBase );
					}
					else
					{
						props = new MaskedEditToolBaseExtraSharedProps( this );
					}

					this.SetExtraSharedProps( props, base.ExtraSharedPropsCount );
				}

				return props;
			}
		}

		#endregion ExtraSharedProps

		#region Abstract Members

		/// <summary>
		/// Indicates the Mask that should be used by the MaskedEditTool-derived tool if the tool's Mask property is not specified.
		/// </summary>
		protected internal abstract string DefaultMask { get; }

		#endregion // Abstract Members

		#endregion // Non-Browsable
	}
    #endregion // MaskedEditToolBase

	#region MaskedEditTool
	/// <summary>
	/// A tool used to display and edit values based on an input mask.
	/// </summary>
	[Serializable()]
    public partial class MaskedEditTool : MaskedEditToolBase
    {
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="key">The key of the new tool instance, which must
		/// be unique within the tool collection to which it will be added.</param>
		/// <seealso cref="Infragistics.Win.UltraWinToolbars.ToolBase.Key"/>
		/// <seealso cref="ToolsCollection.Add(ToolBase)"/>
		public MaskedEditTool(string key)
            : base(key)
        {
        }

		/// <summary>
		/// Initializes a new <see cref="MaskedEditTool"/> from serialized data.
		/// </summary>
		/// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> object containing the property settings.</param>
		/// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> object containing context information.</param>
		protected MaskedEditTool(SerializationInfo info, StreamingContext context) 
			:
			base(info, context)
		{
		}

		#region Methods - Non-Browsable

		#region DefaultMask

		/// <summary>
		/// Indicates the Mask that should be used by the MaskedEditTool-derived tool if the tool's Mask property is not specified.
		/// </summary>
		protected internal override string DefaultMask
		{
			get { return null; }
		}

		#endregion // DefaultMask

		#region UIRoleForEditArea

		/// <summary>
		/// [For internal use only] Returns the name of the <see cref="Infragistics.Win.AppStyling.UIRole"/> that will be used when the tool's text portion of the editor is being displayed.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b> This property is for internal use only and is not intended to be called from your code.</para>
		/// </remarks>
		/// <seealso cref="UIRoleOnToolbars"/>
		/// <seealso cref="UIRoleOnMenus"/>
		/// <seealso cref="UIRoleOnRibbonGroups"/>
		public override Infragistics.Win.AppStyling.UIRole UIRoleForEditArea
		{
			get 
			{
				// The edit area uses the vertical-toolbar role when the tool is vertical and
				// otherwise the general masked-edit role, not the horizontal-toolbar one used in
				// UIRoleOnToolbars.
				return StyleUtils.GetRole( this.ToolbarsManagerInControl, this.IsVertical ? StyleUtils.Role.MaskedEditOnVerticalToolbars : StyleUtils.Role.MaskedEdit );
			}
		}
		#endregion // UIRoleForEditArea

		#region UIRoleOnMenus

		/// <summary>
		/// [For internal use only] Returns the name of the <see cref="Infragistics.Win.AppStyling.UIRole"/> that will be used when this tool is displayed on menus.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b> This property is for internal use only and is not intended to be called from your code.</para>
		/// </remarks>
		/// <seealso cref="UIRoleForEditArea"/>
		/// <seealso cref="UIRoleOnToolbars"/>
		/// <seealso cref="UIRoleOnRibbonGroups"/>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemMaskedEdit ); }
		}
		#endregion // UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary>
		/// [For internal use only] Returns the name of the <see cref="Infragistics.Win.AppStyling.UIRole"/> that will be used when this tool is displayed on ribbon groups.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b> This property is for internal use only and is not intended to be called from your code.</para>
		/// </remarks>
		/// <seealso cref="UIRoleOnMenus"/>
		/// <seealso cref="UIRoleForEditArea"/>
		/// <seealso cref="UIRoleOnToolbars"/>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups
		{
			get 
			{ 
				UltraToolbarsManager ltbm = this.ToolbarsManagerInControl;

				// With no manager in the control, no role is returned here. The other role getters
				// pass the manager to GetRole even when it is null.
				if ( null == ltbm )
					return null;

				return StyleUtils.GetRole( ltbm, StyleUtils.Role.RibbonGroupItemMaskedEdit ); 
			}
		}
		#endregion // UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary>
		/// [For internal use only] Returns the name of the <see cref="Infragistics.Win.AppStyling.UIRole"/> that will be used when this tool is displayed on toolbars.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note</b> This property is for internal use only and is not intended to be called from your code.</para>
		/// </remarks>
		/// <seealso cref="UIRoleOnMenus"/>
		/// <seealso cref="UIRoleOnRibbonGroups"/>
		/// <seealso cref="UIRoleForEditArea"/>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, this.IsVertical ? StyleUtils.Role.MaskedEditOnVerticalToolbars : StyleUtils.Role.MaskedEditOnHorizontalToolbars ); }
		}
		#endregion // UIRoleOnToolbars

		#endregion // Methods - Non-Browsable
	}
	#endregion // MaskedEditTool
}
