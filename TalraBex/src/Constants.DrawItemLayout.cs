/*
 * Sets the starting size, border, scale range, caption and font style for each drawable item type,
 * and the outline shapes of the view period buttons. Every item class shown uses a 50 by 50 size,
 * a Regular style and a caption equal to its own class name. ItemDefaults repeats that set under
 * ITEM_ names and adds a font name, a font size and an origin. Shape points are fractions of a
 * button's bounds, not pixels, so one array fits a button of any size.
 */
namespace TalraBex
{
    using System;
	using System.Drawing;

	public partial class Constants
	{
		public partial class DrawItems
		{
			
			public class Layout
			{
				public Layout()
				{
				}

				public class Action
				{
					public const		float	HEIGHT					= 50	;					
					public const		float	WIDTH					= 50	;	
					public const		float	BORDER_WIDTH			= 1		;	

					/// <summary>
					/// Action has a scale range but, unlike Contact, Issue, Meeting and Milestone,
					/// no TIMELINE_SCALE.
					/// </summary>
					public const		float		MIN_SCALE				= 10	;
					public const		float		MAX_SCALE				= 50	;

					/// <summary>
					/// Equals HEIGHT (50) here and in every other class that defines it, so the
					/// text box cap never exceeds the item's own height.
					/// </summary>
					public const		float		MAX_TEXT_RECTANGLE_HEIGHT = 50;

					public const		string		TEXT						  = "Action";
					public const		FontStyle	FONT_STYLE				      = FontStyle.Regular;

				}
				public class ActivityGroup
				{
					public const		float	HEIGHT					= 50	;					
					public const		float	WIDTH					= 50	;	
					public const		float	BORDER_WIDTH			= 1		;	

					/// <summary>
					/// The only int in ActivityGroup, beside float sizes; this class has no scale
					/// range and no text-height cap.
					/// </summary>
					public const		int		MAX_NOSE_LENGTH			= 20	;
					public const		string	TEXT					= "ActivityGroup";
					public const		FontStyle	FONT_STYLE			= FontStyle.Regular;
				}
			
				public class Contact
				{	
					public const		float		HEIGHT				= 50		;
					public const		float		WIDTH				= 50		;
					public const		float		BORDER_WIDTH		= 1			;
					
					public const		float		MIN_SCALE			= 10		;

					/// <summary>
					/// TIMELINE_SCALE 20 lies between MIN_SCALE 10 and MAX_SCALE 50, as it does in
					/// Issue, Meeting and Milestone.
					/// </summary>
					public const		float		TIMELINE_SCALE		= 20		;
					public const		float		MAX_SCALE			= 50		;
				
					public const		string		TEXT					  = "Contact";
					public const		float		MAX_TEXT_RECTANGLE_HEIGHT	= 50;
					public const		FontStyle	FONT_STYLE				  = FontStyle.Regular;

				
				}

				public class Issue
				{
					public const		float		HEIGHT				= 50		;
					public const		float		WIDTH				= 50		;
					public const		float		BORDER_WIDTH		= 1			;
					
					public const		float		MIN_SCALE			= 10		;

					public const		float		TIMELINE_SCALE		= 20		;
					public const		float		MAX_SCALE			= 50		;
				
					public const		string		TEXT					  = "Issue";
					public const		float		MAX_TEXT_RECTANGLE_HEIGHT = 50;
					public const		FontStyle	FONT_STYLE				  = FontStyle.Regular;
					
				}
				
				public class ItemDefaults
				{									
					public const		float 		ITEM_HEIGHT				= 50;					
					public const		float 		ITEM_WIDTH				= 50;	
					/// <summary>
					/// Twice the border width of 1 used by each per-item class.
					/// </summary>
					public const		float 		ITEM_BORDER_WIDTH		= 2;	
					
					/// <summary>
					/// Stored as float like the font sizes; 10 - 4 × 1 = 6, so four decrements take
					/// ITEM_FONT_SIZE down to the minimum set in Fonts.
					/// </summary>
					public const		float 		FONT_DECREMENT			= (float)1;

					public const		string 		ITEM_FONT				= "Arial";				
					public const		float 		ITEM_FONT_SIZE			= 10;
					public const		FontStyle 	ITEM_STYLE				= FontStyle.Regular;
					public const		string		ITEM_TEXT				= "Default";
					
					/// <summary>
					/// Here MIN (10) is smaller than MAX (50), as in the per-item classes.
					/// </summary>
					public const		float		ITEM_MAX_SCALE		= 50	;
					public const		float		ITEM_MIN_SCALE		= 10	;
					public const		int		ITEM_X					= 0		;		
					public const		int		ITEM_Y					= 0		;

				}
				
				public class Meeting
				{									

					public const		float		HEIGHT				= 50		;
					public const		float		WIDTH				= 50		;
					public const		float		BORDER_WIDTH		= 1			;
					
