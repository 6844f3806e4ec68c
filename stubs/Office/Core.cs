// Stand-in for the Office.Core interop enums that the PowerPoint export uses.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1,
        msoTriStateToggle = -3,
        msoTriStateMixed = -2
    }

    public enum MsoShapeType
    {
        msoShapeTypeMixed = -2,
        msoAutoShape = 1,
        msoPicture = 13,
        msoPlaceholder = 14,
        msoTextBox = 17
    }
}
