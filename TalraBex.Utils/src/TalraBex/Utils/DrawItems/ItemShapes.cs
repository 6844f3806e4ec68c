/*
 * Holds one item's vector shape (a symbol polygon, its centre point, a text rectangle and a
 * bounding rectangle) and builds ready-made shapes for each item kind through static getters.
 * Every static shape is laid out in a unit square: its bounding rectangle is (0,0,1,1), so all
 * points and rectangles are fractions that can be scaled to an item's real bounds. Each static
 * getter builds new arrays and a new instance on every call. MeetingDetails and MilestoneDetails
 * take MeetingShape and MilestoneShape this way in their constructors, so each item gets its own
 * shape. The copy constructor makes a deep copy of the polygon, while the primary constructor
 * keeps the array it is given.
 */
using System.Drawing;
using TalraBex.Utils.Trace;

namespace TalraBex.Utils.DrawItems
{
	/// <summary>
	/// Contains the vector shape definition for an <see cref="ItemDrawDetailsBase">ItemDrawDetail</see>.
	/// </summary>
	public class ItemShapes
	{
		//---------------------------------------
		// PROTECTED VARIABLES
		//---------------------------------------

		protected PointF[] mSymbol;
		/// <summary>
		/// The centre, text and bounding values are structs, so reading them through the getters
		/// gives a copy. Only the symbol array is shared by reference.
		/// </summary>
		protected PointF mSymbolCenter;
		protected RectangleF mTextRectangle;
		protected RectangleF mBoundingRectangle;

		
		//---------------------------------------
		// CONSTRUCTORS
		//---------------------------------------

		/// <Summary>
		/// Default constructor.
		/// </Summary>
		public ItemShapes()
		{
			
			// With only this constructor, mSymbol stays null and the other three values are all
			// zero. Such an instance cannot be passed to the copy constructor, which reads
			// Symbol.Length.
			Trace.Trace.Write(eTraceLevel.Brief, "+++ ItemShapes::ItemShapes()");
			Trace.Trace.Write(eTraceLevel.Brief, "--- ItemShapes::ItemShapes()");
			
		}

		/// <Summary>
		/// Copy constructor.
		/// </Summary>
		/// <param name="xiItemShape">
		/// The shapes to copy.
		/// </param>
		public ItemShapes(ItemShapes xiItemShape)
		{
			
			Trace.Trace.Write(eTraceLevel.Brief, "+++ ItemShapes::ItemShapes(ItemShapes)");

			// Precondition: xiItemShape and its Symbol must be non-null. A new array is built so
			// later changes to either polygon do not reach the other. Each Symbol read in this
			// loop also writes a Detailed trace line.
			mSymbol = new PointF[xiItemShape.Symbol.Length];
			for (int i=0;i<xiItemShape.Symbol.Length; i++)
			{
				mSymbol[i] = new PointF(xiItemShape.Symbol[i].X, xiItemShape.Symbol[i].Y); 
			}
			// PointF and RectangleF are value types, so rebuilding them field by field gives the
			// same result as plain assignment.
			mSymbolCenter = new PointF(xiItemShape.SymbolCenter.X, xiItemShape.SymbolCenter.Y);
			mTextRectangle = new RectangleF(xiItemShape.TextRectangle.X, xiItemShape.TextRectangle.Y, 
				xiItemShape.TextRectangle.Width, xiItemShape.TextRectangle.Height);
			mBoundingRectangle = new RectangleF(xiItemShape.BoundingRectangle.X, xiItemShape.BoundingRectangle.Y, 
				xiItemShape.BoundingRectangle.Width, xiItemShape.BoundingRectangle.Height);

			Trace.Trace.Write(eTraceLevel.Brief, "--- ItemShapes::ItemShapes(ItemShapes)");
			
		}

		/// <Summary>
		/// Primary constructor.
		/// </Summary>
		/// <param name="xiSymbol">
		/// The polygon containing the symbol.
		/// </param>
		/// <param name="xiSymbolCenter">
		/// The point representing the center on the symbol.
		/// </param>
		/// <param name="xiTextRectangle">
		/// The rectangle containing the text.
		/// </param>
		/// <param name="xiBoundingRectangle">
		/// The shape's bounding rectangle.
		/// </param>
		public ItemShapes(PointF[] xiSymbol, PointF xiSymbolCenter, 
			RectangleF xiTextRectangle, RectangleF xiBoundingRectangle)
		{
			
			Trace.Trace.Write(eTraceLevel.Brief, "+++ ItemShapes::ItemShapes(ItemShapes)");

			// The array is stored by reference, not copied, so a caller that later changes
			// xiSymbol changes this shape too.
			mSymbol = xiSymbol;
			mSymbolCenter = xiSymbolCenter;
			mTextRectangle = xiTextRectangle;
			mBoundingRectangle = xiBoundingRectangle;

			Trace.Trace.Write(eTraceLevel.Brief, "--- ItemShapes::ItemShapes(ItemShapes)");
			
		}

