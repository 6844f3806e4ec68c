/*
 * Serializable font description that keeps only the family name, size and style. This lets XML
 * serialization store it, while the Font property is skipped and rebuilt on demand.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace TalraBex.Common
{
	[Serializable()]
	public class TalraBexFont
	{
		// Instance variables
		private string mFamilyName ;
		private float mSize ;
		private FontStyle mStyle ;
		
		// Constructors
		public TalraBexFont()
		{
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexFont") ;
			this.FamilyName = CommonX.DefaultFontFamily ;
			this.Size = 10.0f ;
			// The default is 10 point, with the style chosen by FontHelper for the default family.
			this.Style = FontHelper.Style(CommonX.DefaultFontFamily, FontStyle.Regular) ;
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexFont") ;
		}
		
		public TalraBexFont(Font xiFont)
		{
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexFont") ;
			this.Font = xiFont ;
			TalraBex.Utils.Trace.Trace.Write(TalraBex.Utils.Trace.eTraceLevel.eTraceLevelComponentEntryExit, "Common.TalraBexFont") ;
		}
		
		// Properties
		[XmlIgnore()]
		public Font Font
		{
			get
			{
				// Builds a new Font on every get; the caller owns it and should dispose it.
				return new Font(mFamilyName, mSize, mStyle) ;
			}
			set
			{
				// A null value throws a NullReferenceException here.
				mFamilyName = value.FontFamily.Name ;
				mSize = value.Size ;
				mStyle = value.Style ;
			}
		}
		
		public string FamilyName
		{
			get
			{
				return mFamilyName ;
			}
			set
			{
				mFamilyName = value ;
			}
		}
		
		public float Size
		{
			get
			{
				return mSize ;
			}
			set
			{
				mSize = value ;
			}
		}
		
		public FontStyle Style
		{
			get
			{
				return mStyle ;
			}
			set
			{
				mStyle = value ;
			}
		}
		
		// Static utility methods
		public static bool DeepEquals(TalraBexFont xiLeftFont, TalraBexFont xiRightFont)
		{
			// Null arguments throw. Sizes are compared as exact floats, so 10.0 and 10.000001
			// differ.
			return (xiLeftFont.FamilyName == xiRightFont.FamilyName) && (xiLeftFont.Size == xiRightFont.Size) && (xiLeftFont.Style == xiRightFont.Style) ;
		}
	}
}
