/*
 * Defines a COM-visible enumeration with two values, zero and one, identified in type libraries by
 * its Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace OBTAFEN.Integration
{
    [Guid("ED5A57F4-8555-446D-AAA1-56797BDF0BE4")]
    public enum BitmaskBMR
    {
        BMR_EQZ = 0,
        BMR_NEZ = 1,
    }
}
