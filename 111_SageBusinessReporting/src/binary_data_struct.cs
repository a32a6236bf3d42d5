// tsMnuFile.cs

using System;
using System.Runtime.InteropServices;
using Sage.Logging;

namespace Sage.Business.Reporting
{
/// <summary>
/// Base class for menu file interface - defined by ASBS.
/// </summary>
[ComVisible(false)]
public abstract class binary_data_struct
{
    public static char[] BytesToChars(byte[] data, int offset, int iNumChars)
    {
        if (data.Length < (offset + iNumChars))
        {
            throw new Exception("BytesTochars: accessing data outside buffer array", null);
        }

        char [] ca_char_arr = new char[iNumChars];

        int i = 0;
        
        for(; i < iNumChars; i++)
        {
            // Each byte maps to one character; the first zero byte ends the text and the rest is
            // padded with spaces.
            ca_char_arr[i] = Convert.ToChar(data[offset + i]);
            if (ca_char_arr[i] == 0)
                break;
        }

        for (int j = i; j < iNumChars; j++)
        {
            ca_char_arr[j] = ' ';
        }
        
        return ca_char_arr;
    }

    /// <summary>
    /// Copy the source characters into the targetArray starting at the arrayPointer location.
    /// </summary>
    /// <param name="sourceArray"></param>
    /// <param name="targetArray"></param>
    public static void StringToBytes(char[] sourceArray, int maxLength, byte[] targetArray, int arrayPointer)
    {
        string s = new String(sourceArray).Trim();
        // The trimmed length sets the count, but characters are copied from the untrimmed array
        // start, and only the low byte of each is kept.
        int i = s.Length < maxLength ? s.Length : maxLength;

        for(int j = 0;j < i;j++)
        {
            byte[] arrbytChar = BitConverter.GetBytes(sourceArray[j]);
            targetArray[arrayPointer+j] = arrbytChar[0];
        }
    }

    /// <summary>
    /// Sets the target char at the arrayPointer location in the byte array to the char value
    /// passed by the caller.
    /// This is used for items which are comprised of Char and Text sections.  Prefixing of the char
    /// in the prefixed section is not required if the string is only the char.
    /// </summary>
    /// <param name="sourceChar">Char value to be added to a Prefixed string</param>
    /// <param name="targetArray">Byte array receiving the char value</param>
    public static void CharToBytes(char sourceChar, byte[] targetArray, int arrayPointer)
    {
        byte[] arrbytChar = BitConverter.GetBytes(sourceChar);
        targetArray[arrayPointer] = arrbytChar[0];
    }

    // onto a byte array at the specified position
    public static void ShortToBytes(short sourceValue, byte[] targetArray, int arrayPointer)
    {
        byte[] arrbytShort = BitConverter.GetBytes(sourceValue);
        targetArray[arrayPointer] = arrbytShort[0];
        targetArray[arrayPointer+1] = arrbytShort[1];
    }

    public static void LongToBytes(Int64 sourceValue, byte[] targetArray, int arrayPointer)
    {
        byte[] arrbytLong = BitConverter.GetBytes(sourceValue);

        // Only the low four bytes of the 64-bit value are written, in the platform's byte order.
        for(int i = 0; i < sizeof(Int32); i++)
        {
            targetArray[arrayPointer + i] = arrbytLong[i];
        }
    }

    private void WriteInt(byte[] data, int offset, int value)
    {
        byte[] intBytes = BitConverter.GetBytes(value);

        System.Buffer.BlockCopy(intBytes, 0, data, offset, intBytes.Length);
    }
}
} // namespace Sage.Business.Reporting
