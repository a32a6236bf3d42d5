using System;
using System.IO;
using System.Text;

namespace Sage.Diagnostics
{
  /// <summary>
  /// One .slg log file. It starts with a header block whose first four bytes hold the block size;
  /// entry n (from 0) is the UTF-16 text of block n + 1, padded with zeros: id and time (hex),
  /// thread id, thread name, type and data, split by the unit separator. Data that does not fit a
  /// block is cut off.
  /// </summary>
  public partial class Log
  {
    private const int DefaultRecordBlockSize = 4096;

    private readonly FileStream _writer;

    /// <param name="fileName">The log file.</param>
    /// <param name="create">True creates the file (over any old one) for writing; false opens it to read.</param>
    public Log(string fileName, bool create)
    {
      FileName = fileName;
      if (create)
      {
        _writer = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        var header = new byte[DefaultRecordBlockSize];
        BitConverter.GetBytes(DefaultRecordBlockSize).CopyTo(header, 0);
        _writer.Write(header, 0, header.Length);
        _writer.Flush();
        HeaderInformation = new Header(DefaultRecordBlockSize);
      }
      else
      {
        using (var stream = OpenRead())
        {
          var size = new byte[4];
          stream.Read(size, 0, size.Length);
          HeaderInformation = new Header(BitConverter.ToInt32(size, 0));
        }
      }

      UpdateRecordCount();
    }

    public string FileName { get; }

    public Header HeaderInformation { get; }

    public long RecordCount { get; private set; }

    public void UpdateRecordCount()
    {
      var blockSize = HeaderInformation.RecordBlockSize;
      RecordCount = Math.Max(0, new FileInfo(FileName).Length - blockSize) / blockSize;
    }

    /// <param name="index">The entry number, from 0.</param>
    /// <param name="readData">False leaves Data empty, for callers that need only the id, thread and type.</param>
    /// <param name="stream">An open stream of the file to read from; null opens one for this read.</param>
    public Entry ReadEntry(int index, bool readData, Stream stream = null)
    {
      if (stream == null)
      {
        using (var own = OpenRead())
        {
          return ReadEntry(index, readData, own);
        }
      }

      var blockSize = HeaderInformation.RecordBlockSize;
      var block     = new byte[blockSize];
      stream.Seek((long)(index + 1) * blockSize, SeekOrigin.Begin);
      var read = 0;
      while (read < blockSize)
      {
        var n = stream.Read(block, read, blockSize - read);
        if (n == 0)
        {
          break;
        }

        read += n;
      }

      return new Entry(Encoding.Unicode.GetString(block, 0, read).TrimEnd('\0'), readData);
    }

    private FileStream OpenRead()
    {
      return new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
    }

    private void Append(string record)
    {
      var blockSize = HeaderInformation.RecordBlockSize;
      var text      = record.Length > blockSize / 2 ? record.Substring(0, blockSize / 2) : record;
      var block     = new byte[blockSize];
      Encoding.Unicode.GetBytes(text, 0, text.Length, block, 0);
      _writer.Seek(0, SeekOrigin.End);
      _writer.Write(block, 0, block.Length);
      _writer.Flush();
    }

    public class Header
    {
      internal Header(int recordBlockSize)
      {
        RecordBlockSize = recordBlockSize;
      }

      public int RecordBlockSize { get; }
    }

    public class Entry
    {
      private readonly string _threadId;
      private readonly string _threadName;

      internal Entry(string text, bool readData)
      {
        var fields = text.Split(new[] { FieldSeparator[0] }, 6);
        Id          = fields.Length > 0 && fields[0].Length > 0 ? Convert.ToInt64(fields[0], 16) : 0;
        _threadId   = fields.Length > 2 ? fields[2] : string.Empty;
        _threadName = fields.Length > 3 ? fields[3] : string.Empty;
        Type        = fields.Length > 4 ? fields[4] : string.Empty;
        Data        = readData && fields.Length > 5 ? fields[5] : string.Empty;
      }

      public long Id { get; }

      public string Type { get; }

      public string Data { get; }

      /// <summary>
      /// The thread's name and id, or the id alone for a thread without a name.
      /// </summary>
      public string ThreadDisplayName
      {
        get { return string.IsNullOrEmpty(_threadName) ? _threadId : $"{_threadName} ({_threadId})"; }
      }

      public bool ContainsSearchText(string searchText)
      {
        return Data.IndexOf(searchText, StringComparison.OrdinalIgnoreCase) >= 0;
      }
    }
  }
}
