/*
 * Grid cell element for the bullet editor. Each layout places a BulletBoxEditAreaUIElement and,
 * when the owner's resolved appearance has one, an image beside or over it. A left click enters
 * edit mode, then tries to move focus to the owner control, and exits edit mode again if that
 * fails. Where the click fell is stored in EditPoint relative to the edit area, so the area child
 * must already be laid out for a click to register. The cross-out flag is pushed to the area child
 * on every layout; the ignore-colour flag is passed only when that child is newly created.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid.Editors.Bullet
{

	/// <summary>
	/// This is the important component for presenting your embeddable editor.
	/// This draws my bullet graph plus lays-out the
	/// editor that is render when in edit-mode.
	/// </summary>



	public class BulletEditorEmbeddableUIElement : EmbeddableUIElementBase
	{
		/// <summary>
		/// Lets internal callers reach the protected OnMouseDown override.
		/// </summary>
		internal bool InternalOnMouseDown(System.Windows.Forms.MouseEventArgs e,
			bool adjustableArea,
			ref UIElement captureMouseForElement)
		{
			return OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Click position relative to the edit area; Point.Empty when the click fell outside it.
		/// </summary>
		private Point mEditPoint = Point.Empty;
		private bool mCrossOutForCompletedEvents;
		/// <summary>
		/// Fixed at construction and handed only to a newly created edit area element. A reused one
		/// is only re-initialised.
		/// </summary>
		private bool mIgnoreBulletColour;

		public BulletEditorEmbeddableUIElement(UIElement parentElement,
			EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext,
			bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders,
			bool isToolTip, bool xiIgnoreBulletColour) : base(parentElement, owner, editor, ownerContext, includeEditElements,
			reserveSpaceForEditElements, drawOuterBorders, isToolTip)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY,
				"Entry: BulletEditorEmbeddableUIElement.BulletEditorEmbeddableUIElement()");
			mIgnoreBulletColour = xiIgnoreBulletColour;
			Trace.Trace.Write(Trace.eTraceLevel.EXIT,
				"Exit : BulletEditorEmbeddableUIElement.BulletEditorEmbeddableUIElement()");
		}


		/// <summary>
		/// Takes effect on the next PositionChildElements, not immediately.
		/// </summary>
		public bool CrossOutForCompletedEvents
		{
			get
			{
				return mCrossOutForCompletedEvents;
			}
			set
			{
				mCrossOutForCompletedEvents = value;
			}
		}


		protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e,
			bool adjustableArea, ref UIElement captureMouseForElement)
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY, "Entry: BulletEditorEmbeddableUIElement.OnMouseDown()");
			EmbeddableMouseDownEventArgs args = new EmbeddableMouseDownEventArgs(this, false, e, false, false);
			// A disabled cell or a design-mode owner gets base handling, with no edit point
			// recorded and no mouse-down event raised.
			bool designMode = Owner != null && !Owner.IsEnabled(this.OwnerContext);
			bool ownerDesignMode = Owner != null && Owner.DesignMode;

			if (designMode || ownerDesignMode)
			{
				return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
			}

			this.EditPoint = new Point(args.MouseArgs.X, args.MouseArgs.Y);

			base.RaiseMouseDownEvent(args);

			// Non-left buttons return this after the exit trace. The left-button branch returns
			// args.EatMessage early, without the trace.
			bool result = args.EatMessage;
			if (e.Button == MouseButtons.Left)
			{
				BulletEditor editor = this.Editor as BulletEditor;

				if (!this.IsInEditMode && Owner.EnterEditModeOnClick(OwnerContext))
				{
					editor.EnterEditMode(this);

					// If edit mode started but the bullet box lacks focus, focus is moved to the
					// owner control. When that fails, ExitEditMode(true, true) is called.
					if (this.IsInEditMode && !editor.BulletBoxEditor.Focused)
					{
						Control control = Owner.GetControl(OwnerContext);
						if (control != null)
						{
							if (control.Focus() == false)
							{
								editor.ExitEditMode(true, true);
							}
						}
					}
				}

				return args.EatMessage;
			}

			Trace.Trace.Write(Trace.eTraceLevel.EXIT,
				"Exit : BulletEditorEmbeddableUIElement.OnMouseDown()");
			return result;
		}


		protected override void PositionChildElements()
		{
			Trace.Trace.Write(Trace.eTraceLevel.ENTRY,
				"Entry: BulletEditorEmbeddableUIElement.PositionChildElements()");
			// The old children are detached so an existing edit area element can be pulled out and
			// reused; children that are not extracted are dropped.
			UIElementsCollection oldChildElements = this.childElementsCollection;
			this.childElementsCollection = null;

			Rectangle rect = this.RectInsideBorders;

			BulletBoxEditAreaUIElement textBoxMainAreaElement = ExtractExistingElement(oldChildElements,
				typeof(BulletBoxEditAreaUIElement), true) as BulletBoxEditAreaUIElement;
			if (textBoxMainAreaElement != null)
			{
				textBoxMainAreaElement.Initialise(this);
			}
			else
			{
				textBoxMainAreaElement = new BulletBoxEditAreaUIElement(this,
					mIgnoreBulletColour);
			}

			textBoxMainAreaElement.CrossOutForCompletedEvents =
				mCrossOutForCompletedEvents;

			// if the appearancedata has an image, we'll need to display it.
			AppearanceData appData = new AppearanceData();
			// Only the image and its alignments are resolved from the owner's appearance.
			AppearancePropFlags flags = AppearancePropFlags.Image | AppearancePropFlags.ImageHAlign | AppearancePropFlags.ImageVAlign;
			this.Owner.ResolveAppearance(this.OwnerContext, ref appData, ref flags);

			ImageUIElement imageElement = null;

			if (appData.Image != null)
			{
				// work out width and height of image
				ImageList il = this.Owner.GetImageList(this.OwnerContext);
				Image image = appData.GetImage(il);
				Size szImage = Size.Empty;
				// A 16x16 image size is used when the owner reports no image size.
				if (!this.Owner.GetSizeOfImages(this.OwnerContext, out szImage))
					szImage = new Size(16, 16);

				Rectangle rectImage = rect;
				rectImage.Width = szImage.Width;
				rectImage.Height = szImage.Height;

				// Only a centred image takes vertical space from the edit rect. Left and right
				// alignments have already taken their width.
				bool display = appData.ImageHAlign == HAlign.Center;

				// to accomodate the display of the image on a left or right edge,
				// we need to chop off some of the rect to show, and display the
				// image independantly

				switch (appData.ImageHAlign)
				{
					case HAlign.Left:
					case HAlign.Default:
						// chop the rect on the left
						rect.X += szImage.Width;
						rect.Width -= szImage.Width;
						break;
					case HAlign.Right:
						// chop the rect on the right
						rect.Width -= szImage.Width;
						rectImage.X = rect.Right;
						break;
					// For example, a 100-wide rect at X 0 and a 16-wide image give an image X of
					// 50 - 8 = 42. With Top alignment, the rect then becomes Y 16 and loses 16 in
					// height.
					case HAlign.Center:
						rectImage.X = rectImage.X + (rect.Width / 2);
						rectImage.X = rectImage.X - (rectImage.Width / 2);
						break;
				}

				switch (appData.ImageVAlign)
				{
					case VAlign.Default:
					case VAlign.Top:
						if (display)
						{
							rect.Y += szImage.Height;
							rect.Height -= szImage.Height;
						}
						break;
					case VAlign.Bottom:
						rectImage.Y = rect.Bottom - szImage.Height;
						if (display)
						{
							rect.Height -= szImage.Height;
						}
						break;
					case VAlign.Middle:
						rectImage.Y = rectImage.Y + (rect.Height / 2);
						rectImage.Y = rectImage.Y - (rectImage.Height / 2);
						break;
				}

				// create the image element
				imageElement = new ImageUIElement(this, image);
				imageElement.Rect = rectImage;
			}

			// go for it
			textBoxMainAreaElement.Rect = rect;
			// The edit area element is added before the image element.
			this.ChildElements.Add(textBoxMainAreaElement);

			if (imageElement != null)
				this.ChildElements.Add(imageElement);

			Trace.Trace.Write(Trace.eTraceLevel.EXIT,
				"Exit : BulletEditorEmbeddableUIElement.PositionChildElements()");
		}




		/// <summary>
		/// Stores the point relative to the edit area's top-left. For example, an area at (10,5)
		/// and a click at (30,12) give (20,7). A click outside the area, or exactly at its corner,
		/// gives Point.Empty.
		/// </summary>
		public Point EditPoint
		{
			get
			{
				return mEditPoint;
			}
			set
			{
				Rectangle editArea = this.EditArea;

				if (editArea.Contains(value))
				{
					mEditPoint = value;
					mEditPoint.X = mEditPoint.X - this.EditArea.X;
					mEditPoint.Y = mEditPoint.Y - this.EditArea.Y;
				}
				else
				{
					mEditPoint = Point.Empty;
				}
			}
		}

		internal BulletEditor BulletEditor
		{
			get
			{
				return this.Editor as BulletEditor;
			}
		}

		/// <summary>
		/// Returns Rectangle.Empty until a BulletBoxEditAreaUIElement exists among the descendants.
		/// Until then no click lands inside it, so EditPoint stays empty.
		/// </summary>
		internal Rectangle EditArea
		{
			get
			{
				BulletBoxEditAreaUIElement uiElement = this.GetDescendant(typeof(BulletBoxEditAreaUIElement))
					as BulletBoxEditAreaUIElement;

				if (uiElement == null)
				{
					return Rectangle.Empty;
				}
				return uiElement.Rect;
			}
		}
	}
}
