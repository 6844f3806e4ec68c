/*
 * Sets the lowest and highest font size, as float, for the default item and for six item types;
 * every pair shown is 6 and 60, so the ranges match and differ only by name.
 */
namespace TalraBex
{
	public partial class Constants
	{
		public partial class DrawItems
		{					
			public DrawItems()
			{
			}
			public class Fonts
			{
				
				//	MIN AND MAX FONT SIZES			
				public const float 	DEFAULT_ITEM_MIN_FONT_SIZE				= 6;	
				/// <summary>
				/// ItemDefaults.ITEM_FONT_SIZE of 10 lies inside this 6 to 60 band, so the starting
				/// size already meets both bounds.
				/// </summary>
				public const float 	DEFAULT_ITEM_MAX_FONT_SIZE				= 60;	

				public const float 	ACTIVITY_GROUP_MIN_FONT_SIZE			= 6;	
				public const float 	ACTIVITY_GROUP_MAX_FONT_SIZE			= 60;	

				public const float 	MILESTONE_MIN_FONT_SIZE				= 6;	
				public const float 	MILESTONE_MAX_FONT_SIZE				= 60;	

				public const float 	CONTACT_MIN_FONT_SIZE					= 6;	
				public const float 	CONTACT_MAX_FONT_SIZE					= 60;	

				public const float 	ISSUE_MIN_FONT_SIZE					= 6;	
				public const float 	ISSUE_MAX_FONT_SIZE					= 60;	

				public const float 	MEETING_MIN_FONT_SIZE					= 6;	
				public const float 	MEETING_MAX_FONT_SIZE					= 60;	

				public const float 	ACTION_MIN_FONT_SIZE					= 6;	
				public const float 	ACTION_MAX_FONT_SIZE					= 60;	

			}
		}
		
	}
}
