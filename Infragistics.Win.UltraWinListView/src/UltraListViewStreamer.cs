/*
 * Carries UltraListView property values through binary serialization, with reading and writing
 * handled by different paths. Writing goes through GetObjectData, which hands the
 * SerializationInfo to the owning list view's SerializationHelper. Reading happens in the special
 * constructor, which sets every field to its default and then builds a shared name-to-id table on
 * first use. It then copies each recognized entry into its matching field. Entries whose names are
 * not in the table are skipped, so a property missing from the stream keeps its default. A
 * streamer made by that constructor has no list view, so calling GetObjectData on it writes
 * nothing.
 */
using System;
using System.Collections;
using System.ComponentModel;	
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinScrollBar;
using System.Runtime.Serialization;


namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewStreamer

	/// <summary>
	/// Provides the interface that manages the Serialization and Deserialization of the UltraListView properties.
	/// </summary>
	[Serializable()]
    [EditorBrowsable( EditorBrowsableState.Advanced )]
	public sealed class UltraListViewStreamer	: ISerializable
	{
        #region Member Vars

        // used for serialization
        internal UltraListView listView = null;

        /// <summary>
        /// Object-valued fields stay null until a matching entry is read, so null means the stream
        /// held no value for that property.
        /// </summary>
        internal AppearanceHolder appearanceHolder = null;
        internal AppearancesCollection appearances = null;
        internal UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
        internal AppearanceHolder groupAppearanceHolder = null;
        internal UltraListViewGroupsCollection groups = null;
        internal Color imageTransparentColor = Color.Transparent;
        internal UltraListViewItemsCollection items = null;
        internal UltraListViewItemSettings itemSettings = null;
        internal UltraListViewMainColumn mainColumn = null;

        /// <summary>
        /// Starts at the list view's own default, so a stream without a ShowGroups entry leaves the
        /// control's default in place.
        /// </summary>
        internal bool showGroups = UltraListView.defaultShowGroups;

        /// <summary>
        /// Icons is the view assumed when the stream has no View entry.
        /// </summary>
        internal UltraListViewStyle view = UltraListViewStyle.Icons;
        internal UltraListViewSubItemColumnsCollection subItemColumns = null;
        internal UltraListViewDetailsSettings viewSettingsDetails = null;
        internal UltraListViewListSettings viewSettingsList = null;
        internal UltraListViewIconsSettings viewSettingsIcons = null;
        internal UltraListViewTilesSettings viewSettingsTiles = null;
        internal UltraListViewThumbnailsSettings viewSettingsThumbnails = null;

        /// <summary>
        /// Both small-change amounts start at the list view's shared default scrollbar change and
        /// keep it unless an entry overrides them.
        /// </summary>
        internal int scrollbarSmallChangeVertical = UltraListView.defaultScrollbarChange;
        internal int scrollbarSmallChangeHorizontal = UltraListView.defaultScrollbarChange;

        internal UltraWinScrollBar.ScrollBarLook scrollBarLook = null;

		/// <summary>
		/// The margins stay null and the visibility stays Default when the stream has no value for
		/// them.
		/// </summary>
		internal Margins groupHeaderMargins = null;
		internal DefaultableBoolean groupHeadersVisible = DefaultableBoolean.Default;

        

        #endregion // Member Vars

        #region Constructor

        /// <summary>
        /// Creates a streamer for the specified listview.
        /// </summary>
        /// <param name="listView">The listview whose properties are serialized.</param>
        internal UltraListViewStreamer( UltraListView listView )
        {           
            // Only this constructor sets listView, and GetObjectData needs it to write any output.
            this.listView = listView;
        }

        #endregion // Constructor

        #region Serialization implementation


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        internal UltraListViewStreamer( SerializationInfo info, StreamingContext context )
        {
            // Each assignment matches the field's initializer, so any property absent from the
            // stream ends with that default value.
            this.listView = null;
            appearanceHolder = null;
            appearances = null;
            borderStyle = UIElementBorderStyle.Default;
            groupAppearanceHolder = null;
            groups = null;
            imageTransparentColor = Color.Transparent;
            items = null;
            itemSettings = null;
            mainColumn = null;

            showGroups = UltraListView.defaultShowGroups;

            view = UltraListViewStyle.Icons;
            subItemColumns = null;
            viewSettingsDetails = null;
            viewSettingsList = null;
            viewSettingsIcons = null;
            viewSettingsTiles = null;
            viewSettingsThumbnails = null;
            
            scrollbarSmallChangeVertical = UltraListView.defaultScrollbarChange;
            scrollbarSmallChangeHorizontal = UltraListView.defaultScrollbarChange;
            scrollBarLook = null;

            groupHeaderMargins = null;
            groupHeadersVisible = DefaultableBoolean.Default;

			// Use a hashed lookup from the property name to the id representing
			// each property instead of individual string comparisons.
			//
			if ( UltraListViewPropertyNameTable.Instance == null )
			{
				// The table is built only while UltraListViewPropertyNameTable.Instance is null,
				// then stored there and reused by later deserializations. A capacity of 46 with
				// load factor 0.5 leaves room for the 22 names added below.
				Hashtable h = new Hashtable( 46, .5f );
			

				// Each key must match the entry name in the SerializationInfo exactly, because
				// string keys compare case-sensitively. A name spelled differently falls through
				// to the skip below. Hashtable.Add throws on a duplicate key, so each name may
				// appear only once.
				h.Add( "Appearance",						UltraListViewPropertyIds.Appearance				);
				h.Add( "Appearances",						UltraListViewPropertyIds.Appearances			);
				h.Add( "BorderStyle",						UltraListViewPropertyIds.BorderStyle			);
				h.Add( "GroupAppearance",					UltraListViewPropertyIds.GroupAppearance		);
				h.Add( "Groups",							UltraListViewPropertyIds.Groups					);
				h.Add( "GroupHeaderMargins",				UltraListViewPropertyIds.GroupHeaderMargins		);
				h.Add( "GroupHeadersVisible",				UltraListViewPropertyIds.GroupHeadersVisible	);
				h.Add( "ImageTransparentColor",				UltraListViewPropertyIds.ImageTransparentColor	);
				h.Add( "Items",								UltraListViewPropertyIds.Items					);
				h.Add( "ItemSettings",						UltraListViewPropertyIds.ItemSettings			);
				h.Add( "MainColumn",						UltraListViewPropertyIds.MainColumn				);
				h.Add( "ScrollBarLook",						UltraListViewPropertyIds.ScrollBarLook			);
				h.Add( "ScrollbarSmallChangeVertical",		UltraListViewPropertyIds.ScrollbarSmallChangeVertical		);
				h.Add( "ScrollbarSmallChangeHorizontal",	UltraListViewPropertyIds.ScrollbarSmallChangeHorizontal		);
				h.Add( "ShowGroups",						UltraListViewPropertyIds.ShowGroups				);
				h.Add( "View",								UltraListViewPropertyIds.View					);
				h.Add( "SubItemColumns",					UltraListViewPropertyIds.SubItemColumns			);
				h.Add( "ViewSettingsDetails",				UltraListViewPropertyIds.ViewSettingsDetails	);
				h.Add( "ViewSettingsIcons",					UltraListViewPropertyIds.ViewSettingsIcons		);
				h.Add( "ViewSettingsList",					UltraListViewPropertyIds.ViewSettingsList		);
				h.Add( "ViewSettingsTiles",					UltraListViewPropertyIds.ViewSettingsTiles		);
				h.Add( "ViewSettingsThumbnails",			UltraListViewPropertyIds.ViewSettingsThumbnails	);

				// Instance is assigned only after all 22 entries have been added.
				UltraListViewPropertyNameTable.Instance = h;
			}

			// iterate over each SerializationEntry in the passed in SerializationInfo object
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			// Each entry is handled on its own by name, so the order of entries in the stream does
			// not affect the result.
			while ( enumerator.MoveNext() )
			{
				SerializationEntry	entry = enumerator.Current;			    

				// determine what type of property the entry represents
				Object			prop = null != entry.Name ? UltraListViewPropertyNameTable.Instance[ entry.Name ] : null;

				// Entries with a null name or a name not in the table are skipped, so unknown
				// properties do not stop deserialization.
				if ( null == prop )
					continue;

				// evaluate the property id to determine what type of property the entry represents
				switch  ((UltraListViewPropertyIds)(int)prop)
				{
					#region UltraListView Properties...
					// prop holds a boxed UltraListViewPropertyIds; unboxing it as int and casting
					// back selects the case. Reference-typed properties pass null as the last
					// argument of Utils.DeserializeProperty. Value-typed ones pass the field's
					// current default instead, and their result is unboxed by the cast, which
					// would throw if the call returned null.
					case UltraListViewPropertyIds.Appearance:
					{                        
						appearanceHolder = (AppearanceHolder) Utils.DeserializeProperty( entry, typeof(AppearanceHolder ), null);
						break;
					}
					case UltraListViewPropertyIds.Appearances:
					{
						appearances = (AppearancesCollection) Utils.DeserializeProperty( entry, typeof(AppearancesCollection ), null);
						break;
					}
					// Passes the field's current value, Default after the reset above, as the last
					// argument.
					case UltraListViewPropertyIds.BorderStyle:
					{
						borderStyle = (UIElementBorderStyle)Utils.DeserializeProperty( entry, typeof(UIElementBorderStyle), borderStyle	);
						break;
					}
					case UltraListViewPropertyIds.GroupAppearance:
					{
						groupAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					}
					// The whole groups collection is stored as one object in this field.
					case UltraListViewPropertyIds.Groups:
					{
						groups = (UltraListViewGroupsCollection) Utils.DeserializeProperty( entry, typeof( UltraListViewGroupsCollection ), null );
						break;
					}
					// Margins is handled like the value-typed cases, but the field passed as the
					// last argument is still null at this point.
					case UltraListViewPropertyIds.GroupHeaderMargins:
					{
						groupHeaderMargins = (Margins)( Utils.DeserializeProperty( entry, typeof(Margins), groupHeaderMargins) );
						break;
					}
					case UltraListViewPropertyIds.GroupHeadersVisible:
					{
						groupHeadersVisible = (DefaultableBoolean)( Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), groupHeadersVisible ) );
						break;
					}
					// The last argument is Color.Transparent, the value set by the reset above.
					case UltraListViewPropertyIds.ImageTransparentColor:
					{
						imageTransparentColor = (Color)(Utils.DeserializeProperty( entry, typeof(Color), imageTransparentColor)); 
						break;
					}
					// Items arrive as a single collection object, separate from the groups
					// collection.
					case UltraListViewPropertyIds.Items:
					{
						items = (UltraListViewItemsCollection) Utils.DeserializeProperty( entry, typeof(UltraListViewItemsCollection), null );
						break;
					}
					case UltraListViewPropertyIds.ItemSettings:
					{
						itemSettings = (UltraListViewItemSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewItemSettings), null );
						break;
					}
					case UltraListViewPropertyIds.MainColumn:
					{
						mainColumn = (UltraListViewMainColumn) Utils.DeserializeProperty( entry, typeof(UltraListViewMainColumn), null );
						break;
					}
					// The type is qualified with the UltraWinScrollBar namespace to match the
					// field's declaration.
					case UltraListViewPropertyIds.ScrollBarLook:
					{
						scrollBarLook = (UltraWinScrollBar.ScrollBarLook) Utils.DeserializeProperty( entry, typeof(UltraWinScrollBar.ScrollBarLook), null );
						break;
					}
					case UltraListViewPropertyIds.ScrollbarSmallChangeVertical:
					{
						// The last argument is the shared default change set by the reset, and the
						// result is unboxed to int.
						scrollbarSmallChangeVertical = (int)(Utils.DeserializeProperty( entry, typeof(int), scrollbarSmallChangeVertical) );
						break;
					}
					case UltraListViewPropertyIds.ScrollbarSmallChangeHorizontal:
					{
						// Read independently of the vertical amount, so a stream may carry either
						// one alone.
						scrollbarSmallChangeHorizontal = (int)(Utils.DeserializeProperty( entry, typeof(int), scrollbarSmallChangeHorizontal) );
						break;
					}
					case UltraListViewPropertyIds.ShowGroups:
					{
						// Falls back to the list view's default ShowGroups value passed as the
						// last argument.
						showGroups = (bool) (Utils.DeserializeProperty( entry, typeof( bool ), showGroups ) );
						break;
					}
					case UltraListViewPropertyIds.View:
					{
						// The last argument is Icons, the default set by the reset above.
						view = (UltraListViewStyle)(Utils.DeserializeProperty( entry, typeof(UltraListViewStyle), view));
						break;
					}
					case UltraListViewPropertyIds.SubItemColumns:
					{
						subItemColumns = (UltraListViewSubItemColumnsCollection) Utils.DeserializeProperty( entry, typeof(UltraListViewSubItemColumnsCollection), null );
						break;
					}
					// Each view style has its own settings object, and the five are read
					// independently. Any of them may stay null if the stream lacks it.
					case UltraListViewPropertyIds.ViewSettingsDetails:
					{
						viewSettingsDetails = (UltraListViewDetailsSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewDetailsSettings), null );
						break;
					}
					case UltraListViewPropertyIds.ViewSettingsIcons:
					{
						viewSettingsIcons = (UltraListViewIconsSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewIconsSettings), null );
						break;
					}
					case UltraListViewPropertyIds.ViewSettingsList:
					{
						viewSettingsList = (UltraListViewListSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewListSettings), null );
						break;
					}
					case UltraListViewPropertyIds.ViewSettingsTiles:
					{
						viewSettingsTiles = (UltraListViewTilesSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewTilesSettings), null );
						break;
					}
					case UltraListViewPropertyIds.ViewSettingsThumbnails:
					{
						viewSettingsThumbnails = (UltraListViewThumbnailsSettings) Utils.DeserializeProperty( entry, typeof(UltraListViewThumbnailsSettings), null );
						break;
					}
					#endregion //UltraListView Properties ... 

					// Any id without a case here is ignored, like unknown names.
					default:
						break;
				}
			}
        }

        /// <summary>
        /// As an explicit ISerializable implementation, this is reached through the interface and
        /// does no writing itself. The list view's SerializationHelper decides what goes into info.
        /// When listView is null, as it is after the deserialization constructor, info is left
        /// untouched.
        /// </summary>
        void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
        {
            if ( null == this.listView )
                return;
            this.listView.SerializationHelper( info, context );

        }


        #endregion // Serialization implementation
	}

	#endregion // UltraListViewStreamer
}
