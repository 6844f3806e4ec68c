using System;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Resources;

using Infragistics.Win;
using Infragistics.Win.Design;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Microsoft.Win32;

namespace Infragistics.Win.UltraWinToolbars
{
	#region UltraToolbarsManager
	/// <summary>
	/// A <b>component</b> that is used for creating windows/forms styled toolbars and menus.
	/// </summary>
	/// <remarks>
	/// <p class="body">Using the <b>UltraToolbarsManager</b> you can use one control to create one or more different style toolbars and menus on your form.</p>
	/// <p class="body">For more information on the available styles, please refer to the UI Style Samples in the Samples Browser.</p>
	/// </remarks>
	public partial class UltraToolbarsManager : Infragistics.Win.UltraComponentControlManagerBase, IUltraLicensedComponent, ISupportInitialize, IToolsCollectionOwner, IExtenderProvider, IMessageFilter, Infragistics.Win.IImageListProvider, IPopupItemProvider, IToolbarsManager, ICodeDomSerializableEX
	{ 

		#region Event Methods

		#region OnGalleryToolActiveItemChange

		/// <summary>
		/// Raises the <see cref="GalleryToolActiveItemChange"/> event and notifies the gallery tool.
		/// </summary>
		/// <param name="e">A <see cref="GalleryToolItemEventArgs"/> that provides data for the event.</param>
		protected internal virtual void OnGalleryToolActiveItemChange(GalleryToolItemEventArgs e)
		{
			// The handlers and the gallery tool both receive e, and the tool call below
			// dereferences e.GalleryTool. A null argument is therefore rejected here, before any
			// subscriber runs. The exception is an ArgumentException with a localized message.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// The delegate is read once from the component's event list by its static key, so the
			// null test and the call use the same delegate. The cast holds only while the add
			// accessor stores GalleryToolItemEventHandler alone under this key. A key shared with
			// an event of another delegate type would make this line throw InvalidCastException.
			GalleryToolItemEventHandler handler = (GalleryToolItemEventHandler)this.Events[UltraToolbarsManager.EVENT_GALLERYTOOLACTIVEITEMCHANGE];
			// With no subscribers the list yields null and the call is skipped, but the gallery
			// tool is still notified below.
			if (handler != null)
				handler(this, e);

			// The gallery tool is notified only after every subscriber has run, so it sees any
			// change they made to e. If a subscriber throws, the tool is never told. e.GalleryTool
			// must be non-null, or a NullReferenceException is raised after the handlers have
			// already run.
			e.GalleryTool.OnGalleryToolActiveItemChange(e);
		}

		#endregion //OnGalleryToolActiveItemChange

		#region OnGalleryToolFilterChange

		/// <summary>
		/// Raises the <see cref="GalleryToolFilterChange"/> event and notifies the gallery tool.
		/// </summary>
		/// <param name="e">A <see cref="GalleryToolFilterChangeEventArgs"/> that provides data for the event.</param>
		protected internal virtual void OnGalleryToolFilterChange(GalleryToolFilterChangeEventArgs e)
		{
			// e is passed on to the gallery tool after the handlers run, so null is refused up
			// front rather than failing halfway through.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This key belongs only to GalleryToolFilterChange, so the stored delegate is always a
			// GalleryToolFilterChangeEventHandler or null.
			GalleryToolFilterChangeEventHandler handler = (GalleryToolFilterChangeEventHandler)this.Events[UltraToolbarsManager.EVENT_GALLERYTOOLFILTERCHANGE];
			// No subscribers means null here; the gallery tool below still gets the call.
			if (handler != null)
				handler(this, e);

			// The order is subscribers first, then the gallery tool. A handler that throws stops
			// the tool from hearing of the filter change. GalleryTool on e must be set by whoever
			// builds the args.
			e.GalleryTool.OnGalleryToolFilterChange(e);
		}

		#endregion //OnGalleryToolFilterChange

		#region OnGalleryToolItemClick

		/// <summary>
		/// Raises the <see cref="GalleryToolItemClick"/> event and notifies the gallery tool.
		/// </summary>
		/// <param name="e">A <see cref="GalleryToolItemEventArgs"/> that provides data for the event.</param>
		protected internal virtual void OnGalleryToolItemClick(GalleryToolItemEventArgs e)
		{
			// The null check runs before any subscriber or the gallery tool sees the click.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This uses the same delegate type as GalleryToolActiveItemChange but a separate key.
			// Handlers attached to one of those two events are therefore never run for the other.
			GalleryToolItemEventHandler handler = (GalleryToolItemEventHandler)this.Events[UltraToolbarsManager.EVENT_GALLERYTOOLITEMCLICK];
			// The call is skipped when nothing is subscribed; the tool call below does not depend
			// on it.
			if (handler != null)
				handler(this, e);

			// The gallery tool handles the click last, after subscribers have seen e. Like the
			// other gallery methods, this is protected internal so code elsewhere in the assembly
			// can raise it.
			e.GalleryTool.OnGalleryToolItemClick(e);
		}

		#endregion //OnGalleryToolItemClick

		#region OnQuickAccessToolbarModified

		/// <summary>
		/// Raises the <see cref="QuickAccessToolbarModified"/> event.
		/// </summary>
		/// <param name="e">A <see cref="QuickAccessToolbarModifiedEventArgs"/> that provides data for the event.</param>
		protected virtual void OnQuickAccessToolbarModified(QuickAccessToolbarModifiedEventArgs e)
		{
			// Nothing on e is dereferenced after the handlers here. The null check keeps the same
			// argument rule as the other raising methods.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This reads the delegate stored by the QuickAccessToolbarModified accessors. Only
			// subscribers are told; no tool or toolbar is notified from here.
			QuickAccessToolbarModifiedEventHandler handler = (QuickAccessToolbarModifiedEventHandler)this.Events[UltraToolbarsManager.EVENT_QUICKACCESSTOOLBARMODIFIED];
			// Null means no subscribers, and the event is then a no-op.
			if (handler != null)
				handler(this, e);
		}

