/*
 * Combines two GUIDs byte by byte with XOR in their ToByteArray order. The result is commutative,
 * and applying the same second GUID twice restores the first.
 */
using System;

namespace SettingsDB.Helpers
{
    public static class XorHelper
    {
        public static Guid Xor(this Guid first, Guid second)
        {
            byte[] firstBytes = first.ToByteArray();
            byte[] secondBytes = second.ToByteArray();
            byte[] resultBytes = new byte[16];
            for (int i = 0; i < 16; i++)
            {
                resultBytes[i] = (byte)(firstBytes[i] ^ secondBytes[i]);
            }
            return new Guid(resultBytes);
        }
    }
}
