/*
 * Grid cell editor that offers three event types (action, meeting and milestone), each shown as an
 * icon with blank text. The icons are kept in static fields shared by every instance.
 * RefreshAppearance rebuilds them only when forced or when the font size differs from the size
 * they were last built for. The constructor fills the list with whatever images are cached at that
 * moment, which stay null until some instance has run RefreshAppearance. PopulateComboBox clears
 * the items and adds them again, so new images only show up after it runs.
 */
using System;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;

using TalraBex.DataModel;
using TalraBex.Utils.DrawItems;

namespace TalraBex.ControlLib.Grid.Editors
{
	/// <summary>
	/// Combo editor that offers the event types with their icons.
	/// </summary>
	public class EventTypeComboEditor : UltraComboEditor, ITalraBexColumnEditor
	{
		/// <summary>
		/// Font size in points that the cached images were built for. It starts at 0, so the first
		/// refresh with a real font size rebuilds them.
		/// </summary>
		protected static float mImageFontSize = 0; // Current Font size for Image
		// generation
		protected static Image mActionImage = null;
		protected static Image mMeetingImage = null;
		protected static Image mMiletoneImage = null;
		
		/// <summary>
		/// Standard constructor
		/// </summary>
		public EventTypeComboEditor()
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: EventTypeComboEditor.EventTypeComboEditor()" );

			this.DropDownListWidth = -1;

			// Generate the correct icon images
			PopulateComboBox();

			Trace.Write(eTraceLevel.STACK1, "Exit: EventTypeComboEditor.EventTypeComboEditor()" );
		}

		#region Implementation of ITalraBexColumnEditor
		/// <summary>
		/// Implementation of interface method
		/// </summary>
		public void SetGreyscales()
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: EventTypeComboEditor.SetGreyscales()" );

			Trace.Write(eTraceLevel.STACK1, "Exit: EventTypeComboEditor.SetGreyscales()" );
		}

		/// <summary>
		/// Implementation of interface method
		/// </summary>
		public void SetColours()
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: EventTypeComboEditor.SetColours()" );

			Trace.Write(eTraceLevel.STACK1, "Exit: EventTypeComboEditor.SetColours()" );
		}

		public void RefreshAppearance(AppearanceBase xiAppearance, bool xiForceRefresh)
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: EventTypeComboEditor.EventTypeComboEditor()" );

			AppearanceBase lAppearance = this.Appearance;
			GridEditorHelper.CopyAppearanceFontData(ref lAppearance, xiAppearance);

			decimal lOldImageFontSize = new decimal(mImageFontSize);
			decimal lNewImageFontSize = new decimal(xiAppearance.FontData.SizeInPoints);
			// Both sizes are rounded to two decimals before comparing, so tiny float drift does
			// not cause a rebuild. For example, 9.998 and 10.0 both become 10.00 and the images
			// are kept, but 9.99 against 10.0 differs and they are rebuilt.
			if ( xiForceRefresh || ! decimal.Equals(decimal.Round(lOldImageFontSize, 2), decimal.Round(lNewImageFontSize, 2)) )
			{
				float imageWidthFactor, imageHeightFactor;
				imageWidthFactor =  2.5f;

				imageHeightFactor = 1.7f;

				// The casts truncate. At 10 pt the bounds are 25 by 17, and at 9 pt they are 22 by
				// 15, from 22.5 and 15.3.
				int lImageWidth = (int)( imageWidthFactor * xiAppearance.FontData.SizeInPoints );
				int lImageHeight = (int) ( imageHeightFactor * xiAppearance.FontData.SizeInPoints );

				SizeF lBounds = new SizeF(lImageWidth, lImageHeight);

				// Each symbol gets empty text, so its bitmap holds only the shape.
				ActionDetails  litem = new ActionDetails(true);
				litem.Bounds = lBounds;
				litem.Text = string.Empty;
				litem.ItemShape = TalraBex.Utils.DrawItems.ItemShapes.ActionSymbol;
				mActionImage  = litem.BitmapImage();

				MeetingDetails ldetails = new MeetingDetails(true);
				ldetails.Bounds = lBounds;
				ldetails.Text = string.Empty;
				ldetails.ItemShape = TalraBex.Utils.DrawItems.ItemShapes.MeetingSymbol;
				mMeetingImage  = ldetails.BitmapImage();

				MilestoneDetails ldetails1 = new MilestoneDetails(true);
				ldetails1.Bounds = lBounds;
				ldetails1.Text = string.Empty;
				ldetails1.ItemShape = TalraBex.Utils.DrawItems.ItemShapes.MilestoneSymbol;
				mMiletoneImage  = ldetails1.BitmapImage();

				// The new size is recorded only after all three images exist, so the next call
				// compares against the size these images actually use.
				mImageFontSize = xiAppearance.FontData.SizeInPoints;
				
			}

			// Runs even when no image was rebuilt, so the items always take up the current static
			// images.
			PopulateComboBox();
			
			Trace.Write(eTraceLevel.STACK1, "Exit: EventTypeComboEditor.EventTypeComboEditor()" );
		}
		#endregion

		/// <summary>
		/// Generate combo box image
		/// </summary>
		public void PopulateComboBox()
		{
			Trace.Write(eTraceLevel.STACK1, "Entry: EventTypeComboEditor.EventTypeComboEditor()" );

			// Clearing first keeps the indexes 0, 1 and 2 below in line with the three Adds. Each
			// item's value is the enum, and its text is a single space, so the icon is what the
			// user sees.
			this.Items.Clear();
			this.Items.Add(eEventType.ACTION, " ");
			this.Items[0].Appearance.Image = mActionImage;
			this.Items.Add(eEventType.MEETING, " ");
			this.Items[1].Appearance.Image = mMeetingImage;
			this.Items.Add(eEventType.MILESTONE, " ");
			this.Items[2].Appearance.Image = mMiletoneImage;

			Trace.Write(eTraceLevel.STACK1, "Exit: EventTypeComboEditor.PopulateComboBox()" );
		}

    }
}
