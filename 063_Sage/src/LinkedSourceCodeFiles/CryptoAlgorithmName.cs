/*
 * Maps symmetric cipher choices to strings taken from the Name of each
 * System.Security.Cryptography base type, so each value matches that type's name; None returns
 * string.Empty.
 */
using System.Security.Cryptography;

namespace Sage.LinkedSourceCodeFiles
{
  internal static class CryptoAlgorithmName
  {
    public static string None
    {
      get
      {
        return string.Empty;
      }
    }

    public static string DES
    {
      get
      {
        return typeof(DES).Name;
      }
    }

    public static string RC2
    {
      get
      {
        return typeof(RC2).Name;
      }
    }

    public static string Rijndael
    {
      get
      {
        return typeof(Rijndael).Name;
      }
    }

    public static string TripleDES
    {
      get
      {
        return typeof(TripleDES).Name;
      }
    }
  }
}