		#endregion //OnQuickAccessToolbarModified

		#region OnTaskPaneToolResize

		/// <summary>
		/// Raises the <see cref="TaskPaneToolResize"/> event.
		/// </summary>
		/// <param name="e">A <see cref="TaskPaneToolResizeEventArgs"/> that provides data for the event.</param>
		protected virtual void OnTaskPaneToolResize(TaskPaneToolResizeEventArgs e)
		{
			// A null argument throws before any handler runs, matching the other raising methods.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// TaskPaneToolResize subscribers are the only receivers; nothing else is called after
			// them.
			TaskPaneToolResizeEventHandler handler = (TaskPaneToolResizeEventHandler)this.Events[UltraToolbarsManager.EVENT_TASKPANETOOLRESIZE];
			// The call is skipped when nothing is subscribed.
			if (handler != null)
				handler(this, e);
		}

		#endregion //OnTaskPaneToolResize

		#region OnTearawayToolbarCreated

		/// <summary>
		/// Raises the <see cref="TearawayToolbarCreated"/> event.
		/// </summary>
		/// <param name="e">A <see cref="TearawayToolbarCreatedEventArgs"/> that provides data for the event.</param>
		protected virtual void OnTearawayToolbarCreated(TearawayToolbarCreatedEventArgs e)
		{
			// The argument is checked for null before the floating window's subscribers are
			// called.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// The delegate stored under the TearawayToolbarCreated key is read once and invoked if
			// present.
			TearawayToolbarCreatedEventHandler handler = (TearawayToolbarCreatedEventHandler)this.Events[UltraToolbarsManager.EVENT_TEARAWAYTOOLBARCREATED];
			if (handler != null)
				handler(this, e);
		}

		#endregion //OnTearawayToolbarCreated

		#region OnToolbarModified

		/// <summary>
		/// Raises the <see cref="ToolbarModified"/> event.
		/// </summary>
		/// <param name="e">A <see cref="ToolbarModifiedEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolbarModified(ToolbarModifiedEventArgs e)
		{
			// The argument is checked for null before any ToolbarModified subscriber runs.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// Only subscribers are notified of toolbar changes; there is no per-toolbar callback
			// after them.
			ToolbarModifiedEventHandler handler = (ToolbarModifiedEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLBARMODIFIED];
			if (handler != null)
				handler(this, e);
		}

		#endregion //OnToolbarModified

		#region OnToolClick

		/// <summary>
		/// Raises the <see cref="ToolClick"/> event and notifies the tool.
		/// </summary>
		/// <param name="e">A <see cref="ToolClickEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolClick(ToolClickEventArgs e)
		{
			// e.Tool is dereferenced after the handlers, so null must be stopped here.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This reads the delegates attached through the ToolClick accessors. Multicast
			// handlers run in the order they were added.
			ToolClickEventHandler handler = (ToolClickEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLCLICK];
			// With no subscribers the tool's own click handling below still runs.
			if (handler != null)
				handler(this, e);

			// The tool's OnToolClick runs after all subscribers and sees any change they made to
			// e. It does not run at all if a subscriber throws. e.Tool must be non-null here.
			e.Tool.OnToolClick(e);
		}

		#endregion //OnToolClick

		#region OnToolDoubleClick

		/// <summary>
		/// Raises the <see cref="ToolDoubleClick"/> event and notifies the tool.
		/// </summary>
		/// <param name="e">A <see cref="ToolEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolDoubleClick(ToolEventArgs e)
		{
			// The argument is checked for null before it reaches the handlers and e.Tool.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This key is read only for double clicks, so ToolClick subscribers are not called
			// here.
			ToolEventHandler handler = (ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLDOUBLECLICK];
			if (handler != null)
				handler(this, e);

			// The tool is notified last, after the ToolDoubleClick subscribers.
			e.Tool.OnToolDoubleClick(e);
		}

		#endregion //OnToolDoubleClick

		#region OnToolEditError

		/// <summary>
		/// Raises the <see cref="ToolEditError"/> event and notifies the tool.
		/// </summary>
		/// <param name="e">A <see cref="ToolEditErrorEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolEditError(ToolEditErrorEventArgs e)
		{
			// The argument is checked for null first, because e.Tool is used once the handlers
			// return.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// Subscribers to ToolEditError run before the tool's own error handling.
			ToolEditErrorEventHandler handler = (ToolEditErrorEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLEDITERROR];
			if (handler != null)
				handler(this, e);

			// The tool sees e only after every subscriber has had it. A subscriber that throws
			// keeps the tool from handling the error.
			e.Tool.OnToolEditError(e);
		}

		#endregion //OnToolEditError

		#region OnToolKeyDown

		/// <summary>
		/// Raises the <see cref="ToolKeyDown"/> event and notifies the tool.
		/// </summary>
		/// <param name="e">A <see cref="ToolKeyEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolKeyDown(ToolKeyEventArgs e)
		{
			// The null check comes before any handler, because e.Tool is dereferenced afterwards.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This is the same key the ToolKeyDown add accessor writes. Key up reads a different
			// key, so ToolKeyDown subscribers are not called on key up.
			ToolKeyEventHandler handler = (ToolKeyEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLKEYDOWN];
			if (handler != null)
				handler(this, e);

			// The tool's key handling follows the subscribers and acts on e as they left it.
			e.Tool.OnToolKeyDown(e);
		}