					public const		float		MIN_SCALE			= 10		;

					public const		float		TIMELINE_SCALE		= 20		;
					public const		float		MAX_SCALE			= 50		;
				
					public const		string		TEXT					  = "Meeting";
					public const		float		MAX_TEXT_RECTANGLE_HEIGHT = 50;
					public const		FontStyle	FONT_STYLE				  = FontStyle.Regular;

				}

				public class Milestone
				{									


					public const		float		HEIGHT				= 50		;
					public const		float		WIDTH				= 50		;
					public const		float		BORDER_WIDTH		= 1			;
					
					public const		float		MIN_SCALE			= 10		;

					public const		float		TIMELINE_SCALE		= 20		;
					public const		float		MAX_SCALE			= 50		;
				
					public const		string		TEXT					  = "Milestone";
					public const		float		MAX_TEXT_RECTANGLE_HEIGHT = 50;
					public const		FontStyle	FONT_STYLE				  = FontStyle.Regular;
				}

				public class ViewPeriodButtons
				{									
					public ViewPeriodButtons()
					{}

					/// <summary>
					/// Five points: the first two make the centre line at height 0.5 and the last
					/// three a chevron with its tip at (0.9, 0.5). Every coordinate lies between
					/// 0.1 and 0.9, leaving a tenth of margin on each side; on a 40 by 20 button,
					/// (0.7, 0.1) sits 28 across and 2 down.
					/// </summary>
					public static readonly PointF[]	ARROW_FORWARD			
									= {		new PointF(0.1F, 0.5F),
												new PointF(0.9F, 0.5F),

												new PointF(0.7F, 0.1F),
												new PointF(0.9F, 0.5F),
												new PointF(0.7F, 0.9F)	};	//Defines shape of forward arrow relative to the view period button bounds.
						
					/// <summary>
					/// Mirror of ARROW_FORWARD about x = 0.5: each x becomes 1 - x, so the tip
					/// moves to (0.1, 0.5).
					/// </summary>
					public static readonly PointF[] ARROW_BACK		
									= {		new PointF(0.9F, 0.5F),
												new PointF(0.1F, 0.5F),
										
												new PointF(0.3F, 0.9F),
												new PointF(0.1F, 0.5F),
												new PointF(0.3F, 0.1F)	};	//Defines shape of back arrow relative to the view period button bounds.
		
					/// <summary>
					/// Seven points: a vertical bar at x = 0.1, then the same shaft and chevron as
					/// ARROW_FORWARD.
					/// </summary>
					public static readonly PointF[]	EXTEND_FORWARD			
									= {		new PointF(0.1F, 0.1F),
												new PointF(0.1F, 0.9F),

												new PointF(0.1F, 0.5F),		
												new PointF(0.9F, 0.5F),

										new PointF(0.7F, 0.1F),
												new PointF(0.9F, 0.5F),
												new PointF(0.7F, 0.9F)	};	//Defines shape of forward extend button relative to the view period button bounds.
						
					public static readonly PointF[]	EXTEND_BACK				
									= {		new PointF(0.9F, 0.1F),
												new PointF(0.9F, 0.9F),

												new PointF(0.9F, 0.5F),
												new PointF(0.1F, 0.5F),
										
												new PointF(0.3F, 0.9F),
												new PointF(0.1F, 0.5F),
												new PointF(0.3F, 0.1F)	};	//Defines shape of back extend button relative to the view period button bounds.

					/// <summary>
					/// Bar at x = 0.1, shaft from 0.1 to 0.7, and a chevron whose tip (0.7, 0.5)
					/// points back at the bar, unlike EXTEND_FORWARD, whose chevron points away
					/// from it.
					/// </summary>
					public static readonly PointF[] CONTRACT_BACK
									= {		new PointF(0.1F, 0.1F),
												new PointF(0.1F, 0.9F),


												new PointF(0.1F, 0.5F),											
													new PointF(0.7F, 0.5F),

												new PointF(0.9F, 0.1F),
												new PointF(0.7F, 0.5F),
												new PointF(0.9F, 0.9F)	};	//Defines shape of Contract back button relative to the view period button bounds.
											
					/// <summary>
					/// Mirror of CONTRACT_BACK about x = 0.5: the bar sits at 0.9 and the tip at
					/// (0.3, 0.5) points toward it.
					/// </summary>
					public static readonly PointF[]	CONTRACT_FORWARD		
									= {		new PointF(0.9F, 0.1F),
												new PointF(0.9F, 0.9F),
										
										new PointF(0.9F, 0.5F),
												new PointF(0.3F, 0.5F),

												new PointF(0.1F, 0.9F),
												new PointF(0.3F, 0.5F),
												new PointF(0.1F, 0.1F)	};	//Defines shape of contract forward button relative to the view period button bounds.

				}
			}   
		}
	}
}
