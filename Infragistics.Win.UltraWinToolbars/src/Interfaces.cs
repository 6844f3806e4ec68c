using System;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A container of key tip providers.
	/// </summary>
	internal interface IKeyTipContainer
	{
		/// <summary>
		/// Called to dismiss the key tips of this container.
		/// </summary>
		void Deactivate();
		IKeyTipProvider[] GetKeyTipProviders();
		/// <summary>
		/// When true, the container uses the key tips of its parent rather than generating its own.
		/// </summary>
		bool ReuseParentKeyTips { get; }
	}

	/// <summary>
	/// An object that displays a key tip.
	/// </summary>
	internal interface IKeyTipProvider
	{
		/// <summary>
		/// Returns whether activation succeeded.
		/// </summary>
		bool Activate();
		/// <summary>
		/// Overload that compares providers; it does not override object.Equals, so collections
		/// using the default equality will not call it.
		/// </summary>
		bool Equals(IKeyTipProvider provider);
		IKeyTipContainer GetContainer();
		ContentAlignment Alignment { get; }
		/// <summary>
		/// Used as the leading text when key tips are generated automatically.
		/// </summary>
		string AutoGeneratePrefix { get; }
		string Caption { get; }
		/// <summary>
		/// When true, parent containers are dismissed once this provider is activated.
		/// </summary>
		bool DeactivateParentContainersOnActivate { get; }
		bool IsEnabled { get; }
		bool IsVisible { get; }
		string KeyTipValue { get; }
		Point Location { get; }
		char Mnemonic { get; }
	}

	/// <summary>
	/// An element that shows a drop down.
	/// </summary>
	public interface IPopupElement
	{
		/// <summary>
		/// When delay is true, the drop down is not shown immediately.
		/// </summary>
		void ShowDropdown(bool delay);
	}

	/// <summary>
	/// Provides information used when customizing a tool.
	/// </summary>
	public interface IProvideToolCustomizeInfo
	{
		bool OwnerIsToolbar { get; }
		bool OwnerIsMenu { get; }
		UltraToolbar OwningToolbar { get; }
		PopupMenuTool OwningMenu { get; }
		Infragistics.Win.UIElement UIElement { get; }
		object Owner { get; }
	}

	/// <summary>
	/// Provides information used when resizing a tool element.
	/// </summary>
	public interface IProvideToolElementResizeInfo
	{
		bool CanResizeHeight { get; }
		bool CanResizeWidth { get; }
	}

	/// <summary>
	/// Creates tool instances.
	/// </summary>
	public interface IToolProvider
	{
		/// <summary>
		/// Called with a tool type identifier and the key to give the new tool.
		/// </summary>
		ToolBase CreateToolInstance(Guid toolID, string key);
	}

	/// <summary>
	/// The owner of a tools collection.
	/// </summary>
	internal interface IToolsCollectionOwner
	{
		/// <summary>
		/// Each member taking a collection lets one owner apply different rules to each of the
		/// collections it holds.
		/// </summary>
		UltraToolbarsManager ToolbarsManager { get; }
		object Object { get; }
		bool CollectionIsReadOnly(ToolsCollectionBase toolsCollection);
		AllowDuplicates AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection);
		bool AllowEmptyKeysInCollection(ToolsCollectionBase toolsCollection);
		bool CloneToolsWhenAddedToCollection(ToolsCollectionBase toolsCollection);
		/// <summary>
		/// Notification order for removal is OnBeforeToolRemovedFromCollection first, then
		/// OnToolRemovedFromCollection.
		/// </summary>
		void OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection);
		void OnBeforeToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection);
		void OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection);
		/// <summary>
		/// Returning false keeps the tool out of the collection.
		/// </summary>
		bool CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection);
	}
}