		#endregion //OnToolKeyDown

		#region OnToolKeyPress

		/// <summary>
		/// Raises the ToolKeyPress event and notifies the tool.
		/// </summary>
		/// <param name="e">A <see cref="ToolKeyPressEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolKeyPress(ToolKeyPressEventArgs e)
		{
			// The argument is checked for null first; e.Tool is needed after the handlers.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// The delegate type here is ToolKeyPressEventHandler, not ToolKeyEventHandler. The key
			// must map only to that type, or this cast fails.
			ToolKeyPressEventHandler handler = (ToolKeyPressEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLKEYPRESS];
			if (handler != null)
				handler(this, e);

			// The tool handles the key press after subscribers have seen it.
			e.Tool.OnToolKeyPress(e);
		}

		#endregion //OnToolKeyPress

		#region OnToolKeyUp

		/// <summary>
		/// Raises the ToolKeyUp event and notifies the tool.
		/// </summary>
		/// <param name="e">A <see cref="ToolKeyEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolKeyUp(ToolKeyEventArgs e)
		{
			// The argument is checked for null before subscribers and the tool are reached.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This shares its delegate type with key down but uses its own key, so each event has
			// its own subscriber list.
			ToolKeyEventHandler handler = (ToolKeyEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLKEYUP];
			if (handler != null)
				handler(this, e);

			// The tool is told of the key release last.
			e.Tool.OnToolKeyUp(e);
		}

		#endregion //OnToolKeyUp

		#region OnToolValueChanged

		/// <summary>
		/// Raises the ToolValueChanged event and notifies the tool.
		/// </summary>
		/// <param name="e">A <see cref="ToolEventArgs"/> that provides data for the event.</param>
		protected virtual void OnToolValueChanged(ToolEventArgs e)
		{
			// The argument is checked for null before subscribers run and before e.Tool is read.
			if (e == null)
				throw new ArgumentException(Infragistics.Shared.SR.GetString("LE_V2_Exception_95"));

			// This uses the same delegate type as ToolDoubleClick with a different key, so each
			// event keeps separate subscribers.
			ToolEventHandler handler = (ToolEventHandler)this.Events[UltraToolbarsManager.EVENT_TOOLVALUECHANGED];
			if (handler != null)
				handler(this, e);

			// The tool runs its value-changed handling after all subscribers.
			e.Tool.OnToolValueChanged(e);
		}

		#endregion //OnToolValueChanged

		#endregion //Event Methods

		#region Events	

		#region Tool event

		#region ToolDoubleClick

		/// <summary>
		/// Occurs on a double left mouse click over a tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">For tools that support activation, this event will only be raised for the active tool.</p>
		/// </remarks>
		/// <seealso cref="BeforeToolActivate"/>
		/// <seealso cref="AfterToolActivate"/>
		/// <seealso cref="AfterToolDeactivate"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolDoubleClick")]
		public event ToolEventHandler ToolDoubleClick
		{
			// Handlers live in the component's shared event list under a per-event key rather than
			// in a field. AddHandler combines a new handler with those already stored, so adding
			// one handler twice makes it run twice.
			add
			{
				this.Events.AddHandler( UltraToolbarsManager.EVENT_TOOLDOUBLECLICK, value );
			}
			remove
			{
                // This removes one instance of the handler. Removing a handler that was never
                // added leaves the list unchanged.
                this.Events.RemoveHandler(UltraToolbarsManager.EVENT_TOOLDOUBLECLICK, value);
			}
		}

		#endregion //ToolDoubleClick

		#region ToolClick

		/// <summary>
		/// Occurs when the user clicks a tool.
		/// </summary>
		/// <remarks>
		/// <p class="body">A tool will be clicked when it is pressed and then released while still over the tool. Keyboard equivalents of a tool click included when the keyboard shortcut or access key is pressed or when the tool is clicked.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolClick")]
		public event ToolClickEventHandler ToolClick
		{
			add
			{
				// OnToolClick reads this key, so whatever is stored here must be a
				// ToolClickEventHandler.
				this.Events.AddHandler( UltraToolbarsManager.EVENT_TOOLCLICK, value );
			}
			remove
			{
                this.Events.RemoveHandler(UltraToolbarsManager.EVENT_TOOLCLICK, value);
			}
		}

		#endregion //ToolClick	

		#region ToolEditError

		/// <summary>
		/// Occurs when the value in an editable dropdown's, such as combo, or combo editor in a state button, cannot be converted to the dropdown's ValueType.
		/// </summary>
		/// <seealso cref="ToolEditErrorEventArgs"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolEditError")]
		public event ToolEditErrorEventHandler ToolEditError
		{
			add
			{
				// OnToolEditError casts the entry under this key to ToolEditErrorEventHandler.
				this.Events.AddHandler( UltraToolbarsManager.EVENT_TOOLEDITERROR, value );
			}
			remove
			{
                this.Events.RemoveHandler(UltraToolbarsManager.EVENT_TOOLEDITERROR, value);
			}
		}

		#endregion //ToolEditError	

		#region ToolKeyDown

