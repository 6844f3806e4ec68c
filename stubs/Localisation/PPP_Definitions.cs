// Stand-in for the native licence-file library that SKC_Functions calls at exit (PPP_Definitions).
// The library is not available here, so there is no licence file: lfhandle is never opened and
// every call refuses with PP_FAILURE. It grants nothing.
namespace Localisation
{
    internal sealed class PPP_Definitions
    {
        /// <summary>Result the library gives when it refuses a call.</summary>
        public const int PP_FAILURE = 0;

        /// <summary>Handle of the open licence file; none is ever opened.</summary>
        public static int lfhandle = 0;

        /// <summary>Records the last-used date in the licence file: refused.</summary>
        public static int pp_upddate(int handle, int flags)
        {
            return PP_FAILURE;
        }

        /// <summary>Closes the licence file: refused, as none is open.</summary>
        public static int pp_lfclose(int handle)
        {
            return PP_FAILURE;
        }
    }
}
