using System;

namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{
    /// <summary>
    /// For String manipulation
    /// </summary>
    public class EFTString
    {
        /// <summary>
        /// Gets the start position of the string where it is not equal to the given char set
        /// </summary>
        /// <param name="Start">
        /// Where to start searching in the source string
        /// </param>
        /// <param name="SrcStr">
        /// Source string
        /// </param>
        /// <param name="SchStr">
        /// Char set to ignore from searching
        /// </param>
        /// <param name="position">
        /// Position where the string was found
        /// </param>
        public static Boolean Str_Not_Ins(int Start, String SrcStr, String SchStr, out Int32 position)
        {
            position = -1;

            // Throws if Start is negative; a Start at or beyond the end returns false with
            // position -1.
            for (int i = Start; i < SrcStr.Length; i++)//start position of the string
            {
                // Each character is tested against SchStr as a one-character string, so an empty
                // SchStr makes the first character at Start match.
                if (SchStr.IndexOf(SrcStr[i].ToString()) == -1)
                {
                    position = i;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the start position of the string where it is not equal to the given char set
        /// </summary>
        /// <param name="Start">
        /// Where to start searching in the source string
        /// </param>
        /// <param name="SrcStr">
        /// Source string
        /// </param>
        /// <param name="SchStr">
        /// Char set to ignore from searching
        /// </param>
        public static Boolean Str_Not_Ins(int Start, String SrcStr, String SchStr)
        {
            int temp = 0;
            return Str_Not_Ins(Start, SrcStr, SchStr, out temp);
        }

        /// <summary>
        /// Pads or trims a fixed lenght string with space where necessary
        /// </summary>
        /// <param name="text">Text to pad</param>
        /// <param name="length">Length to pad to</param>
        /// <param name="isMixedCase">Set to True to not converted to upper case</param>
        public static string Str_Pad_Wrd(string text, int length, bool isMixedCase)
        {
            // Double quotes become single quotes; a null text throws here or below.
            if (text != string.Empty)
            {
                text = text.Replace("\"", "'");
            }

            // Text longer than length is truncated, so "abcdef" with length 4 gives "ABCD" unless
            // mixed case is kept.
            if (isMixedCase) text = text.Substring(0, Math.Min(text.Length, length));
            else text = text.ToUpper().Substring(0, Math.Min(text.ToUpper().Length, length));

            // Right-pads with spaces to exactly length; a negative length throws.
            text += new String(' ', length - text.Length);

            return text;
        }
    }
}
