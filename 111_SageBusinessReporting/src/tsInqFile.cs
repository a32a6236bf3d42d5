// tsInqFile.cs

using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using Sage.Logging;

namespace Sage.Business.Reporting
{
/// <summary>
/// Export class for tsInqFile - liaison between the MAS Library and the ASBS.
/// </summary>
/// <remarks>
/// This is an internal class.
/// </remarks>
[ComVisible(false)]
internal class tsInqFile : tsInqMnuFile
{
	protected design_dir_def[] m_designs;
	public design_dir_def[] Designs { get { return m_designs; } }

	protected override string GetFolderString()
	{
		return "Accounting\\Inquiry";
	}

	protected override string GetFileExtension()
	{
		return ".inq";
	}

	#region Constructor
	public tsInqFile()
		: base()
	{
	}

	public tsInqFile(string strFileName)
	{
		m_strFileName = strFileName;
	}
	#endregion Constructor

	#region All File I/O Methods
	/// <summary>
	/// I/O wrapper method to open, read and close an inq file
	/// </summary>
	public bool OpenReadClose()
	{
		bool bOpen = false;
		bool bComplete = false;
		// Up to six attempts one second apart, for files that may be locked by another process;
		// the failure is logged only on the last attempt.
		for(int i = 0; i < 6 && !bComplete; i++)
		{
			try
			{
	            //open if not open already
	            if(!bOpen)
	            {
		            Open(FileMode.Open, FileAccess.Read);
		            bOpen = true;
	            }
	
	            //dump all the data to be returned
	            Read();
				bComplete = true;
			}
			catch (IOException e)
			{
				if (i == 5)
				{
					// log a message only after all retries are complete
					Log.CreateEntry(string.Format(Strings.UnableToOpenInquiryFileError, e.Message), 
                        LogType.File, LogSeverity.Warning);
				}
				else
					//wait and retry to see if files were locked
					Thread.Sleep(1000 * 1);
			}
		}

		if(bOpen)
		{
            Close();
        }

		// Returns true only when the file was read successfully.
		return bComplete;
	}

	public void Open(FileMode mode, FileAccess access)
	{
		// ReadWrite sharing lets the file be read while another process holds it open for writing.
		m_fs = new FileStream(m_strFileName, mode, access, FileShare.ReadWrite);
	}

	public void Close()
	{
		m_fs.Close();
	}

	public void Read()
	{
		BinaryReader br = new BinaryReader(m_fs);

		//read the hdr record
		m_hdr = new hdr_def(br.ReadBytes(hdr_def.ByteSize));

		//seek to the designs record
		br.BaseStream.Seek(hdr_def.ByteSize, SeekOrigin.Begin);

		//read number of designs
		m_designs = new design_dir_def[m_hdr.num_designs];
		for (int i = 0; i < m_hdr.num_designs; i++)
		{
			design_dir_def design = new design_dir_def(br.ReadBytes(design_dir_def.ByteSize));
			m_designs[i] = design;
		}
		br.Close();
	}
	#endregion All File I/O Methods
}
} // namespace Sage.Business.Reporting
