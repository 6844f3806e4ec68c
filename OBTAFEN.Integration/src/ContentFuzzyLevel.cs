/*
 * Defines match levels in two groups: low values for full string, substring or prefix, and
 * single-bit modifiers above them.
 */
using System;
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
    [Guid("823AB0DF-C036-41DE-9A02-005EA9B5191E")]
    public enum ContentFuzzyLevel
    {
        FL_FULLSTRING = 0x00000000,
        FL_PREFIX = 0x00000002,
        FL_SUBSTRING = 0x00000001,
        /// <summary>
        /// These bits lie above the low values, so FL_PREFIX | FL_IGNORECASE gives 0x00010002.
        /// Without [Flags], ToString prints such a combination as a number.
        /// </summary>
        FL_IGNORECASE = 0x00010000,
        FL_IGNORENONSPACE = 0x00020000,
        FL_LOOSE = 0x00040000
    }
}
