using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

using TalraBex.Common;
using static TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// ViewState objects form a component of the whole UI.
	/// Each View Type is a different permutation of the same data.
	/// TimeLine
	/// Activity Group Details
	/// [TimelineReview]
	/// All
	/// ActionList
	/// ContactList
	/// IssueLog
	/// So there is no one view state that can descibe what a whole UI looks like,
	/// instead each view state is one of these concrete classes, and there will be
	/// a structure to store one of these of each type.
	/// A View State block consists of a UIControlState object for each control
	/// </summary>
	[Serializable()]
	[XmlType( "ViewState" ) ]
	public abstract class ViewState : DataObjectBase, IViewState
	{
		// This is an event that is used to inform listeners that there 
		// has been a change to the state of the data
		[NonSerialized]
		public ValueChangedEventHandler ValueChanged;
		public delegate void ValueChangedEventHandler( object xiSender, ViewStateUpdatedArgs xiArgs );

		#region [ Member Variables]		
		
		// Which view we are talking about
		protected eViewType mViewType;
		// The name of the view in question
		protected string mViewName;
	
		// The control states - this is a hash table for quick look up
		// keyed on UI control type (not relative to UI view type, so for example
		// there is no control state choice for PageBodyHeader)
		// This has been moved out of the state object and into the containing structures
		// in the StateUI object because of it's large size - for time based files it
		// can be quite large (particularly when the gran is huge), but for general files
		// it's fine. This way, where the state protects better on the internet for older
		// PXI files, it's easier to remove this data
		[NonSerialized]
		protected Hashtable mControlStates;
		
		#endregion
		
		/// <summary>
		/// Called when serialised file fails to deserialise into control states
		/// Do NOT trace as control states are not initialised yet!!!
		/// </summary>
		public abstract void InitialiseEmptyControlStates();

		/// <summary>
		/// Called when the height of the page header changes
		/// </summary>
		protected abstract void HeaderSizeUpdated(float xiOldValue, float xiNewValue);

		#region Constructor
		
		/// <summary>
		/// Instantiates a ViewState childt class
		/// </summary>
		/// <param name="xiGuid">Guid of Control State</param>
		public ViewState(System.Guid xiGuid) : this(xiGuid, eViewType.Null, "")
		{
		}
		
		/// <summary>
		/// Instantiates a Control Object
		/// </summary>
		/// <param name="xiGuid">Guid of Control State</param>
		/// <param name="xiType"></param>
		/// <param name="xiName"></param>
		public ViewState(System.Guid xiGuid, eViewType xiType, string xiName) : base(xiGuid)
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering ViewState.ViewState" );
			mViewType = xiType;
			mViewName = xiName;
			
			// Initialise Hashtable as a new
			mControlStates = new Hashtable();
			Trace.Write( eTraceLevel.DEBUG, "Exiting ViewState.ViewState" );
		}
		
		#endregion Constructor

		#region [ Public Methods ]


		/// <summary>
		/// Change Event Fire
		/// </summary>
		/// <param name="xiPropertyName">The name of the Property which has changed</param>
		public void ChangeEventFire(string xiPropertyName, Object xiOldValue, Object xiNewValue)
		{
			// Make sure anyone is interested by checking the delegate:
			if (ValueChanged != null && xiOldValue != xiNewValue)
			{
				// Fire an event:
				ValueChanged(this, new ViewStateUpdatedArgs(this, xiPropertyName, xiOldValue, xiNewValue));
			}
			else
			{
				// Can't fire as no-one interested or value hasn't changed
			}
		}

		/// <summary>
		/// Method to start the change event going
		/// </summary>
		/// <param name="xiProperty">The Property which has changed</param>
		public void ChangeEventFire(PropertyInfo xiProperty, Object xiOldValue, Object xiNewValue)
		{
			// Make sure anyone is interested by checking the delegate:
			if (ValueChanged != null)
			{
				// Fire an event:
				ValueChanged(this, new ViewStateUpdatedArgs(this, xiProperty.Name,xiOldValue,xiNewValue));
			}
			else
			{
				// Can't fire as no-one interested
			}
		}

		/// <summary>
		/// Get the type of this view
		/// </summary>
		public eViewType ViewType
		{
			get
			{
				return mViewType;
			}
		}
		
		/// <summary>
		///  Get the name of this view
		/// </summary>
		public string ViewName
		{
			get
			{
				return mViewName;
			}
		}
	
		/// <summary>
		/// Return an ICollection of the control types that have a stored control state
		/// </summary>
		/// <returns></returns>
		public ICollection Controls()
		{
			if (mControlStates != null)
				return mControlStates.Keys;
			else
				return null;
		}

		/// <summary>
		/// Clears the control states
		/// </summary>
		public void ClearControlStates()
		{
			mControlStates.Clear();
		}

		#endregion [ Public Methods ]
		

		#region [ Protected Methods ]


		/// <summary>
		/// Returns the PageHeaderControlState used in most UI types in this application
		/// </summary>
		protected PageHeaderControlState GetStandardHeaderControlState()
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering ViewState.GetStandardHeaderControlState" );

			PageHeaderControlState state = new PageHeaderControlState();
			state.HeightRatio = 0.17f;
			state.WidthRatio = 1f;
			state.TopRatio = 0f;
			state.LeftRatio = 0f;
			state.ShowBrilanixs = false;

			state.AddBulletSelection(0, new BulletSelectionItem( eBulletType.ProjectObjective, 0.25f ) );
			state.AddBulletSelection(1, new BulletSelectionItem( eBulletType.Deliverable, 0.25f ) );
			state.AddBulletSelection(2, new BulletSelectionItem( eBulletType.SuccessMetric, 0.25f ) );
			state.StretchBulletSelection();

			state.AddTitleSelection(0, new TitleSelectionItem( eTitleType.Title, 0.825f ) );
			state.AddTitleSelection(1, new TitleSelectionItem( eTitleType.Status, 0.125f ) );
			state.AddTitleSelection(2, new TitleSelectionItem( eTitleType.Performance, 0.05f ) );
			state.StretchTitleSelection();
    
			Trace.Write( eTraceLevel.DEBUG, "Exiting ViewState.GetStandardHeaderControlState" );
			return state;
		}


		/// <summary>
		/// Store in the serialised file the collection of control states contained within this
		/// view state.
		/// </summary>
		public byte[] ControlStateSerialisable
		{
			get
			{
				int i = 0;
				ControlState[] stateArray = new ControlState[this.mControlStates.Values.Count];

				foreach(ControlState state in mControlStates.Values )
				{
					stateArray.SetValue(state, i++);
				}

				IFormatter formatter = new BinaryFormatter();
				((BinaryFormatter)formatter).AssemblyFormat = FormatterAssemblyStyle.Simple;
				MemoryStream stream = new MemoryStream();
				formatter.Serialize( stream, stateArray );
				stream.Close();
				return stream.GetBuffer();
			}

			set
			{
				if ( mControlStates == null )
				{
					mControlStates = new Hashtable();
				}

				MemoryStream stream = new MemoryStream(value);
				BinaryFormatter b = new BinaryFormatter();
				b.AssemblyFormat = FormatterAssemblyStyle.Simple;
				b.Binder = new Project.StateTypeBinder();
				ControlState[] serStates = new ControlState[0];
				
				try
				{
					serStates = (ControlState[])b.Deserialize(stream);
				}
				catch( SerializationException )
				{
					InitialiseEmptyControlStates();
				}
				catch( FileNotFoundException )
				{
					InitialiseEmptyControlStates();
				}
				catch (Exception)
				{
					InitialiseEmptyControlStates();
				}

				if ( serStates.Length > 0 )
				{
					
					float lvHeightSum = 0f;
					ControlState lvFirstState = null;

					// Loop through to get a sum of the states, to determine whether we need to
					// fix up the dialog
					// Also, whilst here, allow the saved states have a say in how this should be
					// fixed up (favouring return in saved file rather than our layout)
					for(int i = 0; i < serStates.Length; i++)
					{
						ControlState state = serStates[i];
			
						// Special Case for Grid Control States
						if ( state is GridControlState )
						{
							GridControlState grState = state as GridControlState;
							GridControlState newState = this.UpdatedGridControlStateAfterLoad(grState);
							if (newState != null)
							{
								state = newState;
							}
						}

						if (!(state is PageHeaderControlState))
						{
							lvFirstState = state;
						}

						// more grid code Special cases
						if ( state is GridControlState )
						{
							((GridControlState)state).InitialiseUDSOProperties();

							if (((GridControlState)state).TotalColumnWidth != 1f)
							{
								// we come in here every time we load the file, so 
								// switch on progress, definition but only load time
								((GridControlState)state).Columns = ((GridControlState)state).StretchVisibleColumns( ((GridControlState)state).Columns );
							}
						}

						if (state is ActivityGroupDetailControlState)
						{
							
							// Don't allow this one to be less than a specific height, as it looks stupid for
							// small ratios
							if (state.HeightRatio < 0.95f)
							{
								state.HeightRatio = 0.95f;
							}


							// handle missed bits, parent, etc
							ActivityGroupDetailTimelineControlState lvTimelineState = ((ActivityGroupDetailControlState)state).TimelineControlState;
							if ( lvTimelineState != null )
							{
								((ActivityGroupDetailControlState)state).TimelineControlState.ParentControlState = state as ActivityGroupDetailControlState;
							}

							// check end date is later than start date
							if (lvTimelineState != null && lvTimelineState.StartDate > lvTimelineState.EndDate)
							{
								// bad, fix it
								lvTimelineState.EndDate = lvTimelineState.StartDate.Date.AddDays(1).AddMilliseconds(-1);
							}

							// handle missed header now
							if (((ActivityGroupDetailControlState)state).HeaderControlState != null)
							{
								((ActivityGroupDetailControlState)state).HeaderControlState.ParentControlState = state as ActivityGroupDetailControlState;
							}
						}

						lvHeightSum += state.HeightRatio;

						AddControlState(state);
					}

					// We've set all the default layout
					// Now see if it's ok to use it
					// If we end up with a gap inside the data model screen we should fix it
					// The simple way is to extend the first thing in the screen that isn't always 
					// a fixed size
					if (lvHeightSum != 1f)
					{
						// calculate shortfall
						float lvHullCorrection = lvFirstState.HeightRatio - lvHeightSum + 1f;
						if (lvHullCorrection < 0f)
						{
							// disaster worries
							// The old values wont fit when applied to a large screen, so throw away this file info
							this.InitialiseEmptyControlStates();
							return;
						}
						else
						{
							lvFirstState.HeightRatio = lvHullCorrection;
						}
					}

				}
			}
		}


		/// <summary>
		/// Its too much too ask that we ALWAYS create controlstates when we add to our enumerations,
		/// etc, so we do it here (this is for both loading a control state file and in event receipt preparation).
		///
		/// If the grid is a different width to the saved state, then we need to update it
		/// as the file version will look odd
		///
		/// We will get messed up, if:
		/// i) If we now don't have a full column width
		/// ii) If we don't have the same number of columns as before
		/// iii) If the order of the columns has changed
		///
		/// The only thing we have to go on is the stored column data
		/// </summary>
		protected GridControlState UpdatedGridControlStateAfterLoad( GridControlState xiGridControlState )
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering ViewState.CreateMissingGridCS" );
			// Now go get the stored one
			GridControlState lvLatestState = this.DefaultGridControlState();

			GridControlState.ColumnLayoutData[] lvOldColumns = xiGridControlState.Columns;
			GridControlState.ColumnLayoutData[] lvNewColumns = lvLatestState.Columns;

			if (GridControlState.ColumnLayoutData.ColumnsCompatible( lvOldColumns, lvNewColumns ))
			{
				// lvLatestState is already correct
				Trace.Write( eTraceLevel.DEBUG, "Exiting ViewState.CreateMissingGridCS" );
				return null;
			}
			else
			{
				return lvLatestState;
			}
		}

		/// <summary>
		/// Vector out to the concrete classes to supply the default layout for a Grid control state
		/// </summary>
		/// <returns></returns>
		protected virtual GridControlState DefaultGridControlState()
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering ViewState.DefaultGridControlState" );
			Trace.Write( eTraceLevel.DEBUG, "Exiting ViewState.DefaultGridControlState" );
			// Not designed to get here!!!
			return null;
		}

		/// <summary>
		/// Vector out to the concrete classes to supply the default layout for a Grid control state
		/// </summary>
		/// <returns></returns>
		public virtual GridControlState.ColumnLayoutData[] DefaultColumnLayoutData()
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering ViewState.DefaultColumnLayoutData" );
			Trace.Write( eTraceLevel.DEBUG, "Exiting ViewState.DefaultColumnLayoutData" );
			// Not designed to get here!!!
			return null;
		}

		/// <summary>
		/// Vector out to the concrete classes to supply the default sort order for a Grid control state in this
		/// specific view
		/// </summary>
		/// <returns></returns>
		protected virtual void SetDefaultGridSortOrder( GridControlState xbGridControlState )
		{
			Trace.Write( eTraceLevel.DEBUG, "Entering ViewState.SetDefaultGridSortOrder" );
			Trace.Write( eTraceLevel.DEBUG, "Exiting ViewState.SetDefaultGridSortOrder" );
			// Concrete form MUST implement this
			return;
		}


		/// <summary>
		/// Returns the ControlState that was saved with this control type.
		/// NOTE! We also allow control types that are display only to be used as keys, and
		/// let them return the closest control type that exists in our stored info.
		/// Notably, this COULD mean that the same controlstate is returned for two different
		/// control types.
		/// </summary>
		/// <param name="xiControlType">Control Type to get</param>
		/// <returns>Control State From default settings or returned from file</returns>
		public ControlState GetControlState( eControlType xiControlType )
		{
			if ( mControlStates == null)
				return null;
			ControlState state = (ControlState)mControlStates[xiControlType];

			state = (ControlState)mControlStates[xiControlType];
			
			// Display only control types rely on other control types to provide state.
			if ( xiControlType == eControlType.ActivityGroupDetailGrid )
			{
				state = (ControlState) mControlStates[eControlType.ActivityGroupDetail];
			}
			else if ( xiControlType == eControlType.ActivityGroupDetailHeader )
			{
				state = (ControlState) mControlStates[eControlType.ActivityGroupDetail];
				if ( state != null )
				{
					state = ((ActivityGroupDetailControlState)state).HeaderControlState;
				}
			}
			else
			{
				// Not known
			}
			
			return state;
		}

		/// <summary>
		/// Add a Control State - do nothing for a double add
		/// </summary>
		/// <param name="xiControl">control state to be added</param>
		public void AddControlState( ControlState xiControl )
		{
			if ( !mControlStates.ContainsKey( xiControl.ControlType ) )
			{
				mControlStates.Add( xiControl.ControlType, xiControl );
				// Always register for the headers of those Views which have them
				if ( xiControl is PageHeaderControlState )
				{
					xiControl.ValueChanged += new ControlStateBase.ValueChangedEventHandler( PageHeader_ValueChanged );
				}
			}
		}

		/// <summary>
		/// Add a Control State - overwrite if the control state exists
		/// </summary>
		/// <param name="xiControl">control state to be added</param>
		public void SetControlState( ControlState xiControl )
		{
			Object lvOldValue = mControlStates[xiControl.ControlType];
			mControlStates[xiControl.ControlType] = xiControl;
			this.ChangeEventFire("*", lvOldValue, xiControl );
		}


		#endregion [ Protected Methods ]
	
		#region PRIVATE METHODS
		
		/// <summary>
		/// PageHeader changed if Header control event occured
		/// </summary>
		/// <param name="xiSender"></param>
		/// <param name="xiArgs"></param>
		/// <returns></returns>
		private void PageHeader_ValueChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs )
		{
			// we only care about height changes
			if (xiArgs.UpdatedProperty == "HeightRatio")
			{
				// Adjust the other controls in the screen to compensate for this change
				HeaderSizeUpdated( (float)xiArgs.OldValue, (float)xiArgs.NewValue );
			}
		}
		
		#endregion PRIVATE METHODS

	}

	/// <summary>
	/// Event Argument Class to let us who's been changed, via what change type
	/// </summary>
	public class  ViewStateUpdatedArgs
	{
		private ViewState mUpdatedObject;
		private string mUpdatedProperty;
		private object mOldValue;
		private object mNewValue;
		
		/// <summary>
		/// Instantiates the arguments for a view state change
		/// </summary>
		/// <param name="xiUpdatedObject">ViewState that was updated </param>
		/// <param name="xiUpdatedProperty">Property changed</param>
		/// <param name="xiOldValue">Old value</param>
		/// <param name="xiNewValue">New value</param>
		public ViewStateUpdatedArgs( ViewState xiUpdatedObject, String xiUpdatedProperty, Object xiOldValue, Object xiNewValue)
		{
			mUpdatedObject = xiUpdatedObject;
			mUpdatedProperty = xiUpdatedProperty;
			mOldValue = xiOldValue;
			mNewValue = xiNewValue;
		}

		public ViewState UpdatedObject
		{
			get{ return mUpdatedObject; }
		}
		
		public string UpdatedProperty
		{
			get{ return mUpdatedProperty; }
		}

		public object OldValue
		{
			get{ return mOldValue; }
		}
        
		public object NewValue
		{
			get{ return mNewValue; }
		}

	}
}
