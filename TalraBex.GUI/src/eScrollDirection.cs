/*
 * Flag set of scroll directions whose bits combine, so Up | Left is 5, and Nowhere (0) means no
 * direction.
 */
namespace TalraBex.GUI
{
    [System.Flags]
    public enum eScrollDirection
    {
        Nowhere = 0,
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8
    }
}
