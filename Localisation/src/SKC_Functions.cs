/*
 * Holds an empty Main and an exit routine that updates and then closes the handle stored in
 * PPP_Definitions.lfhandle.
 */
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace Localisation
{
    internal sealed class SKC_Functions
    {
        // MAIN
        public static void Main()
        {
        }

        // BEFORE EXIT
        public static void UpdateBeforeExit()
        {
            // Runs before the close below because both calls use the same handle.
            PPP_Definitions.pp_upddate(PPP_Definitions.lfhandle, 0);
            PPP_Definitions.pp_lfclose(PPP_Definitions.lfhandle);
        }
    } // \class SKC_Functions
}
