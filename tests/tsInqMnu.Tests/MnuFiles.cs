using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace tsInqMnu.Tests
{
	/// <summary>Writes report menu (.mnu) files: a 140-byte header, then one 356-byte entry a report.</summary>
	internal static class MnuFiles
	{
		public static void Write(string path, params string[][] reports)
		{
			List<byte> data = new List<byte>();
			byte[] header = new byte[140];
			Encoding.ASCII.GetBytes("1.00").CopyTo(header, 0);
			BitConverter.GetBytes((short)reports.Length).CopyTo(header, 108);
			data.AddRange(header);
			foreach (string[] report in reports)
			{
				byte[] entry = new byte[356];
				Encoding.ASCII.GetBytes(report[0]).CopyTo(entry, 0);      // title
				Encoding.ASCII.GetBytes(report[1]).CopyTo(entry, 31);     // sub menu
				BitConverter.GetBytes((short)2).CopyTo(entry, 90);        // report type: Crystal
				Encoding.ASCII.GetBytes(report[2]).CopyTo(entry, 100);     // report path
				data.AddRange(entry);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, data.ToArray());
		}
	}
}
