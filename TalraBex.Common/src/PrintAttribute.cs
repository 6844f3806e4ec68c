/*
 * Attribute for a property or field that carries print options: an enabled flag, border width and
 * colour, fill with back colour, extra combo width and fill to parent height. Only Enabled is set
 * through the constructor; the rest are named arguments.
 */
using System;
using System.Drawing;

namespace TalraBex.Common
{
	/// <summary>
	/// Summary description for PrintAttribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, 
	AllowMultiple = false, Inherited=true)]
	public sealed class PrintAttribute : Attribute
	{
		private bool mFillParentHeight = false;
		private bool mPrintFillWithBackColour = false;
		private int mExtraComboWidth = 0;
		private int mBorderWidth = 0;
		/// <summary>
		/// Read from custom settings each time an attribute instance is built, so the default
		/// follows the current configuration.
		/// </summary>
		private Color mBorderColour = TalraBex.ConfigLibrary.CustomSettings.Colours.PrintBorder;
		private bool mEnabled = false;
		
		// Constructor
		public PrintAttribute(bool xiEnabled)
		{
			mEnabled = xiEnabled;
		}
		
		// Accessors
		public bool Enabled
		{
			get
			{
				return mEnabled;
			}
			set
			{
				mEnabled = value;
			}
		}
		
		public int BorderWidth
		{
			get
			{
				return mBorderWidth;
			}
			set
			{
				mBorderWidth = value;
			}
		}
		
		/// <summary>
		/// Get-only because Color cannot be an attribute argument; the colour is set through
		/// BorderColourARGB.
		/// </summary>
		public Color BorderColour
		{
			get
			{
				return mBorderColour;
			}
		}
		
		/// <summary>
		/// The colour as an unsigned ARGB value usable in attribute syntax. For example, 0xFF000000
		/// casts to int -16777216, which is opaque black.
		/// </summary>
		public uint BorderColourARGB
		{
			get
			{
				return (uint)(mBorderColour.ToArgb()) ;
			}
			set
			{
				mBorderColour = Color.FromArgb((int)value) ;
			}
		}
		
		public bool PrintFillWithBackColour
		{
			get
			{
				return mPrintFillWithBackColour;
			}
			set
			{
				mPrintFillWithBackColour = value;
			}
		}
		
		public int ExtraComboWidth
		{
			get
			{
				return mExtraComboWidth;
			}
			set
			{
				mExtraComboWidth = value;
			}
		}
		
		public bool FillParentHeight
		{
			get
			{
				return mFillParentHeight;
			}
			set
			{
				mFillParentHeight = value;
			}
		}
	}
}
