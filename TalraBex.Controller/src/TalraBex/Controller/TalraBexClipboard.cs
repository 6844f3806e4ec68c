using System;
using System.Collections; 
using System.Data; 
using System.Diagnostics; 
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using TalraBex.Utils.Trace;
using Trace = TalraBex.Utils.Trace.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Objects;
using TalraBex.Utils; 

namespace TalraBex.Controller
{
	/// <summary>
	/// This class implements the PESClipboard feature for setting and getting objects
	/// to and from the clipboard. 
	/// </summary>
	public class TalraBexClipboard
	{
		//	Constants -------------------------------------------------------------------

		/// <summary>
		/// WinAPI window messages
		/// </summary>
		public enum Msgs
		{
			/// <summary>
			/// The message that lets the window know that the clipboard
			/// contents have changed.
			/// </summary>
			WM_DRAWCLIPBOARD = 0x308,
			/// <summary>
			/// The message that maintains the cliipboard chain. It is sent
			/// when the clipboard currently being viewed by this window is changed.
			/// </summary>
			WM_CHANGECBCHAIN = 0x030D
		}

		//	Variables -------------------------------------------------------------------

		/// <summary>
		/// The singleton instance.
		/// </summary>
		static protected readonly TalraBexClipboard mInstance;

		/// <summary>
		/// The types of Data Model objects present on the clipboard.
		/// </summary>
		protected eDataModelItemType[] mDataTypesOnClipboard;

		/// <summary>
		/// Which view put the data onto the clipboard?
		/// </summary>
		protected eViewType mSourceView;

		/// <summary>
		/// The data format identifier used to differentiate our data from others.
		/// </summary>
		static protected readonly DataFormats.Format mTalraBexDataFormat;

		/// <summary>
		/// The HTML that opens and closes the table of grid rows copied with the objects.
		/// </summary>
		public const string kPreText = "<table>";
		public const string kPostText = "</table>";

		//	WinAPI methods --------------------------------------------------------------

		/// <summary>
		/// Adds the window to the chain of clipboard viewers.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SetClipboardViewer", CharSet = CharSet.Auto)]
		public static extern IntPtr SetClipboardViewer(IntPtr hWnd);

		/// <summary>
		/// Removes a window from the chain of clipboard viewers.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "ChangeClipboardChain", CharSet = CharSet.Auto)]
		public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);

		/// <summary>
		/// Sends a message to a window.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

		//	Engine methods --------------------------------------------------------------

		/// <summary>
		/// Constructor: VS2005 Require static constructor to order
		/// static initialisation order.
		/// </summary>
		[DebuggerNonUserCode] //	No exceptions can occur here.
		static TalraBexClipboard()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TalraBexClipboard.TalraBexClipboard()");

			mTalraBexDataFormat = DataFormats.GetFormat("TalraBexObjects"); 

			mInstance = new TalraBexClipboard();

