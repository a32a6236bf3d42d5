namespace Sage.LinkedSourceCodeFiles.LS1.ServiceHost
{
   /// <summary>
   /// Each getter builds a new array, so callers may change the returned bytes without affecting
   /// later reads.
   /// </summary>
   internal static class CryptoConstants
   {

      /// <summary>
      /// Acquire the initialization vector
      /// </summary>
      public static byte[] IV
      {
         get
         {
            //  8-byte initialization vector
            return new byte[] { 92, 16, 111, 180, 24, 64, 216, 238 };
         }
      }


      /// <summary>
      /// Acquire the key
      /// </summary>
      public static byte[] Key
      {
         get
         {
            byte[] key =
            {
               0, 0, 0, 0, 0, 0, 0, 0    // 8 byte key placeholder
            };

            // do some calculations on the key
            for (int keyIndex = 1; keyIndex < key.Length; keyIndex++)
            {
               // Each byte is combined with the byte before it. Taking the result modulo 127 keeps
               // every value from 0 to 126, so the byte cast never wraps.
               key[keyIndex] = (byte)((key[keyIndex] * key[keyIndex - 1]) % 127);
            }

            // This must run after the loop, because it reads key[7] only once the loop has
            // produced it.
            key[0] = (byte)((key[0] * key[7]) % 127);

            return key;
         }
      }
   }
}
