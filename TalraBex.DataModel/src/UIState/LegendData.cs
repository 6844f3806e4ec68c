using System;
using System.Collections;
using System.Drawing;
using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.UIState
{
	/// <summary>
	/// A class to contain legend outliner settings.
	/// </summary>
	[Serializable]
	public class LegendData : ICloneable
	{
		/// <summary>
		/// The hash table of labels for the legends.
		/// KEY: Legend number (int)
		/// ITEM: LegendLabel (string)
		/// </summary>
		private Hashtable mLabels;

		/// <summary>
		/// A hash table of booleans values representing  whether a particular outliner should be shown or not.
		/// KEY: Outliner number (int)
		/// ITEM: Whether to show (bool)
		/// </summary>
		private Hashtable mShown;

		/// <summary>
		/// The size of the font for the legend items.
		/// </summary>
		private float mFontSize;

		/// <summary>
		/// The style of the font for the legend items.
		/// </summary>
		private FontStyle mFontStyle;

		/// <summary>
		/// The number of outliners the user has chosen to show on the view.
		/// </summary>
		private int mShownItems = 0;

		/// <summary>
		/// The class constructor.
		/// </summary>
		public LegendData():base()
		{
			Trace.Write(eTraceLevel.CALL, "> LegendData.LegendData");
			mLabels = new Hashtable();
			mShown = new Hashtable();
			// Legend numbers run from 1 to LEGEND_ITEM_COUNT, while the name table is zero based,
			// hence the i-1. Every item starts out shown, so the shown count starts equal to
			// LEGEND_ITEM_COUNT.
			for (int i = 1; i <= LegendCustomisation.LEGEND_ITEM_COUNT; i++)
			{
				// The cached string is used as a format pattern with the legend number as argument
				// {0}.
				mLabels.Add(i,string.Format(StringCache.Instance[LegendCustomisation.LEGEND_ITEM_NAMES[i-1]],i));
				mShown.Add(i,true);
				mShownItems++;
			}
			mFontSize = CustomSettings.Font.LegendItemFontSize;
			mFontStyle = FontStyle.Regular;	
			Trace.Write(eTraceLevel.CALL, "< LegendData.LegendData");
		}

		/// <summary>
		/// Get and Set the size of the font for the legend items.
		/// </summary>
		public float FontSize
		{	
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> LegendData.FontSize get");
				return mFontSize;
			}
			set
			{
				Trace.Write(eTraceLevel.INFO, "> LegendData.FontSize set");
				mFontSize = value;
			}
		}

		/// <summary>
		/// Get and Set the style of the font.
		/// </summary>
		public FontStyle FontStyle
		{						
			get
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> LegendData.FontStyle get");
				return mFontStyle;
			}
			set
			{
				Trace.Write(eTraceLevel.INFRA_INFO, "> LegendData.FontStyle set");
				mFontStyle = value;
			}
		}

		/// <summary>
		/// Get the number of legend items the user has chosen to show.
		/// </summary>
		public int LegendItemsVisible
		{
			get
			{
				return mShownItems;
			}
		}

		/// <summary>
		/// Returns the legend color corresponding to the supplied index.
		/// </summary>
		/// <param name="xiIndex">The number of the legend.</param>
		/// <returns>A color.</returns>
		public Color GetLegendColour(int xiIndex)
		{
			Trace.Write(eTraceLevel.CALL, "> LegendData.GetLegendColour");
			Color lColor = Color.Empty;
			// The colour comes straight from the custom settings. It does not depend on the labels
			// or shown state held here.
			lColor = CustomSettings.Colours.AGLegendColour(xiIndex);
			Trace.Write(eTraceLevel.CALL, "< LegendData.GetLegendColour");
			return lColor;
		}

		/// <summary>
		/// Returns the legend label corresponding to the supplied index.
		/// </summary>
		/// <param name="xiIndex">The number of the legend.</param>
		/// <returns>The label for the legend item.</returns>
		public string GetLegendLabel(int xiIndex)
		{
			Trace.Write(eTraceLevel.CALL, "> LegendData.GetLegendColour");
			string lLabel = null;
			// An unknown index or a missing table gives null, not an exception.
			if (mLabels != null && mLabels.Contains(xiIndex))
			{
				lLabel = mLabels[xiIndex] as string;
			}
			Trace.Write(eTraceLevel.CALL, "< LegendData.GetLegendColour");
			return lLabel;
		}

		/// <summary>
		/// Performs a deep copy of this object.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			Trace.Write(eTraceLevel.CALL, "> LegendData.Clone");
			// The hashtables are copied so that the clone's labels and shown flags can change
			// independently. Their entries are ints, strings and bools, so a shallow table copy is
			// enough.
			LegendData lClonedObject = (LegendData) MemberwiseClone();
			lClonedObject.mLabels = mLabels.Clone() as Hashtable;
			lClonedObject.mShown = mShown.Clone() as Hashtable;
			Trace.Write(eTraceLevel.CALL, "< LegendData.Clone");
			return lClonedObject;
		}

		/// <summary>
		/// Updates the legend text for the specified outliner.
		/// </summary>
		/// <param name="xiIndex">The number of the outliner in the graph.</param>
		/// <param name="xiLabel">The new legend text.</param>
		public void SetLegendLabel(int xiIndex, string xiLabel)
		{
			Trace.Write(eTraceLevel.CALL, "> LegendData.SetLegendLabel");
			// Indexes outside 1..LEGEND_ITEM_COUNT are ignored without any error.
			if (xiIndex > 0 && xiIndex <= LegendCustomisation.LEGEND_ITEM_COUNT)
			{
				if (mLabels == null)
				{
					mLabels = new Hashtable();
				}
				if (mLabels.Contains(xiIndex))
				{
					mLabels[xiIndex] = xiLabel;
				}
				else
				{
					mLabels.Add(xiIndex,xiLabel);
				}
			}
				
			Trace.Write(eTraceLevel.CALL, "< LegendData.SetLegendLabel");
		}

		/// <summary>
		/// Sets whether the outliner with the given index should be shown.
		/// </summary>
		/// <param name="xiIndex">The index of the outliner.</param>
		/// <param name="xiLegendShown"> A boolean value to say whether the outliner should be shown or not.</param>
		public void SetLegendShown(int xiIndex, bool xiLegendShown)
		{
			Trace.Write(eTraceLevel.CALL, "> LegendData.SetLegendShown");
			// Indexes outside 1..LEGEND_ITEM_COUNT are ignored, and mShownItems is not touched.
			if (xiIndex > 0 && xiIndex <= LegendCustomisation.LEGEND_ITEM_COUNT)
			{
				if (mShown == null)
				{
					mShown = new Hashtable();
				}
				if (mShown.Contains(xiIndex))
				{
					// The count only changes when the flag actually flips, so repeating the same
					// value leaves it unchanged.
					if (xiLegendShown != (bool) mShown[xiIndex])
					{
						if (xiLegendShown)
						{
							mShownItems++;
						}
						else
						{
							mShownItems--;
						}
					}
					mShown[xiIndex] = xiLegendShown;
				}
				else
				{
					mShown.Add(xiIndex,xiLegendShown);
					// A new key with false still decrements the count, because the count treats an
					// absent key as if it were shown.
					if (xiLegendShown)
					{
						mShownItems++;
					}
					else
					{
						mShownItems--;
					}
				}
			}
			Trace.Write(eTraceLevel.CALL, "< LegendData.SetLegendShown");
		}

		/// <summary>
		/// Gets whether the outliner with the supplied index should be shown.
		/// </summary>
		/// <param name="xiIndex">The index of the outliner.</param>
		/// <returns>
		/// True indicates that the outline should be shown; false specifies the oppossite.
		/// </returns>
		public bool GetLegendShown(int xiIndex)
		{
			Trace.Write(eTraceLevel.CALL, "> LegendData.SetLegendShown");
			bool lShown = false;
			// An unknown index reads as not shown.
			if (mShown != null && mShown.Contains(xiIndex))
			{
				lShown = (bool) mShown[xiIndex];
			}
			Trace.Write(eTraceLevel.CALL, "< LegendData.SetLegendShown");
			return lShown;
		}
    }
}