		/// <summary>
		/// Occurs when a key is pressed in an edit area.
		/// </summary>
		/// <seealso cref="ToolKeyEventArgs"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolKeyDown")]
		public event ToolKeyEventHandler ToolKeyDown
		{
			add
			{
				// OnToolKeyDown reads this key. OnToolKeyUp takes the same delegate type from a
				// different key.
				this.Events.AddHandler( UltraToolbarsManager.EVENT_TOOLKEYDOWN, value );
			}
			remove
			{
                this.Events.RemoveHandler(UltraToolbarsManager.EVENT_TOOLKEYDOWN, value);
			}
		}

		#endregion //ToolKeyDown

		#endregion // Tool event

		#region Gallery Tool

		/// <summary>
		/// Occurs when the ActiveItem property of the <see cref="GalleryTool"/> changes.
		/// </summary>
		/// <remarks>
		/// <p class="body">When the user chooses an item the ActiveItem is not changed until the gallery popup is closed.</p>
		/// </remarks>
		/// <seealso cref="GalleryTool.ItemSettings"/>
		/// <seealso cref="GalleryTool.Filters">GalleryTool.Filters Property</seealso>
		/// <seealso cref="GalleryToolItemSettings"/>
		/// <seealso cref="GalleryTool.ActiveItem">GalleryTool.ActiveItem Property</seealso>
		[LocalizedDescription("LD_MouseHookEventArgs_E_GalleryToolActiveItemChange")]
		public event GalleryToolItemEventHandler GalleryToolActiveItemChange
		{
			add
			{
				// This key is distinct from the gallery item click key, even though both events
				// use GalleryToolItemEventHandler.
				this.Events.AddHandler( UltraToolbarsManager.EVENT_GALLERYTOOLACTIVEITEMCHANGE, value );
			}
			remove
			{
                this.Events.RemoveHandler(UltraToolbarsManager.EVENT_GALLERYTOOLACTIVEITEMCHANGE, value);
			}
		}

		/// <summary>
		/// Occurs when a filter in a gallery tool is selected by the user.
		/// </summary>
		/// <seealso cref="GalleryToolFilterChangeEventArgs"/>
        /// <seealso cref="GalleryTool.Filters">GalleryTool.Filters Property</seealso>
		/// <seealso cref="GalleryToolFilter"/>
		/// <seealso cref="GalleryTool.ActiveFilter">GalleryTool.ActiveFilter Property</seealso>
		[LocalizedDescription("LD_MouseHookEventArgs_E_GalleryToolFilterChange")]
		public event GalleryToolFilterChangeEventHandler GalleryToolFilterChange
		{
			add
			{
				// OnGalleryToolFilterChange reads the delegate stored here.
				this.Events.AddHandler( UltraToolbarsManager.EVENT_GALLERYTOOLFILTERCHANGE, value );
			}
			remove
			{
                this.Events.RemoveHandler(UltraToolbarsManager.EVENT_GALLERYTOOLFILTERCHANGE, value);
			}
		}

		/// <summary>
		/// Occurs when an item in a gallery tool is clicked by the user.
		/// </summary>
		/// <seealso cref="GalleryTool.ActiveItem">GalleryTool.ActiveItem Property</seealso>
		[LocalizedDescription("LD_MouseHookEventArgs_E_GalleryToolItemClick")]
		public event GalleryToolItemEventHandler GalleryToolItemClick
		{
			add
			{
				// OnGalleryToolItemClick reads the delegate stored here before notifying the
				// gallery tool.
				this.Events.AddHandler( UltraToolbarsManager.EVENT_GALLERYTOOLITEMCLICK, value );
			}
			remove
			{
                this.Events.RemoveHandler(UltraToolbarsManager.EVENT_GALLERYTOOLITEMCLICK, value);
			}
		}

		#endregion //Gallery Tool

		#region ToolActivate / ToolDeactivate

