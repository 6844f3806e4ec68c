using System;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Windows.Forms.Layout;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A tool that will display a progress bar used to display the progress of a long-running operation.
	/// </summary>
	[Serializable()]
	public partial class ProgressBarTool: EditorToolBase
	{
		// Modified the default size to the minimum, excluding the margins/padding.
		//
		private const int DEFAULT_PROGRESS_WIDTH = 90;

		private ProgressBarToolExtraSharedProps serializedProps = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProgressBarTool"/> class.
		/// </summary>
		/// <param name="key">The key that uniquely identifies the tool.</param>
		public ProgressBarTool(string key) : base(key)
		{
		}

		/// <summary>
		/// Constructor used in deserialization of this object.
		/// </summary>
		/// <param name="info">A <see cref="SerializationInfo"/> object used to provide info about the data to be stored.</param>
		/// <param name="context">The destination of the serialization.</param>
		protected ProgressBarTool(SerializationInfo info, StreamingContext context) 
			: base(info, context)
		{
			// The deserialized values cannot go into ExtraSharedProps yet, because the tool has no
			// SharedProps until Initialize runs. They are kept in a private props object and
			// copied over in Initialize.
			foreach (SerializationEntry entry in info)
			{				
				switch ( entry.Name )
				{
					case "Maximum":
						// Entries absent from the stream keep the defaults the new SerializedProps
						// object starts with; the current field value is passed as the fallback.
						this.SerializedProps.maximum = (int)Utils.DeserializeProperty( entry, typeof(int), this.SerializedProps.maximum );
						break;
					case "Minimum":
						this.SerializedProps.minimum = (int)Utils.DeserializeProperty( entry, typeof(int), this.SerializedProps.minimum );
						break;
					case "Style":
						this.SerializedProps.style = (ProgressBarToolStyle)Utils.DeserializeProperty( entry, typeof(ProgressBarToolStyle), this.SerializedProps.style );
						break;
					case "Value":
						this.SerializedProps.toolValue = (int)Utils.DeserializeProperty( entry, typeof(int), this.SerializedProps.toolValue );
						break;
					case "ProgressFillAppearance":
						// Appearance holders are stored straight into the fields, not through the
						// holder property, so no change handler is hooked here. Initialize hooks
						// it when it assigns through the holder properties.
						this.SerializedProps.progressFillAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null ); 
						break;
					case "ProgressAppearance":
						this.SerializedProps.progressAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null ); 
						break;
					case "ProgressText":
						this.SerializedProps.progressText = (string)Utils.DeserializeProperty( entry, typeof(string), this.SerializedProps.progressText );
						break;
					case "ProgressFormat":
						this.SerializedProps.progressFormat = (string)Utils.DeserializeProperty( entry, typeof(string), this.SerializedProps.progressFormat );
						break;
					case "ProgressBorderStyle":
						this.SerializedProps.progressBorderStyle = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof(UIElementBorderStyle), this.SerializedProps.progressBorderStyle );
						break;

					// Unknown entry names, including the ones handled by the base constructor, are
					// ignored.
					default:
						break;
				}
			}
		}

		/// <summary>
		/// Returns or sets the <see cref="AppearanceBase"/> of the progress portion of the ProgressBarTool.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b>Changes to the property values of the appearance of a tool that is shared by
		/// multiple <see cref="UltraToolbarsManager"/> instances will affect all the tools. 
		/// To affect individual tool instances use the <see cref="UltraToolbar"/>.Tools collection.</p>
		/// 
		/// There are two appearances that control the appearance of the ProgressBarTool: ProgressAppearance
		/// and ProgressFillAppearance. The ProgressAppearance controls the appearance of the progress bar that
		/// is mostly background. The ProgressFillAppearance is the foreground of the progress bar. The amount of the
		/// progress bar that is filled is determined by the percent of progress that the ProgressBarTool is reporting.
		/// </remarks>
		[
		LocalizedDescription("LD_ProgressBarTool_P_ProgressAppearance"),
		LocalizedCategoryAttribute("LC_Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public AppearanceBase ProgressAppearance
		{ 
			get
			{
				return this.ExtraSharedProps.ProgressAppearance;
			}
			set
			{
				this.ExtraSharedProps.ProgressAppearance = value;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ProgressAppearance"/> has been set.
		/// </summary>
		/// <seealso cref="ProgressAppearance"/>
		/// <seealso cref="ResetProgressAppearance"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasProgressAppearance
		{
			get
			{
				return this.ExtraSharedProps.HasProgressAppearance;
			}
		}

		protected bool ShouldSerializeProgressAppearance()
		{
			return this.IsRootTool && this.ExtraSharedProps.ShouldSerializeProgressAppearance();
		}

		/// <summary>
		///  Resets <see cref="ProgressAppearance"/> to its default value
		/// </summary>
		/// <seealso cref="ProgressAppearance"/>
		/// <seealso cref="HasProgressAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetProgressAppearance()
		{
			this.ExtraSharedProps.ResetProgressAppearance();
		}
		/// <summary>
		/// Returns or sets the <see cref="AppearanceBase"/> of the progress portion of the ProgressBarTool.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note:</b>Changes to the property values of the appearance of a tool that is shared by
		/// multiple <see cref="UltraToolbarsManager"/> instances will affect all the tools. 
		/// To affect individual tool instances use the <see cref="UltraToolbar"/>.Tools collection.</p>
		/// 
		/// There are two appearances that control the appearance of the ProgressBarTool: ProgressAppearance
		/// and ProgressFillAppearance. The ProgressAppearance controls the appearance of the progress bar that
		/// is mostly background. The ProgressFillAppearance is the foreground of the progress bar. The amount of the
		/// progress bar that is filled is determined by the percent of progress that the ProgressBarTool is reporting.
		/// </remarks>
		[
		LocalizedDescription("LD_ProgressBarTool_P_ProgressFillAppearance"),
		LocalizedCategoryAttribute("LC_Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public AppearanceBase ProgressFillAppearance
		{ 
			get
			{
				return this.ExtraSharedProps.ProgressFillAppearance;
			}
			set
			{
				this.ExtraSharedProps.ProgressFillAppearance = value;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ProgressFillAppearance"/> has been set.
		/// </summary>
		/// <seealso cref="ProgressFillAppearance"/>
		/// <seealso cref="ResetProgressFillAppearance"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasProgressFillAppearance
		{
			get
			{
				return this.ExtraSharedProps.HasProgressFillAppearance;
			}
		}

		protected bool ShouldSerializeProgressFillAppearance()
		{
			return this.IsRootTool && this.ExtraSharedProps.ShouldSerializeProgressFillAppearance();
		}

		/// <summary>
		/// Resets <see cref="ProgressFillAppearance"/> to its default value
		/// </summary>
		/// <seealso cref="ProgressFillAppearance"/>
		/// <seealso cref="HasProgressFillAppearance"/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetProgressFillAppearance()
		{
			this.ExtraSharedProps.ResetProgressFillAppearance();
		}
		/// <summary>
		/// Gets/sets the maximum value a value can have to be considered completed.
		/// </summary>
		/// <remarks>Setting this property to a non-default value has the same effect as changing the base Maximum property of the base WinProgressBar 
		/// embeddable editor used by this progressbar tool.</remarks>
		[
		LocalizedDescription("LD_ProgressBarTool_P_Maximum"),
		LocalizedCategoryAttribute("LC_Behavior")
		]
		public int Maximum
		{
			get { return this.ExtraSharedProps.Maximum; }
			set { this.ExtraSharedProps.Maximum = value; }
		}

		/// <summary>
		/// Returns true if the <see cref="Maximum"/> property should be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMaximum()
		{
			// The persistence checks run only for the root tool, because the settings are shared
			// and would otherwise be written once for each copy.
			return this.IsRootTool && this.ExtraSharedProps.Maximum != 100;
		}
		
		/// <summary>
		/// Resets the <see cref="Maximum"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMaximum()
		{
			this.Maximum = 100;		
		}

		/// <summary>
		/// Gets/sets the minimum value a value can have to be considered completed.
		/// </summary>
		/// <remarks>Setting this property to a non-default value has the same effect as changing the base Minimum property of the base WinProgressBar 
		/// embeddable editor attached to this progressbar tool.</remarks>
		[
		LocalizedDescription("LD_ProgressBarTool_P_Minimum"),
		LocalizedCategoryAttribute("LC_Behavior")
		]
		public int Minimum
		{
			get { return this.ExtraSharedProps.Minimum; }
			set { this.ExtraSharedProps.Minimum = value; }
		}
		
		/// <summary>
		/// Returns true if the <see cref="Minimum"/> property should be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeMinimum()
		{
			return this.IsRootTool && this.ExtraSharedProps.Minimum != 0;
		}
		
		/// <summary>
		/// Resets the <see cref="Minimum"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetMinimum()
		{
			this.Minimum = 0;		
		}

		/// <summary>
		/// Gets/sets the format used for the text displayed on the progress bar.
		/// </summary>
		/// <remarks>the value [Formatted] indicates that the assigned ProgressFormat should be used when supplying the text for the progress bar..</remarks>
		/// <seealso cref="ProgressFormat"/>
		[ 
			LocalizedDescription("LD_ProgressBarTool_P_ProgressFormat"),
			LocalizedCategoryAttribute("LC_Behavior"),
			Localizable(true)
		]
		public string ProgressFormat
		{
			get { return this.ExtraSharedProps.ProgressFormat; }
			set { this.ExtraSharedProps.ProgressFormat = value; }
		}

		/// <summary>
		/// Returns true if the <see cref="ProgressFormat"/> property should be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeProgressFormat()
		{
			return this.IsRootTool && this.ExtraSharedProps.ProgressFormat != "P0";
		}
		
		/// <summary>
		/// Resets the <see cref="ProgressFormat"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetProgressFormat()
		{
			this.ProgressFormat = "P0";		
		}

		/// <summary>
		/// Gets/sets the text displayed on the progress bar.
		/// </summary>
		/// <remarks>the value [Formatted] indicates that the assigned ProgressFormat should be used when supplying the text for the progress bar.</remarks>
		/// <seealso cref="ProgressFormat"/>
		[ 
			LocalizedDescription("LD_ProgressBarTool_P_ProgressText"),
			LocalizedCategoryAttribute("LC_Behavior"),
			Localizable(true),
			TypeConverter(typeof(ProgressBarLabelTypeConverter))
		]
		public string ProgressText
		{
			get { return this.ExtraSharedProps.ProgressText; }
			set { this.ExtraSharedProps.ProgressText = value; }
		}

		/// <summary>
		/// Returns true if the <see cref="ProgressText"/> property should be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeProgressText()
		{
			// DefaultProgressText is the "[Formatted]" marker, which makes the bar show Value
			// formatted with ProgressFormat instead of fixed text.
			return this.IsRootTool && this.ExtraSharedProps.ProgressText != ProgressBarToolExtraSharedProps.DefaultProgressText;
		}
		
		/// <summary>
		/// Resets the <see cref="ProgressText"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetProgressText()
		{
			this.ProgressText = ProgressBarToolExtraSharedProps.DefaultProgressText;		
		}

		/// <summary>
		/// Gets/sets the border style for the progress bar.
		/// </summary>
		[
			LocalizedDescription("LD_ProgressBarTool_P_ProgressBorderStyle"),
			LocalizedCategoryAttribute("LC_Appearance")
		]
		public UIElementBorderStyle ProgressBorderStyle
		{
			get { return this.ExtraSharedProps.ProgressBorderStyle; }
			set { this.ExtraSharedProps.ProgressBorderStyle = value; }
		}

		/// <summary>
		/// Returns true if the <see cref="ProgressBorderStyle"/> property should be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeProgressBorderStyle()
		{
			return this.IsRootTool && this.ExtraSharedProps.ProgressBorderStyle != UIElementBorderStyle.Default;
		}
		
		/// <summary>
		/// Resets the <see cref="ProgressBorderStyle"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetProgressBorderStyle()
		{
			this.ProgressBorderStyle = UIElementBorderStyle.Default;		
		}

		/// <summary>
		/// Style of the progress bar editor.
		/// </summary>
		/// <remarks>
		/// <para></para>
		/// <p class="body">The Style property controls how the progress bar will display its progress. A 
		/// ProgressBarToolStyle of Default will cause the progress bar to display progress in a continual fashion.</p>
		/// <p class="body">A ProgressBarToolStyle of Continuous will cause an Infragistics' style progress bar that also
		/// displays its progress in a continual fashion.</p>
		/// <p class="body">A ProgressBarToolStyle of Segmented will also display an Infragistics' style progress bar, but
		/// the portion of the progress bar, that represents completed progress, will be broken into segments.</p>
		/// <p class="body">A ProgressBarToolStyle of SegmentedPartial will be the same as Segmented except that the segments will be
		/// displayed as rectangles instead of ellipses, as is the case for the regular Segmented style.</p>
		/// 
		/// </remarks>
		[
		LocalizedDescription("LD_ProgressBarTool_P_Style"),
		LocalizedCategoryAttribute("LC_Appearance")
		]
		public ProgressBarToolStyle Style
		{
			get { return this.ExtraSharedProps.Style; }
			set { this.ExtraSharedProps.Style = value; }
		}
		
		/// <summary>
		/// Returns true if the <see cref="Style"/> property should be persisted
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeStyle()
		{
			return this.IsRootTool && this.ExtraSharedProps.Style != ProgressBarToolStyle.Default;
		}
		
		/// <summary>
		/// Resets the <see cref="Style"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetStyle()
		{
			this.Style = ProgressBarToolStyle.Default;
		}

		/// <summary>
		/// Gets/sets the value of the ProgressBarTool.
		/// </summary>
		[
		LocalizedDescription("LD_ProgressBarTool_P_Value"),
		LocalizedCategory("LC_Behavior")
		]
		public int Value
		{
			get 
			{ 
				// While the editor is entering edit mode, its Value may not be set yet, so the
				// stored shared value is returned instead.
				if (this.IsInEditMode && !this.Editor.IsEnteringEditMode)
				{
					// An editor value that is not valid reads as Minimum rather than throwing on
					// the cast to int.
					if ( this.Editor.IsValid )
						return (int)this.Editor.Value; 
					else
						return this.Minimum;
				}

				return this.ExtraSharedProps.Value; 
			}
			set
			{ 
				// This is compared with the stored shared value, not with the getter, so an editor
				// value that has drifted in edit mode does not block the assignment.
				if ( this.ExtraSharedProps.Value != value )
				{
					// The editor is updated before the shared value, so that by the time the
					// ToolValueChanged event fires from SetValue, the getter already returns the
					// new value in edit mode.
					if ( this.IsInEditMode )
						this.Editor.Value = value;

					// The ToolValueChanged event is raised inside SetValue. It is raised only when
					// the stored value actually changes and a ToolbarsManager is present.
					this.ExtraSharedProps.SetValue( value, this );

					if ( null != this.SharedProps )
					{
						// Dirty the child elements of all tool instances so that they get rebuilt.
						//
						foreach ( ToolBase tool in this.SharedProps.ToolInstances )
						{
							// All copies share one value, but each has its own UI element. Each
							// element is dirtied so that every copy redraws its fill.
							UIElement element = tool.UIElement;

							if ( null != element )
								element.DirtyChildElements();
						}

					}
				}
			}
		}

		protected bool ShouldSerializeValue()
		{
			return this.IsRootTool && this.ExtraSharedProps.ShouldSerializeValue();
		}

		/// <summary>
		///  Resets <see cref="Value"/> to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetValue()
		{
			this.Value = 0;
		}

		private ProgressBarToolExtraSharedProps SerializedProps
		{
			get
			{
				// This is created on demand during deserialization only, and dropped in Initialize
				// once its values have been copied.
				if ( null == this.serializedProps )
					this.serializedProps = new ProgressBarToolExtraSharedProps( this );

				return this.serializedProps;
			}
		}

		#region Tool Overrides

		/// <summary>
		/// Returns false.
		/// </summary>
		/// <value>False</value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool CanActivate
		{
			// A progress bar is display-only, so it never takes activation or focus.
			get { return false; }
		}

			
		protected override bool CanEditorDisplayVertical
		{
			get
			{
				// AdjustEmbeddableUIInReleaseInMenu may cause changes in the element tree which will cause this
				// property to be read again. Returning true lets AdjustEmbeddableUIInReleaseInMenu return after
				// the first call.
				return true;
			}
		}
		protected override AccessibleRole DefaultAccessibleRole { get { return AccessibleRole.ProgressBar; } }
			
		protected override string DefaultAction { get { return null; } }

		/// <summary>
		/// Returns a <see cref="Size"/> to indicate the default size of this tool.
		/// </summary>
		/// <value>
		/// Size (90, 16) <b>Default.</b>
		/// </value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Size DefaultSize
		{
			get
			{
				// AdjustEmbeddableUIInReleaseInMenu will likely change this size, but since we dont have a valid style key yet, we will get the 
				// wrong metrics for the Editor. We will just return this size even in menus and let the menu code call AdjustEmbeddableUIInReleaseInMenu
				// to update the size once it knows the needed information.
				return new Size(DEFAULT_PROGRESS_WIDTH, 16);
			}
		}

		internal protected override EmbeddableEditorBase Editor
		{
			get
			{
				return this.ExtraSharedProps.Editor;
			}
		}

		internal protected override Type EditType
		{
			get
			{
				return typeof(int);
			}
		}

		/// <summary>
		/// The editor exchanges values as objects. The cast requires an int, which matches
		/// EditType; any other type throws.
		/// </summary>
		internal protected override object EditValue
		{
			get
			{
				return this.Value;
			}
			set
			{
				this.Value = (int)value;
			}
		}

		internal override IKeyTipProvider[] GetKeyTipProviders()
		{
			// Returns no key tips, so the tool cannot be reached by keyboard shortcut.
			return new IKeyTipProvider[] { };
		}
		#endregion Tool Overrides

		#region Base Overrides

		/// <summary>
		/// Populates the specified SerializationInfo with the data needed to serialize the specified ProgressBarTool
		/// </summary>
		/// <param name="info">Holds the information to deserialize the ProgressBarTool object. </param>
		/// <param name="context">Describes the source and destination of a keyed serialized stream.</param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			base.GetObjectData( info, context );     
			if ( this.ShouldSerializeMinimum() )
				Utils.SerializeProperty( info, "Minimum", this.Minimum ); 
       
			if ( this.ShouldSerializeMaximum() )
				Utils.SerializeProperty( info, "Maximum", this.Maximum ); 

			if ( this.ShouldSerializeValue() )
				Utils.SerializeProperty( info, "Value", this.Value ); 

			if ( this.ShouldSerializeStyle() )
				Utils.SerializeProperty( info, "Style", this.Style ); 

			if ( this.ShouldSerializeProgressFillAppearance() )
				Utils.SerializeProperty( info, "ProgressFillAppearance", this.ExtraSharedProps.progressFillAppearanceHolder ); 
			if ( this.ShouldSerializeProgressAppearance() )
				Utils.SerializeProperty( info, "ProgressAppearance", this.ExtraSharedProps.progressAppearanceHolder ); 

			if ( this.ShouldSerializeProgressText() )
				Utils.SerializeProperty( info, "ProgressText", this.ProgressText ); 

			if ( this.ShouldSerializeProgressFormat() )
				Utils.SerializeProperty( info, "ProgressFormat", this.ProgressFormat ); 

			if ( this.ShouldSerializeProgressBorderStyle() )
				Utils.SerializeProperty( info, "ProgressBorderStyle", this.ProgressBorderStyle ); 
		}

		internal protected override void Initialize(ToolsCollectionBase parentCollection)
		{
			base.Initialize(parentCollection);

			// serializedProps is non-null only when the deserialization constructor ran. Plain
			// fields are copied without notifications or VerifyCanBeModified. The appearance
			// holders go through their properties so the props object subscribes to their changes.
			if (null != this.serializedProps)
			{
				this.ExtraSharedProps.minimum = this.serializedProps.minimum;
				this.ExtraSharedProps.maximum = this.serializedProps.maximum;
				this.ExtraSharedProps.style = this.serializedProps.style;
				this.ExtraSharedProps.toolValue = this.serializedProps.toolValue;
				this.ExtraSharedProps.ProgressFillAppearanceHolder = this.serializedProps.progressFillAppearanceHolder;
				this.ExtraSharedProps.ProgressAppearanceHolder = this.serializedProps.progressAppearanceHolder;
				this.ExtraSharedProps.progressFormat = this.serializedProps.progressFormat;
				this.ExtraSharedProps.progressText = this.serializedProps.progressText;
				this.ExtraSharedProps.progressBorderStyle = this.serializedProps.progressBorderStyle;

				// get rid of the serialized properties and free some space
				this.serializedProps = null;
			}
		}

		internal override void InitializeEditAreaAppearance(
			ref ResolveAppearancePhaseInfo phaseInfo,
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			// If we are initializing the ControlInfo phase we need to check the
			// for a ProgressAppearance.
			//
			if (phaseInfo.ResolutionOrder.UseControlInfo &&
				null != this.ExtraSharedProps.progressAppearanceHolder &&
				this.ExtraSharedProps.progressAppearanceHolder.HasAppearance)
			{
				this.ExtraSharedProps.progressAppearanceHolder.Appearance.MergeData(
					ref appearance, ref requestedProps);
			}

			base.InitializeEditAreaAppearance(ref phaseInfo, ref appearance, ref requestedProps);
		}

		internal protected override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			ProgressBarTool progressBarTool = sourceTool as ProgressBarTool;

			// Do this only if our InitializeFrom is not called from newly cloning the tool.
			//
			if ( null != progressBarTool && ! cloneNewInstance )
			{
				// The plain fields are copied directly, with no notifications. When
				// cloneNewInstance is true the props are shared with the source already, so
				// copying would be redundant.
				this.ExtraSharedProps.minimum = progressBarTool.ExtraSharedProps.minimum;
				this.ExtraSharedProps.maximum = progressBarTool.ExtraSharedProps.maximum;
				this.ExtraSharedProps.style = progressBarTool.ExtraSharedProps.style;
				this.ExtraSharedProps.toolValue = progressBarTool.ExtraSharedProps.toolValue;
				this.ExtraSharedProps.progressFormat = progressBarTool.ExtraSharedProps.progressFormat;
				this.ExtraSharedProps.progressText = progressBarTool.ExtraSharedProps.progressText;
				this.ExtraSharedProps.progressBorderStyle = progressBarTool.ExtraSharedProps.progressBorderStyle;

				// Holders are cloned so the two tools do not share and edit one appearance object.
				// A null holder in the source leaves this tool's holder unchanged rather than
				// clearing it.
				if ( null != progressBarTool.ExtraSharedProps.progressFillAppearanceHolder )
					this.ExtraSharedProps.ProgressFillAppearanceHolder = progressBarTool.ExtraSharedProps.progressFillAppearanceHolder.Clone();

				if ( null != progressBarTool.ExtraSharedProps.progressAppearanceHolder )
					this.ExtraSharedProps.ProgressAppearanceHolder = progressBarTool.ExtraSharedProps.progressAppearanceHolder.Clone();
			}
		}

		protected override int MinimumEditorExtent
		{
			get 
			{ 
				// The editor is never sized narrower than 30 pixels.
				return 30; 
			}
		}


		/// <summary>
		/// Called when a property belonging to a subobject has changed.
		/// </summary>
		/// <param name="propChange"><see cref="PropChangeInfo"/> object which contains info about the property that changed.</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange) // Appearance
		{
			// HasProgressFillAppearance is checked first, which guarantees the holder is non-null
			// before RootAppearance is dereferenced.
			if (this.HasProgressFillAppearance && propChange.Source == this.ExtraSharedProps.progressFillAppearanceHolder.RootAppearance)
			{
				this.NotifyPropChange(PropertyIds.ProgressFillAppearance, propChange);
			}
			else
			if (this.HasProgressAppearance && propChange.Source == this.ExtraSharedProps.progressAppearanceHolder.RootAppearance)
			{
				this.NotifyPropChange(PropertyIds.ProgressAppearance, propChange);
			}
			else
				base.OnSubObjectPropChanged( propChange );
		}

		/// <summary>
		/// Resets all the 'Has' properties to their default values.
		/// </summary>
		public override void Reset() 
		{
			// Only the root tool resets the shared settings. Resetting from a copy would change
			// every copy of the tool.
			if ( this.IsRootTool )
			{
				// Reset the settings.
				//
				this.ResetMinimum();
				this.ResetMaximum();
				// Value is set to the reset Minimum, which is 0, instead of calling ResetValue.
				// The order matters: Minimum has to be reset before it is read here.
				this.Value = this.Minimum;
				this.ResetStyle();
				this.ResetProgressFillAppearance();
				this.ResetProgressAppearance();
				this.ResetProgressFormat();
				this.ResetProgressText();
				this.ResetProgressBorderStyle();
			}

			// Runs even when this is not the root tool, so per-instance base settings are still
			// reset.
			base.Reset();
		}

		internal override void ResolveAppearancePhaseDefaults(
			ref ResolveAppearancePhaseInfo phaseInfo,
			ref AppearanceData appearance, 
			ref AppearancePropFlags requestedProps)
		{
			if (phaseInfo.Phase == AppearanceResolutionPhase.Final)
			{
				if ((AppearancePropFlags.ThemedElementAlpha == (AppearancePropFlags.ThemedElementAlpha & requestedProps)))
				{
					// The Default and System styles draw a themed control, so its themed element
					// is kept opaque. The Infragistics-drawn styles make it transparent.
					if (this.Style == ProgressBarToolStyle.Default || this.Style == ProgressBarToolStyle.System)
						appearance.ThemedElementAlpha = Alpha.Opaque;
					else
						appearance.ThemedElementAlpha = Alpha.Transparent;
				}
			}
			else if (phaseInfo.Phase == AppearanceResolutionPhase.ControlInfo)
			{
				// Edit-area text is centred by default, unless an earlier appearance set
				// TextHAlign. The flag is then cleared so later phases do not override it.
				if (phaseInfo.EditArea && (AppearancePropFlags.TextHAlign & requestedProps) != 0 &&
					!appearance.HasPropertyBeenSet(AppearancePropFlags.TextHAlign))
				{
					appearance.TextHAlign = HAlign.Center;
					requestedProps &= ~AppearancePropFlags.TextHAlign;
				}
			}

			base.ResolveAppearancePhaseDefaults(ref phaseInfo, ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Resolves the appearance that should be used when this tool is used in a ProgressBarEditor.
		/// </summary>
		/// <param name="appearance">The object containing the appearance properties to be modified.</param>
		/// <param name="requestedProps">The properties of the appearance object that should be resolved.  As soon as the object has its propert resolved the flag will be removed from this value.</param>
		/// <param name="area"><see cref="EmbeddableEditorArea"/> that describes where the appearnace in question should be used.</param>
		/// <param name="hotTracking">Indicates whether the property being resolved is due to hottracking.</param>
		/// <param name="customArea">Name of the custom resource that was used to get to this appearance</param>
		/// <returns>True if the appearance was given a value for this property otherwise false.</returns>
		protected internal override bool ResolveEditorAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps, EmbeddableEditorArea area, bool hotTracking, string customArea )
		{
			// Set appearance properties based on which area of the editor we are getting an appearance for.
			switch (area)
			{
				case EmbeddableEditorArea.Default:
					// The Default area is always reported as resolved. The base
					// ResolveEditorAppearance is not reached for this area or for PrimaryArea.
					this.ResolveAppearance( true, ref appearance, ref requestedProps, this.IsActiveTool, false );
					return true;
				case EmbeddableEditorArea.PrimaryArea:
					if ( null != this.ExtraSharedProps.progressFillAppearanceHolder && this.ExtraSharedProps.progressFillAppearanceHolder.HasAppearance )
					{
						// The fill appearance applies only when the manager's resolution order
						// uses control info. Otherwise the fill appearance comes from app styling
						// alone.
						if ( StyleUtils.GetResolutionOrder( this.ToolbarsManagerInControl ).UseControlInfo )
							this.ExtraSharedProps.progressFillAppearanceHolder.Appearance.MergeData( ref appearance, ref requestedProps );						
					}
					
					return true;
			}

			// If we get this far let the RootBase class get the appearance after adding
			// the appearance from this editor.
			return base.ResolveEditorAppearance( ref appearance, ref requestedProps, area, hotTracking, customArea );
		}
			
		internal override void SyncAppearances(Infragistics.Win.AppearancesCollection appearances)
		{
			base.SyncAppearances (appearances);

			ProgressBarToolExtraSharedProps esp = this.ExtraSharedProps;
			// A holder created before the tool had a manager is given the manager's appearances
			// collection here.
			if ( esp.progressFillAppearanceHolder != null )
				esp.progressFillAppearanceHolder.Collection = appearances;

			if ( esp.progressAppearanceHolder != null )
				esp.progressAppearanceHolder.Collection = appearances;
		}

		/// <summary>
		/// Returns the ui role for the progress bar when it is in an edit area  
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleForEditArea
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarEditAreaProgressBar ); }
		}

		/// <summary>
		/// Returns the ui role for the progress bar when it is on a menu   
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnMenus
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.MenuItemProgressBar ); }
		}

		/// <summary>
		/// Returns the ui role for the progress bar when it is on a ribbon group  
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnRibbonGroups
		{
			get 
			{ 
				UltraToolbarsManager manager = this.ToolbarsManagerInControl;
				// Returns null when no manager is available, rather than asking StyleUtils for a
				// role with a null manager.
				if ( manager == null )
					return null;

				return StyleUtils.GetRole( manager, StyleUtils.Role.RibbonGroupItemProgressBar) ; 
			}
		}

		/// <summary>
		/// Returns the ui role for the progress bar when it is on a toolbar  
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRoleOnToolbars
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, this.IsVertical ? StyleUtils.Role.ToolbarProgressBarVertical : StyleUtils.Role.ToolbarProgressBarHorizontal ); }
		}

		#endregion Base Overrides

		#region ProgressBarToolExtraSharedProps

		/// <summary>
		/// This holds the settings shared by all copies of a tool: range, value, style, text,
		/// border and appearances. Fields are internal so Initialize and InitializeFrom can copy
		/// them without notifications.
		/// </summary>
		private class ProgressBarToolExtraSharedProps: SubObjectBase
		{
			internal const int DefaultMinimum = 0;
			internal const int DefaultMaximum = 100;
			internal const int DefaultValue = DefaultMinimum;
			internal const ProgressBarToolStyle DefaultStyle = Infragistics.Win.UltraWinToolbars.ProgressBarToolStyle.Default;
			internal const string DefaultProgressFormat = "P0";
			internal const string DefaultProgressText = "[Formatted]";
			internal const UIElementBorderStyle DefaultProgressBorderStyle = 
				UIElementBorderStyle.Default;

			private ProgressBarEditor editor = null;
			
			private ProgressBarTool owningTool = null;

			internal int minimum = DefaultMinimum;

			internal int maximum = DefaultMaximum;

			internal int toolValue = DefaultValue;

			internal ProgressBarToolStyle style = DefaultStyle;

			internal string progressFormat = DefaultProgressFormat;

			internal string progressText = DefaultProgressText;

			internal UIElementBorderStyle progressBorderStyle = DefaultProgressBorderStyle;

			internal AppearanceHolder progressFillAppearanceHolder = null;

			internal AppearanceHolder progressAppearanceHolder = null;

			internal ProgressBarToolExtraSharedProps( ProgressBarTool owningTool )
			{
				this.owningTool = owningTool;
			}

			internal ProgressBarEditor Editor
			{
				get
				{
					if ( null == this.editor )
					{
						// The editor is created lazily on first use and shared by all copies of
						// the tool. Style and Label are set once here. After that, the Style and
						// ProgressText setters keep them in step only once the editor exists.
						this.editor = new ProgressBarEditor( new ProgressBarOwner( this ) );
						this.editor.Style = ToolStyleToProgressStyle(this.style);
						this.editor.Label = this.progressText;
					}

					return this.editor;
				}
			}

			#region ProgressBarOwner

			private class ProgressBarOwner : Infragistics.Win.UltraWinEditors.DefaultEditorOwner
			{
				private ProgressBarToolExtraSharedProps extraSharedProps;

				public ProgressBarOwner( ProgressBarToolExtraSharedProps extraSharedProps )
				{
					this.extraSharedProps = extraSharedProps;
				}

				/// <summary>
				/// Returns the max value for the editor.
				/// </summary>
				/// <param name="ownerContext">Context specifies where the context is that the editor will be displayed.</param>
				/// <returns>Object containing the max value for the editor.</returns>
				public override object GetMaxValue( object ownerContext )
				{
					// Min and max come live from the shared props, so range changes reach the
					// editor without pushing them to it.
					return this.extraSharedProps.Maximum;
				}

				/// <summary>
				/// Returns the min value for the editor.
				/// </summary>
				/// <param name="ownerContext">Context specifies where the context is that the editor will be displayed.</param>
				/// <returns>Object containing the min value for the editor.</returns>
				public override object GetMinValue( object ownerContext )
				{
					return this.extraSharedProps.Minimum;
				}

				/// <summary>
				/// Returns the format info for the primary item within the owner.
				/// </summary>
				/// <param name="ownerContext">Context specifies where the context is that the editor will be displayed.</param>
				/// <param name="format">String containing the format string for the primary editor item.</param>
				/// <param name="provider"><see cref="IFormatProvider"/> for the primary editor item may be null.</param>
				public override void GetFormatInfo( object ownerContext, out string format, out IFormatProvider provider )
				{
					format = this.extraSharedProps.ProgressFormat;

					// A null provider leaves the editor to choose the culture when it applies
					// ProgressFormat. For example, "P0" formats a ratio of 0.5 as "50 %" or
					// similar, depending on culture.
					provider = null;
				}

				/// <summary>
				/// Returns the border style for the primary item within the owner.
				/// </summary>
				/// <param name="ownerContext">Context specifies where the context is that the editor will be displayed.</param>
				/// <param name="borderStyle"><see cref="UIElementBorderStyle"/>[out] Enumeration that when not set to <b>Default</b> will override the border style of the UIElement for this item..</param>
				/// <returns>True to specify that this call returns a value.</returns>
				public override bool GetBorderStyle( object ownerContext, out UIElementBorderStyle borderStyle )
				{
					// A Default border style is reported as InsetSoft, and true is always
					// returned, so the editor never uses its own default border.
					borderStyle = 
						this.extraSharedProps.progressBorderStyle == UIElementBorderStyle.Default 
						? UIElementBorderStyle.InsetSoft
						: this.extraSharedProps.progressBorderStyle;

					return true;
				}
			}

			#endregion // ProgressBarOwner

			#region ProgressFillAppearance

			internal AppearanceBase ProgressFillAppearance
			{
				get
				{
					if ( null == this.progressFillAppearanceHolder )
					{
						this.ProgressFillAppearanceHolder = new AppearanceHolder();

						// With no ToolbarsManager yet, the holder has no collection.
						// SyncAppearances attaches it later.
						if ( null != this.owningTool.ToolbarsManager )
							this.progressFillAppearanceHolder.Collection = this.owningTool.ToolbarsManager.Appearances;
					}

					return this.progressFillAppearanceHolder.Appearance; 
				}
				set
				{
					// Assigning the same appearance again is skipped only when the holder already
					// has one. A first assignment always notifies.
					if ( null == this.progressFillAppearanceHolder ||
						 ! this.progressFillAppearanceHolder.HasAppearance ||
						 value != this.progressFillAppearanceHolder.Appearance )
					{
						if ( null == this.progressFillAppearanceHolder )
						{
							this.ProgressFillAppearanceHolder = new AppearanceHolder();

							if ( null != this.owningTool.ToolbarsManager )
								this.progressFillAppearanceHolder.Collection = this.owningTool.ToolbarsManager.Appearances;
						}

						this.progressFillAppearanceHolder.Appearance = value;

						this.owningTool.CallNotifyPropChange((Enum)PropertyIds.ProgressFillAppearance );
					}
				}
			}


			internal bool HasProgressFillAppearance
			{
				get { return null != this.progressFillAppearanceHolder && this.progressFillAppearanceHolder.HasAppearance; }
			}

			internal bool ShouldSerializeProgressFillAppearance()
			{
				return this.HasProgressFillAppearance	&& this.progressFillAppearanceHolder.ShouldSerialize();
			}

			internal void ResetProgressFillAppearance()
			{
				if ( this.HasProgressFillAppearance )
				{
					this.progressFillAppearanceHolder.Reset();

					this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.ProgressFillAppearance );
				}
			}

			internal AppearanceHolder ProgressFillAppearanceHolder
			{
				get
				{
					return this.progressFillAppearanceHolder;
				}
				set
				{
					setAppearanceHolder( ref this.progressFillAppearanceHolder, value );
				}
			}

			#endregion // ProgressFillAppearance

			#region ProgressAppearance

			internal AppearanceBase ProgressAppearance
			{
				get
				{
					if ( null == this.progressAppearanceHolder )
					{
						this.ProgressAppearanceHolder = new AppearanceHolder();

						if ( null != this.owningTool.ToolbarsManager )
							this.progressAppearanceHolder.Collection = this.owningTool.ToolbarsManager.Appearances;
					}

					return this.progressAppearanceHolder.Appearance; 
				}
				set
				{
					if ( null == this.progressAppearanceHolder ||
						 ! this.progressAppearanceHolder.HasAppearance ||
						 value != this.progressAppearanceHolder.Appearance )
					{
						if ( null == this.progressAppearanceHolder )
						{
							this.ProgressAppearanceHolder = new AppearanceHolder();

							if ( null != this.owningTool.ToolbarsManager )
								this.progressAppearanceHolder.Collection = this.owningTool.ToolbarsManager.Appearances;
						}

						this.progressAppearanceHolder.Appearance = value;

						this.owningTool.CallNotifyPropChange((Enum)PropertyIds.ProgressAppearance );
					}
				}
			}

			internal bool HasProgressAppearance
			{
				get { return null != this.progressAppearanceHolder && this.progressAppearanceHolder.HasAppearance; }
			}

			internal bool ShouldSerializeProgressAppearance()
			{
				return this.HasProgressAppearance && this.progressAppearanceHolder.ShouldSerialize();
			}

			internal void ResetProgressAppearance()
			{
				if ( this.HasProgressAppearance )
				{
					this.progressAppearanceHolder.Reset();

					this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.ProgressAppearance );
				}
			}

			internal AppearanceHolder ProgressAppearanceHolder
			{
				get
				{
					return this.progressAppearanceHolder;
				}
				set
				{
					setAppearanceHolder( ref this.progressAppearanceHolder, value );
				}
			}

			#endregion // ProgressAppearance

			#region Maximum

			internal int Maximum
			{
				get { return this.maximum; }
				set
				{
					if ( this.maximum != value )
					{
						// The range is not checked against Value or against the other bound.
						// Minimum may be set above Maximum, and Value may lie outside the range.
						this.owningTool.VerifyCanBeModified();
						this.maximum = value;

						this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.Maximum );
					}
				}
			}

			#endregion // Maximum

			#region Minimum

			internal int Minimum
			{
				get { return this.minimum; }
				set
				{
					if ( this.minimum != value )
					{
						this.owningTool.VerifyCanBeModified();
						this.minimum = value;

						this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.Minimum );
					}
				}
			}

			#endregion // Minimum

			#region ProgressBorderStyle

			internal UIElementBorderStyle ProgressBorderStyle
			{
				get { return this.progressBorderStyle; }
				set
				{
					if ( this.progressBorderStyle != value )
					{
						// An undefined enum value is rejected before VerifyCanBeModified runs and
						// before the field changes. An unchanged value skips this check.
						if (!Enum.IsDefined(typeof(UIElementBorderStyle), value))
						{
							throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UIElementBorderStyle));
						}

						this.owningTool.VerifyCanBeModified();
						this.progressBorderStyle = value;

						this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.ProgressBorderStyle );
					}
				}
			}

			#endregion // ProgressBorderStyle

			#region ProgressFormat

			internal string ProgressFormat
			{
				get { return this.progressFormat; }
				set
				{
					if ( this.progressFormat != value )
					{
						this.owningTool.VerifyCanBeModified();
						this.progressFormat = value;

						this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.ProgressFormat );
					}
				}
			}

			#endregion // ProgressFormat

			#region ProgressText

			internal string ProgressText
			{
				get { return this.progressText; }
				set
				{
					if ( this.progressText != value )
					{
						this.owningTool.VerifyCanBeModified();
						this.progressText = value;

						// The label is pushed to the editor only if the editor already exists.
						// Otherwise the Editor getter picks up progressText when it creates the
						// editor.
						if ( null != this.editor )
							this.editor.Label = value;

						this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.ProgressText );
					}
				}
			}

			#endregion // ProgressText

			#region Style (Progress)

			internal ProgressBarToolStyle Style
			{
				get { return this.style; }
				set
				{
					if ( this.style != value )
					{
						if (!Enum.IsDefined(typeof(ProgressBarToolStyle), value))
						{
							throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(ProgressBarToolStyle));
						}

						this.owningTool.VerifyCanBeModified();
						this.style = value;

						if ( null != this.editor )
							this.editor.Style = ToolStyleToProgressStyle(value);

						this.owningTool.CallNotifyPropChange( (Enum)PropertyIds.Style );
					}
				}
			}

			#endregion // Style (Progress)

			#region Value

			internal int Value
			{
				get { return this.toolValue; }
			}

			internal void SetValue( int value, ProgressBarTool tool )
			{
				// value and toolValue are both int, so this is a plain value comparison. An equal
				// value raises no event and does no VerifyCanBeModified check.
				if ( !object.Equals( value, this.toolValue ) )
				{
					this.owningTool.VerifyCanBeModified();

					this.toolValue = value;

					// We should fire this any time the value changes, no matter how.
					if (null != this.owningTool.ToolbarsManager)
						this.owningTool.ToolbarsManager.FireEvent(ToolbarEventIds.ToolValueChanged, new ToolEventArgs(tool));
				}
			}

			/// <summary>
			/// Returns true if <see cref="Value"/> should be serialized.
			/// </summary>
			internal bool ShouldSerializeValue()
			{
				// This is compared with 0, not with DefaultValue, although the two are equal now.
				// A stored 0 is not persisted even when Minimum is set higher; on load it reads
				// back as 0.
				return 0 != this.Value;
			}

			#endregion // Value

			#region Private Methods/Properties

			#region setAppearanceHolder

			/// <summary>
			/// The handler is moved from the old holder to the new one, so a replaced holder no
			/// longer forwards its changes. Assigning the same holder does nothing, so the handler
			/// is never added twice.
			/// </summary>
			private void setAppearanceHolder( ref AppearanceHolder appearanceHolder, AppearanceHolder newHolder )
			{
				if ( appearanceHolder != newHolder )
				{
					if ( null != appearanceHolder )
						appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;					

					appearanceHolder = newHolder;

					if ( null != appearanceHolder )
						appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;					
				}
			}

			#endregion // setAppearanceHolder

			#region ToolStyleToProgressStyle

			private static ProgressBarStyle ToolStyleToProgressStyle( ProgressBarToolStyle toolStyle )
			{
				switch ( toolStyle )
				{
					// System and Continuous give the same editor style. They still differ in
					// ThemedElementAlpha in ResolveAppearancePhaseDefaults.
					case ProgressBarToolStyle.System:
					case ProgressBarToolStyle.Continuous:
						return ProgressBarStyle.Continuous;
					case ProgressBarToolStyle.Segmented:
						return ProgressBarStyle.Segmented;
					case ProgressBarToolStyle.SegmentedPartial:
						return ProgressBarStyle.SegmentedPartial;
					case ProgressBarToolStyle.Default:
					default:
						// Default and any undefined tool style map to -1, a value outside the
						// named ProgressBarStyle members. That value is handed to the editor
						// as-is.
						return (ProgressBarStyle)(-1);
				}
			}

			#endregion // ToolStyleToProgressStyle

			#region OnSubObjectPropChanged

			protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
			{
				// owningTool is the root tool when one existed at creation, so appearance changes
				// are reported through the root.
				if ( null != this.owningTool )
					this.owningTool.OnSubObjectPropChanged( propChange );
			}

			#endregion // OnSubObjectPropChanged

			#endregion // Private Methods/Properties
		}

		#endregion // ProgressBarToolExtraSharedProps

		#region ExtraSharedProps

		/// <summary>
		/// This is the number of extra shared prop slots this class adds on top of the base class.
		/// </summary>
		private const int EXTRA_SHARED_PROPS_COUNT = 1;


		// Shared extra shared props need to be associated with the root tool.
		//
		private ProgressBarToolExtraSharedProps ExtraSharedProps
		{
			get
			{
				// The tool's own extra shared props sit in the slot right after the base class's
				// slots; ExtraSharedPropsCount is overridden to add one, so
				// base.ExtraSharedPropsCount is this class's index. Every copy of the tool
				// resolves to the same object through SharedProps, which is why a setting made on
				// one copy shows on all of them.
				ProgressBarToolExtraSharedProps val = this.GetExtraSharedProps( base.ExtraSharedPropsCount ) as ProgressBarToolExtraSharedProps;

				if ( null == val )
				{
					// The props object is built for the root tool when there is one, so
					// VerifyCanBeModified, change notifications and the ToolValueChanged event all
					// go through the root rather than through whichever copy first read the
					// property.
					if ( null != this.SharedProps.RootTool )
						val = new ProgressBarToolExtraSharedProps( this.SharedProps.RootTool as ProgressBarTool );
					else
						val = new ProgressBarToolExtraSharedProps( this );

					// Changes raised inside the props object, such as edits to an appearance held
					// by it, are passed back to this tool through its sub-object handler.
					val.SubObjectPropChanged += this.SubObjectPropChangeHandler;
						
					this.SetExtraSharedProps( val, base.ExtraSharedPropsCount );
				}

				return val;
			}
		}

		#endregion // ExtraSharedProps

		#region ExtraSharedPropsCount (ProgressBarTool)

		// Offsets the ProgressBarTool's extra shared props past the EditorToolBase's
		// extra shared props.
		//
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)]
		protected override int ExtraSharedPropsCount
		{
			get
			{
				// Reserves one more slot than the base class. A subclass that adds its own props
				// must put them past this count, or it would overwrite this slot.
				return base.ExtraSharedPropsCount + EXTRA_SHARED_PROPS_COUNT;
			}
		}

		#endregion // ExtraSharedPropsCount (ProgressBarTool)
	}
}
