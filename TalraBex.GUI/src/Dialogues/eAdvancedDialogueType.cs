/*
 * Names the three kinds of advanced dialogue: print, email and export.
 */
namespace TalraBex.GUI.Dialogues
{
    public enum eAdvancedDialogueType { Print, Email, Export }
}
