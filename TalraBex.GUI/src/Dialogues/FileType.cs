using System;
using System.Diagnostics.CodeAnalysis;

using TalraBex.Utils.Trace;
using TalraBex.Language;

namespace TalraBex.GUI.Dialogues
{
    /// <summary>
    /// This structure enumerates the various file types that can be loaded or saved by the application.
    /// </summary>
    public struct FileType
    {
        /// <summary>
        /// Private so that the static properties below are the only way to build a non-default
        /// value; a default-constructed FileType still holds Null because Null is the first enum
        /// member.
        /// </summary>
        private FileType(eFileType xiFileType)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: FileType.FileType()");
            mFileType = xiFileType;
            Trace.Write(eTraceLevel.Entry, "Exit: FileType.FileType()");
        }

        private eFileType mFileType;

        /// <summary>
        /// Property <see cref="GIF"/> of <see cref="FileType"/>
        /// </summary>
        /// <value> An instance of the class <see cref="FileType"/> indicating a GIF file type. </value>
        public static FileType GIF
        {
            get
            {
                Trace.Write(eTraceLevel.DataDetails, "Get the property GIF");
                // Every read returns a new value; since this is a struct holding one enum, copies
                // of the same type compare equal with Equals.
                return new FileType(eFileType.GIF);
            }
        }

        /// <summary>
        /// Property <see cref="PowerPoint"/> of <see cref="FileType"/>
        /// </summary>
        /// <value> An instance of the class <see cref="FileType"/> indicating a PowerPoint file type. </value>
        public static FileType PowerPoint
        {
            get
            {
                Trace.Write(eTraceLevel.DataDetails, "Get the property PowerPoint");
                return new FileType(eFileType.PowerPoint);
            }
        }

        /// <summary>
        /// Property <see cref="Null"/> of <see cref="FileType"/>
        /// </summary>
        /// <value> An instance of the class <see cref="FileType"/> indicating an unknown file type. </value>
        public static FileType Null
        {
            get
            {
                Trace.Write(eTraceLevel.DataDetails, "Get the property Null");
                return new FileType(eFileType.Null);
            }
        }

        /// <summary>
        /// Property <see cref="PDF"/> of <see cref="FileType"/>
        /// </summary>
        /// <value> An instance of the class <see cref="FileType"/> indicating a PDF file. </value>
        public static FileType PDF
        {
            get
            {
                Trace.Write(eTraceLevel.DataDetails, "Get the property PDF");
                return new FileType(eFileType.PDF);
            }
        }

        public static FileType TalraBex
        {
            get
            {
                Trace.Write(eTraceLevel.DataDetails, "Get the property TalraBex");
                return new FileType(eFileType.TalraBex);
            }
        }

        /// <summary>
        /// Property <see cref="FileExtension"/> of <see cref="FileType"/>
        /// </summary>
        /// <value> The file extension for any given object of the class <see cref="FileType"/>. </value>
        public string FileExtension
        {
            get
            {
                Trace.Write(eTraceLevel.DataDetails, "Get the property FileExtension");
                // Null, or any value with no case below, gives a null extension rather than an
                // empty string, so callers must check for null before appending it to a path.
                string tFileExtension = null;

                switch (mFileType)
                {
                    case eFileType.GIF:
                        tFileExtension = ".gif";
                        break;
                    case eFileType.PDF:
                        tFileExtension = ".pdf";
                        break;
                    case eFileType.PowerPoint:
                        tFileExtension = ".ppt";
                        break;
                    case eFileType.TalraBex:
                        tFileExtension = ".pxp";
                        break;
                    default:
                        break;
                }

                return tFileExtension;
            }
        }

        /// <summary>
        /// Displays the file type as a text string.
        /// </summary>
        /// <returns>The file type as a string.</returns>
        public override string ToString()
        {
            Trace.Write(eTraceLevel.Entry, "Entry: FileType.ToString()");

            // Unlike FileExtension, an unknown type yields an empty string here, which keeps the
            // value safe to show in a list.
            string tOut = "";
            switch (mFileType)
            {
                case eFileType.GIF:
                    tOut = StringCache.Instance["GIFFile"];
                    break;
                case eFileType.PDF:
                    tOut = StringCache.Instance["PDFFile"];
                    break;
                case eFileType.PowerPoint:
                    tOut = StringCache.Instance["PowerPointFile"];
                    break;
                case eFileType.TalraBex:
                    tOut = StringCache.Instance["TalraBexFile"];
                    break;
                default:
                    break;
            }

            Trace.Write(eTraceLevel.Entry, "Exit: FileType.ToString()");

            return tOut;
        }

        /// <summary>
        /// Provides a facility to find a filetype from its name.
        /// </summary>
        /// <param name="xiFileName">The name of the file that contains the file type.</param>
        /// <returns>The file type given that name..</returns>
        public static FileType FromString(string xiFileName)
        {
            Trace.Write(eTraceLevel.Entry, "Entry: FileType.FromString()");

            // Null is the answer for a null name, a name without a dot and any suffix not listed
            // below.
            FileType tOut = Null;

            if (xiFileName != null)
            {
                // Only the text after the last dot is compared, so "report.final.pdf" is read as
                // ".pdf" and a name with no dot at all stays Null.
                int tDelimiter = xiFileName.LastIndexOf('.');
                if(tDelimiter >= 0)
                {
                    // The suffix keeps its leading dot and is lowered so it can be compared
                    // straight against FileExtension; "Deck.PPT" yields ".ppt" and matches
                    // PowerPoint.
                    string tSuffix = xiFileName.Substring(tDelimiter, xiFileName.Length - tDelimiter).ToLower();
                    // Each branch builds a fresh FileType to read its extension, so the comparison
                    // always follows whatever FileExtension maps, and an unmatched suffix leaves
                    // the result as Null.
                    if (tSuffix.Equals(FileType.GIF.FileExtension))
                    {
                        tOut = GIF;
                    }
                    else if (tSuffix.Equals(FileType.PDF.FileExtension))
                    {
                        tOut = PDF;
                    }
                    else if (tSuffix.Equals(FileType.PowerPoint.FileExtension))
                    {
                        tOut = PowerPoint;
                    }
                    else if (tSuffix.Equals(FileType.TalraBex.FileExtension))
                    {
                        tOut = TalraBex;
                    }

                }
            }
           
            Trace.Write(eTraceLevel.Entry, "Entry: FileType.FromString()");

            return tOut;
        }

        /// <summary>
        /// Null must stay first: it is the zero value, which default(FileType) and new FileType[n]
        /// rely on to mean "unknown".
        /// </summary>
        private enum eFileType
        {
            Null,
            PowerPoint,
            GIF,
            TalraBex,
            PDF
        }
    }
}
