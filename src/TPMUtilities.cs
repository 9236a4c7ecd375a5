/*
 * Static helpers to set, clear or test one bit of a 16-bit value, counting positions from bit 0;
 * for example, SetBit(true, 3, ref v) ORs 8 into v.
 */
using System;

namespace TPMSupport
{
    public abstract class TPMUtilities
    {
        public static void SetBit(bool flag, byte position, ref UInt16 input) 
        {
            if (flag)
                input = (UInt16)(input | (UInt16)(1 << position));

            else
                input = (UInt16)(input & (UInt16)~(1 << position));
        }
        public static bool IsBitSet(byte position, UInt16 input) 
        {
            return (((input >> position) & 1) == 1);
        }
    }
}