		/// <summary>
		/// Occurs before a Tool is active/activated.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolActivate")]
		public event CancelableToolEventHandler BeforeToolActivate
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETOOLACTIVATE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETOOLACTIVATE, value);
			}
		}

		/// <summary>
		/// Occurs after a Tool has become active/activated.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolActivate")]
		public event ToolEventHandler AfterToolActivate
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLACTIVATE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLACTIVATE, value);
			}
		}

		#endregion // ToolActivate / ToolDeactivate

		#region ToolbarModified

		/// <summary>
		/// Occurs when the collection of tools or the hidden state of a toolbar is modified.
		/// </summary>
		/// <remarks>
		/// <p class="body">Causes for this event to be fired include the addition or removal of tools to/from the toolbar, or the hiding/showing of the toolbar itself.</p>
		/// </remarks>
		/// <seealso cref="ToolbarsCollection"/>
		/// <seealso cref="ToolBase.Visible"/>
		/// <seealso cref="ToolbarBase.IsHidden"/>
		/// <seealso cref="ToolbarModifiedEventArgs"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_ToolbarModified")]
		public event ToolbarModifiedEventHandler ToolbarModified
		{
			add
			{
				// OnToolbarModified reads this key and calls only these subscribers.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_TOOLBARMODIFIED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_TOOLBARMODIFIED, value);
			}
		}

		#endregion //ToolbarModified

		#region BeforeToolbarsListDropdown

		/// <summary>
		/// Occurs before displaying the toolbars list dropdown.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event will only be fired if <see cref="DropdownButtonDisplayStyle"/> is set to ShowOnCustomizableToolbars.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolbarListDropdown")]
		public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETOOLBARLISTDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETOOLBARLISTDROPDOWN, value);
			}
		}

		#endregion //BeforeToolbarsListDropdown

		#region BeforeToolbarReset And AfterToolbarReset

		/// <summary>
		/// Occurs before a toolbar is reset.
		/// </summary>
		/// <seealso cref="ToolbarBase.Reset"/>
		/// <seealso cref="AfterToolbarReset"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolbarReset")]
		public event CancelableToolbarEventHandler BeforeToolbarReset
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETOOLBARRESET, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETOOLBARRESET, value);
			}
		}


		/// <summary>
		/// Occurs after a toolbar is reset.
		/// </summary>
		/// <seealso cref="ToolbarBase.Reset"/>
		/// <seealso cref="BeforeToolbarReset"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolbarReset")]
		public event ToolbarEventHandler AfterToolbarReset
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLBARRESET, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLBARRESET, value);
			}
		}

		#endregion //BeforeToolbarReset And AfterToolbarReset

		#region BeforeDisplayCustomizeDialog

		/// <summary>
		/// Occurs before the customization dialog is displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides the opportunity to insert custom pages in the customization dialog or tailor the existing pages before the dialog is visibly displayed.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeDisplayCustomizeDialog")]
		public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFOREDISPLAYCUSTOMIZEDIALOG, value);
			}
		}

		#endregion //BeforeDisplayCustomizeDialog	

		#region BeforeDisplayMoreItemsDialog

		/// <summary>
		/// Occurs before the more items dialog is displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides the opportunity to insert custom tools in the 'show more buttons dialog' or tailor the existing tools before the dialog is visibly displayed.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeDisplayMoreItemsDialog")]
		public event CancelableToolEventHandler BeforeDisplayMoreItemsDialog
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFOREDISPLAYMOREITEMSDIALOG, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFOREDISPLAYMOREITEMSDIALOG, value);
			}
		}

		#endregion //BeforeDisplayMoreItemsDialog	

		#region AfterCustomizeDialogClosed

		/// <summary>
		/// Occurs after the customize dialog is closed.
		/// </summary>
		/// <remarks>
		/// <p class="body">The primary purpose of this event is notification of the user dismissing the customization dialog.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterCustomizeDialogClosed")]
		public event EventHandler AfterCustomizeDialogClosed
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERCUSTOMIZEDIALOGCLOSED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERCUSTOMIZEDIALOGCLOSED, value);
			}
		}
		
		#endregion //AfterCustomizeDialogClosed

		#region AfterComponentReset And BeforeComponentReset

		/// <summary>
		/// Occurs after the component is reset.
		/// </summary>
		/// <seealso cref="BeforeComponentReset"/>
		/// <seealso cref="UltraToolbarsManager.Reset()"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterComponentReset")]
		public event EventHandler	AfterComponentReset
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERCOMPONENTRESET, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERCOMPONENTRESET, value);
			}
		}



		/// <summary>
		/// Occurs before the toolbar component is reset.
		/// </summary>
		/// <seealso cref="AfterComponentReset"/>
		/// <seealso cref="UltraToolbarsManager.Reset()"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeComponentReset")]
		public event System.ComponentModel.CancelEventHandler BeforeComponentReset
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORECOMPONENTRESET, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORECOMPONENTRESET, value);
			}
		}

		#endregion //AfterComponentReset And BeforeComponentReset

		#region TearawayToolbarCreated

		/// <summary>
		/// Occurs after a <see cref="ToolbarBase">toolbar</see> has become undocked and is about to be displayed in a floating state (window).
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides the ability to customize the cosmetics of the floating toolbars window.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_E_TearawayToolbarCreated")]
		public event TearawayToolbarCreatedEventHandler TearawayToolbarCreated
		{
			add
			{
				// OnTearawayToolbarCreated reads the delegates stored under this key.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_TEARAWAYTOOLBARCREATED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_TEARAWAYTOOLBARCREATED, value);
			}
		}

		#endregion //TearawayToolbarCreated	
	
		#region QuickAccessToolbarModified

		/// <summary>
		/// Occurs when the user has updated the QuickAccessToolbar at runtime.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event is only raised for the runtime modification and not the programmatic modification of the quick access toolbar.</p>
		/// </remarks>
		/// <seealso cref="RibbonSettings.QuickAccessToolbarLocation"/>
		/// <seealso cref="QuickAccessToolbar"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_QuickAccessToolbarModified")]
		public event QuickAccessToolbarModifiedEventHandler QuickAccessToolbarModified
		{
			add
			{
				// OnQuickAccessToolbarModified invokes whatever delegates are stored under this
				// key.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_QUICKACCESSTOOLBARMODIFIED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_QUICKACCESSTOOLBARMODIFIED, value);
			}
		}

		#endregion // QuickAccessToolbarModified

		#region MiniToolbar

		/// <summary>
		/// Occurs before a mini toolbar is shown.
		/// </summary>
		/// <seealso cref="AfterMiniToolbarShown"/>
		/// <seealso cref="AfterMiniToolbarHidden"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeMiniToolbarShown")]
		public event BeforeMiniToolbarShownEventHandler BeforeMiniToolbarShown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFOREMINITOOLBARSHOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFOREMINITOOLBARSHOWN, value);
			}
		}

		/// <summary>
		/// Occurs after a mini toolbar has been shown.
		/// </summary>
		/// <seealso cref="BeforeMiniToolbarShown"/>
		/// <seealso cref="AfterMiniToolbarHidden"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterMiniToolbarShown")]
		public event AfterMiniToolbarShownEventHandler AfterMiniToolbarShown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERMINITOOLBARSHOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERMINITOOLBARSHOWN, value);
			}
		}

		/// <summary>
		/// Occurs after a mini toolbar has been hidden.
		/// </summary>
		/// <seealso cref="BeforeMiniToolbarShown"/>
		/// <seealso cref="AfterMiniToolbarShown"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterMiniToolbarHidden")]
		public event AfterMiniToolbarHiddenEventHandler AfterMiniToolbarHidden
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERMINITOOLBARHIDDEN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERMINITOOLBARHIDDEN, value);
			}
		}

		#endregion //MiniToolbar

		#region RibbonTabEvents

		#region AfterRibbonTabSelected

		/// <summary>
		/// Occurs after the selected tab has been changed.
		/// </summary>
		/// <seealso cref="DisplayStyle" />
		/// <seealso cref="BeforeRibbonTabSelected" />
		/// <seealso cref="AfterRibbonTabDropDown" />
		/// <seealso cref="BeforeRibbonTabDropDown" />
		/// <seealso cref="AfterRibbonTabCloseUp" />
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterRibbonTabSelected")]
		public event RibbonTabEventHandler AfterRibbonTabSelected
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERRIBBONTABSELECTED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERRIBBONTABSELECTED, value);
			}
		}

		#endregion //AfterRibbonTabSelected	
		
		#region BeforeRibbonTabSelected

		/// <summary>
		/// Occurs before the selected tab has been changed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This event provides the opportunity to cancel the selection of the specified tab.</para>
		/// <para class="body">When this event fires, the SelectedTab has yet to be changed. This gives the user the opportunity to cancel the selection of the tab. After the event is fired and does NOT get cancelled, the AfterRibbonTabSelected event gets fired.</para>
		/// </remarks>
		/// <seealso cref="DisplayStyle" />
		/// <seealso cref="AfterRibbonTabSelected" />
		/// <seealso cref="BeforeRibbonTabDropDown" />
		/// <seealso cref="AfterRibbonTabDropDown" />
		/// <seealso cref="AfterRibbonTabCloseUp" />
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeRibbonTabSelected")]
		public event BeforeRibbonTabSelectedEventHandler BeforeRibbonTabSelected
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORERIBBONTABSELECTED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORERIBBONTABSELECTED, value);
			}
		}

		#endregion //BeforeRibbonTabSelected	
		
		#region AfterRibbonTabDropDown/CloseUp
		/// <summary>
		/// Occurs after the dropdown area is dropped down.
		/// </summary>
		/// <seealso cref="DisplayStyle"/>
		/// <seealso cref="AfterRibbonTabCloseUp" />
		/// <seealso cref="BeforeRibbonTabDropDown" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonTabDropDown")]
		public event RibbonTabEventHandler AfterRibbonTabDropDown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERRIBBONTABDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERRIBBONTABDROPDOWN, value);
			}
		}

		/// <summary>
		/// Occurs after the dropdown area is closed.
		/// </summary>
		/// <seealso cref="DisplayStyle"/>
		/// <seealso cref="AfterRibbonTabDropDown" />
		/// <seealso cref="BeforeRibbonTabDropDown" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonTabCloseUp")]
		public event RibbonTabEventHandler AfterRibbonTabCloseUp
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERRIBBONTABCLOSEUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERRIBBONTABCLOSEUP, value);
			}
		}

		#endregion // AfterRibbonTabDropDown/CloseUp

		#region BeforeRibbonTabDropDown

		/// <summary>
		/// Occurs before the dropdown area is dropped down.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides the opportunity to cancel the dropdown operation.</p>
		/// </remarks>
		/// <seealso cref="DisplayStyle"/>
		/// <seealso cref="AfterRibbonTabDropDown" />
		/// <seealso cref="AfterRibbonTabCloseUp" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_BeforeRibbonTabDropDown")]
		public event BeforeRibbonTabDropDownEventHandler BeforeRibbonTabDropDown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORERIBBONTABDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORERIBBONTABDROPDOWN, value);
			}
		}

		#endregion //BeforeRibbonTabDropDown	
		
		#endregion //RibbonTabEvents

		#region RibbonGroupEvents

		#region AfterRibbonGroupDropDown

		/// <summary>
		/// Occurs after the dropdown area is dropped down.
		/// </summary>
		/// <seealso cref="DisplayStyle"/>
		/// <seealso cref="AfterRibbonGroupCloseUp" />
		/// <seealso cref="BeforeRibbonGroupDropDown" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonGroupDropDown")]
		public event RibbonGroupEventHandler AfterRibbonGroupDropDown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERRIBBONGROUPDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERRIBBONGROUPDROPDOWN, value);
			}
		}

		#endregion //AfterRibbonGroupDropDown	

		#region AfterRibbonGroupCloseUp

		/// <summary>
		/// Occurs after the dropdown area is closed.
		/// </summary>
		/// <seealso cref="DisplayStyle"/>
		/// <seealso cref="AfterRibbonGroupDropDown" />
		/// <seealso cref="BeforeRibbonGroupDropDown" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterRibbonGroupCloseUp")]
		public event RibbonGroupEventHandler AfterRibbonGroupCloseUp
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERRIBBONGROUPCLOSEUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERRIBBONGROUPCLOSEUP, value);
			}
		}

		#endregion // AfterRibbonGroupCloseUp

		#region BeforeRibbonGroupDropDown

		/// <summary>
		/// Occurs before the dropdown area is dropped down.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides the opportunity to cancel the dropdown operation.</p>
		/// </remarks>
		/// <seealso cref="DisplayStyle"/>
		/// <seealso cref="AfterRibbonGroupDropDown" />
		/// <seealso cref="AfterRibbonGroupCloseUp" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_BeforeRibbonGroupDropDown")]
		public event BeforeRibbonGroupDropDownEventHandler BeforeRibbonGroupDropDown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORERIBBONGROUPDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORERIBBONGROUPDROPDOWN, value);
			}
		}

		#endregion //BeforeRibbonGroupDropDown	
		
		#endregion //RibbonGroupEvents

		#region OfficeFileMenu

		/// <summary>
		/// Occurs before the office application menu dropdown is dropped down.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides the opportunity to cancel the dropdown operation.</p>
		/// </remarks>
		/// <seealso cref="AfterApplicationMenuDropDown" />
		/// <seealso cref="AfterApplicationMenuCloseUp" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_BeforeApplicationMenuDropDown")]
		public event System.ComponentModel.CancelEventHandler BeforeApplicationMenuDropDown
		{
			add
			{
				// The key is named for the file menu rather than the application menu. Code
				// raising BeforeApplicationMenuDropDown must look it up under
				// EVENT_BEFOREFILEMENUDROPDOWN.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFOREFILEMENUDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFOREFILEMENUDROPDOWN, value);
			}
		}
		
		/// <summary>
		/// Occurs after the office application menu dropdown is dropped down.
		/// </summary>
		/// <seealso cref="BeforeApplicationMenuDropDown" />
		/// <seealso cref="AfterApplicationMenuCloseUp" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterApplicationMenuDropDown")]
		public event EventHandler AfterApplicationMenuDropDown
		{
			add
			{
				// This is stored under the file-menu key name, not one named after the event.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUDROPDOWN, value);
			}
		}

		/// <summary>
		/// Occurs after the office application menu dropdown is closed.
		/// </summary>
		/// <seealso cref="AfterApplicationMenuDropDown" />
		/// <seealso cref="BeforeApplicationMenuDropDown" />
		[LocalizedDescription("LD_MouseHookEventArgs_E_AfterApplicationMenuCloseUp")]
		public event EventHandler AfterApplicationMenuCloseUp
		{
			add
			{
				// The close-up event uses EVENT_AFTERFILEMENUCLOSEUP, which is distinct from the
				// drop-down key above.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUCLOSEUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERFILEMENUCLOSEUP, value);
			}
		}
		#endregion //OfficeFileMenu

		#region NA 9.2 - TaskPaneManager

		/// <summary>
		/// Occurs before a task pane tool is selected.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeTaskPaneToolSelected")]
		public event BeforeTaskPaneToolSelectedEventHandler BeforeTaskPaneToolSelected
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETASKPANETOOLSELECTED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETASKPANETOOLSELECTED, value);
			}
		}

		/// <summary>
		/// Occurs after a task pane tool is selected.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterTaskPaneToolSelected")]
		public event TaskPaneToolbarEventHandler AfterTaskPaneToolSelected
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTASKPANETOOLSELECTED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTASKPANETOOLSELECTED, value);
			}
		}

		/// <summary>
		/// Occurs when a task pane tool is resized.
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_TaskPaneToolResize")]
		public event TaskPaneToolResizeEventHandler TaskPaneToolResize
		{
			add
			{
				// OnTaskPaneToolResize reads the delegates stored under this key.
				this.Events.AddHandler(UltraToolbarsManager.EVENT_TASKPANETOOLRESIZE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_TASKPANETOOLRESIZE, value);
			}
		}

		#endregion //NA 9.2 - TaskPaneManager

		#region Custom Dropdown

		#region AfterToolCloseup

		/// <summary>
		/// Occurs after the dropdown of an dropdown <see cref="ToolBase">tool</see> is closed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Along with <see cref="AfterToolDropdown"/>, this event provides an opportunity for you to customize the dropdown portion of dropdown tools at runtime.</p>
		/// </remarks>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="ToolDropdownEventArgs"/>
		/// <seealso cref="BeforeToolDropdown"/>
		/// <seealso cref="AfterToolDropdown"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolCloseup")]
		public event ToolDropdownEventHandler AfterToolCloseup
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLCLOSEUP, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLCLOSEUP, value);
			}
		}
		
		#endregion //AfterToolCloseup

		#region AfterToolDropdown

		/// <summary>
		/// Occurs after the dropdown of an dropdown tool is dropped.
		/// </summary>
		/// <remarks>
		/// <p class="body">Along with <see cref="AfterToolCloseup"/>, this event provides an opportunity for you to customize the dropdown portion of dropdown tools at runtime.</p>
		/// </remarks>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="ToolDropdownEventArgs"/>
		/// <seealso cref="BeforeToolDropdown"/>
		/// <seealso cref="AfterToolCloseup"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDropdown")]
		public event ToolDropdownEventHandler AfterToolDropdown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLDROPDOWN, value);
			}
		}
		
		#endregion //AfterToolDropdown

		#region BeforeToolDropdown

		/// <summary>
		/// Occurs before the dropdown portion of a dropdown <see cref="ToolBase">tool</see> is displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides an opportunity for you to alter the appearance or function of the dropdown portion of dropdown tools at runtime.</p>
		/// </remarks>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="BeforeToolDropdownEventArgs"/>
		/// <seealso cref="AfterToolCloseup"/>
		/// <seealso cref="AfterToolDropdown"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolDropdown")]
		public event BeforeToolDropdownEventHandler BeforeToolDropdown
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETOOLDROPDOWN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETOOLDROPDOWN, value);
			}
		}
		
		#endregion //BeforeToolDropdown

		#endregion //Custom Dropdown

		#region ToolbarDragDrop

		#region AfterToolDragEnd

		/// <summary>
		/// Occurs after a drag operation involving a <see cref="ToolBase">tool</see> has ended.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event is fired regardless of whether the drop position is valid.</p>
		/// </remarks>
		/// <seealso cref="ToolDragEventArgs"/>
		/// <seealso cref="BeforeToolDragBegin"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDragEnd")]
		public event AfterToolDragEventHandler AfterToolDragEnd
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLDRAGEND, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLDRAGEND, value);
			}
		}
		
		#endregion //AfterToolDragEnd

		#region BeforeToolDragBegin

		/// <summary>
		/// Occurs when a drag operation is about to begin involving a <see cref="ToolBase">tool</see>.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting the Cancel argument to true, will prevent the drag operation from starting. You will want to cancel a drag operation if the tool has certain properties set which would make a drag-and-drop operation inappropriate.</p>
		/// </remarks>
		/// <seealso cref="ToolDragEventArgs"/>
		/// <seealso cref="AfterToolDragEnd"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolDragBegin")]
		public event CancelableToolEventHandler BeforeToolDragBegin
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETOOLDRAGBEGIN, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETOOLDRAGBEGIN, value);
			}
		}
		
		#endregion //BeforeToolDragBegin

		#endregion //ToolbarDragDrop

		#region ToolEditMode

		#region AfterEditModeEnter

		/// <summary>
		/// Occurs after a <see cref="ToolBase">tool's</see> inner edit is entered into.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides you with an opportunity to perform actions on the edit or button control before the tool is activated.</p>
		/// </remarks>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="BeforeToolEnterEditMode"/>
		/// <seealso cref="BeforeToolExitEditMode"/>
		/// <seealso cref="AfterToolExitEditMode"/>
		/// <seealso cref="ToolEventArgs"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolEnterEditMode")]
		public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLENTEREDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLENTEREDITMODE, value);
			}
		}
		
		#endregion //AfterEditModeEnter

		#region AfterEditModeExit

		/// <summary>
		/// Occurs after a <see cref="ToolBase">tool's</see> inner edit exited active mode.
		/// </summary>
		/// <remarks>
		/// <p class="body">This event provides you with an opportunity to perform actions on the edit or button control after the tool has been deactivated.</p>
		/// </remarks>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="BeforeToolEnterEditMode"/>
		/// <seealso cref="AfterToolEnterEditMode"/>
		/// <seealso cref="BeforeToolExitEditMode"/> 
		/// <seealso cref="ToolEventArgs"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolExitEditMode")]
		public event AfterToolExitEditModeEventHandler AfterToolExitEditMode
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLEXITEDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLEXITEDITMODE, value);
			}
		}
		
		#endregion //AfterEditModeExit

		#region BeforeEditModeEnter

		/// <summary>
		/// Occurs before a <see cref="ToolBase">tool's</see> inner edit is entered into.
		/// </summary>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="AfterToolEnterEditMode"/>
		/// <seealso cref="BeforeToolExitEditMode"/> 
		/// <seealso cref="AfterToolExitEditMode"/>
		/// <seealso cref="BeforeToolEnterEditModeEventArgs"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolEnterEditMode")]
		public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETOOLENTEREDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETOOLENTEREDITMODE, value);
			}
		}
		
		#endregion //BeforeEditModeEnter

		#region BeforeEditModeExit

		/// <summary>
		/// Occurs before a <see cref="ToolBase">tool's</see> inner edit exits active mode.
		/// </summary>
		/// <seealso cref="ToolBase"/>
		/// <seealso cref="BeforeToolEnterEditMode"/>
		/// <seealso cref="AfterToolEnterEditMode"/>
		/// <seealso cref="AfterToolExitEditMode"/>
		/// <seealso cref="BeforeToolExitEditModeEventArgs"/>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeToolExitEditMode")]
		public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORETOOLEXITEDITMODE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORETOOLEXITEDITMODE, value);
			}
		}
		
		#endregion //BeforeEditModeExit

		#endregion //ToolEditMode

		#region ShortcutKey

		/// <summary>
		/// Occurs before a keyboard shortcut is processed.
		/// </summary>
		/// <remarks>
		/// <p class="body">Setting the Cancel argument to true will prevent the default shortcut processing from occurring. This event provides the opportunity for you to write special code to intercept and change the default shortcut processing.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolbarsManager_E_BeforeShortcutKeyProcessed")]
		public event BeforeShortcutKeyProcessedEventHandler BeforeShortcutKeyProcessed
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_BEFORESHORTCUTKEYPROCESSED, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_BEFORESHORTCUTKEYPROCESSED, value);
			}
		}
		#endregion //ShortcutKey

		#region ToolActivated And ToolDeactivated

		#region AfterToolDeactivate and AfterToolDeactivateEventArgs

		/// <summary>
		/// Occurs after an active Tool has become inactive/deactivated because another Tool has become active (possibly in a different toolbar).
		/// </summary>
		[LocalizedDescription("LD_UltraToolbarsManager_E_AfterToolDeactivate")]
		public event ToolEventHandler AfterToolDeactivate
		{
			add
			{
				this.Events.AddHandler(UltraToolbarsManager.EVENT_AFTERTOOLDEACTIVATE, value);
			}
			remove
			{
				this.Events.RemoveHandler(UltraToolbarsManager.EVENT_AFTERTOOLDEACTIVATE, value);
			}
		}

		#endregion // AfterToolDeactivate and AfterToolDeactivateEventArgs

		#endregion // ToolActivated And ToolDeactivated

		#endregion // Events
	}
	#endregion // UltraToolbarsManager
}