		#region Get methods
		/// <Summary>
		/// The Symbol member denotes a polygon containing the symbol.
		/// </Summary>
		public PointF[] Symbol
		{
			// Returns the stored array itself, so writing into it alters this instance's polygon.
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "--- ItemShapes::Symbol");
				return mSymbol; 
			}
		}

		/// <Summary>
		/// The SymbolCenter denotes a re-scaleable point representing the center of the symbol.
		/// </Summary>
		public PointF SymbolCenter
		{
			get 
			{
				
				Trace.Trace.Write(eTraceLevel.Detailed, "--- ItemShapes::SymbolCenter");
				return mSymbolCenter; 
			}
		}

		/// <Summary>
		/// The TextRectangle denotes a re-sizeable rectangle containing the text.
		/// </Summary>
		public RectangleF TextRectangle
		{
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "--- ItemShapes::TextRectangle");
				
				return mTextRectangle; 
			}
		}

		/// <summary>
		/// Gets the bounding rectangle of the shape
		/// </summary>
		public RectangleF BoundingRectangle
		{
			get
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "--- ItemShape::BoundingRectangle");
				return mBoundingRectangle;
			}
		}
		
		/// <summary>
		/// Gets the activity group shape.
		/// </summary>
		public static ItemShapes ActivityGroupShape
		{
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::ActivityGroupShape");
				PointF[] mGroupSymbol;
				// A pentagon pointing right: a rectangle from x 0 to .75 with a tip at (1,.5). The
				// text rectangle spans x .05 to .70 and y .05 to .95, so text stays inside the
				// rectangular part, short of the .75 where the tip begins.
				mGroupSymbol = new PointF[]{
											new PointF(0f,0f),
											new PointF(.75f,0f),
											new PointF(1f,.5f),
											new PointF(.75f,1f),
											new PointF(0f,1f),
										 };
				PointF mGroupSymbolCenter = new PointF(0.5f,0.5f);
				RectangleF mGroupTextRectangle = new RectangleF(.05f,.05f,.65f,.9f);
				RectangleF mGroupBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mGroupSymbol, mGroupSymbolCenter, mGroupTextRectangle,
					mGroupBoundingRectangle);
			}
		}

		/// <summary>
		/// Gets the milestone shape
		/// </summary>
		public static ItemShapes MilestoneShape
		{
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::MilestoneShape");
				// A triangle in the top half, with its apex at (.5,0) and its base from (.21,.5)
				// to (.79,.5). The centre (.5,.25) lies halfway down that half. The text band
				// covers y .7 to 1.0, below the symbol with a .2 gap.
				PointF[] mMilestoneSymbol = {
												new PointF(.5f, 0f),
												new PointF(.79f, .5f),
												new PointF(.21f, .5f)
											};
				PointF mMilestoneSymbolCenter = new PointF(0.5f,0.25f);
				RectangleF mMilestoneTextRectangle = new RectangleF(0f,.7f,
					1f,.3f);
				RectangleF mMilestoneBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mMilestoneSymbol, mMilestoneSymbolCenter, mMilestoneTextRectangle,
					mMilestoneBoundingRectangle);

			}
		}

		/// <summary>
		/// Gets the milestone symbol
		/// </summary>
		public static ItemShapes MilestoneSymbol
		{
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::MilestoneSymbol");
				// A larger triangle with no label: it spans x .04 to .96 and y .1 to .9. The text
				// rectangle has zero width and height, leaving no room for text.
				PointF[] mMilestoneSymbol = {
												new PointF(.5f,.1f),
												new PointF(.04f,.9f),
												new PointF(.96f,.9f)
											};
				PointF mMilestoneSymbolCenter = new PointF(0.5f,0.5f);
				RectangleF mMilestoneTextRectangle = new RectangleF(0f,0f,
					0f,0f);
				RectangleF mMilestoneBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mMilestoneSymbol, mMilestoneSymbolCenter, mMilestoneTextRectangle,
					mMilestoneBoundingRectangle);
			}
		}
		
		/// <summary>
		/// Gets the meeting shape
		/// </summary>
		public static ItemShapes MeetingShape
		{
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::MeetingShape");
				
				// A rectangle from x .25 to .75 and y 0 to .5, whose centre is (.5,.25). The text
				// band below it runs from y .7 to 1.0 across the full width.
				PointF[] mMeetingSymbol = {
												new PointF(.25f,0f),
												new PointF(.75f,0f),
												new PointF(.75f,.5f),
												new PointF(.25f,.5f)
										  };
				PointF mMeetingSymbolCenter = new PointF(0.5f,0.25f);
				RectangleF mMeetingTextRectangle = new RectangleF(0f,.7f,
					1f,.3f);
				RectangleF mMeetingBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mMeetingSymbol, mMeetingSymbolCenter, mMeetingTextRectangle,
					mMeetingBoundingRectangle);
			}
		}
		/// <summary>
		/// Gets the contact shape
		/// </summary>
		public static ItemShapes ContactShape
		{
			get 
			{Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::ContactShape");

				// A rectangle from x .15 to .85 and y 0 to .7, centred at (.5,.35). The text band
				// starts at y .7, exactly where the symbol ends. IssueShape uses the same values.
				PointF[] mContactSymbol = {
											  new PointF(.15f,0f),
											  new PointF(.85f,0f),
											  new PointF(.85f,.7f),
											  new PointF(.15f,.7f)
										  };
				PointF mContactSymbolCenter = new PointF(0.5f,0.35f);
				RectangleF mContactTextRectangle = new RectangleF(0f,.7f,
					1f,.3f);
				RectangleF mContactBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mContactSymbol, mContactSymbolCenter, mContactTextRectangle,
					mContactBoundingRectangle);
			}
		}
		
		/// <summary>
		/// Gets the issue shape
		/// </summary>
		public static ItemShapes IssueShape
		{
			get 
			{

				Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::IssueShape");
				PointF[] mIssueSymbol = {
											  new PointF(.15f,0f),
											  new PointF(.85f,0f),
											  new PointF(.85f,.7f),
											  new PointF(.15f,.7f)
										  };
				PointF mIssueSymbolCenter = new PointF(0.5f,0.35f);
				RectangleF mIssueTextRectangle = new RectangleF(0f,.7f,
					1f,.3f);
				RectangleF mIssueBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mIssueSymbol, mIssueSymbolCenter, mIssueTextRectangle,
					mIssueBoundingRectangle);

			}
		}
		/// <summary>
		/// Gets the meeting symbol
		/// </summary>
		public static ItemShapes MeetingSymbol
		{
			get
			{Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::MeetingSymbol");

				// A square from .1 to .9 on both axes, centred at (.5,.5). Its text band (y .7 to
				// 1.0) overlaps the lower part of the square between .7 and .9.
				PointF[] mMeetingSymbol = {
												new PointF(.1f,.1f),
												new PointF(.9f,.1f),
												new PointF(.9f,.9f),
												new PointF(.1f,.9f)
										  };
				PointF mMeetingSymbolCenter = new PointF(0.5f,0.5f);
				RectangleF mMeetingTextRectangle = new RectangleF(0f,.7f,
					1f,.3f);
				RectangleF mMeetingBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mMeetingSymbol, mMeetingSymbolCenter, mMeetingTextRectangle,
					mMeetingBoundingRectangle);
			}
		}

		/// <summary>
		/// Gets the action shape
		/// </summary>
		public static ItemShapes ActionShape
		{
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::MeetingShape");

				// The same polygon, centre and rectangles as MeetingShape.
				PointF[] mContactSymbol = {
											  new PointF(.25f,0f),
											  new PointF(.75f,0f),
											  new PointF(.75f,.5f),
											  new PointF(.25f,.5f)
										  };
				PointF mContactSymbolCenter = new PointF(0.5f,0.25f);
				RectangleF mContactTextRectangle = new RectangleF(0f,.7f,
					1f,.3f);
				RectangleF mContactBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mContactSymbol, mContactSymbolCenter, mContactTextRectangle,
					mContactBoundingRectangle);
			}
		}
		/// <summary>
		/// Gets the action symbol
		/// </summary>
		public static ItemShapes ActionSymbol
		{
			get 
			{
				Trace.Trace.Write(eTraceLevel.Detailed, "+++ ItemShapes::ActionSymbol");

				// The same values as MeetingSymbol.
				PointF[] mContactSymbol = {
											  new PointF(.1f,.1f),
											  new PointF(.9f,.1f),
											  new PointF(.9f,.9f),
											  new PointF(.1f,.9f)
										  };
				PointF mContactSymbolCenter = new PointF(0.5f,0.5f);
				RectangleF mContactTextRectangle = new RectangleF(0f,.7f,
					1f,.3f);
				RectangleF mContactBoundingRectangle = new RectangleF(0f,0f,1f,1f);

				return new ItemShapes(mContactSymbol, mContactSymbolCenter, mContactTextRectangle,
					mContactBoundingRectangle);
			}
		}
		#endregion
	}
}