			Trace.Write(eTraceLevel.METHOD_EXIT, "TalraBexClipboard.TalraBexClipboard()");
		}

		/// <summary>
		/// Constructor. This method is private to constrain this class to being a singleton.
		/// </summary>
		private TalraBexClipboard()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "TalraBexClipboard.TalraBexClipboard()");

			//	Give the clipboard object a known source setting.
			this.mSourceView = eViewType.None;
            this.mDataTypesOnClipboard = new eDataModelItemType[] { };

			Trace.Write(eTraceLevel.METHOD_EXIT, "TalraBexClipboard.TalraBexClipboard()");
		}

		//	Access methods  -------------------------------------------------------------
		
		/// <summary>
		/// The singleton instance.
		/// </summary>
		static public TalraBexClipboard Instance
		{
			[DebuggerStepThrough]
			get
			{
				Trace.Write(eTraceLevel.PROPERTY_ACCESS, "PESClipboard.Instance.set()");
				return mInstance; 
			}
		}

		/// <summary>
		/// Gets a flag signifying if this application has pushed an object onto the clipboard
		/// that we can copy or paste.
		/// </summary>
		public bool HasTalraBexObject
		{
			[DebuggerStepThrough]
			get { return (this.Get(false) != null); }
		}

		public void ClipboardChanged()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.ClipboardChanged()");

			//	Update the clipboard state.
			ApplicationStateManager.Instance.RefreshClipboardView();
			ApplicationStateManager.Instance.RefreshClipboardDataTypes();

			Trace.Write(eTraceLevel.METHOD_EXIT, "PESClipboard.ClipboardChanged()"); 
		}
		
		/// <summary>
		/// Copy the PES DataModel objects to the clipboard.
		/// </summary>
		/// <param name="xiTalraBexData"> The PES Objects being copied. </param>
		/// <param name="xiTextRepresentation"> The project object in plain text. </param>
		/// <param name="xiHtmlRepresentation"> The project object in Html,
		///		only one featured (the first) or complete set </param>
		/// <param name="xiViewType"> Which view sent the objects. </param>
		/// <returns> Success. </returns>
		public bool Put(object xiTalraBexData, string xiTextRepresentation, string xiHtmlRepresentation, eViewType xiViewType)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.Put()");

			bool success = true;
			IDataObject resultantData = null;
 
			mSourceView = xiViewType; 

			try
			{
				//	Check the string data case first, since that's the easy one.
				if (xiTalraBexData is string)
				{
					resultantData = new DataObject(DataFormats.Text, xiTalraBexData);
				}
 
				//	Now, build a new array of objects and rely on the fact that our
				//	object class datatype is serializable. Save yourself some
				//	hassle and let the framework do all the work.
				else if (xiTalraBexData is ProjectDataObjectBase[])
				{
					//	Check to see if the data passed is something that we can
					//	accept onto the clipboard. Nothing null please.
					if (PassedDataAcceptable(xiTalraBexData as ProjectDataObjectBase[]))
					{
						//	If you've tried to cut, remember where the bits came from.
						//	Special case: Events are not contiguous with the rest of the activity group
						//	activities so reorder these objects to make them contiguous before pasting.
						//	Use a generic set-sorter to pull them out of the array that's 
						//	not contiguous and sort them to the end of the array.
						if (mSourceView == eViewType.Cut)
						{
							//	Pull out the events to the end of the array.
							ArrayList tmpArray = new ArrayList((ProjectDataObjectBase[])xiTalraBexData);
							ArrayList events = new ArrayList();

							//	Move the events first.
							for (int loop = tmpArray.Count - 1; loop >= 0; loop--)
							{
								ProjectDataObjectBase tmp = (ProjectDataObjectBase)tmpArray[loop];
								if (tmp is Event)
								{
									events.Add(tmp);
									tmpArray.Remove(tmp); 
								}
							} 
			
							//	Iterate over the remaining items and sort by their activity
							//	group status, non-activity group first, ready to paste groups last.
							tmpArray.Sort(new GenericPropertyComparer(
										typeof(ActivityGroup), 
										new PropertyInfo[] {typeof(ActivityGroup).GetProperty("Type")}, 
										true, 
										true));

							//	Add the events onto the end of list and we're back to normal.
							tmpArray.AddRange(events);
							tmpArray.CopyTo((ProjectDataObjectBase[])xiTalraBexData);
						} 

						//	This is a PES Data Modelly thingy, so store what type it is.
						//	All the datatypes in this collection are the same type.
                        mDataTypesOnClipboard = this.DataTypesFromData((ProjectDataObjectBase[])xiTalraBexData);

						//	Convert the (serializable) objects into Clipboard objects.
						int count = 0;
						foreach (ProjectDataObjectBase activity in (xiTalraBexData as ProjectDataObjectBase[]))
						{
							if (activity is ActivityGroup)
							{
								ActivityGroup group = (ActivityGroup)activity;
								if (group.Type == eActivityGroupType.AdvertisingUnit)
								{
									count++;
								}
							}
						}
						if ((xiTalraBexData as ProjectDataObjectBase[]).Length != count)
						{
							TalraBexClipboardItem[] clipboardItems;
							clipboardItems = new TalraBexClipboardItem[((ProjectDataObjectBase[])xiTalraBexData).Length - count];
							int counter = 0;

							foreach (ProjectDataObjectBase activity in (xiTalraBexData as ProjectDataObjectBase[]))
							{
								if (activity is ActivityGroup)
								{
									ActivityGroup group = (ActivityGroup)activity;
									if (group.Type == eActivityGroupType.AdvertisingUnit)
									{
										continue;
									}
								}
								TalraBexClipboardItem item =
									new TalraBexClipboardItem(ApplicationStateManager.Instance.Identifier,
															xiViewType, activity);
								clipboardItems.SetValue(item, counter++);
							}

							//	Finally, create the data object and push it on the clipboard.
							resultantData = new DataObject(mTalraBexDataFormat.Name, clipboardItems);
							resultantData.SetData(DataFormats.Html, xiHtmlRepresentation); // 21 Sep 05 Used to be in the next line and both caused strange behaviour
							Encoding enc = Encoding.UTF8;

							string headerTemplate = "Version:1.0\r\nStartHTML:{0:D8}\r\nEndHTML:{1:D8}\r\nStartFragment:{2:D8}\r\nEndFragment:{3:D8}\r\n";
							string prefixText = "<html xmlns:o=\"urn:schemas-microsoft-com:office:office\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=" + enc.WebName + "\"><title>TalraBex™ Clipboard</title><xml><o:idmap context=\"edit\" data=\"26432\" /></xml></head><body><!--StartFragment-->";
                            string suffixText = "<!--EndFragment--></body></html>";
							string dummy = string.Format(headerTemplate, 0, 0, 0, 0);
							int headerLength = enc.GetByteCount(dummy);
							int prefixLength = enc.GetByteCount(prefixText);
							int htmlLength = enc.GetByteCount(xiHtmlRepresentation);
							int suffixLength = enc.GetByteCount(suffixText);

							string htmlText = string.Format(headerTemplate,
                                                            headerLength, // StartHTML
                                                            headerLength + prefixLength + htmlLength + suffixLength, // EndHTML
                                                            headerLength + prefixLength, // StartFragment
                                                            headerLength + prefixLength + htmlLength) // EndFragment
                                                            + prefixText + xiHtmlRepresentation + suffixText;
							resultantData.SetData(DataFormats.Html, new System.IO.MemoryStream(enc.GetBytes(htmlText)));
							resultantData.SetData(DataFormats.Text, xiTextRepresentation);
						} 
						else
						{
							success = false;
						}
					}
				}

				//	Did we end up nailing a storable PES format?
				else
				{
					success = false;
				}

				//	Now, if we have something, push it on the cliboard.
				//	Use the 'MoveToClipboard' method so that it persists past
				//	the lw=ifetime of this application.
				if (resultantData != null)
				{
					Clipboard.SetDataObject(resultantData, true);

					//	 Update the clipboard state.
					ApplicationStateManager.Instance.RefreshClipboardView();
					ApplicationStateManager.Instance.RefreshClipboardDataTypes(); 
				}
			}

			//	Arrgh, the clipboard is in use, or something else nasty has happene.
			//	Let the parent know the put failed so they can deal with it
			//	repeatedly, or whatever.
			catch (ExternalException) 
			{
				success = false; 
			} 

			Trace.Write(eTraceLevel.METHOD_EXIT, "PESClipboard.Put()");
			return success;
		}

		/// <summary>
		/// Gets the pes objects off the cliobard.
		/// </summary>
		/// <param name="xiStringOnly"> Asking for the string copy on the clipboard. </param>
		/// <returns> The PES Data Modelly thingies off the clipboard. </returns>
		public object Get(bool xiStringOnly)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.Get()");

			try
			{
				//	Retrieve the serializable object from the clipboard, 
				//	convert it back to an icos, and fire it back at the requester.
				IDataObject dataObject = Clipboard.GetDataObject() ?? new DataObject(); // Mono gives null for an empty clipboard

				//	Allow for text copy first.
				if (dataObject.GetDataPresent(DataFormats.Text) && xiStringOnly == true)
				{
					string result = dataObject.GetData(DataFormats.Text) as string;
					return result;
				}

				if (dataObject.GetDataPresent(mTalraBexDataFormat.Name))
				{
					TalraBexClipboardItem[] retItems;

					//	Return the icon on the clipboard.
					retItems = dataObject.GetData(mTalraBexDataFormat.Name) as TalraBexClipboardItem[];

					return retItems;
				}
			}

			//	The clipboard is locked. Just continue execution.
			catch (ExternalException) { }

			return null;
		}

		/// <summary>
		/// Retrieves the PES Data Modelly thingies on the clipboard, 
		/// clears the clipboard and hands back what it found.
		/// </summary>
		/// <returns> The PES Data Modelly thingies off the clipboard. </returns>
		public void Clear()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.Clear()");

			try
			{
				//	Retrieve the serializable object from the clipboard, 
				//	convert it back to an icos, and fire it back at the requester.
				if ((Clipboard.GetDataObject() ?? new DataObject()).GetDataPresent(mTalraBexDataFormat.Name))
				{
					Clipboard.SetDataObject(new Object());

					//	Update the clipboard state. Do this to actually change
					//	the data typeson.
					ApplicationStateManager.Instance.RefreshClipboardDataTypes();
					ApplicationStateManager.Instance.RefreshClipboardView();
				}
			}

			//	The clipboard is locked. Just continue execution.
			catch (ExternalException) { }

			Trace.Write(eTraceLevel.METHOD_EXIT, "PESClipboard.Clear()");
		}

		/// <summary>
		/// Gets the PES clipboard items from the data object if they are there.
		/// </summary>
		/// <param name="xiDataObject"> The datyobect to look in. </param>
		/// <returns> The PES items, or null. </returns>
		private TalraBexClipboardItem[] GetTalraBexItems(IDataObject xiDataObject)
		{
			if (xiDataObject.GetDataPresent(mTalraBexDataFormat.Name))
			{
				return this.Get(false) as TalraBexClipboardItem[];
			}
			return null;
		}
		
		/// <summary>
		/// A really useful method for determining if the clipboard has certain
		/// types of data. Can return a flag signifying if the clipboard has,
		/// or is exclusive to, the values of the asked type.
		/// </summary>
		/// <param name="xiType"> The type to compare. </param>
		/// <param name="xiExclusive"> True: everything must be this type, false: at least one. </param>
		/// <returns> As expected. </returns>
		public bool ClipboardHas(Type xiType, bool xiExclusive)
		{
			try
			{
				IDataObject dataObject = Clipboard.GetDataObject() ?? new DataObject(); // Mono gives null for an empty clipboard

				//	Not a PES Item at all: standard type.
				if (dataObject.GetDataPresent(xiType)) 
				{
					//	Make sure it's not PES Item too.
					if (xiExclusive && (GetTalraBexItems(dataObject) != null))
					{
						return false;
					}
					return true;
				} 

				//	See if it's one of our types.
				if (dataObject.GetDataPresent(mTalraBexDataFormat.Name)) 
				{
					TalraBexClipboardItem[] clipboardItems = GetTalraBexItems(dataObject);
					if (clipboardItems != null)
					{
						foreach (TalraBexClipboardItem item in clipboardItems)
						{
							if ((item.DataItem.GetType()) == xiType)
							{
								if (xiExclusive) continue;
								return true;
							}
							if (xiExclusive) return false;
						}
						if (xiExclusive) return true;
						return false;
					}
				}
			}
			//	The clipboard is locked. Just continue execution.
			catch (ExternalException) { }

			return false;
		}

		/// <summary>
		/// A really useful method for determining if the clipboard has certain
		/// types of data. Can return a flag signifying if the clipboard has,
		/// or is exclusive to, the values of the asked type.
		/// </summary>
		/// <param name="xiDataType"> The datatype to look for. </param>
		/// <param name="xiExclusive"> True: everything must be this type, false: at least one. </param>
		/// <returns> As expected. </returns>
		public bool ClipboardHas(eDataModelItemType xiDataType, bool xiExclusive)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.ClipboardHas()");
			bool retVal = false;

			try
			{
				IDataObject dataObject = Clipboard.GetDataObject() ?? new DataObject(); // Mono gives null for an empty clipboard

				if (dataObject != null && dataObject.GetDataPresent(mTalraBexDataFormat.Name))
				{
					foreach (eDataModelItemType datatype in mDataTypesOnClipboard)
					{
						if (xiDataType == datatype)
						{
							retVal = true;
							if (xiExclusive) continue;
							break;
						}
						if (xiExclusive)
						{
							retVal = false;
							break;
						}
					}
				}
			}
			//	The clipboard is locked. Just continue execution.
			catch (ExternalException) { }

			Trace.Write(eTraceLevel.METHOD_EXIT, "PESClipboard.ClipboardHas()");
			return retVal;
		}

		/// <summary>
		/// Return the datatype of the project data objects.
		/// This is only useful if there is at least one object in the array.
		/// </summary>
		/// <param name="xiTalraBexData"></param>
		/// <returns></returns>
		protected eDataModelItemType[] DataTypesFromData(ProjectDataObjectBase[] xiTalraBexData)
		{
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.DataTypeFromData()");
            if (xiTalraBexData == null)
            {
                return new eDataModelItemType[] { };
            }

            eDataModelItemType[] results = new eDataModelItemType[xiTalraBexData.Length];
            eDataModelItemType aType = eDataModelItemType.Null;

            int count = 0;
            if (xiTalraBexData != null)
            {
                foreach (ProjectDataObjectBase obj in xiTalraBexData)
                {
                    aType = DataObjectBase.DataModelTypeFromObject(obj);
                    if (Array.IndexOf(results, aType) < 0)
                    {
                        results[count++] = aType;
                    }
                }
            }

            //  Shorten the clipboard type array to the count.
            Array.Resize(ref results, count);

            Trace.Write(eTraceLevel.METHOD_EXIT, "PESClipboard.DataTypeFromData()");
            return results;
		}

		/// <summary>
		/// Check the elements of the array for sanity.
		/// </summary>
		/// <param name="xiTalraBexData"></param>
		/// <returns></returns>
		protected bool PassedDataAcceptable(ProjectDataObjectBase[] xiTalraBexData)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.PassedDataAcceptable()");

			bool success = true;

			//	Check for Nullness.
			if (xiTalraBexData == null)
			{
				success = false;
			}
			else
			{
				for (int loop = 0 ; loop < xiTalraBexData.Length ; loop++)
				{
					if (xiTalraBexData[loop] == null)
					{
						success = false;
						break; 
					}
				}
			} 

			Trace.Write(eTraceLevel.METHOD_EXIT, "PESClipboard.PassedDataAcceptable()");
			return success;		
		}

		/// <summary>
		/// Returns the view type of the data object on the clipboard, or null
		/// if it's not a PESItem. This is similar to the way the VB PESClipboard 
		/// was used in the old old codebase.
		/// </summary>
		/// <returns> The copied view. </returns>
		public eViewType SourceView()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.SourceView()");

			eViewType retVal = eViewType.None;

			try
			{
				//	Get the formats list fom the clipboard data object and successively compare
				//	it with ours until we hit the jackpot. 
				//	bugfix: 18 Sep 05: 
				//		It appears that we can no longer rely on the clipboard being up to date 
				//		at all times. A windows client can cause weird messages to be sent to 
				//		it such that something that said had format A, still reported it did
				//		but we can never get the data out because it's not a format it knows about.
				//		Generally, this occurs when a window is brought into focus by a message for the
				//		sake of the drag and drop operations. Fix made by testing each of the formats 
				//		to see which were true and trying to get the data out. Exceptions are thrown, 
				//		but since we only want something that works, they're not an issue.		
				if (Clipboard.GetDataObject() != null)
				{
					//	Test all the formats for what is provided by the IDataObject byt
					//	picking first the ones that should provvide our data, then
					//	those that don't. 
					string[] formatNames = Clipboard.GetDataObject().GetFormats();
					
					foreach (string formatName in formatNames)
					{
						if ((formatName == mTalraBexDataFormat.Name) &&
							Clipboard.GetDataObject().GetDataPresent(mTalraBexDataFormat.Name))
						{
							TalraBexClipboardItem[] items = Clipboard.GetDataObject().GetData(mTalraBexDataFormat.Name)
								as TalraBexClipboardItem[];
							if (items != null && items.Length > 0)
							{
								retVal = items[0].SourceView;
							}
						}
					}
				}
			}
			//	Just ignore and move on if the PESItems can't be resurrected.
			//	Also ignore if the clipboard is locked. 
			catch (SerializationException) {}
			catch (ExternalException) {}

			Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.SourceView()");
			return retVal;
		}
 
		/// <summary>
		/// Gets the datatypes present regardless of project name.
		///	bugfix: 18 Sep 05: 08721: Clipboard context menus are not always accurate.
		/// Create new method to fetch the clipboard since we can't rely on the datatypes
		/// array being up to date all the time. This takes a little longer.			
		/// </summary>
		/// <returns> The datatypes on the clipboop. </returns>
		public eDataModelItemType[] ClipboardDataTypes()
		{
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PESClipboard.ClipboardDataType()");

            ProjectDataObjectBase[] dataObjects = null;
			eDataModelItemType[] retVal = new eDataModelItemType[0];
            int counter = 0;

			//	Retrieve the serializable object from the clipboard, 
			//	convert it back to an array
			try
			{
				if ((Clipboard.GetDataObject() ?? new DataObject()).GetDataPresent(mTalraBexDataFormat.Name))
				{
                    object data = Clipboard.GetDataObject().GetData(mTalraBexDataFormat.Name);
                    if (data is TalraBexClipboardItem[])
                    {
                        dataObjects = new ProjectDataObjectBase[((TalraBexClipboardItem[])data).Length];
                        foreach (TalraBexClipboardItem item in ((TalraBexClipboardItem[])data))
                        {
                            dataObjects.SetValue(item.DataItem, counter++);
                        }
                    }

					retVal = this.DataTypesFromData(dataObjects);
				}
			}

			//	The clipboard is locked. Just continue execution.
			catch (ExternalException) { }

			Trace.Write(eTraceLevel.METHOD_EXIT, "PESClipboard.ClipboardDataType()");
			return retVal;
		}
	} //	End of TalraBexClipboard class.

	/// <summary>
	/// Just to make this a serializable, let's create a struct that PES can 
	/// live under versus One that appears to be foreign.
	/// </summary>
	[Serializable]
	public struct TalraBexClipboardItem
	{
		/// <summary>
		/// The application that placed the object on the clipboard.
		/// </summary>
		public readonly Guid Application;

		/// <summary>
		/// The view type placing the object on the clipboard.
		/// </summary>
		public readonly eViewType SourceView;

		/// <summary>
		/// The data object that's being copied. It must be serializable.
		/// </summary>
		public readonly ProjectDataObjectBase DataItem;

		/// <summary>
		/// The constructor takes data for all the member parameters.
		/// </summary>
		public TalraBexClipboardItem(Guid xiApplication, eViewType xiSourceView, ProjectDataObjectBase xiDataItem)
		{
			Application = xiApplication;
			SourceView = xiSourceView;
			DataItem = xiDataItem;
		}
	}
}
