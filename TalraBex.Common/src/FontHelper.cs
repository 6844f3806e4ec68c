/*
 * Builds System.Drawing fonts from a name, a size and four style flags, using the configured
 * default name and size when no name is given. Requested styles are first checked against the
 * installed font family and replaced by a supported one if needed. A static constructor caches
 * every installed family under its lower-cased name, and Style reads that cache. FontIsOnBlackList
 * loads a resource set on its first call, keeps the keys whose value is "Blacklisted", and answers
 * later calls from that list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Collections.Generic;
using TalraBex.Utils;

namespace TalraBex.Common
{
    /// <summary>
    /// Helper for creating fonts and checking font names.
    /// </summary>
    public class FontHelper
    {
        /// <summary>
        /// Lower-cased family name mapped to its FontFamily; filled once by the static constructor
        /// and read by Style.
        /// </summary>
        protected static Hashtable mFontFamilies = null;
        /// <summary>
        /// Stays null until the first FontIsOnBlackList call, then holds the blacklisted names with
        /// their original casing.
        /// </summary>
        protected static ArrayList mBlacklist;


        static FontHelper()
        {
			Trace.Write(eTraceLevel.VERBOSE, "CommonDIX : " + "Start FontHelper()");
            mFontFamilies = new Hashtable();

            foreach (FontFamily fam in FontFamily.Families)
            {
                // Names that differ only in case share one key, so a later family replaces the
                // earlier entry with a FontFamily newly built from the later name.
                if ( mFontFamilies.ContainsKey( fam.Name.ToLower()) )
                {
					mFontFamilies.Remove ( fam.Name.ToLower() );
					mFontFamilies.Add ( fam.Name.ToLower(), new FontFamily( fam.Name ) );
				}
				else
				{
					mFontFamilies.Add ( fam.Name.ToLower(), fam );
				}
            }
			Trace.Write(eTraceLevel.VERBOSE, "CommonDIX : " + "End FontHelper()");
        }


        /// <summary>
        /// Checks that the font style is supported by FontFamily use the regular style otherwise
        /// </summary>
        /// <param name="xiFontName">Finame fo the Font</param>
        /// <param name="xiFontStyle">Style of the Font</param>
        /// <returns>A valid fontstyle</returns>
        public static FontStyle Style(string xiFontName,FontStyle xiFontStyle)
        {
			Trace.Write(eTraceLevel.VERBOSE, "CommonDIX : " + "Start FontHelper.Style()");
            FontStyle ret_val = xiFontStyle;

            if (xiFontName != null)
            {
                // Keys are lower-cased, so the lookup ignores case; an unknown name yields null
                // and the requested style comes back unchanged.
                FontFamily font = mFontFamilies[xiFontName.ToLower()] as FontFamily;
                if (font != null && ! font.IsStyleAvailable(xiFontStyle) )
                {
                    //switch to a font style, we need to ask...
                    for (int i = 0; i <= 15; i++)
                    {
                        // Tries every combination of the four style flags, 0 to 15, from Regular
                        // upward and takes the first available one; for example, Bold requested on
                        // a family offering only Italic gives 2 (Italic). If none is available,
                        // the requested style is kept.
                        if (font.IsStyleAvailable((FontStyle)i))
                        {
                            ret_val = (FontStyle)i;
                            break;
                        }
                    }
                }
				Trace.Write(eTraceLevel.VERBOSE, "CommonDIX : " + "End FontHelper.Style()");
			}

            return ret_val;
        }
        
        /// <summary>
        /// Create a font for Outlook
        /// </summary>
        /// <param name="xiFontName">Finame fo the Font</param>
        /// <param name="xiFontSize">Size of the Font</param>
        /// <param name="xiBold">Boldness of the Font</param>
        /// <param name="xiItalic">Insert Italics in the Style</param>
        /// <param name="xiUnderline">Insert Underline in the Style</param>
        /// <param name="xiStrikeOut">StrikeOut the Font</param>
        /// /// <returns>valid Font</returns>
        public static Font FontFromProperties(string xiFontName, float xiFontSize, bool xiBold, bool xiItalic, bool xiUnderline, bool xiStrikeOut)
        {
			Trace.Write(eTraceLevel.VERBOSE, "CommonDIX : " + "Start FontHelper.FontFromProperties()");
            Font addinFont = null;

            // Regular is 0, so each set flag below is simply ORed in; bold plus underline gives 1
            // | 4 = 5.
            FontStyle addinFontStyle = FontStyle.Regular;

            if (xiBold)
                addinFontStyle |= FontStyle.Bold;

            if (xiItalic)
                addinFontStyle |= FontStyle.Italic;

            if (xiUnderline)
                addinFontStyle |= FontStyle.Underline;

            if (xiStrikeOut)
                addinFontStyle |= FontStyle.Strikeout;

            // Both null and empty names take the default branch.
            if (xiFontName != null && xiFontName != "")
            {
                addinFont = new Font(xiFontName, xiFontSize, FontHelper.Style(xiFontName, addinFontStyle));
            }
            else
            {
                // Style gets the null or empty name here, finds no cached family and returns the
                // combined flags as requested.
                addinFont = new Font(CustomSettings.Font.DefaultFontName, CustomSettings.Font.DefaultFontSize, FontHelper.Style(xiFontName,addinFontStyle));
            }

			Trace.Write(eTraceLevel.VERBOSE, "CommonDIX : " + "End FontHelper.FontFromProperties()");
            return addinFont;
        }



        public static bool FontIsOnBlackList( string xiName )
        {
            if ( mBlacklist == null )
            {
                mBlacklist = new ArrayList();

                // The list is built only once, from the resource set embedded in the executing
                // assembly.
                ResourceManager resourceManager = new ResourceManager ("TalraBex.Common.MSO.MSOFontBlackList", Assembly.GetExecutingAssembly());
                CultureInfo cultureInfo = new CultureInfo( CultureInfo.CurrentCulture.LCID );

                // Passing true twice creates the set if needed and lets it fall back to parent
                // cultures.
                ResourceSet rs = resourceManager.GetResourceSet(cultureInfo, true, true);
                IDictionaryEnumerator enumerator = rs.GetEnumerator();


                // Probes for at least one entry; Reset rewinds so the loop below still sees the
                // first one. An empty set triggers the en-US fallback.
                if (enumerator.MoveNext())
                {
                    enumerator.Reset();
                }
                else
                {
			        //should only happen in unit-testing
                    rs = resourceManager.GetResourceSet(new CultureInfo("en-US"), true, true);
                    enumerator = rs.GetEnumerator();
                }

                while (enumerator.MoveNext())
                {
                    String key = (String)enumerator.Key;

                    // Duplicate keys are skipped, and only a value equal to exactly "Blacklisted"
                    // adds the name.
                    if (!mBlacklist.Contains(key))   // Avoid private FontNames
                        if ((String)enumerator.Value == "Blacklisted")
                            mBlacklist.Add(key);
                }
            }
            // The match is exact and case-sensitive, unlike the family lookup in Style.
            return mBlacklist.Contains( xiName );
        }
        
    }
}
