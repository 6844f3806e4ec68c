namespace Infragistics.Win.UltraWinToolbars
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Text;
    using System.Drawing.Design;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using System.Windows.Forms.ComponentModel;

    using Infragistics.Shared;

    using Infragistics.Win;
    using static Infragistics.Win.UltraWinToolbars.ApplicationMenu;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.AppStyling.Runtime;
    using Infragistics.Win.Layout;
    using Infragistics.Win.UltraWinEditors;

	/// <summary>
	/// Represents an instance of a <see cref="ToolBase"/>. 
	/// Abstract class. Declared as public to avoid "Inconsistent accessibility". 
	/// All properties hide the base class properties. Tool implementers are 
	/// expected to implement all of these properties, as well as the wrappers around 
	/// all of the events, at a minimum. A tool object represents any item that can appear 
	/// in a toolbar other than an Infragistics.Win.UltraWinToolbars.ToolbarSeparator, 
	/// or an Infragistics.Win.UltraWinToolbars.UltraToolbarDropTarget. The abstract properties 
	/// seen here are all expected to be implemented. Each tool should 
	/// create a .SharedProps object of a type unique to that tool type (so that 
	/// ToolBase.SharedProps property setter can perform type checking). ToolBase 
	/// includes several public virtual On&lt;Event&gt;() which should be 
	/// overridden when adding new events to a tool class.
	/// </summary>
	public abstract partial class ToolBase : Infragistics.Shared.KeyedSubObjectBase
		, IComparable
		, IKeyTipProvider
	{

		#region Private Vars

        /// <summary>
        /// Shared by all tools; being Transparent, any glow drawn with it leaves no visible color.
        /// </summary>
        internal static readonly Color OuterGlowColor = Color.Transparent;

        /// <summary>
        /// Each static object below is the key of one event in SharedProps.Events. The add/remove
        /// accessors and the matching On&lt;Event&gt; method must use the same key, or handlers are
        /// stored but never raised.
        /// </summary>
        internal static readonly object TOOLEVENT_AFTERTOOLACTIVATE            = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLCLOSEUP             = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLDROPDOWN            = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLDEACTIVATE          = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLACTIVATE           = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLDROPDOWN           = new object();
        internal static readonly object TOOLEVENT_TOOLCLICK                    = new object();
        internal static readonly object TOOLEVENT_TOOLDOUBLECLICK              = new object();
        internal static readonly object TOOLEVENT_TOOLKEYDOWN                  = new object();
        internal static readonly object TOOLEVENT_TOOLKEYPRESS                 = new object();
        internal static readonly object TOOLEVENT_TOOLKEYUP                    = new object();
        internal static readonly object TOOLEVENT_TOOLVALUECHANGED             = new object();
        internal static readonly object TOOLEVENT_TOOLEDITERROR                = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLENTEREDITMODE      = new object();
        internal static readonly object TOOLEVENT_BEFORETOOLEXITEDITMODE       = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLENTEREDITMODE       = new object();
        internal static readonly object TOOLEVENT_AFTERTOOLEXITEDITMODE        = new object();

        #endregion // Private Vars

		#region Events

		/// <summary>
		/// Occurs after a tool has been activated. Use the ToolEventArgs parameter to determine the source 
		/// of interaction, and the active status of the tool.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolActivate") ]
		public event ToolEventHandler AfterToolActivate 
		{ 
			// Handlers are stored on SharedProps, not on this instance. When SharedProps is null,
			// the handler is silently dropped rather than queued, so subscribing before
			// SharedProps exists has no effect.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLACTIVATE, value);
			}
			// Removal is skipped when SharedProps is null. A handler added to an earlier
			// SharedProps object stays attached to that object.
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLACTIVATE, value);
			}
		}

		/// <summary>
		/// Occurs after a dropdown has closed up.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolCloseup") ]
		public event ToolDropdownEventHandler AfterToolCloseup 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLCLOSEUP, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLCLOSEUP, value);
			}
		}

		/// <summary>
		/// Occurs when a tool has been deactivated. 
		/// Use the ToolEventArgs parameter to determine the source 
		/// of interaction, and the active status of the tool.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDeactivate") ]
		public event ToolEventHandler AfterToolDeactivate 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLDEACTIVATE, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLDEACTIVATE, value);
			}
		}

		/// <summary>
		/// Occurs when a dropdown has finished displaying.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDropdown") ]
		public event ToolDropdownEventHandler AfterToolDropdown 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLDROPDOWN, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLDROPDOWN, value);
			}
		}

		/// <summary>
		/// Occurs when an attempt to edit the value of a tool has failed. Use the
		/// <b>ToolEditErrorEventArgs</b> to determine the reason the attempt to edit the value of the
		/// tool. For example, if the value of a tool is an integer, and the user attempts to edit
		/// the value to an alphabetic sequence, an error will occur.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_ToolEditError") ]
		public event ToolEditErrorEventHandler ToolEditError 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_TOOLEDITERROR, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_TOOLEDITERROR, value);
			}
		}

		/// <summary>
		/// Occurs after the user has entered edit mode of a tool.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolEnterEditMode") ]
		public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLENTEREDITMODE, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLENTEREDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs after the user has exited edit mode of a tool.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolExitEditMode") ]
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_AFTERTOOLEXITEDITMODE, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_AFTERTOOLEXITEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs when a tool is about to be activated. Use the <b>CancelableToolEventArgs</b>
		/// parameter to determine the source of interaction that is attempting to activate the
		/// tool whose <b>BeforeActivate</b> event you are handling. You can cancel the operation 
		/// by setting <b>Cancel</b> to <b>true</b>.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolActivate") ]
		public event CancelableToolEventHandler BeforeToolActivate 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_BEFORETOOLACTIVATE, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_BEFORETOOLACTIVATE, value);
			}
		}

		/// <summary>
		/// Occurs when a dropdown is about to be displayed.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolDropdown") ]
		public event BeforeToolDropdownEventHandler BeforeToolDropdown 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_BEFORETOOLDROPDOWN, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_BEFORETOOLDROPDOWN, value);
			}
		}

		/// <summary>
		/// Occurs when the user is about to enter edit mode of a tool.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolEnterEditMode") ]
		public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_BEFORETOOLENTEREDITMODE, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_BEFORETOOLENTEREDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs when the user is about to exit edit mode of a tool.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolExitEditMode") ]
		public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_BEFORETOOLEXITEDITMODE, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_BEFORETOOLEXITEDITMODE, value);
			}
		}

		/// <summary>
		/// Occurs when a tool is clicked.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_ToolClick") ]
		public event ToolClickEventHandler ToolClick 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_TOOLCLICK, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_TOOLCLICK, value);
			}
		}

		/// <summary>
		/// Occurs when a tool is double-clicked.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_ToolDoubleClick") ]
		public event ToolEventHandler ToolDoubleClick 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_TOOLDOUBLECLICK, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_TOOLDOUBLECLICK, value);
			}
		}

		/// <summary>
		/// Occurs when the user presses a key after a tool has been activated.
		/// <seealso cref="ToolKeyPress"/>
		/// <seealso cref="ToolKeyUp"/>
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyDown") ]
		public event ToolKeyEventHandler ToolKeyDown 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_TOOLKEYDOWN, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_TOOLKEYDOWN, value);
			}
		}

		/// <summary>
		/// Occurs when the user presses a key after a tool has been activated. Fires 
		/// when the key has an ASCII character value.
		/// <seealso cref="ToolKeyDown"/>
		/// <seealso cref="ToolKeyUp"/>
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyPress") ]
		public event ToolKeyPressEventHandler ToolKeyPress 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_TOOLKEYPRESS, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_TOOLKEYPRESS, value);
			}
		}

		/// <summary>
		/// Occurs after the user has pressed a key and released it after a tool has been activated.
		/// <seealso cref="ToolKeyDown"/>
		/// <seealso cref="ToolKeyPress"/>
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyUp") ]
		public event ToolKeyEventHandler ToolKeyUp 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_TOOLKEYUP, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_TOOLKEYUP, value);
			}
		}

		/// <summary>
		/// Occurs when the value of a tool has changed.
		/// </summary>
		[ LocalizedDescription("LD_UltraToolbarsManager_E_ToolValueChanged") ]
		public event ToolEventHandler ToolValueChanged 
		{ 
			// Same rule as AfterToolActivate: no SharedProps means no subscription.
			add
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.AddHandler( ToolBase.TOOLEVENT_TOOLVALUECHANGED, value);
			}
			remove
			{
				if ( null != this.SharedProps )
					this.SharedProps.Events.RemoveHandler( ToolBase.TOOLEVENT_TOOLVALUECHANGED, value);
			}
		}

		#endregion Events

		#region Public Members

        /// <summary>
		/// Raises the AfterToolCloseup event. Called after a tool's dropdown has closed up.
		/// Notifies listeners via a ToolDropdownEventArgs.
		/// </summary>
		/// <param name="e">ToolDropdownEventArgs providing relevant tool information.</param>
		protected internal virtual void OnAfterToolCloseup( ToolDropdownEventArgs e )
		{
			// A null argument is rejected with ArgumentException, not ArgumentNullException,
			// before any handler runs. Every On<Event> method here follows the same pattern.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			// HasEvents is tested first so the Events list is only read when some handler may
			// exist. With no SharedProps the event is not raised, and no error is reported.
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				// The cast must match the delegate type used in the event's add accessor. A
				// mismatch throws InvalidCastException at raise time, not at subscribe time.
				ToolDropdownEventHandler handler = (ToolDropdownEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_AFTERTOOLCLOSEUP ];
				// A key with no handlers yields null, so this check is required, not defensive.
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the AfterToolDeactivate event. Called after a tool has been deactivated.
		/// Notifies listeners via a ToolEventArgs.
		/// </summary>
		/// <param name="e">ToolEventArgs providing relevant tool information.</param>
		protected internal virtual void OnAfterToolDeactivate( ToolEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			// Nothing is raised when SharedProps is missing or holds no handlers.
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolEventHandler handler = (ToolEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_AFTERTOOLDEACTIVATE ];
				if ( null != handler ) 
					handler( this, e );
			}
		}


		/// <summary>
		/// Raises the AfterToolDropdown event. Called after a tool's dropdown has been displayed.
		/// Notifies listeners via a ToolDropdownEventArgs.
		/// </summary>
		/// <param name="e">ToolDropdownEventArgs providing relevant tool information.</param>
		protected internal virtual void OnAfterToolDropdown( ToolDropdownEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			// Nothing is raised when SharedProps is missing or holds no handlers.
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolDropdownEventHandler handler = (ToolDropdownEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_AFTERTOOLDROPDOWN ];
				if ( null != handler ) 
					handler( this, e );
			}
		}


		/// <summary>
		/// Raises the OnAfterToolEnterEditMode event. Called after the user has entered edit mode.
		/// Notifies listeners via a AfterToolEnterEditModeEventArgs.
		/// <seealso cref="OnBeforeToolEnterEditMode"/><seealso cref="OnAfterToolExitEditMode"/>
		/// </summary>
		/// <param name="e">AfterToolEnterEditModeEventArgs providing relevant tool information.</param>
		protected internal virtual void OnAfterToolEnterEditMode( AfterToolEnterEditModeEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				AfterToolEnterEditModeEventHandler handler = (AfterToolEnterEditModeEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_AFTERTOOLENTEREDITMODE ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the OnAfterToolExitEditMode event. Called after the user has exited edit mode.
		/// Notifies listeners via a AfterToolExitEditModeEventArgs.
		/// <seealso cref="OnAfterToolEnterEditMode"/><seealso cref="OnBeforeToolExitEditMode"/>
		/// </summary>
		/// <param name="e">AfterToolExitEditModeEventArgs providing relevant tool information.</param>
		protected internal virtual void OnAfterToolExitEditMode( AfterToolExitEditModeEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				AfterToolExitEditModeEventHandler handler = (AfterToolExitEditModeEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_AFTERTOOLEXITEDITMODE ];
				if ( null != handler ) 
					handler( this, e );
			}
		}


		/// <summary>
		/// Raises the BeforeToolActivate event. Called before a tool is activated.
		/// Notifies listeners via a CancelableToolEventArgs. If the event is cancelled
		/// then the tool will be not be activated.
		/// </summary>
		/// <param name="e">CancelableToolEventArgs providing relevant tool information.</param>
		protected internal virtual void OnBeforeToolActivate( CancelableToolEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			// Handlers may set Cancel on e. The caller reads it after this returns, so overrides
			// must pass the same instance through.
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				CancelableToolEventHandler handler = (CancelableToolEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_BEFORETOOLACTIVATE ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the BeforeToolDropdown event. Called when a tool's dropdown suboject
		/// is about to be shown. Notifies listeners via a BeforeToolDropdownEventArgs.
		/// </summary>
		/// <param name="e">BeforeToolDropdownEventArgs providing relevant tool information.</param>
		protected internal virtual void OnBeforeToolDropdown( BeforeToolDropdownEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				BeforeToolDropdownEventHandler handler = (BeforeToolDropdownEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_BEFORETOOLDROPDOWN ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the OnBeforeToolEnterEditMode event. Called before the user enters edit mode.
		/// Notifies listeners via a BeforeToolEnterEditModeEventArgs.
		/// </summary>
		/// <param name="e">BeforeToolEnterEditModeEventArgs providing relevant tool information.</param>
		protected internal virtual void OnBeforeToolEnterEditMode( BeforeToolEnterEditModeEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				BeforeToolEnterEditModeEventHandler handler = (BeforeToolEnterEditModeEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_BEFORETOOLENTEREDITMODE ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the OnBeforeToolExitEditMode event. Called before the user exits edit mode.
		/// Notifies listeners via a BeforeToolExitEditModeEventArgs.
		/// </summary>
		/// <param name="e">BeforeToolExitEditModeEventArgs providing relevant tool information.</param>
		protected internal virtual void OnBeforeToolExitEditMode( BeforeToolExitEditModeEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				BeforeToolExitEditModeEventHandler handler = (BeforeToolExitEditModeEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_BEFORETOOLEXITEDITMODE ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the ToolClick event. Called when a tool is clicked.
		/// Notifies listeners via a ToolClickEventArgs.
		/// </summary>
		/// <param name="e">ToolClickEventArgs providing relevant tool information.</param>
		protected internal virtual void OnToolClick( ToolClickEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolClickEventHandler handler = (ToolClickEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_TOOLCLICK ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the ToolDoubleClick event. Called when a tool is double clicked.
		/// Notifies listeners via a ToolEventArgs.
		/// </summary>
		/// <param name="e">ToolEventArgs providing relevant tool information.</param>
		protected internal virtual void OnToolDoubleClick( ToolEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolEventHandler handler = (ToolEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_TOOLDOUBLECLICK ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the ToolEditError event. Called when an edit error occurs.
		/// Notifies listeners via a ToolEditErrorEventArgs.
		/// </summary>
		/// <param name="e">ToolEditErrorEventArgs providing relevant tool information.</param>
		protected internal virtual void OnToolEditError( ToolEditErrorEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolEditErrorEventHandler handler = (ToolEditErrorEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_TOOLEDITERROR ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the ToolKeyDown event. Called when a tool is active and the user presses
		/// a key.
		/// Notifies listeners via a ToolKeyEventArgs.
		/// </summary>
		/// <param name="e">ToolKeyEventArgs providing relevant tool information.</param>
		protected internal virtual void OnToolKeyDown( ToolKeyEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolKeyEventHandler handler = (ToolKeyEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_TOOLKEYDOWN ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the ToolKeyPress event. Called when a tool is active and the user presses
		/// the a character key.
		/// Notifies listeners via a ToolKeyPressEventArgs.
		/// </summary>
		/// <param name="e">ToolKeyPressEventArgs providing relevant tool information.</param>
		protected internal virtual void OnToolKeyPress( ToolKeyPressEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolKeyPressEventHandler handler = (ToolKeyPressEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_TOOLKEYPRESS ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises the ToolKeyUp event. Called when a tool is active and the user has pressed
		/// and released a key.
		/// Notifies listeners via a ToolKeyEventArgs.
		/// </summary>
		/// <param name="e">ToolKeyEventArgs providing relevant tool information.</param>
		protected internal virtual void OnToolKeyUp( ToolKeyEventArgs e )
		{
			// Null arguments are rejected before any handler runs.
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolKeyEventHandler handler = (ToolKeyEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_TOOLKEYUP ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		/// <summary>
		/// Raises ToolValueChanged. Null arguments are rejected, and nothing fires when SharedProps
		/// holds no handlers.
		/// </summary>
		internal protected virtual void OnToolValueChanged( ToolEventArgs e )
		{
			if ( null == e ) 
				throw new System.ArgumentException(SR.GetString("LE_V2_Exception_95"));
			if ( null != this.SharedProps && this.SharedProps.HasEvents )
			{
				ToolEventHandler handler = (ToolEventHandler)this.SharedProps.Events[ ToolBase.TOOLEVENT_TOOLVALUECHANGED ];
				if ( null != handler ) 
					handler( this, e );
			}
		}

		#endregion Public Members

		#region ToolAccessibleObject Class

		/// <summary>
		/// ToolAccessibleObject Class
		/// </summary>
		public class ToolAccessibleObject : AccessibleObjectWrapper
		{

			/// <summary>
			/// Every member of this wrapper forwards to this tool, so the tool is the single source
			/// of accessibility data.
			/// </summary>
			private ToolBase tool;

			/// <summary>
			/// ToolAccessibleObject Constructor
			/// </summary>
			/// <param name="tool"></param>
			public ToolAccessibleObject( ToolBase tool ) : base()
			{
				// The tool is not checked for null here. Members dereference it directly.
				this.tool = tool;
			}

            /// <summary>
			/// Returns the <see cref="Rectangle"/> of the AccessibleObject. This property returns
			/// the location of the element relative to the desktop.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					return this.tool.Bounds;
				}
			}

			/// <summary>
			/// Returns the default action of the AccessibleObject.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					return tool.DefaultActionInternal;
				}
			}

			/// <summary>
			/// Returns the description of the AccessibleObject.
			/// </summary>
			public override string Description
			{
				get
				{
					string s = null;
					// Description falls back in order: the underlying tool's
					// AccessibleDescription, then the resolved tooltip text, then the caption. An
					// empty string counts as unset at each step.
					if ( this.tool.UnderlyingTool != null )
					{
						s = this.tool.UnderlyingTool.SharedProps.AccessibleDescription;
						if ( s != null && s.Length > 0 )
						{
							return s;
						}
					}

					// Reached when there is no underlying tool or its description is null or
					// empty.
					s = this.tool.ToolTipTextResolved;
					if ( s != null && s.Length > 0 )
					{
						return s;
					}

					// This is the last fallback, returned even if it is empty.
					return this.tool.CaptionAsToolTip;
				}
			}

			/// <summary>
			/// Performs the default action associated with the AccessibleObject.
			/// </summary>
			public override void DoDefaultAction()
			{
				tool.DoDefaultActionInternal();
			}

			/// <summary>
			/// Retrieves the child object at the specified index.
			/// </summary>
			/// <param name="index"></param>
			/// <returns></returns>
			public override AccessibleObject GetChild( int index )
			{
				return tool.GetAccessibleChild( index );
			}

			/// <summary>
			/// Retrieves the number of children belonging to the AccessibleObject.
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				return tool.AccessibleChildCount;
			}

			/// <summary>
			/// Retrieves the object that has the keyboard focus.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetFocused()
			{
				// The manager returns the globally focused object. It is only reported if this
				// object is that object or one of its ancestors.
				AccessibleObject focus = tool.ToolbarsManagerInControl.GetFocusedAccessibleObject();

				// Walks up the Parent chain. For example, focus on a menu item under this tool's
				// dropdown returns that item; focus on an unrelated toolbar returns null.
				for ( AccessibleObject ao = focus; ao != null; ao = ao.Parent )
				{
					if ( ao == this.AccessibleObject )
					{
						return focus;
					}
				}

				return null;
			}

			/// <summary>
			/// Marshalling control to use when invoking accessibility thread safe methods.
			/// </summary>
			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				// This can be null when the tool has no manager in a control. In that case no
				// marshalling control is returned.
				UltraToolbarsManager oneOfAllTheToolbars = tool.ToolbarsManagerInControl;
				if ( null != oneOfAllTheToolbars )
					return oneOfAllTheToolbars.DockWithinContainer;
				else
					return null;
			}

			/// <summary>
			/// Retrieves the selected child.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetSelected()
			{
				// Same ancestor test as GetFocused, applied to the manager's selected object.
				AccessibleObject selected = tool.ToolbarsManagerInControl.GetSelectedAccessibleObject();

				for ( AccessibleObject ao = selected; ao != null; ao = ao.Parent )
				{
					if ( ao == this.AccessibleObject )
					{
						return selected;
					}
				}

				return null;
			}

			/// <summary>
			/// Returns the child AccessibleObject at the specified screen coordinates.
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public override AccessibleObject HitTest( int x, int y )
			{
				return base.HitTest( x, y );			
			}

			/// <summary>
			/// Returns the keyboard shortcut for the AccessibleObject.
			/// </summary>
			public override string KeyboardShortcut
			{
				get
				{
					return tool.KeyboardShortcut;
				}
			}

			/// <summary>
			/// Returns the name of the AccessibleObject.
			/// </summary>
			public override string Name
			{
				get
				{
					// A name set explicitly through the setter wins over everything derived from
					// the tool.
					string s = base.Name;
					if ( s != null && s.Length > 0 )
					{
						return s;
					}

					// Next come the underlying tool's AccessibleName, then the tooltip for a
					// QuickCustomizeTool, then the caption.
					if ( this.tool.UnderlyingTool != null )
					{
						s = this.tool.UnderlyingTool.SharedProps.AccessibleName;
						if ( s != null && s.Length > 0 )
						{
							return s;
						}
						else if ( this.tool.UnderlyingTool is QuickCustomizeTool )
						{
							// For a QuickCustomizeTool the tooltip is used instead of the caption.
							// It is returned even when empty.
							return this.tool.ToolTipTextResolved;
						}
					}

					return this.tool.CaptionAsToolTip;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates to another AccessibleObject.
			/// </summary>
			/// <param name="navdir"></param>
			/// <returns></returns>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				return tool.Navigate( navdir );
			}

			/// <summary>
			/// Returns the parent AccessibleObject.
			/// </summary>
			public override System.Windows.Forms.AccessibleObject Parent
			{ 
				get
				{
					// OwnerInternal is tried first for menus and toolbars, then Owner for ribbon
					// groups and the application menu area. A tool with none of these owners
					// reports no parent.
					object owner = tool.OwnerInternal;
					PopupMenuTool menu = owner as PopupMenuTool;

					if ( menu != null )
					{
						return menu.AccessibilityObject;
					}

					UltraToolbarBase tbBase = owner as UltraToolbarBase;

					if ( tbBase != null )
					{
						return tbBase.AccessibilityObject;
					}

					// A different property from OwnerInternal above. Ribbon group and application
					// menu ownership are only detected through Owner.
					object ownerField = tool.Owner;
					RibbonGroup ribConGroupField = ownerField as RibbonGroup;

					if ( ribConGroupField != null )
					{
						return ribConGroupField.RibbonGroupAccessiblilityObject;
					}

                    ApplicationMenuArea ribAppMenuField = ownerField as ApplicationMenuArea;

					if ( ribAppMenuField != null )
					{
						return ribAppMenuField.AccessibilityObject;
					}


					return null;
				}
			}

			/// <summary>
			/// Returns the role of the AccessibleObject
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return tool.AccessibleRoleResolved;
				}
			}

			/// <summary>
			/// Modifies the selection or moves the keyboard focus of the AccessibleObject.
			/// </summary>
			/// <param name="flags"></param>
			public override void Select( AccessibleSelection flags )
			{
				// A disabled or hidden tool ignores every selection request.
				if ( !tool.EnabledResolved || !tool.VisibleResolved )
				{
					return;
				}

				// In a menu, selection works through the menu agent. In a toolbar or ribbon group,
				// it works through the manager's active tool.
				if ( tool.OwnerIsMenuInternal )
				{
					PopupMenuTool pmt = tool.OwningMenuInternal;

					// Without a menu agent or an open menu, there are no menu items to activate,
					// so the request is dropped.
					if ( !pmt.IsMenuAgentCreated )
					{
						return;
					}

					if ( !pmt.IsOpen )
					{
						return;
					}

					// first, check if it's already active
					ToolMenuItem ami = pmt.MenuAgent.ActiveMenuItem as ToolMenuItem;
					// Any focus or selection-adding flag activates the item. RemoveSelection is
					// only honored when none of these are present.
					if ( ( flags & ( AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection | AccessibleSelection.ExtendSelection | AccessibleSelection.AddSelection ) ) != 0 )
					{
						// An item that is already active is left alone, so its open submenu is not
						// closed.
						if ( ami != null && ami.Tool == tool )
						{
							return;
						}

						// first close any submenus
						pmt.MenuAgent.CloseOpenSubmenuTools( null, false );

						// now, activate the tool
						foreach ( ToolMenuItem item in pmt.MenuAgent.GetMenuItems( this.Tool ) )
						{
							// Only the first menu item bound to this tool is activated.
							if ( item.Tool == tool )
							{
								item.Activate();
								break;
							}
						}
					}
					else if ( ( flags & AccessibleSelection.RemoveSelection ) != 0 )
					{
						// Only deactivates if this tool is the active item. Otherwise
						// RemoveSelection does nothing.
						if ( ami != null && ami.Tool == tool )
						{
							// first close any submenus
							pmt.MenuAgent.CloseOpenSubmenuTools( null, false );

							ami.Deactivate();
						}
					}
				}
				else
				{
					// get the tool's UIElement
					UIElement elem = tool.UIElement;

					// A tool that has no element is not currently displayed, so it cannot be
					// selected.
					if ( null == elem )
						return;

					UltraToolbarBase parentToolbar = null;
					RibbonGroup		 parentRibbonGroup = null;

					// Only tools owned by a toolbar are handled in this branch. Other owners fall
					// through without any effect.
					if ( tool.OwnerIsToolbarInternal )
					{
						parentToolbar = tool.OwningToolbarInternal;
						if ( parentToolbar != null && !parentToolbar.VisibleResolved )
						{
							return;
						}

						// A tool bumped off its toolbar is not shown there, so it cannot become
						// active.
						if ( tool.BumpedFromToolbar )
						{
							return;
						}

						UltraToolbarsManager manager = tool.ToolbarsManagerInControl;
						parentRibbonGroup = tool.OwningRibbonGroup;
						// A tool in a ribbon group is ignored while the ribbon itself is not
						// visible.
						if ( parentRibbonGroup != null && !manager.Ribbon.VisibleResolved )
						{
							return;
						}

						if ( ( flags & ( AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection | AccessibleSelection.ExtendSelection | AccessibleSelection.AddSelection ) ) != 0 )
						{
							// Already active: nothing to do, and the open popups stay as they are.
							if ( tool.IsActiveTool )
							{
								return;
							}

							// first close any open popups
							manager.PopupManager.CloseAllPopups();

							// Use the selection flag to determine whether the tool
							// capture should be released.
							//
							if ( parentToolbar != null )
							{
								// if the caller specified that we should take focus and 
								// deactivate any currently active tools then release any
								// capture on any toolbar.
								if ( ( flags & AccessibleSelection.TakeFocus ) != 0 )
								{
									// With TakeFocus, capture moves to the owning toolbar.
									// AllowToolbarCaptureRelease is set before
									// ToolOwnerWithCapture changes so the old owner can release
									// capture.
									manager.AllowToolbarCaptureRelease = true;
									manager.ToolOwnerWithCapture = parentToolbar;
								}
								else if ( manager.ToolOwnerWithCapture != parentToolbar &&
									manager.ToolOwnerWithCapture != null )
								{
									// Without TakeFocus, capture held by a different owner is
									// released and not taken.
									manager.AllowToolbarCaptureRelease = true;
									manager.ToolOwnerWithCapture = null;
								}
							}
							else if ( parentRibbonGroup != null )
							{
								if ( ( flags & AccessibleSelection.TakeFocus ) != 0 )
								{
									// Same capture handoff as for toolbars, with the ribbon group
									// as the owner.
									manager.AllowToolbarCaptureRelease = true;
									manager.ToolOwnerWithCapture = parentRibbonGroup;
								}
								else if ( manager.ToolOwnerWithCapture != parentRibbonGroup &&
									manager.ToolOwnerWithCapture != null )
								{
									manager.AllowToolbarCaptureRelease = true;
									manager.ToolOwnerWithCapture = null;
								}
							}

							// Runs only after popups are closed and capture is settled, so
							// activation starts from a consistent state.
							manager.InternalSetActiveTool( tool, true, true );
						}
						else if ( ( flags & AccessibleSelection.RemoveSelection ) != 0 )
						{
							// Only the active tool clears the active tool. A RemoveSelection on an
							// inactive tool does nothing.
							if ( tool.IsActiveTool )
								manager.InternalSetActiveTool( null, false, true );
						}
					}
				}
			}

			/// <summary>
			/// Returns the state of the AccessibleObject.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					return tool.AccessibleState;
				}
			}

			/// <summary>
			/// Returns or sets the Value of the AccessibleObject.
			/// </summary>
			public override string Value
			{
				get
				{
					return tool.AccessibleValue;
				}
				set
				{
					tool.AccessibleValue = value;
				}
			}

			/// <summary>
			/// Returns the tool that the ToolAccessibleObject belongs to.
			/// </summary>
			public ToolBase Tool
			{
				get
				{
					return tool;
				}
			}
		}

		#endregion // ToolAccessibleObject Class

		#region ResolveAppearancePhaseInfo struct

		/// <summary>
		/// Structure holding the state used while resolving the appearance of a tool.
		/// </summary>
		protected internal partial struct ResolveAppearancePhaseInfo
		{
			// current phase being resolved
			private AppearanceResolutionPhase phase;

			// related objects
			private UltraToolbarsManager manager;
			/// <summary>
			/// May be a MenuSettings, ToolbarSettings, RibbonGroupSettings or other SettingsBase.
			/// The typed accessors below return null when the type does not match.
			/// </summary>
			private SettingsBase ownerSettings;

			// information to be sent to the broadcast calls
			Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder;
			private Infragistics.Win.AppStyling.UIRole uiRole;
            private Infragistics.Win.AppStyling.UIRole ownerUIRole;
			private bool editArea;
			private bool drawAsActive;
			private bool drawAsPressed;
			private bool largeImages;
			object context;

			/// <summary>
			/// The phase always starts at Initial, and only SetPhase changes it. Because this is a
			/// struct, SetPhase on a copy does not affect the original.
			/// </summary>
			internal ResolveAppearancePhaseInfo(
				Infragistics.Win.AppStyling.UIRole uiRole, 
                Infragistics.Win.AppStyling.UIRole ownerUIRole,
				UltraToolbarsManager manager, 
				SettingsBase ownerSettings, 
				Infragistics.Win.AppStyling.ResolutionOrderInfo resolutionOrder,
				bool editArea,
				bool drawAsActive,
				bool drawAsPressed,
				bool largeImages,
				object context)
			{
				this.phase = AppearanceResolutionPhase.Initial;
				this.manager = manager;
				this.ownerSettings = ownerSettings;
				this.resolutionOrder = resolutionOrder;
				this.editArea = editArea;
				this.drawAsActive = drawAsActive;
				this.drawAsPressed = drawAsPressed;
				this.largeImages = largeImages;
				this.uiRole = uiRole;
				this.ownerUIRole = ownerUIRole;
				this.context = context;
			}

			/// <summary>
			/// Must be called on the variable itself, not a copy, for later readers of Phase to see
			/// the change.
			/// </summary>
			internal void SetPhase( AppearanceResolutionPhase phase )
			{
				this.phase = phase;
			}

			/// <summary>
			/// Returns the current resolution phase being process.
			/// </summary>
			public AppearanceResolutionPhase Phase
			{
				get
				{
					return this.phase;
				}
			}

			/// <summary>
			/// Returns the manager to which this instance belongs.
			/// </summary>
			public UltraToolbarsManager Manager { get { return this.manager; } }

			/// <summary>
			/// Returns the MenuSettings instance (if any) where the target instance is contained.
			/// </summary>
			public MenuSettings MenuSettings{ get { return this.ownerSettings as MenuSettings; } }

			/// <summary>
			/// Returns the ToolbarSettings instance (if any) where the target instance is contained.
			/// </summary>
			public ToolbarSettings ToolbarSettings { get { return this.ownerSettings as ToolbarSettings; } }

			internal ToolbarSettingsBase ToolbarSettingsBase { get { return this.ownerSettings as ToolbarSettingsBase; } }

			/// <summary>
			/// Returns the SettingsBase instance (if any) where the target instance is contained.
			/// </summary>
			public SettingsBase OwnerSettings { get { return this.ownerSettings; } }

			/// <summary>
			/// Only ribbon group settings have a parent level: the owning tab's group settings. Any
			/// other owner gives null, as does a tab without group settings.
			/// </summary>
			internal SettingsBase OwnerParentSettings 
			{ 
				get 
				{
					if ( this.Manager == null )
						return null;

					// Both tests are required. The settings must be RibbonGroupSettings, and their
					// owner must be a RibbonGroup.
					if ( ownerSettings is RibbonGroupSettings &&
						ownerSettings.Owner is RibbonGroup )
					{
						RibbonTab tab = ((RibbonGroup)ownerSettings.Owner).Tab;

						// HasGroupSettings is checked first so reading GroupSettings is skipped
						// when the tab has none.
						if ( tab != null && tab.HasGroupSettings )
							return tab.GroupSettings;
					}

					return null;
				}
			}

			/// <summary>
			/// The grandparent level exists only for a group on a tab in a contextual tab group
			/// that has its own group settings.
			/// </summary>
			internal SettingsBase OwnerGrandparentSettings 
			{ 
				get 
				{
					if ( this.Manager == null )
						return null;
					
					// Support for contextual groups.
					//
					if ( ownerSettings is RibbonGroupSettings &&
						ownerSettings.Owner is RibbonGroup )
					{
						RibbonTab tab = ((RibbonGroup)ownerSettings.Owner).Tab;

						// Tabs outside a contextual tab group give null here, even when
						// OwnerParentSettings is set.
						if ( tab != null &&
							tab.ContextualTabGroup != null &&
							tab.ContextualTabGroup.HasGroupSettings )
						{
							return tab.ContextualTabGroup.GroupSettings;
						}
					}

					return null;
				}
			}
		}

		#endregion // ResolveAppearancePhaseInfo struct
	}
}
