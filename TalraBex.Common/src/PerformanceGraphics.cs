/*
 * Supplies the colours and images used to show four performance ratings: none, good, neutral and
 * bad. Images are loaded on first use from manifest resources of the executing assembly and cached
 * in static fields. The four public image properties pick the thumbs or smileys variant, or the
 * empty image, by reading the icon type from application settings on every access.
 * RenderImagesToLabel draws a four-square legend in those colours onto a label, with the matching
 * images on top when a picture style is selected.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using TalraBex.ConfigLibrary;
using System.Windows.Forms;

namespace TalraBex.Common
{
	/// <summary>
	/// Summary description for PerformanceGraphics.
	/// </summary>
	public class PerformanceGraphics : System.ComponentModel.Component
	{
		#region Auto-Generated Code
		/// <summary>
		/// Created by InitializeComponent and released in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		// Assembly to load images from
		private static Assembly mAsm = null;

		// Performance images for assessments
		static Image mNoneImage = null;
		static Image mBadImage = null;
		static Image mNeutralImage = null;
		static Image mGoodImage = null;

		// Thumb Performance images for assessments
		static Image mNoneImageThumbs = null;
		static Image mBadImageThumbs = null;
		static Image mNeutralImageThumbs = null;
		static Image mGoodImageThumbs = null;

		// Smiley Performance images for assessments
		static Image mNoneImageSmileys = null;
		static Image mBadImageSmileys = null;
		static Image mNeutralImageSmileys = null;
		static Image mGoodImageSmileys = null;
		
		// Empty image for no performance
		static Image mEmptyImage = null;

		
		public PerformanceGraphics(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Used by the static mInstance initializer, so one instance exists without a container.
		/// </summary>
		private PerformanceGraphics()
		{
			InitializeComponent();
		}
		
		#region Static Image Members
		/// <summary>
		/// Returned for the None setting and for its aliases Colours and Electric.
		/// </summary>
		private static Image EmptyImage
		{
			get
			{
				UpdatePerformanceImage(ref mEmptyImage, PerformanceImageNames.EmptyFile);
				return mEmptyImage;
			}
		}

		private static Image NoneImageThumbs
		{
			get
			{
				UpdatePerformanceImage(ref mNoneImageThumbs, PerformanceImageNames.NoneThumbsFile);
				return mNoneImageThumbs;
			}
		}

		private static Image NoneImageSmileys
		{
			get
			{
				UpdatePerformanceImage(ref mNoneImageSmileys, PerformanceImageNames.NoneSmileysFile);
				return mNoneImageSmileys;
			}
		}

		private static Image GoodImageThumbs
		{
			get
			{
				UpdatePerformanceImage(ref mGoodImageThumbs, PerformanceImageNames.GoodThumbsFile);
				return mGoodImageThumbs;
			}
		}

		private static Image GoodImageSmileys
		{
			get
			{
				UpdatePerformanceImage(ref mGoodImageSmileys, PerformanceImageNames.GoodSmileysFile);
				return mGoodImageSmileys;
			}
		}
		
		private static Image BadImageThumbs
		{
			get
			{
				UpdatePerformanceImage(ref mBadImageThumbs, PerformanceImageNames.BadThumbsFile);
				return mBadImageThumbs;
			}
		}

		private static Image BadImageSmileys
		{
			get
			{
				UpdatePerformanceImage(ref mBadImageSmileys, PerformanceImageNames.BadSmileysFile);
				return mBadImageSmileys;
			}
		}

		private static Image NeutralImageThumbs
		{
			get
			{
				UpdatePerformanceImage(ref mNeutralImageThumbs, PerformanceImageNames.NeutralThumbsFile);
				return mNeutralImageThumbs;
			}
		}

		private static Image NeutralImageSmileys
		{
			get
			{
				UpdatePerformanceImage(ref mNeutralImageSmileys, PerformanceImageNames.NeutralSmileysFile);
				return mNeutralImageSmileys;
			}
		}

		/// <summary>
		/// Cached so the assembly holding the image resources is looked up only once.
		/// </summary>
		private static Assembly ExecutingAssembly
		{
			get
			{
				if (mAsm == null)
				{
					mAsm = Assembly.GetExecutingAssembly();
				}
				return mAsm;
			}
		}
		#endregion

		private static PerformanceGraphics mInstance = new PerformanceGraphics();
		/// <summary>
		/// Colours and Electric share the value 0 with None, so they behave exactly like None:
		/// empty image and no overlay in the legend.
		/// </summary>
		public enum ePerformanceImageType
		{
			None = 0,
			Thumbs,
			Smileys,
			Colours = None,
			Electric = None,
		}

		/// <summary>
		/// Loads only while the cached field is null, so each resource is read at most once. The
		/// resource name comes from formatting ManifestResourceNamePattern with the file name.
		/// </summary>
		private static void UpdatePerformanceImage(ref Image xiImage, string xiFileName)
		{
			if (xiImage == null)
			{
				xiImage = Image.FromStream(ExecutingAssembly.GetManifestResourceStream(String.Format(PerformanceImageNames.ManifestResourceNamePattern, xiFileName))) ;
			}
		}

		/// <summary>
		/// Does nothing for a null label. Squares are laid out left to right in the order none,
		/// good, neutral, bad, with 6-pixel gaps.
		/// </summary>
		public static void RenderImagesToLabel(Label xiLabel, ePerformanceImageType xiType)
		{
			if (xiLabel != null)
			{
				// The square side starts at label height minus one and shrinks if four squares
				// plus gaps would overflow the width. For a 100x30 label: 29 gives (29+6)*4 = 140
				// > 100, so the side becomes 100/4-7 = 18. The squares then span 0-18, 24-42,
				// 48-66 and 72-90, with top (30-18)/2 = 6.
				int lExactHeight = xiLabel.Height - 1;
				if ((lExactHeight + 6) * 4 > xiLabel.Width)
				{
					lExactHeight = (xiLabel.Width / 4) - 7;
				}

				int lRectTop = (xiLabel.Height - lExactHeight) / 2;
				Rectangle lNoneRect = new Rectangle(0, lRectTop, lExactHeight, lExactHeight);
				Rectangle lGoodRect = new Rectangle(lNoneRect.Right + 6, lRectTop, lExactHeight, lExactHeight);
				Rectangle lNeutralRect = new Rectangle(lGoodRect.Right + 6, lRectTop, lExactHeight, lExactHeight);
				Rectangle lBadRect = new Rectangle(lNeutralRect.Right + 6, lRectTop, lExactHeight, lExactHeight);

				using(Graphics lGraph = xiLabel.CreateGraphics())
				{
					lGraph.FillRectangle(new SolidBrush(NoneColour), lNoneRect);
					lGraph.FillRectangle(new SolidBrush(GoodColour), lGoodRect);
					lGraph.FillRectangle(new SolidBrush(NeutralColour), lNeutralRect);
					lGraph.FillRectangle(new SolidBrush(BadColour), lBadRect);

					// The order is fill, then black outline, then image, so images are drawn over
					// the coloured background.
					Pen lBlackPen = new Pen(Color.Black);
					lGraph.DrawRectangle(lBlackPen, lNoneRect);
					lGraph.DrawRectangle(lBlackPen, lGoodRect);
					lGraph.DrawRectangle(lBlackPen, lNeutralRect);
					lGraph.DrawRectangle(lBlackPen, lBadRect);
					
					// Only Smileys and Thumbs overlay images; any other value leaves plain
					// coloured squares.
					if (xiType == ePerformanceImageType.Smileys)
					{
						lGraph.DrawImage(NoneImageSmileys, lNoneRect);
						lGraph.DrawImage(GoodImageSmileys, lGoodRect);
						lGraph.DrawImage(NeutralImageSmileys, lNeutralRect);
						lGraph.DrawImage(BadImageSmileys, lBadRect);
					}
					else if (xiType == ePerformanceImageType.Thumbs)
					{
						lGraph.DrawImage(NoneImageThumbs, lNoneRect);
						lGraph.DrawImage(GoodImageThumbs, lGoodRect);
						lGraph.DrawImage(NeutralImageThumbs, lNeutralRect);
						lGraph.DrawImage(BadImageThumbs, lBadRect);
					}
				}
			}
		}

		/// <summary>
		/// Clears the four public image fields.
		/// </summary>
		public static void UpdateImageType()
		{
			// clear the smiley images
			mGoodImage = null;
			mNeutralImage = null;
			mBadImage = null;
			mNoneImage = null;
		}

		/// <summary>
		/// Overwrites the target on every call with the variant for the current setting. Both
		/// variant arguments are evaluated by the caller first, so both thumbs and smileys
		/// resources get loaded even though only one is used.
		/// </summary>
		private static void GenericImageGetter(ref Image xiImage, Image xiThumbsImage, Image xiSmileysImage)
		{
			switch (CurrentImageType)
			{
				case ePerformanceImageType.Thumbs:
					xiImage = xiThumbsImage;
					break;
				case ePerformanceImageType.Smileys:
					xiImage = xiSmileysImage;
					break;
				// None, its aliases and any setting value outside the enum all fall back to the
				// empty image.
				case ePerformanceImageType.None:
				default:
					xiImage = EmptyImage;
					break;
			}
		}

		#region Image And Colour Properties
		/// <summary>
		/// Accesses the image for no performance rating.
		/// </summary>
		public static Image NoneImage
		{
			get
			{
				GenericImageGetter(ref mNoneImage, NoneImageThumbs, NoneImageSmileys);
				return mNoneImage;
			}
		}
		
		/// <summary>
		/// Accesses the image for the "Good enough" performance rating.
		/// </summary>
		public static Image GoodImage
		{
			get
			{
				GenericImageGetter(ref mGoodImage, GoodImageThumbs, GoodImageSmileys);
				return mGoodImage;
			}
		}
		
		/// <summary>
		/// Accesses the image for the bad performance rating.
		/// </summary>
		public static Image BadImage
		{
			get
			{
				GenericImageGetter(ref mBadImage, BadImageThumbs, BadImageSmileys);
				return mBadImage;
			}
		}

		/// <summary>
		/// Accesses the image for the neutral performance rating.
		/// </summary>
		public static Image NeutralImage
		{
			get
			{
				GenericImageGetter(ref mNeutralImage, NeutralImageThumbs, NeutralImageSmileys);
				return mNeutralImage;
			}
		}


		/// <summary>
		/// Fixed opaque colours. The legend in RenderImagesToLabel uses these same four colours.
		/// </summary>
		public static Color BadColour
		{
			get
			{
				return Color.FromArgb(255, 237, 33, 36);
			}
		}

		public static Color NeutralColour
		{
			get
			{
				return Color.FromArgb(255, 244, 120, 22);
			}
		}

		public static Color GoodColour
		{
			get
			{
				return Color.FromArgb(255, 9, 180, 75);
			}
		}
		
		public static Color NoneColour
		{
			get
			{
				return Color.White;
			}
		}
		
		/// <summary>
		/// The settings value is cast without checking, so an unknown number reaches
		/// GenericImageGetter's default branch.
		/// </summary>
		public static ePerformanceImageType CurrentImageType
		{
			get
			{
				return (ePerformanceImageType) CustomSettings.Application.PerformanceIconType;
			}
		}
		#endregion


		#region Designer Generated Code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose (disposing true) releases the components container.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container ();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PerformanceGraphics));
		}
		#endregion
		#endregion
	}
}
