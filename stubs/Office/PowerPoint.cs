// Stand-in for the PowerPoint interop types that the PowerPoint export calls. PowerPoint is a host
// program that is not here: this stand-in holds the slides, their texts and the pictures it is
// given, and SaveAs writes them to the named path as a zip holding one text file per slide
// (slideN.txt) and each picture as it was read (slideN_pictureM.png).
namespace Microsoft.Office.Interop.PowerPoint
{
    using System;
    using System.Collections;
    using System.IO;
    using System.IO.Compression;
    using Microsoft.Office.Core;

    public enum PpSlideLayout
    {
        ppLayoutTitle = 1,
        ppLayoutText = 2,
        ppLayoutBlank = 12
    }

    public enum PpSaveAsFileType
    {
        ppSaveAsPresentation = 1,
        ppSaveAsDefault = 11
    }

    public class ApplicationClass
    {
        private Presentations mPresentations = new Presentations();

        public string Version { get { return "14.0"; } }
        public MsoTriState ShowWindowsInTaskbar = MsoTriState.msoTrue;
        public Presentations Presentations { get { return mPresentations; } }

        /// <summary>No PowerPoint process runs behind the stand-in, so there is nothing to end.</summary>
        public void Quit()
        {
        }
    }

    public class Presentations : ArrayList
    {
        /// <summary>Opens a presentation from a template file; the template's own content is not read.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            if (!File.Exists(FileName))
            {
                throw new FileNotFoundException(FileName);
            }
            return Add(WithWindow);
        }

        public Presentation Add(MsoTriState WithWindow)
        {
            Presentation lPresentation = new Presentation(this);
            base.Add(lPresentation);
            return lPresentation;
        }
    }

    /// <summary>Document properties by number, set through the "Item" indexer.</summary>
    public class DocumentProperties
    {
        private Hashtable mItems = new Hashtable();

        public object this[object Index]
        {
            get { return mItems[Index]; }
            set { mItems[Index] = value; }
        }
    }

    public class Presentation
    {
        private Presentations mOwner;
        private Slides mSlides = new Slides();
        private DocumentProperties mProperties = new DocumentProperties();

        internal Presentation(Presentations xiOwner)
        {
            mOwner = xiOwner;
        }

        public MsoTriState Saved = MsoTriState.msoTrue;
        public Slides Slides { get { return mSlides; } }
        public object BuiltInDocumentProperties { get { return mProperties; } }

        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            using (FileStream lFile = File.Create(FileName))
            using (ZipArchive lZip = new ZipArchive(lFile, ZipArchiveMode.Create))
            {
                for (int i = 1; i <= mSlides.Count; i++)
                {
                    Slide lSlide = mSlides[i];
                    using (StreamWriter lText = new StreamWriter(lZip.CreateEntry("slide" + i + ".txt").Open()))
                    {
                        for (int j = 1; j <= lSlide.Shapes.Count; j++)
                        {
                            lText.WriteLine(lSlide.Shapes[j].TextFrame.TextRange.Text);
                        }
                    }
                    for (int j = 1; j <= lSlide.Shapes.Count; j++)
                    {
                        byte[] lPicture = lSlide.Shapes[j].Picture;
                        if (lPicture != null)
                        {
                            using (Stream lEntry = lZip.CreateEntry("slide" + i + "_picture" + j + ".png").Open())
                            {
                                lEntry.Write(lPicture, 0, lPicture.Length);
                            }
                        }
                    }
                }
            }
            Saved = MsoTriState.msoTrue;
        }

        public void Close()
        {
            mOwner.Remove(this);
        }
    }

    public class Slides
    {
        private ArrayList mSlides = new ArrayList();

        public int Count { get { return mSlides.Count; } }

        /// <summary>Slides count from 1.</summary>
        public Slide this[int Index] { get { return (Slide)mSlides[Index - 1]; } }

        /// <summary>Adds a slide at Index; a text layout starts with a title and a body placeholder.</summary>
        public Slide Add(int Index, PpSlideLayout Layout)
        {
            Slide lSlide = new Slide();
            if (Layout == PpSlideLayout.ppLayoutText || Layout == PpSlideLayout.ppLayoutTitle)
            {
                lSlide.Shapes.Add(new Shape(MsoShapeType.msoPlaceholder, null, lSlide.Shapes));
                lSlide.Shapes.Add(new Shape(MsoShapeType.msoPlaceholder, null, lSlide.Shapes));
            }
            mSlides.Insert(Index - 1, lSlide);
            return lSlide;
        }
    }

    public class Slide
    {
        private Shapes mShapes = new Shapes();

        public Shapes Shapes { get { return mShapes; } }
    }

    public class Shapes
    {
        private ArrayList mShapes = new ArrayList();

        public int Count { get { return mShapes.Count; } }

        /// <summary>Shapes count from 1.</summary>
        public Shape this[int Index] { get { return (Shape)mShapes[Index - 1]; } }

        internal void Add(Shape xiShape)
        {
            mShapes.Add(xiShape);
        }

        internal void Remove(Shape xiShape)
        {
            mShapes.Remove(xiShape);
        }

        /// <summary>Adds a picture read from the file now, so the file may be overwritten afterwards.</summary>
        public Shape AddPicture(string FileName, MsoTriState LinkToFile, MsoTriState SaveWithDocument, float Left, float Top, float Width, float Height)
        {
            Shape lShape = new Shape(MsoShapeType.msoPicture, File.ReadAllBytes(FileName), this);
            mShapes.Add(lShape);
            return lShape;
        }
    }

    public class Shape
    {
        private MsoShapeType mType;
        private byte[] mPicture;
        private TextFrame mTextFrame = new TextFrame();
        private Shapes mOwner;

        internal Shape(MsoShapeType xiType, byte[] xiPicture, Shapes xiOwner)
        {
            mType = xiType;
            mPicture = xiPicture;
            mOwner = xiOwner;
        }

        public MsoShapeType Type { get { return mType; } }
        public TextFrame TextFrame { get { return mTextFrame; } }
        internal byte[] Picture { get { return mPicture; } }

        public void Delete()
        {
            mOwner.Remove(this);
        }
    }

    public class TextFrame
    {
        private TextRange mTextRange = new TextRange();

        public TextRange TextRange { get { return mTextRange; } }
    }

    public class TextRange
    {
        private Font mFont = new Font();

        public string Text = "";
        public Font Font { get { return mFont; } }
    }

    public class Font
    {
        public MsoTriState Bold = MsoTriState.msoFalse;
    }
}
