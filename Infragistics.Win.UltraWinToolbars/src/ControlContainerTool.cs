#region Using directives
using System; 
using System.Reflection;
using System.Windows.Forms; 
using System.Drawing; 
using System.Drawing.Design; 
using System.Runtime.Serialization; 
using System.ComponentModel; 
using System.ComponentModel.Design.Serialization;

using Infragistics.Shared;
using Infragistics.Shared.Serialization; 
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.UltraWinTabs;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.AppStyling;


#endregion // Using directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A <see cref="ToolBase"/> derived class that hosts a windows control on a toolbar or ribbon group.
	/// </summary>
	/// <remarks>
	/// <para class="body">The hosted control is specified either directly via the <see cref="ControlContainerTool.Control"/> property or by name via the <see cref="ControlContainerTool.ControlName"/> property. At run-time the tool is only displayed on toolbars when its control has been found.</para>
	/// </remarks>
	/// <seealso cref="ToolBase"/>
	[TypeConverter(typeof(ControlContainerTool.ControlContainerToolConverter))]
	[Serializable]
	public partial class ControlContainerTool : ToolBase, ISerializable
	{
		internal const int MINIMUM_CONTROL_CONTAINER_HEIGHT = 8;
		internal const int MINIMUM_CONTROL_CONTAINER_WIDTH  = 8;
		internal const int CONTROL_CONTAINER_WIDTH_BUFFER   = 1;


		// Used to track whether the width needs to be synchronized with the control
		private int resizeSequence = 0;
	
		// control name. This will be used when we initializing the tool
		private string controlName = null;
		
		// Declare a serialized props obj var
		private ControlContainerToolExtraSharedProps serializedProps = null;

		// The control whose Resize and Disposed events are hooked
		private System.Windows.Forms.Control				controlEventHooked = null;

		#region Constructor

		/// <summary>
		/// Instantiates a new instance of <see cref="ControlContainerTool"/>
		/// </summary>
		/// <param name="key">Unique key which identifies the instance</param>
		public ControlContainerTool(string key) : base (key)
		{
		}//constructor

		#endregion Constructor

		#region ISerializable

		/// <summary>
		/// Called during deserialization to initialize an objects state
		/// </summary>
		/// <param name="info">The SerializationInfo holding the data</param>
		/// <param name="context">The StreamingContext holding additional context information</param>
		protected ControlContainerTool(SerializationInfo info, StreamingContext context) : base (info, context)
		{
			this.resizeSequence = 0;
			this.controlName = null;
			this.serializedProps = null;
			this.controlEventHooked = null;

			// Loop through all the serialization entries (properties) to deserialize them
			//
			foreach (SerializationEntry entry in info)
			{
				switch ( entry.Name )
				{
					case "CanSetWidth":
					{
						bool hasValue;
						bool val = (bool)Utils.DeserializeProperty(entry, typeof(bool), false, out hasValue);

						if (!hasValue)
							continue;
                        
						this.SerializedProps.canSetWidth = val;

						break;
					}

					case "Control":
					{
						this.controlName = (string)Utils.DeserializeProperty(entry, typeof(string), this.controlName);
						break;
					}

					case "VerticalDisplayStyle":
					{
						this.SerializedProps.verticalDisplayStyle = (VerticalDisplayStyle)Utils.DeserializeProperty(entry, typeof(VerticalDisplayStyle), this.SerializedProps.verticalDisplayStyle);;
						break;
					}
				} // switch (entry.Name)
			} // foreach
		}

		/// <summary>
		/// Used to serialize all the properties that have non-default values Iimplements the <see cref="ISerializable.GetObjectData"/> method)
		/// </summary>
		/// <param name="info">The SerializationInfo to be populated with data</param>
		/// <param name="context">The destination for the serialization</param>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		#endregion ISerializable

		#region CanSetWidth

		/// <summary>
		/// Returns or sets whether the width of the tool can be changed.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ Browsable( true ) ]
		[LocalizedDescription("LD_ControlContainerTool_P_CanSetWidth")]
		[LocalizedCategory("LC_Behavior")]
		public bool CanSetWidth
		{
			get
			{
				return this.ExtraSharedProps.CanSetWidth;
			}
			set
			{
				this.ExtraSharedProps.CanSetWidth = value;
			}
		}

		/// <summary>
		/// Resets the corresponding property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCanSetWidth( )
		{
			this.ExtraSharedProps.CanSetWidth = false;
		}

		#endregion // CanSetWidth

		#region Control
		
		/// <summary>
		/// Returns or sets the reference to the control displayed by the control container.
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note</b>: Attempting to set this property to a control that is already contained by a different tool will cause a <i>NotSupportedException</i> to be thrown.</para>
		/// </remarks>
		/// <seealso cref="ControlName"/>
		/// <seealso cref="ToolBase"/> 
		/// <seealso cref="ControlContainerTool.CanSetWidth"/>
		[TypeConverter(typeof(ContainerToolControlConverter))]
		[EditorBrowsable( EditorBrowsableState.Always )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[Browsable(true)]
		[LocalizedDescription("LD_ControlContainerTool_P_Control")]
		[LocalizedCategory("LC_Data")]
		public override System.Windows.Forms.Control Control
		{
			get
			{
				this.SynchronizeVisibleSetting( );
				return this.ExtraSharedProps.Control;
			}
			set
			{
				if ( value != this.ExtraSharedProps.Control )
				{
					UltraToolbarsManager tm = this.ToolbarsManager;

					// The check for another tool already holding the control is skipped while
					// loading and for tools with no root tool, since the tool collection may not
					// be complete yet.
					if ( null != tm && null != value && ! tm.Loading && null != this.SharedProps.RootTool )
					{
						ToolBase otherTool = tm.GetControlContainerTool( value );
						// Instances of the same tool share one SharedProps, so the same control
						// found on another instance of this tool is allowed; only a different tool
						// causes the exception.
						if ( null != otherTool && otherTool.SharedProps != this.SharedProps )
							throw new NotSupportedException( SR.GetString( "LER_Exception_2", otherTool.ToString( ) ) );
					}

					this.ExtraSharedProps.Control = value;

					// Clearing the stored name makes Initialize skip the name lookup and keep the
					// control that was set directly.
					this.controlName = null;
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ControlContainerTool.Control"/> has a name that cannot be resolved to a control by the toolbars manager.
		/// </summary>
		/// <returns>True if the <see cref="ControlContainerTool.Control"/> should be serialized as a reference.</returns>
		protected bool ShouldSerializeControl( )
		{
			return ControlContainerTool.ShouldSerializeControlReference( this );
		}

		/// <summary>
		/// Resets the corresponding property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetControl( )
		{
			this.ExtraSharedProps.Control = null;
		}

		/// <summary>
		/// Returns or sets the name of the control that this control container tool is targeting. Either this property or <see cref="ToolBase.Control"/> should be set.
		/// </summary>
		/// <remarks>
		/// <para class="body"><b>Note</b>: Assigning a value to the <b>Control</b> property automatically updates this <see cref="ControlName"/> property.</para>
		/// </remarks>
		/// <seealso cref="Control"/>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="ControlContainerTool.CanSetWidth"/>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[ Browsable( false ) ]
		public string ControlName
		{
			get
			{
				this.SynchronizeVisibleSetting( );
				return this.ExtraSharedProps.ControlName;
			}
			set	
			{ 
				this.ExtraSharedProps.ControlName = value;
			}					
		}

		/// <summary>
		/// Returns true if the <see cref="ControlContainerTool.ControlName"/> should be serialized, which indicates whether its value is not its default value.
		/// </summary>
		/// <returns>True if the <see cref="ControlContainerTool.ControlName"/> should be serialized, which indicates whether its value is not its default value.</returns>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeControlName( )
		{
			return null != this.ExtraSharedProps.ControlName && ! this.ShouldSerializeControl( );
		}

		#endregion Control

		#region VerticalDisplayStyle

		/// <summary>
		///  Returns or sets a value that controls how a Vertical Toolbar will display a ControlContainerTool that it contains.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default the tool is displayed as a button when its toolbar is oriented vertically. Setting the property to 'Hide' will keep the tool from displaying at all when its Toolbar is oriented vertically.</para>
		/// </remarks>
		[ LocalizedCategory("LC_Appearance")]
		[ LocalizedDescription("LD_ControlContainerTool_P_VerticalDisplayStyle")]
		public VerticalDisplayStyle VerticalDisplayStyle
		{
			get
			{
				return this.ExtraSharedProps.VerticalDisplayStyle;
			}
			set
			{
				this.ExtraSharedProps.VerticalDisplayStyle = value;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="VerticalDisplayStyle"/> should be serialized.
		/// </summary>
		protected internal bool ShouldSerializeVerticalDisplayStyle( )
		{
			if ( this.IsRootTool && VerticalDisplayStyle.ShowAsButton != this.ExtraSharedProps.VerticalDisplayStyle )
				return true;

			return false;
		}

		/// <summary>
		/// Resets the corresponding property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetVerticalDisplayStyle( )
		{
			this.VerticalDisplayStyle = Infragistics.Win.UltraWinToolbars.VerticalDisplayStyle.ShowAsButton;
		}

		#endregion VerticalDisplayStyle

		#region ResizePending
		internal bool ResizePending
		{
			get
			{
				// A pending resize is signalled by the stored sequence falling behind the
				// manager's settings sequence, so any later settings change makes the resize
				// pending again without touching this tool. The ToolbarsManager must not be null
				// here.
				return this.resizeSequence != this.ToolbarsManager.SettingsSequence;
			}
			set
			{
				if ( value )
				{
					// Zero is used as a value the settings sequence is assumed never to hold, so
					// the next read reports a pending resize.
					this.resizeSequence = 0;
				}
				else
				{					
					this.resizeSequence = this.ToolbarsManager.SettingsSequence;
				}
			}
		}
		#endregion ResizePending

		#region ControlContainerToolExtraSharedProps

		// Declare a serialized props obj var
		private ControlContainerToolExtraSharedProps SerializedProps
		{
			get
			{
				if ( null == this.serializedProps )
				{
					this.serializedProps = new ControlContainerToolExtraSharedProps( this );
				}

				return this.serializedProps;
			}
		}

		private class ControlContainerToolExtraSharedProps : SubObjectBase
		{
			private ControlContainerTool 		owningTool = null;
			private string						controlName;
			private System.Windows.Forms.Control control = null;

			// The tool whose OnControlEnter handler is hooked to the control's Enter event.
			// 
			private ToolBase toolWithControl = null;
			internal bool canSetWidth = false;

			// Used to save and restore the control's location during customize mode
			private Point	locationPreCustomize;
			private bool	customizing				= false;

			internal VerticalDisplayStyle verticalDisplayStyle = VerticalDisplayStyle.ShowAsButton;

			// Flag to track changes caused by control width synchronization
			private bool synchronizingWidth				= false;
	
			internal ControlContainerToolExtraSharedProps( ControlContainerTool owningTool )
			{
				this.owningTool = owningTool;
			}

			internal bool CanSetWidth
			{
				get { return this.canSetWidth; }
				set 
				{
					if ( value != this.canSetWidth )
					{
						this.owningTool.VerifyCanBeModified( );
						this.canSetWidth = value;
						this.owningTool.CallNotifyPropChange( PropertyIds.CanSetWidth );
					}
				}
			}

			internal System.Windows.Forms.Control Control 
			{
				get { return this.control; }
				set
				{
					if ( value != this.control )
					{
						this.owningTool.VerifyCanBeModified( );

						// The old association is cleared before the new control is stored so the
						// Enter handler and the manager's record are removed from the previous
						// control.
						if ( null != this.owningTool.ToolWithContainedControl )
							this.owningTool.ToolWithContainedControl.SetToolWithContainedControl( false, null );
			
						this.control = value;

						// Attempt to set the control name
						//
						this.controlName = ToolbarsManagerUtilities.GetName( this.control );

						// --------------------------------------------------------------------
						UltraToolbarsManager tm = this.owningTool.ToolbarsManager;
						if ( null != this.control && null != tm && tm.Initialized )
						{
							// Pass in the RootTool as the otherTool.
							// 
							tm.InternalSetToolWithControlHelper( this.owningTool.ToolWithContainedControl, this.owningTool.SharedProps.RootTool, null );
						}
						// --------------------------------------------------------------------

						this.owningTool.CallNotifyPropChange( PropertyIds.Control );

						// Call the OnControlSet method after the property change
						// notification so we have our chance to modify any properties
						// that are driven off of the underlying tool's control
						// property. For example the Width may be driven off of that
						// control's width.
						//
						this.owningTool.OnControlSet( );
					}
				}
			}

			internal string ControlName
			{
				get 
				{
					if ( this.control != null )
						return ToolbarsManagerUtilities.GetName( this.control );
					return controlName; 
				}
				set 
				{
					// Turn empty string into null
					//
					if ( null != value && 0 == value.Length )
						value = null;

					if ( value != this.controlName )
					{
						this.owningTool.VerifyCanBeModified( );

						this.controlName = value;

						// Attempt to sync up the Control with name.
						//
						this.SyncControlWithName( );
					}
				}
			}
			
			// Flag to track changes caused by control width synchronization
			internal bool SynchronizingWidth
			{
				get { return this.synchronizingWidth; }
				set { this.synchronizingWidth = value; }
			}


			internal VerticalDisplayStyle VerticalDisplayStyle
			{
				get { return this.verticalDisplayStyle; }
				set 
				{
					if ( value != this.verticalDisplayStyle )
					{
						this.owningTool.VerifyCanBeModified( );

						// Make sure it's a valid enum
						//
						if ( !Enum.IsDefined( typeof( VerticalDisplayStyle ), value ) )
							throw new InvalidEnumArgumentException( SR.GetString( "LE_V2_Exception_51" ) );				

						this.verticalDisplayStyle = value;
						this.owningTool.CallNotifyPropChange( PropertyIds.VerticalDisplayStyle );
					}
				}
			}

			internal ToolBase ToolWithControl
			{
				get
				{
					if ( null == this.toolWithControl )
						return null;

					// Reading the parent can throw if the control is null or disposed; in that
					// case the stored tool is returned. A control with no parent reports no tool.
					try
					{
						if ( null == this.Control.Parent )
							return null;
					}
					catch
					{
					}

					return this.toolWithControl;
				}
				set
				{
					// The Enter handler moves from the old tool to the new one so only one tool
					// becomes active when the control gets focus.
					if ( value != this.toolWithControl )
					{
						// Unhook our event handlers from the previously set tool.
						//
						ControlContainerTool prevTool = this.toolWithControl as ControlContainerTool;
						
						if ( null != prevTool && null != this.Control )
							this.Control.Enter -= new System.EventHandler( prevTool.OnControlEnter );

						// set the priv var
						//
						this.toolWithControl = value;

						// hook our event handlers
						//
						ControlContainerTool newTool = this.toolWithControl as ControlContainerTool;

						if ( null != newTool && null != this.Control )
							this.Control.Enter += new System.EventHandler( newTool.OnControlEnter );
						
					}
				}
			}

			internal void OnCustomizeModeBegin()
			{
				// A second begin while customizing is ignored so the saved location is not
				// overwritten by the off-screen location.
				if ( this.customizing )
					return;
				
				if ( this.control == null )
					return;

				this.customizing = true;
				
				// In design mode the customizing flag is set but the control stays where it is, so
				// OnCustomizeModeEnd must also skip the restore.
				if ( this.owningTool.ToolbarsManager.IsDesignMode )
					return;

				// Save control's location during customzie mode so we can restore it
				// in OnCustomizeModeEnd
				this.locationPreCustomize = this.control.Location;

				// Set the location off screen so it won't show during customize mode
				this.control.Location = new Point(-10000, -10000);
			}

			internal void OnCustomizeModeEnd()
			{
				if ( !this.customizing )
					return;

				this.customizing = false;


				if ( this.owningTool.ToolbarsManager.IsDesignMode )
					return;

				if (this.control != null)
				{
					// Restore the control's location on exit from customize mode
					this.control.Location = this.locationPreCustomize;
				}
			}

			/// <summary>
			/// This method attempts to resolve <see cref="ControlName"/> to the underlying control.
			/// </summary>
			/// <returns>True if it was able to resolve the control, false otherwise.</returns>
			public bool SyncControlWithName( )
			{
				// A null name always clears the control and counts as resolved.
				if ( null == this.controlName )
				{
					this.Control = null;
					return true;
				}

				// See if we already the the control with the same name
				//
				if ( null != this.control && controlName == ToolbarsManagerUtilities.GetName( this.control ) )
					return true;

				UltraToolbarsManager tm = this.owningTool.ToolbarsManager;

				if ( null != tm && tm.Initialized )
				{
					Control c = tm.GetControlFromName( this.controlName );

					if ( null != c )
					{
						this.Control = c;
						return true;
					}
				}

				// A name that cannot be resolved clears the control and returns false, which
				// callers use to skip resetting the manager's tool with control. The name is kept
				// by restoring it after the setter assigns GetName of null.
				string name = this.controlName;
				this.Control = null;
				this.controlName = name;
				return false;
			}
		}
		#endregion ControlContainerToolExtraSharedProps

		#region ToolForTextSize

		// Gets the tool instance that displays text, used for measuring the text.
		// Falls back to this tool when no instance displays text.
		// 
		private ControlContainerTool ToolForTextSize
		{
			get
			{
				ControlContainerTool toolForText = null;
				// The first instance that shows text wins; when none does, this tool is used.
				foreach ( ToolBase tmpTool in this.SharedProps.ToolInstances )
				{
					if ( tmpTool.InstanceDisplaysText )
					{
						toolForText = tmpTool.UnderlyingTool as ControlContainerTool;
						break;
					}
				}
				
				if ( null == toolForText )
					toolForText = this;

				return toolForText;
			}
		}

		#endregion // ToolForTextSize

		#region Reset

		/// <summary>
		/// Resets the value of all properties on the item.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.ResetControl();
			this.ResetCanSetWidth();
			this.ResetVerticalDisplayStyle();
		}

		#endregion Reset

		// Implementation Methods
        #region OnControlSet
		
		internal void OnControlSet()
		{
			// remove the event hooking from the previously set control
			//
			if ( this.controlEventHooked != null )
			{
				// Handlers on the previous control are removed first so a replaced control no
				// longer resizes or clears this tool.
				controlEventHooked.Resize -=new EventHandler(OnControlResized);
				this.controlEventHooked.Disposed -= new EventHandler( this.OnControlDisposed );
			}

			this.controlEventHooked = this.ExtraSharedProps.Control;

			// When the control changes, the tool will pull it's width from the
			// new control...so to avoid an extra resize, we'll go ahead and
			// dirty the metrics here; then the width will be updated when
			// we get get the Width property.
			//
			this.DirtyMetrics();

			// Add the event hooking code inside this if condition
			// in case the client has removed the control (set it to null)
			//
			if ( this.controlEventHooked != null )
			{
				// Hook the control's Resize event so we can track the control's
				// width and change the tools width accordingly
				controlEventHooked.Resize +=new EventHandler(OnControlResized);

				this.controlEventHooked.Disposed += new EventHandler( this.OnControlDisposed );
			}
		}
		#endregion OnControlSet

        #region SetControlSize

		// Sets the size of the control without the change being synchronized back to the tool.
		//
		internal void SetControlSize( Size size )
		{
			Control c = this.Control;

			if ( null == c )
				return;

			bool origSynchronizingWidth = this.ExtraSharedProps.SynchronizingWidth;

			try
			{
				// The flag stops the Resize handler from copying this size back into the tool
				// width; the previous value is restored in finally so nested calls keep their
				// state.
				this.ExtraSharedProps.SynchronizingWidth = true;
				c.Size = size;
			}
			finally
			{
				this.ExtraSharedProps.SynchronizingWidth = origSynchronizingWidth;
			}
		}
        #endregion SetControlSize

		#region ShouldSerializeControlReference

		internal static bool ShouldSerializeControlReference( ToolBase tool )
		{
			if ( null != tool )
			{
				Control ctrl = tool.Control;
				string ctrlName = ToolbarsManagerUtilities.GetName( ctrl );
				// A control is saved as a reference only when it has a name that the manager
				// cannot find, since a name the manager can resolve is saved as the name instead.
				if ( null != ctrlName && null != tool.ToolbarsManager && null == tool.ToolbarsManager.GetControlFromName( ctrlName ) )
				{
					return true;
				}
			}

			return false;
		}

		#endregion // ShouldSerializeControlReference

		#region SyncControlWithName

		// ==========================================================================================
		internal void SyncControlWithName( )
		{
			this.ExtraSharedProps.SyncControlWithName( );

			// If the tool has no tool with contained control, make sure that the toolbars
			// manager's tool with control is reset as well.
			// 
			if ( null == this.ToolWithContainedControl )
				this.ToolbarsManager.InternalSetToolWithControlHelper( null, this, null  );
		}
		#endregion // SyncControlWithName

		#region CalculateLogicalSizeHelper
		private Size CalculateLogicalSizeHelper( bool calcMinimumSize )
		{
			return this.CalculateLogicalSizeHelper( calcMinimumSize, null != this.Control ? this.Control.Size : Size.Empty );
		}

		private Size CalculateLogicalSizeHelper( bool calcMinimumSize, Size controlSize )
		{
			// If the tool is a vertical tool then return the size as a button.
			// 
			if ( this.IsVertical )
				return this.CalculateLogicalSizeOfToolInstanceAsButton( );

			Size minSize = Size.Empty;
			bool drawAsActive = this.DrawAsActive;
			
			if ( calcMinimumSize )
			{
				minSize = new Size( MINIMUM_CONTROL_CONTAINER_WIDTH, MINIMUM_CONTROL_CONTAINER_HEIGHT );
			}
			else if ( null != this.Control )
			{
				// The logical size is the control size plus one buffer pixel on each side
				// horizontally and one below, with a floor of the minimum width. For example a 100
				// by 20 control gives 102 by 21, and a 3 pixel wide control gives 8.
				minSize = controlSize;
				minSize.Width += CONTROL_CONTAINER_WIDTH_BUFFER * 2;
				minSize.Width = Math.Max( MINIMUM_CONTROL_CONTAINER_WIDTH, minSize.Width );
				minSize.Height += CONTROL_CONTAINER_WIDTH_BUFFER;
			}
			else
			{
				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.FontData | AppearancePropFlags.ForeColor;
				this.ResolveAppearance( false, ref appData, ref flags, drawAsActive, false );

				// With no control, the tool sizes itself to the "control not set" text, or to a
				// two character sample when that resource is missing or empty, so it still has a
				// visible height.
				string text = SR.GetString("ControlNotSet");
				if ( null != text && text.Length > 0 )
					minSize = this.MeasureString( ref appData, null, text );
				else
					minSize = this.MeasureString( ref appData, null, "Wy" );
			}
            
			// Use the text size.
			//
			Size textSize = this.CalculateTextSize( );
			if ( ! textSize.IsEmpty )
			{
				minSize.Width += textSize.Width;
				minSize.Height = Math.Max( minSize.Height, textSize.Height );
			}

			// Add room for the image.
			//
			if ( this.InstanceDisplaysImage )
			{
				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags flags = AppearancePropFlags.Image;
				this.ResolveAppearance( false, ref appData, ref flags, drawAsActive, false );
				
				System.Drawing.Image image = appData.GetImage( ImageList );
				if ( null == image )
					image = this.DefaultImage;

				if ( null != image )
				{
					UltraToolbarsManager tm = this.ToolbarsManagerInControl;
					Size imageSize;
					if ( null != tm )
					{
						bool officeXPButtonLookFlags = ToolbarStyle.OfficeXP == tm.StyleResolved;
						Size imageResolvedSize = this.ImageSizeResolved;
						ScaleImage scaleImg = tm.ShouldScaleImage( image.Size, imageResolvedSize ) ?
							ScaleImage.Yes : ScaleImage.No;

						imageSize = ImageAndTextUIElement.CalculateImageSize( image, scaleImg, imageResolvedSize, officeXPButtonLookFlags );
					}
					else
					{
						imageSize = this.ImageSizeResolved;
					}

					// Reserve 2 pixel buffer on each side.
					imageSize.Width += 2 * 2;
					imageSize.Height += 2 * 2;
					
					minSize.Width += imageSize.Width;
					minSize.Height = Math.Max( minSize.Height, imageSize.Height );
				}
			}

			// Consider any width constraints when resizing the control container tool.
			//
			// ------------------------------------------------------------------------
			if ( ! calcMinimumSize && null != this.InstanceProps )
			{
				int maxWidth = this.MaxWidthResolved;
				// A maximum width of zero or less means no limit.
				if ( maxWidth > 0 )
					minSize.Width = Math.Min( minSize.Width, maxWidth );									
				
				minSize.Width = Math.Max( minSize.Width, this.MinWidthResolved );
			}
			// ------------------------------------------------------------------------

			return minSize;
		}

		private Size CalculateTextSize( )
		{
			Size textSize = Size.Empty;			

			UltraToolbarsManager tm = this.ToolbarsManager;

			if ( this.InstanceDisplaysText && null != tm )
			{
				string caption = this.CaptionResolved;

				if ( null != caption && caption.Length > 0 )
				{
					AppearanceData appData = new AppearanceData( );
					AppearancePropFlags flags = AppearancePropFlags.FontData | AppearancePropFlags.ForeColor;
					this.ResolveAppearance( false, ref appData, ref flags, this.DrawAsActive, false );

					textSize = this.MeasureString( ref appData, null, caption );

					// Padding is added to the caption width to separate the label from the
					// control.
					textSize.Width += tm.Metrics.EditorLabelPadding;
				}
			}
	
			return textSize;
		}
		#endregion CalculateLogicalSizeHelper

		#region Event Handlers

		// Handler for the control's Disposed event
		//
		private void OnControlDisposed(object sender, EventArgs e)
		{
			// Only the control currently held is cleared, so a stale Disposed event from a
			// replaced control has no effect.
			if ( sender == this.ExtraSharedProps.Control )
				this.Control = null;			
		}
		// Method to synchronize the tool width to the control's width.
		// Any exceptions during the synchronization are ignored.
		//
		private void OnControlResized(object sender, EventArgs e)
		{
			// Exceptions during resize are swallowed so a failure here never escapes into the
			// control's Resize event.
			try
			{
				// only respond to the event sent by our exposed underlying control
				if(sender == ExtraSharedProps.Control)
					this.SynchronizeToolWidthFromControl( );
			}
			catch
			{
			}
		}

		// Makes this tool the active tool when its control gets focus, unless a tool
		// is entering edit mode.
		//
		private void OnControlEnter( object sender, EventArgs args )
		{
			UltraToolbarsManager toolbarsManager = this.ToolbarsManagerInControl;
			// Activation is skipped while a tool is entering edit mode so that focus going to the
			// control does not steal the active tool.
			if ( null != toolbarsManager && null != toolbarsManager.ToolEnteringEditMode )
				return;

			this.ToolbarsManager.ActiveTool = this;
		}

		#endregion Event Handlers

		#region GetControlContainerToolUIElement
		private UIElement GetControlContainerToolUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{	
			// Don't recreate the control container tool ui element. Reuse the previous one.
			//
			ControlContainerToolUIElement controlContainerElement = null;
			// The exact type is compared so a derived element type is never reused as this
			// element.
			if ( null != previousElement && typeof( ControlContainerToolUIElement ) == previousElement.GetType( ) )
			{
				controlContainerElement = previousElement as ControlContainerToolUIElement;
			}

			if ( null == controlContainerElement )
			{
				controlContainerElement = new ControlContainerToolUIElement( parentElement, tool, this.Control );
			}
			else
			{
				controlContainerElement.InitializeElement( tool, this.Control );
			}

			return controlContainerElement;
		}
		#endregion GetControlContainerToolUIElement

		#region SetToolWidthHelper
		private void SetToolWidthHelper( int width )
		{
			this.SharedProps.Width = width;

			foreach( ToolBase tool in this.SharedProps.ToolInstances )
			{
				// Each non-root instance gets the same width so every place the tool appears shows
				// the control at one width.
				if( !tool.IsRootTool && tool.InstanceProps != null )
				{
					tool.InstanceProps.Width = width;
				}
			}

			if( this.OwnerIsToolbarInternal )
			{
				UltraToolbarsDockArea dockArea = this.ToolbarsManagerInControl.GetToolbarDockArea( this.OwningToolbarInternal );
				if( dockArea != null )
					dockArea.DirtyChildElements( );
			}
		}
		
		#endregion SetToolWidthHelper
		
		#region SynchronizeControlWidthFromTool

		private void SynchronizeControlWidthFromTool( )
		{
			if ( this.ExtraSharedProps.SynchronizingWidth )
				return;

			UltraToolbarsManager tm = this.ToolbarsManager;
			if ( null == tm || ! tm.Initialized || tm.Loading )
				return;

			// only synchronize the width of the control if we have one
			Control control = this.ExtraSharedProps.Control;
			if ( null == control )
				return;

			// don't synchronize if we are vertical
			if ( this.IsVertical )
				return;

			// Check to see if we are dragging the toolbar and if so don't syncronize the width.
			// The toolbar will be resized appropriately when toolbar no longer in dragging mode
			if ( this.IsToolbarBeingDragged )
				return;
			
			// Added flag to track changes caused by control width synchronization			
			this.ExtraSharedProps.SynchronizingWidth = true;

			// The control's new width is the tool width minus the space taken by the caption,
			// image and buffers, worked out with an empty control size so only those extras are
			// counted. For example a tool width of 150 with 40 pixels of caption and 2 of buffer
			// gives a control width of 108.
			int width = this.WidthResolved;

			// ----------------------------------------------------------------
			int textSizeWidth = this.ToolForTextSize.CalculateLogicalSizeHelper( false, new Size( MINIMUM_CONTROL_CONTAINER_WIDTH, 0 ) ).Width - MINIMUM_CONTROL_CONTAINER_WIDTH;
			width -= textSizeWidth;
			
			Size ctlSize = control.Size;

			if ( width != ctlSize.Width )
			{
				control.Size = new Size( width, ctlSize.Height );
			
				// The tool width is rebuilt from the control's actual width after the resize,
				// because the control may refuse or clamp the requested width; this keeps the tool
				// and control in step even when the control does not take the exact size asked
				// for.
				this.SetToolWidthHelper( control.Width + textSizeWidth );
			}
			// ----------------------------------------------------------------

			// Added flag to track changes caused by control width synchronization			
			this.ExtraSharedProps.SynchronizingWidth = false;
		}
		#endregion SynchronizeControlWidthFromTool

		#region SynchronizeToolWidthFromControl
        private void SynchronizeToolWidthFromControl( )
		{
			if ( this.ExtraSharedProps.SynchronizingWidth )
				return;

			UltraToolbarsManager tm = this.ToolbarsManager;

			if ( null == tm || ! tm.Initialized || tm.Loading )
				return;

			// only synchronize the width of the control if we have one
			Control control = this.ExtraSharedProps.Control;
			if ( null == control )
				return;

			// don't synchronize if we are vertical
			if ( this.IsVertical )
				return;

			// Check to see if we are dragging the toolbar and if so don't syncronize the width.
			// The toolbar will be resized appropriately when toolbar no longer in dragging mode
			if ( this.IsToolbarBeingDragged )
				return;

			// Added flag to track changes caused by control width synchronization			
			this.ExtraSharedProps.SynchronizingWidth = true;

			try
			{
				// ----------------------------------------------------------------
				// Use the tool so the presence of text is taken into account.
				//
				ControlContainerTool tool = this.ToolForTextSize;

				// The width is measured on the instance that shows text, so a caption on any
				// instance is counted when comparing against the control-driven logical size.
				int width = tool.CalculateWidthResolved( false );

				// Also take min/max widths into consideration when resizing the control container tool.
				//
				// ------------------------------------------------------------------------
				Size logicalSize = tool.CalculateLogicalSizeHelper( false );
				// The tool width is only written when it differs, which avoids a property change
				// notification and a dock area repaint on every control resize that leaves the
				// size unchanged.
				if ( width != logicalSize.Width )
					this.SetToolWidthHelper( logicalSize.Width );
				// ------------------------------------------------------------------------

				// ----------------------------------------------------------------
			}
			catch
			{
				// Ignore any exceptions.
			}
			finally
			{
				// Added flag to track changes caused by control width synchronization			
				this.ExtraSharedProps.SynchronizingWidth = false;
			}				
		}
		#endregion SynchronizeControlWidthFromControl

		// Synchronizes the control's visibility with the tool's visibility.
		//
		#region SynchronizeVisibleSetting

		private void SynchronizeVisibleSetting( )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;
			
			if ( null == manager || ! manager.Initialized || manager.Loading )
				return;

			Control control = this.ExtraSharedProps.Control;
			if ( null == control )
				return;

			// Use the attached parent tool if there is one.
			// 
			ToolBase tool = this.AttachedParentTool ?? this;

			// Visibility follows the attached parent tool when there is one, so the control hides
			// along with the tool it is attached to.
			bool visible = tool.VisibleResolved;

			if ( ! visible )
			{
				// If the tool is not visible, hide the control if it's visible as well.
				//
				if ( control.Visible )
					control.Visible = false;
			}
			else
			{
				// If the control's parent is a dock area and the tool is visible and has
				// a ui element but the control is not visible, then make it visible.
				//
				if ( ! control.Visible && ToolbarsManagerUtilities.GetParent( control ) is UltraToolbarsDockArea && null != tool.UIElement )
					control.Visible = true;
			}
		}
		#endregion // SynchronizeVisibleSetting

		#region CalculateLogicalSizeOfToolInstance

		/// <summary>[See base class for documentation.]</summary>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			return this.CalculateLogicalSizeHelper( false );
		}

		#endregion // CalculateLogicalSizeOfToolInstance

		#region CanSetDisplayStyle

		/// <summary> [See base class for documentation.]</summary>
		protected internal override bool CanSetDisplayStyle
		{
			get
			{
				return this.IsDesignMode;
			}
		}

		#endregion // CanSetDisplayStyle
		
		#region CanSetToolWidth

		/// <summary> [See base class for documentation.]</summary>
		protected internal override bool CanSetToolWidth
		{
			get
			{
				if ( this.IsVertical )
					return false;

				UltraToolbarsManager manager = this.ToolbarsManager;
				// Design mode always allows width changes; at run time the CanSetWidth setting
				// decides.
				if ( null != manager && manager.IsDesignMode )
					return true;

				return this.CanSetWidth;
			}
		}

		#endregion // CanSetToolWidth

		#region Clone
		/// <summary>
		/// Returns a copy of the tool. 
		/// </summary>
		/// <param name="cloneNewInstance">If true, creates a new copy of the underlying <see cref="ToolBase.SharedProps"/></param>
		/// <remarks>
		/// <para class="body">If the "cloneNewInstance" parameter is true, the new 
		/// copy of the tool will share the underlying <see cref="ToolBase.SharedProps"/>. You can do a Clone 
		/// of the SharedProps only when you add the tool to the 
		/// <see cref="ToolsCollectionBase"/> by setting the the "cloneNewInstance"
		/// parameter to true. Otherwise, if this parameter is set to false, 
		/// the cloned item will share the same underlying shared props instance
		/// If a new instance of the shared props does not exist at the time 
		/// the tool is added to the tools collection, then one is created at that time.</para>
		/// </remarks>
		/// <returns>New copy of the item</returns>
		protected internal override ToolBase Clone( bool cloneNewInstance )
		{
			ControlContainerTool tool = new ControlContainerTool( this.Key );

			tool.InitializeFrom( this, cloneNewInstance );

			return tool;
		}

		#endregion Clone

		#region DefaultAccessibleRole

		/// <summary>[See base class for documentation.]</summary>
		protected override AccessibleRole DefaultAccessibleRole
		{
			get
			{
				return AccessibleRole.None;
			}
		}
		#endregion // DefaultAccessibleRole

		#region DefaultAction

		/// <summary>[See base class for documentation.]</summary>
		protected override string DefaultAction
		{
			get
			{
				return null;
			}
		}
		#endregion // DefaultAction

		#region DefaultAllowMultipleInstances

		/// <summary>[See base class for documentation.]</summary>
		protected internal override bool DefaultAllowMultipleInstances
		{
			get
			{
				return false;
			}
		}
		#endregion // DefaultAllowMultipleInstances

		#region DefaultImage

		/// <summary>[See base class for documentation.]</summary>
		protected internal override System.Drawing.Image DefaultImage
		{
			get
			{
				return null;
			}
		}
		#endregion // DefaultImage

		#region DefaultInstanceDisplaysTextOnToolbars

		/// <summary>[See base class for documentation.]</summary>
		protected internal override bool DefaultInstanceDisplaysTextOnToolbars
		{
			get
			{
				return false;
			}
		}
		#endregion // DefaultInstanceDisplaysTextOnToolbars

		#region DefaultInstanceDisplaysImageOnToolbars

		/// <summary>[See base class for documentation.]</summary>
		protected internal override bool DefaultInstanceDisplaysImageOnToolbars
		{
			get
			{
				return false;
			}
		}
		#endregion // DefaultInstanceDisplaysImageOnToolbars

		#region DefaultMinimumSizeOnRibbon

		/// <summary>[See base class for documentation.]</summary>
		protected internal override RibbonToolSize DefaultMinimumSizeOnRibbon
		{
			get { return RibbonToolSize.Large; }
		}

		#endregion // DefaultMinimumSizeOnRibbon

		#region DefaultPreferredSizeOnRibbon

		/// <summary>[See base class for documentation.]</summary>
		protected internal override RibbonToolSize DefaultPreferredSizeOnRibbon
		{
			get { return RibbonToolSize.Large; }
		}

		#endregion // DefaultPreferredSizeOnRibbon

		#region GetImageRect
		/// <summary>[See base class for documentation.]</summary>
		protected internal override Rectangle GetImageRect()
		{
			ControlContainerToolUIElement ctrElem = this.ToolBeingDisplayed.UIElement as ControlContainerToolUIElement;

			if ( null != ctrElem )
			{
				Rectangle r = Rectangle.Empty;
				UIElement imgElem = ctrElem.GetDescendant( typeof( ControlContainerToolUIElement.ToolImageUIElement ) );

				if ( null != imgElem )
				{
					r = imgElem.Control.RectangleToScreen( imgElem.Rect );
				}
				
				return r;
			}
			
			return base.GetImageRect( );				
			
		}
		#endregion GetImageRect

		#region GetObjectData
		/// <summary>
		/// Used to serialize all the properties that have NON default values
		/// </summary>
		/// <param name="info">The SerializationInfo to be populated with data</param>
		/// <param name="context">The destination for the serialization</param>
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Have the base do its thing first
			//
			base.GetObjectData(info, context);

			// Loop thru all the properties and save the ones with non-default values
			//

			if ( this.ShouldSerializeCanSetWidth( ) )
				Utils.SerializeProperty( info, "CanSetWidth", this.CanSetWidth );

			// Both branches write the same "Control" entry, and the deserializing constructor
			// reads it back only as a name.
			if ( this.ShouldSerializeControl( ) )
				Utils.SerializeProperty( info, "Control", ToolbarsManagerUtilities.GetName( this.Control ) );
			else if ( this.ShouldSerializeControlName( ) )
				Utils.SerializeProperty( info, "Control", this.ControlName );

			if ( this.ShouldSerializeVerticalDisplayStyle( ) )
				Utils.SerializeProperty( info, "VerticalDisplayStyle", this.VerticalDisplayStyle );
		}
		#endregion GetObjectData

		#region GetRibbonToolUIElement

		/// <summary>[See base class for documentation.]</summary>
		protected internal override UIElement GetRibbonToolUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			return this.GetControlContainerToolUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );
		}

		#endregion // GetRibbonToolUIElement

		#region GetRibbonToolUIElementType

		/// <summary>[See base class for documentation.]</summary>
		protected internal override Type GetRibbonToolUIElementType( )
		{
			return typeof( ControlContainerToolUIElement );
		}

		#endregion // GetRibbonToolUIElementType

		#region GetToolbarUIElement

		/// <summary>[See base class for documentation.]</summary>
		protected internal override UIElement GetToolbarUIElement( ToolBase tool, UIElement parentElement, UIElement previousElement, bool drawAsActive, bool drawAsPressed )
		{
			if ( this.IsVertical )
				return this.GetToolbarButtonUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );

			return this.GetControlContainerToolUIElement( tool, parentElement, previousElement, drawAsActive, drawAsPressed );						
		}

		#endregion GetToolbarUIElement

		#region GetToolbarUIElementType

		/// <summary>[See base class for documentation.]</summary>
		protected internal override Type GetToolbarUIElementType( )
		{
			if ( this.IsVertical )
				return typeof( ButtonToolUIElement );

			return typeof( ControlContainerToolUIElement );
		}

		#endregion GetToolbarUIElementType

		#region Initialize
		/// <summary>
		/// Called when the item is added to a <see cref="Infragistics.Win.UltraWinToolbars.ToolsCollection"/>.
		/// </summary>
		/// <param name="parentCollection">The parent <see cref="ToolsCollection"/></param>
		protected internal override void Initialize( ToolsCollectionBase parentCollection )
		{
			base.Initialize( parentCollection );

			// Apply serialized props obj.
			// 
			if ( null != this.serializedProps )
			{
				// Values read during deserialization are held in a temporary object until the tool
				// is in a collection, then copied into the shared props and dropped.
				this.ExtraSharedProps.canSetWidth = this.serializedProps.canSetWidth;
				this.ExtraSharedProps.verticalDisplayStyle = this.serializedProps.verticalDisplayStyle;
			
				this.serializedProps = null;
			}

			if ( null == this.controlName )
				return;

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null == manager )
				return;
			
			// The control is resolved by name once the tool has a manager; an unknown name leaves
			// the control null.
			this.Control = manager.GetControlFromName( this.controlName );

			// Call SynchronizeControlWidthFromTool after the control is assigned.
			this.SynchronizeControlWidthFromTool( );
		}
		#endregion Initialize

		#region InitializeFrom
		/// <summary>
		/// Sets the passed in item's property settings to the same values as this item.
		/// The passed in item normally inherits it's settings from this object
		/// and this method is used to "break" that inheritance and copy the desired property
		/// settings.
		/// </summary>
		/// <param name="sourceTool">A <see cref="ToolBase"/> derived object whose property settings this object should copy</param>
		/// <param name="cloneNewInstance">If the object was cloned, indicates if properties or shared by value or reference</param>
		protected internal override void InitializeFrom( ToolBase sourceTool, bool cloneNewInstance )
		{
			// Call the base class first
			//
			base.InitializeFrom( sourceTool, cloneNewInstance );
			
			ControlContainerTool sourceContainerTool = sourceTool as ControlContainerTool;
			if ( null == sourceContainerTool )
				return;
			
			if ( !cloneNewInstance )
			{
				this.ExtraSharedProps.canSetWidth = sourceContainerTool.ExtraSharedProps.CanSetWidth;
				this.ExtraSharedProps.verticalDisplayStyle = sourceContainerTool.ExtraSharedProps.VerticalDisplayStyle;

				// Copy the controlName.
				//
				this.controlName = sourceContainerTool.controlName;
			}
		}// InitializeFrom
		#endregion InitializeFrom

		#region InternalSetToolWithContainedControl
		
		/// <summary>[See base for documentation.]</summary>
		protected internal override void InternalSetToolWithContainedControl( ToolBase tool )
		{
			this.ExtraSharedProps.ToolWithControl = tool;
		}
		#endregion // InternalSetToolWithContainedControl

		#region IsControlContainer
		//  This ensures that this type of tool is treated as
		//  a container even if the Control property is null.
		//
		/// <summary>
		/// Returns true if the tool is a ControlContainerToolr.
		/// </summary>
		public override bool IsControlContainer
		{
			get
			{
				return true;
			}
		}
		#endregion IsControlContainer

		#region IsContainedControlShared

		/// <summary>
		/// Overridden. Returns true.
		/// </summary>
		protected internal override bool IsContainedControlShared
		{
			get
			{
				return true;
			}
		}

		#endregion // IsContainedControlShared

		
		#region IsVisibleOnMenus
		// Return false for IsVisibleOnMenus since this tool can't be displayed on the menus
		//
		/// <summary>
		///  Returns true if the tool should be displayed when buildng a context sensitive menu.
		/// </summary>
		protected internal sealed override bool IsVisibleOnMenus
		{
			get
			{
				return false;
			}
		}
		#endregion IsVisibleOnMenus

		#region IsVisibleOnRibbonGroup

		/// <summary>[See base class for documentation.]</summary>
		protected internal override bool IsVisibleOnRibbonGroup
		{
			get
			{
				return true;
			}
		}

		#endregion // IsVisibleOnRibbonGroup

		#region IsVisibleOnToolbar
		
		/// <summary>[See base class for documentation.]</summary>
		internal override bool IsVisibleOnToolbar( UltraToolbarBase toolbar )
		{
			return base.IsVisibleOnToolbar( toolbar ) && toolbar is UltraToolbar;
		}

		#endregion // IsVisibleOnToolbar

		#region IsVisibleOnToolbars
		
		// Only show the control container tool when the underlying control
		// has been set in run-time.
		//
		/// <summary>[See Base Class for documentation]</summary>
		protected internal override bool IsVisibleOnToolbars
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				// In design mode or with no manager the tool always shows, so a tool without a
				// control can still be placed and edited.
				if ( null == manager || manager.IsDesignMode )
					return true;

				if ( null != this.ExtraSharedProps.Control )
					return true;

				return false;
			}
		}
		#endregion IsVisibleOnToolbars

		#region IsVisibleOnVerticalToolbars

		// Added support for VerticalDisplayStyle.Hide.
		//
		/// <summary>[See base class for documentation.]</summary>
		protected internal override bool IsVisibleOnVerticalToolbars
		{
			get
			{
				if ( VerticalDisplayStyle.Hide == this.ExtraSharedProps.VerticalDisplayStyle )
					return false;

				return this.IsVisibleOnToolbars;
			}
		}

		#endregion // IsVisibleOnVerticalToolbars

		#region MinimumSize
		
		/// <summary>
		/// Returns the minimum size of the tool
		/// </summary>
		[ Browsable( false ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override System.Drawing.Size MinimumSize
		{
			get
			{
				return this.CalculateLogicalSizeHelper( true );
			}
		}
		#endregion MinimumSize

		#region OnActivate

		// When the tool is activated, activate its control as well.
		// 
		// --------------------------------------------------------------------------------------
		/// <summary> [See base class for documentation.]</summary>
		protected internal override void OnActivate()
		{
			// The control is focused only when this instance is the one hosting it, since other
			// instances share the same control.
			if ( this.ExtraSharedProps.ToolWithControl == this && null != this.Control )
			{
				System.Windows.Forms.Control parent = ToolbarsManagerUtilities.GetParent( this.Control );
				
				if ( null != parent )
				{
					System.Windows.Forms.IContainerControl container = ToolbarsManagerUtilities.GetContainerControl( parent );

					if ( null != container )
						ToolbarsManagerUtilities.SetActiveControl(container, this.Control );
				}
			}

			base.OnActivate( );
		}

		#endregion // OnActivate

		#region OnCustomizeModeBegin

		/// <summary> [See base class for documentation.]</summary>
		protected internal override void OnCustomizeModeBegin()
		{
			this.ExtraSharedProps.OnCustomizeModeBegin (  );
		}

		#endregion OnCustomizeModeBegin

		#region OnCustomizeModeEnd

		/// <summary> [See base class for documentation.]</summary>
		protected internal override void OnCustomizeModeEnd()
		{
			this.ExtraSharedProps.OnCustomizeModeEnd (  );
		}

		#endregion OnCustomizeModeEnd

		#region OnDeactivate

		// When the tool is deactivated while its control has focus, move the focus to
		// the popup that contains the tool's element.
		// 
		// --------------------------------------------------------------------------------------
		/// <summary> [See base class for documentation.]</summary>
		protected internal override void OnDeactivate()
		{
			Control control = this.Control;

			// Focus moves only when the control has it, to the nearest popup up the parent chain,
			// so a deactivated tool does not keep keyboard input.
			if ( null != control && control.Focused )
			{
				UIElement uiElem = this.UIElement;

				if ( null != uiElem )
				{
					for ( Control c = uiElem.Control; null != c; c = ToolbarsManagerUtilities.GetParent( c ) )
					{
						PopupControlBase popup = c as PopupControlBase;

						if ( null != popup )
						{
							popup.TakeFocus( );
							break;
						}
					}
				}
			}

			base.OnDeactivate( );
		}

		#endregion // OnDeactivate

		#region OnSubObjectPropChange
		
		/// <summary>
		/// Called when when a property has changed in a shared or instance props object
		/// </summary>
		/// <param name="propChange">Object that has information about the property that was changed.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// When we get a property change set the ResizePending flag to true.
			this.ResizePending = true;


			base.OnSubObjectPropChanged (  propChange );

			// ------------------------------------------------------------------------------
			this.SynchronizeVisibleSetting( );
			// ------------------------------------------------------------------------------
 
			// if the width changed then resync the width with the control
			if ( propChange.PropId is PropertyIds )
			{
				PropertyIds propId = (PropertyIds)propChange.PropId;

				// Only a width change pushes the width down to the control; other changes stop
				// after the visibility sync.
				if ( PropertyIds.Width != propId )
					return;

				this.SynchronizeControlWidthFromTool( );
			}
		}
			
		#endregion OnSubObjectPropChange
        
		#region OnToolbarManagerDisposing
		/// <summary>
		/// Called when a tool is removed from the tools collection, had the tool leave any collection it was in,
		/// release any references it has on the tool, and perform any other cleanup that is needed.
		/// </summary>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="ToolsCollectionBase"/>
		internal override void OnToolbarManagerDisposing()
		{
			// Unregister the control from the toolbarsManager when we dispose off
			// because the toolbars manager needs to know when the control is removed.
			//
			if ( null != this.Control )
			{
				// The manager's record for the control is cleared before the control is released
				// so the manager no longer maps it to this tool.
				this.SetToolWithContainedControl( false, null );
				this.Control = null;
			}

			base.OnToolbarManagerDisposing();
		}
		#endregion OnToolbarManagerDisposing

		#region OnToolbarsManagerInitialized
		
		internal override void OnToolbarsManagerInitialized( )
		{
			// When the name cannot be resolved, the manager's tool with control is left as it is.
			if ( !this.ExtraSharedProps.SyncControlWithName( ) )
			{
				base.OnToolbarsManagerInitialized();
				return;
			}

			// If there is no tool with contained control, reset the tool with control
			if ( null == this.ToolWithContainedControl )
				this.ToolbarsManager.InternalSetToolWithControlHelper( null, this, null  );				

			base.OnToolbarsManagerInitialized();
		}

		#endregion // OnToolbarsManagerInitialized

		#region OnVisibleChanged
		
		/// <summary>Call when the <see cref="ControlContainerTool.Visible"/> property has changed.</summary>
		protected internal override void OnVisibleChanged( )
		{
			this.SynchronizeVisibleSetting();
		}
		#endregion OnVisibleChanged

		#region ShouldSerializeWidthProperties
		/// <summary>
		/// Returns true if any setting for width properties such as <see cref="ToolBase.Width"/> and <see cref="ToolBase.MaxWidth"/>
		/// </summary>
		protected internal override bool ShouldSerializeWidthProperties
		{
			get
			{
				return true;
			}
		}
		#endregion ShouldSerializeWidthProperties


		#region ToolWithContainedControl

		// -----------------------------------------------------------------------------
		/// <summary>
		/// Overridden. Returns the tool that this control container tool is associated with via
		/// its <see cref="Control"/> or <see cref="ControlName"/> properties.
		/// </summary>
		protected internal override ToolBase ToolWithContainedControl
		{
			get
			{
				return this.ExtraSharedProps.ToolWithControl;
			}
		}
		// -----------------------------------------------------------------------------

		#endregion // ToolWithContainedControl

		#region UIRoleOnMenus

		/// <summary> [See base class for documentation.]</summary>
		public override UIRole UIRoleOnMenus
		{
			get
			{
				return null;
			}
		}
		#endregion // UIRoleOnMenus

		#region UIRoleOnRibbonGroups

		/// <summary> [See base class for documentation.]</summary>
		public override UIRole UIRoleOnRibbonGroups
		{
			get
			{
				UltraToolbarsManager tm = this.ToolbarsManagerInControl;

				if ( null == tm )
					return null;

				return StyleUtils.GetRole( tm, StyleUtils.Role.RibbonGroupItemControlContainer );
			}
		}
		#endregion // UIRoleOnRibbonGroups

		#region UIRoleOnToolbars

		/// <summary> [See base class for documentation.]</summary>
		public override UIRole UIRoleOnToolbars
		{
			get
			{
				// Vertical Control Container should have the vertical role on toolbars.
				// 
				return StyleUtils.GetRole( this.ToolbarsManagerInControl, this.IsVertical ? StyleUtils.Role.VerticalControlContainerTool : StyleUtils.Role.ControlContainerTool );
			}
		}

		#endregion // UIRoleOnToolbars

		// Override ExtraSharedPropsCount
		//
		#region ExtraSharedPropsCount
		/// <summary>
		/// The number of extra subobjects (besides the ones defined in the base classes) that this shared props object contains.
		/// </summary>
		/// <remarks>
		/// <para style="alert">If you need to override this property, you should first add
		/// <b>SubObjectBase.ExtraSubObjectPropsCount</b> amount to the number that you return in your implenetation.</para>
		/// </remarks>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		protected override int ExtraSharedPropsCount
		{
			get
			{
				// One extra shared props slot is added after those of the base classes;
				// ExtraSharedProps uses the base count as its index.
				return base.ExtraSharedPropsCount + 1;
			}
		}
		#endregion ExtraSharedPropsCount

		#region ExtraSharedProps
		private ControlContainerToolExtraSharedProps ExtraSharedProps
		{
			get
			{
				ControlContainerToolExtraSharedProps sp =
					this.GetExtraSharedProps( base.ExtraSharedPropsCount )
					as ControlContainerToolExtraSharedProps;
			
				if ( null == sp )
				{
					// Every tool instance needs to have the same shared props, so the
					// extra shared props are owned by the root tool when there is one.
					// 
					if ( null != this.SharedProps.RootTool )
						sp = new ControlContainerToolExtraSharedProps( this.SharedProps.RootTool as ControlContainerTool );
					else
						sp = new ControlContainerToolExtraSharedProps( this );

					this.SetExtraSharedProps( sp, base.ExtraSharedPropsCount );
				}
			
				return sp;
			}
		}
		#endregion ExtraSharedProps

		#region ControlContainerToolConverter
		/// <summary>
		/// Help class for drawing control container properties in Property Browser.
		/// </summary>
		public class ControlContainerToolConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext</param>
			/// <param name="destinationType">The type you want to convert to</param>
			/// <returns>true if this converter can perform the conversion</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) 
			{
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;
            
				return base.CanConvertTo(context, destinationType);
			}
   			
			/// <summary>
			/// Converts the given value object to the specified type.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext</param>
			/// <param name="culture">A CultureInfo instance (ignored)</param>
			/// <param name="value">An instance of a type to convert </param>
			/// <param name="destinationType">The type to convert the value parameter to</param>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) 
			{
				// all we can do is return an instanced type if that is what is
				// requested
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) 
				{     
					// Lookup the constructor that has this signature - (string key)
					//
					ConstructorInfo ci = typeof(ControlContainerTool).GetConstructor(new Type[] { typeof(string) } );
					ControlContainerTool tool = (ControlContainerTool)value;

					// Pass the tool's key as the only argument of the constructor
					//
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor( ci ,new object [] { tool.Key } , false);
				}
			       
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion ControlContainerToolConverter
	}
}
