/*
 * Reads and rewrites fixed-layout binary menu files and asks the user for report range values.
 * hdr_def, design_dir_def and report_dir_def each decode a byte array at fixed running offsets and
 * write their fields back in the same order. A menu directory is a 140-byte header followed by
 * num_designs entries of 356 bytes each. tsMnuFile loads that directory into an array, and
 * OpenCleanClose drops selected entries by copying the rest to a sibling file and swapping it in.
 * TSRangeSelector finds a report's range parameters, works out which data file each one uses, asks
 * the user through dialogs and stores the chosen values on the parameters, while WindowsHelp opens
 * a help page.
 */
using System;
using System.IO;
using Sage.MINOVIO.Core.Reporting;
using Sage.Business.ELNETIA;
using Sage.MINOVIO.DataFileInformationAccessor;
using Sage.Business.Reporting.Entities;
using Sage.Business.Reporting.ViewModels;
using Sage.Business.Reporting.Views;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;
using Sage.UI.Help;

namespace Sage.Business.Reporting
{
    #region on file structs

    /// <summary>
    /// Decodes the fixed 140-byte header at the start of a menu file. The constructor reads each
    /// field in declaration order at a running offset, and HeaderByteArray writes them back in the
    /// same order. Adding, removing or resizing a field therefore means changing the constructor,
    /// HeaderByteArray, ByteSize and ProcessedFlagLocation together, or every later offset shifts.
    /// </summary>
    [ComVisible(false)]
    class hdr_def : binary_data_struct
    {
        //constants
        private const int INQ_VER_SIZE = 5;
        /// <summary>
        /// Each text field takes its size constant plus a fixed padding count; for example, the
        /// application name takes 20 + 11 = 31 bytes and the application version 5 + 3 = 8 bytes.
        /// </summary>
        private const int STD_APPL_NAME_SIZE = 20;
        private const int STD_APPL_VERSION_SIZE = 5;
        private const int STD_REGISTRATION_NAME_SIZE = 30;
        private const int INQ_NAME_SIZE = 30;

        public char[] version;
        char[] application_name;
        char[] application_version;
        char[] registration_name;
        char[] char_slop;
        char pack_slop;
        /// <summary>
        /// Counts the directory entries that follow the header; OpenCleanClose lowers it when it
        /// drops entries and writes the new count back.
        /// </summary>
        public short num_designs;
        short num_views; 
        /// <summary>
        /// These offsets are typed long but take 4 bytes on disk: the constructor reads them with
        /// ToInt32 and HeaderByteArray advances 4 bytes after writing each one, so their values
        /// must fit in 32 bits.
        /// </summary>
        public long design_start_byte;
        public long view_start_byte;
        long total_view_bytes; 
        public short read_only;       
        short check_code;       
        public short processed;        
        short[] slop;
        /// <summary>
        /// data must hold at least ByteSize (140) bytes; with a shorter array, BitConverter throws
        /// once the running offset passes the end.
        /// </summary>
        public hdr_def(byte[] data)
        {
            int offset = 0;

            version = BytesToChars(data, offset, 5 + 1);
            offset += 5 + 1;

            application_name = BytesToChars(data, offset, STD_APPL_NAME_SIZE + 11);
            offset += STD_APPL_NAME_SIZE + 11;

            application_version = BytesToChars(data, offset, STD_APPL_VERSION_SIZE + 3);
            offset += STD_APPL_VERSION_SIZE + 3;

            registration_name = BytesToChars(data, offset, STD_REGISTRATION_NAME_SIZE + 1);
            offset += STD_REGISTRATION_NAME_SIZE + 1;

            char_slop = BytesToChars(data, offset, INQ_NAME_SIZE + 1);
            offset += INQ_NAME_SIZE + 1;

            // The single byte is widened straight to a char, with no text decoding.
            pack_slop=Convert.ToChar(data[offset]);
            offset++;

            num_designs = BitConverter.ToInt16(data,offset);
            offset+=2;

            num_views   = BitConverter.ToInt16(data,offset);
            offset+=2;

            design_start_byte=BitConverter.ToInt32(data,offset);
            offset+=4;

            view_start_byte=BitConverter.ToInt32(data,offset);
            offset+=4;

            total_view_bytes = BitConverter.ToInt32(data,offset);
            offset+=4;

            read_only = BitConverter.ToInt16(data,offset); 
            offset+=2;

            check_code=BitConverter.ToInt16(data,offset); 
            offset+=2;

            processed=BitConverter.ToInt16(data,offset); 
            offset+=2;

            // The five trailing shorts fill the last 10 bytes, ending at offset 140, which matches
            // ByteSize.
            slop=new short[5];
            for(int i=0;i<5;i++)
            {
                slop[i]=BitConverter.ToInt16(data,offset); 
                offset+=2;
            }
        } 

        /// <summary>
        /// Sums the field widths: 6 + 31 + 8 + 31 + 31 + 1 + 2 + 2 + 4 + 4 + 4 + 2 + 2 + 2 + 10 =
        /// 140. Readers use it both as the number of bytes to read and as the absolute position of
        /// the first directory entry.
        /// </summary>
        public static int ByteSize
        {
            get
            {
                return (5 + 1) + //version array
                        (STD_APPL_NAME_SIZE + 11) + //application_name //20
                        (STD_APPL_VERSION_SIZE + 3) + //application_version //5
                        (STD_REGISTRATION_NAME_SIZE + 1) + //registration_name //30
                        (INQ_NAME_SIZE + 1) + //slop //30
                        1 + //pack_slop
                        2 + //num_designs
                        2 + //num_views
                        4 + //design_start_byte
                        4 + //view_start_byte
                        4 + //total_view_bytes
                        2 + //read_only
                        2 + //check_code
                        2 + //processed
                        (5 * 2); //slop[5]
            }
        }

        /// <summary>
        /// Offset of the processed short: the same sum as ByteSize but stopping before processed
        /// and slop, so 140 - 2 - 10 = 128. This lets that flag be located on disk without parsing
        /// the whole header.
        /// </summary>
        public static int ProcessedFlagLocation
        {
            get
            {
                return (5 + 1) + //version array
                        (STD_APPL_NAME_SIZE + 11) + //application_name //20
                        (STD_APPL_VERSION_SIZE + 3) + //application_version //5
                        (STD_REGISTRATION_NAME_SIZE + 1) + //registration_name //30
                        (INQ_NAME_SIZE + 1) + //slop //30
                        1 + //pack_slop
                        2 + //num_designs
                        2 + //num_views
                        4 + //design_start_byte
                        4 + //view_start_byte
                        4 + //total_view_bytes
                        2 + //read_only
                        2; //check_code
            }
        }

        public byte[] ToByteArray()
        {
            byte[] data;

            data = new byte[ByteSize];

            return data;
        }
        
        /// <summary>
        /// Re-encodes every field at the offsets the constructor read it from, giving a 140-byte
        /// image. OpenCleanClose writes this image as the first bytes of the rewritten file after
        /// changing num_designs and the two start offsets.
        /// </summary>
        public byte[] HeaderByteArray()
        {
            int offset = 0;
            byte[] data;

            data = new byte[ByteSize];

            StringToBytes(version, 5 + 1, data, offset);
            offset += 5 + 1;

            StringToBytes(application_name, STD_APPL_NAME_SIZE + 11, data, offset);
            offset += STD_APPL_NAME_SIZE + 11;

            StringToBytes(application_version, STD_APPL_VERSION_SIZE + 3, data, offset);
            offset += STD_APPL_VERSION_SIZE + 3;

            StringToBytes(registration_name, STD_REGISTRATION_NAME_SIZE + 1, data, offset);
            offset += STD_REGISTRATION_NAME_SIZE + 1;

            StringToBytes(char_slop, INQ_NAME_SIZE + 1, data, offset);
            offset += INQ_NAME_SIZE + 1;

            CharToBytes(pack_slop, data, offset);
            offset += 1;
            
            ShortToBytes(num_designs, data, offset);
            offset += 2;

            ShortToBytes(num_views, data, offset);
            offset += 2;

            LongToBytes(design_start_byte, data, offset);
            offset += 4;

            LongToBytes(view_start_byte, data, offset);
            offset += 4;

            LongToBytes(total_view_bytes, data, offset);
            offset += 4;

            ShortToBytes(read_only, data, offset);
            offset += 2;

            ShortToBytes(check_code, data, offset);
            offset += 2;

            ShortToBytes(processed, data, offset);
            offset += 2;

            for (int i = 0; i < 5; i++)
            {
                ShortToBytes(slop[i], data, offset);
                offset += 2;
            }

            return data;
        }
    }
    
    /// <summary>
    /// Decodes one 100-byte design directory record. report_dir_def embeds it as the first part of
    /// each menu entry, and DesignByteArray writes the fields back in the same order.
    /// </summary>
    [ComVisible(false)]
    class design_dir_def : binary_data_struct
    {
        //constants
        private const int INQ_NAME_SIZE = 30;
        private const int SEC_OPER_SIZE = 8;

        public char[] title;
        public char[] sub_menu;
        public char[] bitmap_text;
        public char pack_slop;
        public short accel_pos;
        public short sub_accel_pos;
        /// <summary>
        /// Read as unsigned but cast to short for writing; in the default unchecked context the
        /// cast keeps the same 16 bits, so values above 32767 round-trip unchanged.
        /// </summary>
        public ushort generation;
        public long design_start;
        public long design_size;
        public short no_export;
        public short ts_original;
        public short report_type;
        public short default_tool_button;
        public short slop3;
        public short slop2;
        public short slop1; 

        /// <summary>
        /// Reads title, sub_menu and bitmap_text as fixed-width character runs. OpenCleanClose
        /// later turns title and sub_menu into strings and trims their whitespace before comparing
        /// them.
        /// </summary>
        public design_dir_def(byte[] data)
        {
            int offset = 0;

            title         = BytesToChars(data, offset, INQ_NAME_SIZE + 1);
            offset += INQ_NAME_SIZE + 1;

            sub_menu      = BytesToChars(data, offset, INQ_NAME_SIZE + 1);
            offset += INQ_NAME_SIZE + 1;

            bitmap_text   = BytesToChars(data, offset, SEC_OPER_SIZE + 1);
            offset += SEC_OPER_SIZE + 1;

            pack_slop     = Convert.ToChar(data[offset]);
            offset++;

            accel_pos     = BitConverter.ToInt16(data,offset);
            offset += 2;

            sub_accel_pos = BitConverter.ToInt16(data,offset);
            offset += 2;

            generation    = BitConverter.ToUInt16(data,offset);
            offset += 2;

            design_start  = BitConverter.ToInt32(data,offset);
            offset += 4;

            design_size   = BitConverter.ToInt32(data,offset);
            offset += 4;

            no_export     = BitConverter.ToInt16(data,offset);
            offset += 2;

            ts_original         = BitConverter.ToInt16(data,offset);
            offset += 2;

            report_type         = BitConverter.ToInt16(data,offset);
            offset += 2;

            default_tool_button = BitConverter.ToInt16(data,offset);
            offset += 2;

            slop3         = BitConverter.ToInt16(data,offset);
            offset += 2;

            slop2         = BitConverter.ToInt16(data,offset);
            offset += 2;

            slop1         = BitConverter.ToInt16(data,offset);
            offset += 2;
        }

        /// <summary>
        /// 31 + 31 + 9 + 1 + 2 + 2 + 2 + 4 + 4 + 7 × 2 = 100 bytes. report_dir_def uses this value
        /// as the offset where path_name begins.
        /// </summary>
        public static int ByteSize
        {
            get
            {
                return (INQ_NAME_SIZE + 1) + //title
                        (INQ_NAME_SIZE + 1) + //sub_menu
                        (SEC_OPER_SIZE + 1) + //bitmap_text
                        1 + //pack_slop
                        2 + //accel_pos
                        2 + //sub_accel_pos
                        2 + //generation
                        4 + //design_start
                        4 + //design_size
                        2 + //no_export
                        2 + //ts_original
                        2 + //report_type
                        2 + //default_tool_button
                        2 + //slop3
                        2 + //slop2
                        2; //slop1
            }
        }

        /// <summary>
        /// Encodes the record back into 100 bytes at the constructor's offsets. It covers only the
        /// design part, not the path that report_dir_def appends after it.
        /// </summary>
        public byte[] DesignByteArray()
        {
            int offset = 0;
            byte[] data;

            data = new byte[ByteSize];

            StringToBytes(title, INQ_NAME_SIZE + 1, data, offset);
            offset += INQ_NAME_SIZE + 1;

            StringToBytes(sub_menu, INQ_NAME_SIZE + 1, data, offset);
            offset += INQ_NAME_SIZE + 1;

            StringToBytes(bitmap_text, SEC_OPER_SIZE + 1, data, offset);
            offset += SEC_OPER_SIZE + 1;

            CharToBytes(pack_slop, data, offset);
            offset++;

            ShortToBytes(accel_pos, data, offset);
            offset += 2;

            ShortToBytes(sub_accel_pos, data, offset);
            offset += 2;

            ShortToBytes((short)generation, data, offset);
            offset += 2;

            LongToBytes(design_start, data, offset);
            offset += 4;

            LongToBytes(design_size, data, offset);
            offset += 4;

            ShortToBytes(no_export, data, offset);
            offset += 2;

            ShortToBytes(ts_original, data, offset);
            offset += 2;

            ShortToBytes(report_type, data, offset);
            offset += 2;

            ShortToBytes(default_tool_button, data, offset);
            offset += 2;

            ShortToBytes(slop3, data, offset);
            offset += 2;

            ShortToBytes(slop2, data, offset);
            offset += 2;

            ShortToBytes(slop1, data, offset);
            offset += 2;

            return data;
        }
    }
    /// <summary>
    /// One menu directory entry: a 100-byte design record followed by a 256-byte path, 356 bytes in
    /// all. The directory is an array of these entries placed directly after the header.
    /// </summary>
    [ComVisible(false)]
    class report_dir_def : binary_data_struct
    {
       //constants
        private const int INQ_FILENAME_MAX = 255;

        public design_dir_def d_dir;
        public char[] path_name;

        /// <summary>
        /// The whole entry is passed to the design record, which parses only its first 100 bytes;
        /// the path is then read from offset 100 onward.
        /// </summary>
        public report_dir_def(byte[] data)
        {
            d_dir = new design_dir_def(data);
            int offset = design_dir_def.ByteSize;

            path_name = BytesToChars(data, offset, INQ_FILENAME_MAX + 1);
        }

        public static int ByteSize { get { return design_dir_def.ByteSize + INQ_FILENAME_MAX + 1; } } 

        /// <summary>
        /// Encodes only the 256-byte path_name and not d_dir, so building a full 356-byte entry
        /// means joining DesignByteArray with this result.
        /// </summary>
        public byte[] ReportByteArray()
        {
            byte[] data = new byte[INQ_FILENAME_MAX + 1];
            int offset = 0;

            StringToBytes(path_name, INQ_FILENAME_MAX + 1, data, offset);
            
            return data;
        }
    }

    #endregion

    /// <summary>
    /// Loads a menu file's directory. m_fs, m_hdr and m_strFileName come from tsInqMnuFile. Open
    /// must run before Read, and Reports stays null until Read has filled it.
    /// </summary>
    [ComVisible(false)]
    class tsMnuFile : tsInqMnuFile
    {
        protected report_dir_def[] m_rpts;

        public report_dir_def[] Reports
        {
            get {
                return m_rpts;
            }
        }
        /// <summary>
        /// Overrides of tsInqMnuFile that fix this subclass to the report folder and the .mnu
        /// extension.
        /// </summary>
        protected override string GetFolderString()
        {
            return @"Accounting\Report";
        }
        protected override string GetFileExtension()
        {
            return ".mnu";
        }
        public tsMnuFile()
        {
        }

        /// <summary>
        /// Only stores the path; nothing is opened until Open is called.
        /// </summary>
        public tsMnuFile(string strFileName)
        {
           m_strFileName = strFileName;
        }
        
        /// <summary>
        /// Removes directory entries from a menu file. It copies the header and the entries it
        /// keeps to a sibling file, then replaces the original with that copy. The read-only
        /// attribute is cleared first so the later delete and move can go through. Up to five
        /// attempts are made, with a 500 ms sleep after each IOException.
        /// </summary>
        public bool OpenCleanClose(string fileNameAndPath, string menuFileName)
        {
           //since we will perform a rewrite after reading, we do not want the file locked
            bool bSuccess = false;
            bool isNewMenuFile = false;
            string sourceFileNameOrPath = fileNameAndPath;
            // Inserts Save before the last dot, so APUSER.MNU becomes APUSERSave.MNU. A path with
            // no dot makes LastIndexOf return -1, and Insert then throws before the retry loop
            // starts.
            string destinationFileNameOrPath = fileNameAndPath.Insert(fileNameAndPath.LastIndexOf("."), "Save");
            // The for statement has no braces, so its body is the whole try/catch. bSuccess ends
            // the loop after the first attempt that finishes without an IOException.
            for(int i=0; i < 5 && !bSuccess; i++)
            try
            {
                FileAttributes fileAttributes = File.GetAttributes(sourceFileNameOrPath);
                if ((fileAttributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {//remove the read-only attribute
                    File.SetAttributes(sourceFileNameOrPath, fileAttributes & ~FileAttributes.ReadOnly);
                }

                // Both streams are disposed at the end of each attempt, so the file swap below
                // always works on closed files.
                using(BinaryReader brFile = new BinaryReader(new FileStream(sourceFileNameOrPath, FileMode.Open, FileAccess.ReadWrite))) 
                using(BinaryWriter bwFile = new BinaryWriter(new FileStream(destinationFileNameOrPath, FileMode.Create, FileAccess.Write))) 
                {
                    hdr_def hdr = new hdr_def(brFile.ReadBytes(hdr_def.ByteSize));
                    // The default SeekOrigin value is Begin, so this moves to absolute offset 140,
                    // right after the header.
                    brFile.BaseStream.Seek(hdr_def.ByteSize, new SeekOrigin());
                    // Holds one flag per directory entry. With num_designs at 0 the array is empty
                    // and no rewrite happens.
                    bool[] reportsToKeep = new bool[hdr.num_designs];
                    short newNumReports = 0;

                    //read the reports (important for an update, not an import)
                    for (int j = 0; j < hdr.num_designs; j++)
                    {
                        report_dir_def tmpRep = new report_dir_def(brFile.ReadBytes(report_dir_def.ByteSize));
                        string tmpSubMenu = new string(tmpRep.d_dir.sub_menu).Trim();
                        string tmpTitle = new string(tmpRep.d_dir.title).Trim();
                        //remove reports we do not want to mess with
                        if((menuFileName == "APUSER.MNU" && 
                           tmpSubMenu != "PPS Reporting" &&
                           (tmpSubMenu != "Forms" || 
                           (tmpTitle != "1099s" && tmpTitle != "Lien Waivers" && tmpTitle != "Lien Waivers with Detail"))) ||
                           (menuFileName == "PMUSER.MNU" &&
                            (tmpSubMenu != "Forms" || tmpTitle != "1099-INT")) ||
                           (menuFileName == "PRUSER.MNU" &&
                            (tmpSubMenu != "Government Reporting" || 
                            (tmpTitle != "Form 941" && tmpTitle != "Form 941 - Schedule B" && tmpTitle != "HI Quarterly Form UC-B6A" && 
                            tmpTitle != "ME Quarterly Form 941 C1-ME" && tmpTitle != "OK Quarterly Form OES-3A" &&
                            tmpTitle != "TX Quarterly Form C-4" && tmpTitle != "UT Quarterly Form 3H" &&
                            tmpTitle != "WA Quarterly Wage Detail 5208B" && tmpTitle != "WI Quarterly Form UC-7823")))
                            )
                        {     
                            // An entry is kept only when menuFileName exactly matches one of the
                            // three names (case-sensitive) and the entry is outside that name's
                            // listed set. For APUSER.MNU, that means anything not under PPS
                            // Reporting and not one of the three listed Forms titles. For
                            // PMUSER.MNU, it means anything but Forms / 1099-INT. For PRUSER.MNU,
                            // it means anything but the listed Government Reporting titles. Any
                            // other menuFileName keeps no entry.
                            reportsToKeep[j] = true;
                            newNumReports++;
                        }
                    }

                    // The copy is made only when at least one entry was dropped; otherwise the
                    // Save file stays empty and is deleted afterwards.
                    if(newNumReports < hdr.num_designs)
                    {
                        int oldNumReports = hdr.num_designs; //save for further calculation
                        hdr.num_designs = newNumReports;
                        // Worked example: dropping 2 of 10 entries frees 2 × 356 = 712 bytes. A
                        // design_start_byte of 3700 becomes 2988, and view_start_byte moves back
                        // by the same 712.
                        int oldReportsByteLength = (oldNumReports - newNumReports) * report_dir_def.ByteSize;
                        hdr.design_start_byte -= oldReportsByteLength; //we will always have removed some space in this case
                        hdr.view_start_byte -= oldReportsByteLength;
                        //write the modified header
                        bwFile.Write(hdr.HeaderByteArray());
                        // Rewinds to the first entry so each kept entry is copied as raw bytes,
                        // byte for byte, instead of being re-encoded through report_dir_def.
                        brFile.BaseStream.Seek(hdr_def.ByteSize, new SeekOrigin());
                        //write the remaining directories
                        for (int j = 0; j < oldNumReports; j++)
                        {
                            byte[] bin = brFile.ReadBytes(report_dir_def.ByteSize);
                            if(reportsToKeep[j])
                            {//only write the reports we want to keep
                                bwFile.Write(bin);
                            }
                        }
                        bwFile.Flush();
                        // Set only after the copy has been written and flushed, so the swap below
                        // runs only for a completed copy.
                        isNewMenuFile = true;
                    }
                    
                    bSuccess = true;
                }
            }
            catch (IOException)
            {//The menu file is locked by Sage 300, try again after waiting 500ms
                System.Threading.Thread.Sleep(500);
            }

            // The swap runs once, after the retry loop: the original is deleted and the Save file
            // takes its name. When nothing was dropped, the Save file is removed instead.
            if (isNewMenuFile)
            {
                File.Delete(sourceFileNameOrPath);
                File.Move(destinationFileNameOrPath, sourceFileNameOrPath);
            }
            else
            {
                File.Delete(destinationFileNameOrPath);
            }

            return true;
       }
        
        /// <summary>
        /// Opens the file for reading once, then retries Read up to five times with a 500 ms wait
        /// after each IOException. The stream is closed only if it was opened, and the result
        /// reports whether Read succeeded. An IOException from Open leaves bOpened false, so the
        /// next attempt tries to open again.
        /// </summary>
        public bool OpenReadClose()
        {
            bool bOpened = false;
            bool bSuccess = false;
            for (int i = 0; i < 5 && !bSuccess; i++)
            try
            {           
                if (!bOpened)
                {
                    this.Open(FileMode.Open, FileAccess.Read);
                    bOpened = true;
                }
                this.Read();
                bSuccess = true;                
            }
            catch (IOException)
            {//The menu file is locked by Sage 300, try again after waiting 500ms
                System.Threading.Thread.Sleep(500);
            }
            if (bOpened)
            {
                this.Close();
            }
            return bSuccess;
        }

        public void Open(FileMode mode, FileAccess access)
        {
            // FileShare.ReadWrite lets other processes go on reading and writing the file while
            // this stream is open.
            m_fs = new FileStream(m_strFileName, mode, access, FileShare.ReadWrite);
        }

        public void Close()
        {
            m_fs.Close();
        }

        /// <summary>
        /// Reads the 140-byte header, then num_designs entries of 356 bytes each, in order, into
        /// m_rpts. Each call replaces the previous Reports array.
        /// </summary>
        public void Read()
        {
            BinaryReader url = new BinaryReader(m_fs);

            //HEADER
            m_hdr = new hdr_def(url.ReadBytes(hdr_def.ByteSize));

            // Read Qry details.
            url.BaseStream.Seek(hdr_def.ByteSize, new SeekOrigin());

            m_rpts = new report_dir_def[m_hdr.num_designs];
            for (int i = 0; i < m_hdr.num_designs; i++)
            {
                report_dir_def rd = new report_dir_def(url.ReadBytes(report_dir_def.ByteSize));
                m_rpts[i] = rd;
            }

            // Closing the BinaryReader also closes m_fs, so any later Read needs a fresh Open.
            url.Close();
        }
    }

    #region TimeSavers

    /// <summary>
    /// COM-creatable class that takes a report, finds its range parameters, resolves which data
    /// file each one draws rows from, asks the user for values through dialogs, and writes the
    /// chosen values back onto the parameters. The culture and file location helpers are created on
    /// first use and reused for the life of the instance.
    /// </summary>
    [Guid("0449a591-7981-42f6-8f96-78453e9d8332")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Sage.Business.Reporting.TSRangeSelector")]
    public class TSRangeSelector : ITSRangeSelector
    {
        #region Private Fields

        private System.Globalization.CultureInfo _oCultureInfo;
        private FileLocationServices _oFileLocationServices;

        #endregion

        /// <summary>
        /// Lowercases first because TextInfo.ToTitleCase leaves words that are entirely upper case
        /// unchanged; for example, CUSTOMERS becomes Customers only after lowercasing.
        /// </summary>
        private string ToTitleCase(string text)
        {
            return CultureInfo.TextInfo.ToTitleCase(text.ToLower());
        }

        /// <summary>
        /// Fills Strings.FilterTemplate with the application abbreviation, an optional file name
        /// followed by a space, the prefix and the upper-cased extension. The file name is supplied
        /// only when exactly one candidate exists; otherwise that slot is empty.
        /// </summary>
        private string BuildFilter(ReportFileSelection fs, string strFilenamePrefix)
        {
            string strAppAbbreviation = fs.ApplicationAbbreviation;
            string strExtension = fs.FileExtension.ToUpper();
            string strWildcard = string.Empty;
            if (fs.FileSelectionList.Count == 1)
            {
                strWildcard = fs.FileSelectionList[0].FileName + " ";
            }
            return string.Format(Strings.FilterTemplate, strAppAbbreviation, strWildcard, strFilenamePrefix, strExtension.ToUpper());
        }

        /// <summary>
        /// Slot 0 of Strings.QuestionTemplate receives the application abbreviation and slot 1 the
        /// prefix.
        /// </summary>
        private string BuildPrompt(string strApplicationAbbreviation, string strFilenamePrefix)
        {
            return string.Format(Strings.QuestionTemplate, strApplicationAbbreviation, strFilenamePrefix);
        }

        /// <summary>
        /// Returns a selection built from the first data file record whose extension matches
        /// case-insensitively, copying all of that record's codes into FileSelectionList. Returns
        /// null when no record matches, and throws for a null or empty extension.
        /// </summary>
        private ReportFileSelection GetFileRequestSpecFromExtension(string strFilenameExtension)
        {
            if (string.IsNullOrEmpty(strFilenameExtension)) throw new ArgumentNullException("strFilenameExtension");

            foreach (IDataFileInformationRecord dfir in DataFileInformationAccessor.DataFileInformationRecords)
            {
                if (String.Equals(dfir.FileExtension, strFilenameExtension, StringComparison.InvariantCultureIgnoreCase))
                {
                    ReportFileSelection fs = new ReportFileSelection();
                    fs.AskName = FileLocationServices.IsFileNamed(strFilenameExtension);
                    fs.ApplicationAbbreviation = dfir.ApplicationAbbreviation;
                    fs.FileType = dfir.FileType;
                    fs.FileExtension = dfir.FileExtension;
                    fs.FileLocation = FileLocationServices.GetDataFileLocation(dfir.FileExtension);
                    fs.FileSelectionList = new List<DataFileInformationCode>();
                    for (int i = 0; i < dfir.DataFileInformationCodeCount; i++)
                    {
                        DataFileInformationCode dfic = (DataFileInformationCode)dfir.getDataFileInformationCode(i);
                        fs.FileSelectionList.Add(dfic);
                    }
                    return fs;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts from the record-based selection and, when one exists, rebuilds the candidate list
        /// from the tableset names for the extension. A class whose AskName is false contributes
        /// only its first name, because the break comes after the add. Names are kept only for
        /// classes whose CodeName is in listFilePrefixesInReport, or for every class when that list
        /// is null. If nothing is gathered, the record's own codes stay in place.
        /// </summary>
        private ReportFileSelection GetReportTableSelectionInfo(string strTableFilenameExtension, List<string> listFilePrefixesInReport)
        {
            ReportFileSelection tfs = GetFileRequestSpecFromExtension(strTableFilenameExtension);
            List<DataFileInformationCode> listFileNames = new List<DataFileInformationCode>();
            if (tfs != null)
            {
                TableSetClassNames tscnames = new TableSetClassNames(strTableFilenameExtension);
                foreach (TableSetClassName tscn in tscnames)
                {
                    foreach (TableSetName tsn in tscn)
                    {
                        DataFileInformationCode dficTmp = new DataFileInformationCode();
                        dficTmp.FileCode = tscn.Code;
                        dficTmp.FileName = tsn.Name;
                        if (listFilePrefixesInReport == null || listFilePrefixesInReport.Contains(tscn.CodeName)) 
                            listFileNames.Add(dficTmp);

                        if (!tscn.AskName) 
                            break;
                    }
                }
                if (listFileNames.Count > 0)
                    tfs.FileSelectionList = listFileNames;
            }
            return tfs;
        }

        /// <summary>
        /// Builds one selection per distinct table extension referenced by the report's range
        /// parameters. Each parameter's lookup formula is found by name, its text is parsed for the
        /// extension, and GetReportTableSelectionInfo is called with no prefix filter. Parameters
        /// without a lookup formula name, or with criteria that fail to parse, are skipped.
        /// </summary>
        private List<ReportFileSelection> GetTSRangeSourceSelectionInformation(IReport report)
        {
            if (report == null) throw new ArgumentNullException("report");

            List<ReportFileSelection> listSelections = new List<ReportFileSelection>();

            //iterate over the paremeters collection for TSRange types and gather the data we need to prompt the user for range sources to use...
            foreach (IParameterFieldDefinition pfd in report.ParameterFieldDefinitions)
            {
                string strRangeLookupFormulaName = "";
                if (TSRangeParameterInfo.GetTSRangeLookupCriteriaFormulaName(pfd.ParameterFieldName, ref strRangeLookupFormulaName))
                {
                    IFormulaFieldDefinition ffd = report.GetFormulaFieldDefinition(strRangeLookupFormulaName);
                    string strLookupCriteria = ffd.Text;
                    string strTableFilenameExtension = "";
                    int shTableID = 0;
                    string strIDName = "";
                    int shKeyNumber = 0;
                    string strDescriptionFieldName = "";

                    if (TSRangeParameterInfo.GetTSRangeLookupCriteria(strLookupCriteria, ref strTableFilenameExtension, ref shTableID, ref strIDName, ref shKeyNumber, ref strDescriptionFieldName))
                    {
                        //ensure we only add one entry per table filename extension...
                        if (!listSelections.Exists(s => string.Equals(s.FileExtension, strTableFilenameExtension, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            // An extension with no matching data file record gives null and is
                            // left out, so no source is later resolved for it.
                            ReportFileSelection fs = GetReportTableSelectionInfo(strTableFilenameExtension, null);
                            if (fs != null)
                                listSelections.Add(fs);
                        }
                    }
                }
            }

            return listSelections;
        }

        /// <summary>Displays a modal dialog as a prompt to obtain a names table filename prefix from the user.</summary>
        /// <param name="strDialogTitle">The title to give the prompt dialog</param>
        /// <param name="strPromptText">The text to put in the prompt dialog</param>
        /// <param name="listTableFilenames">The tableset filenames UPPER CASED</param>
        /// <returns>A string containing the selected table filename prefix, lowercased, without any extension.</returns>
        public string AskForFilenamePrefix(string strDialogTitle, string strPromptText, List<string> listTableFilenames)
        {
            // The dialog's selection is read before the view model is disposed. Null is returned
            // when the dialog closes without a true result.
            using (SelectFilenamePrefixWindowViewModel viewModel = new SelectFilenamePrefixWindowViewModel(strDialogTitle, strPromptText, listTableFilenames))
            {
                SelectFilenamePrefixWindow selectFilePathWindow = new SelectFilenamePrefixWindow(viewModel);
                bool? bResult = selectFilePathWindow.ShowDialog();
                return ((bResult.HasValue && bResult.Value == true) ? viewModel.SelectedTableFilenamePrefix : null);
            }
        }

        /// <summary>
        /// Fills the given dictionary with one entry per selection, mapping the upper-cased
        /// extension to a pair of data location and file name with extension. Selections marked
        /// AskName always prompt. Others use the single candidate directly, prompt when there are
        /// several, and fail when there are none. Returns false at the first cancelled prompt or
        /// empty list, leaving earlier entries in the dictionary.
        /// </summary>
        private bool PromptForTSRangeSelectionSources(List<ReportFileSelection> listReportFileSelections, Dictionary<string, Tuple<string, string>> dictFilenameExtensionToSourceDictionary)
        {
            if (listReportFileSelections == null) throw new ArgumentNullException("listReportFileSelections");
            if (dictFilenameExtensionToSourceDictionary == null) throw new ArgumentNullException("dictFilenameExtensionToSourceDictionary");

            // Cleared first so a reused dictionary holds only this run's sources.
            dictFilenameExtensionToSourceDictionary.Clear();

            //get the user to select sources to use for the TSRange parameter fields...
            foreach (ReportFileSelection fs in listReportFileSelections)
            {
                string strFilenameWithExtension = "";

                if (fs.AskName)
                {
                    //we need user intervention...
                    string strFilename = ToTitleCase(fs.FileType.ToLower());
                    string strDialogTitle = Strings.RangeDataSourcePromptTitle;
                    string strFilter = BuildFilter(fs, strFilename);
                    string strPromptText = BuildPrompt(fs.ApplicationAbbreviation, strFilename);
                    List<string> listSelections = new List<string>();
                    // Candidate names are title-cased for display, and the prefix the dialog
                    // returns becomes the file stem.
                    fs.FileSelectionList.ForEach(fn => listSelections.Add(ToTitleCase(fn.FileName)));
                    strFilenameWithExtension = AskForFilenamePrefix(strDialogTitle, strPromptText, listSelections);
                    if (string.IsNullOrEmpty(strFilenameWithExtension)) return false;
                    // ChangeExtension appends the extension or replaces an existing one, so a
                    // chosen prefix DATA with extension ABC gives DATA.ABC.
                    strFilenameWithExtension = Path.ChangeExtension(strFilenameWithExtension, fs.FileExtension);
                }
                else
                {
                    //no user intervention necessary - just figure out which file to use...
                    int nTFListSize = fs.FileSelectionList.Count;

                    if (nTFListSize == 0)
                    {//server filename must not be found in list
                        return false;
                    }

                    if (nTFListSize == 1)
                    {//use this filename
                        strFilenameWithExtension = Path.ChangeExtension(fs.FileSelectionList[0].FileName, fs.FileExtension);
                    }

                    if (nTFListSize > 1)
                    {//user has different data files open at the same time -- give him a choice                  

                        string strFilename = ToTitleCase(fs.FileType.ToLower());
                        string strDialogTitle = Strings.RangeDataSourcePromptTitle;
                        string strPromptText = BuildPrompt(fs.ApplicationAbbreviation, strFilename);
                        List<string> listSelections = new List<string>();
                        fs.FileSelectionList.ForEach(fn => listSelections.Add(ToTitleCase(fn.FileName)));
                        string strSelectedFilenameWithoutExtension = AskForFilenamePrefix(strDialogTitle, strPromptText, listSelections);
                        if (string.IsNullOrEmpty(strSelectedFilenameWithoutExtension)) return false;
                        strFilenameWithExtension = Path.ChangeExtension(strSelectedFilenameWithoutExtension, fs.FileExtension);
                    }
                }

                //we reach here when we have successfully gotten a user's selection or we are has figured out which filename to use...
                dictFilenameExtensionToSourceDictionary[fs.FileExtension.ToUpper()] = new Tuple<string, string>(fs.FileLocation, strFilenameWithExtension);
            }

            return true;
        }

        /// <summary>
        /// Splits strFilename at its first dot, gets SQL connection details for strDirectory
        /// through a fresh report object, and reads the ID and description columns of table
        /// shTableID into a list of rows. Each row follows the order of the column list, so callers
        /// read the ID at index 0 and the description at index 1. A name with no dot, or a failed
        /// connection lookup, gives an empty list.
        /// </summary>
        private IEnumerable<List<string>> GetRangeSelections(string strDirectory, string strFilename, short shTableID, string strIDFieldName, short shKeyNumber, string strDescriptionFieldName)
        {
            List<List<string>> listSelections = new List<List<string>>();
            ReportFactory reportFactory = new ReportFactory();
            IReport report = reportFactory.CreateReport();
            string strConnectionString = "";
            string strODBC = "";
            string strFilenameWithoutExt = "";
            string strExtension = "";

            //split the filename on the extension...
            Match m = Regex.Match(strFilename, @"^([^.]+)\.(.+)$");

            if (m.Success && report.GetSQLConnectionInformation(strDirectory, ref strConnectionString, ref strODBC))
            {
                strFilenameWithoutExt = m.Groups[1].Value.ToUpper();
                strExtension = m.Groups[2].Value.ToUpper();

                Sage.BISQL.Reporting.ReadTableRowData(strConnectionString, strODBC, strFilenameWithoutExt, strExtension, shTableID, 
                    new List<string>() { strIDFieldName, strDescriptionFieldName }, listSelections);
            }

            return listSelections;
        }

        /// <summary>
        /// Scans a report for any TSRange parameter fields and asks the user for values to enter for them via a handy selection dialog window.
        /// </summary>
        /// <param name="report">The report of interest.</param>
        public void PromptForTSRangeValues(IReport report)
        {
            // Does nothing unless at least one parameter is flagged IsTSRange. Parameters whose
            // extension got no source, as after a cancelled source prompt, are passed over in the
            // loop below.
            if(report.ParameterFieldDefinitions.Where(p => p.IsTSRange == true).Any())
            {
                List<ReportFileSelection> listReportFileSelections = GetTSRangeSourceSelectionInformation(report);
                //use the selection information to ask the user for which sources to use for the range selection dialogs
                Dictionary<string, Tuple<string, string>> dictFilenameExtensionToSourceDictionary = new Dictionary<string, Tuple<string, string>>();
                PromptForTSRangeSelectionSources(listReportFileSelections, dictFilenameExtensionToSourceDictionary);

                //loop over the parameter fields again, adding the values they want for each
                foreach (IParameterFieldDefinition pfd in report.ParameterFieldDefinitions)
                {
                    string strRangeLookupFormulaName = "";
                    if (TSRangeParameterInfo.GetTSRangeLookupCriteriaFormulaName(pfd.ParameterFieldName, ref strRangeLookupFormulaName))
                    {
                        IFormulaFieldDefinition ffd = report.GetFormulaFieldDefinition(strRangeLookupFormulaName);
                        string strLookupCriteria = ffd.Text;
                        string strTableFilenameExtension = "";
                        int shTableID = 0;
                        string strKeyName = "";
                        int shKeyNumber = 0;
                        string strDescriptionFieldName = "";

                        if (TSRangeParameterInfo.GetTSRangeLookupCriteria(strLookupCriteria, ref strTableFilenameExtension, ref shTableID, ref strKeyName, ref shKeyNumber, ref strDescriptionFieldName))
                        {
                            shKeyNumber = 0; //nearly all key 0 is what we really want
                            // Keys are upper-cased both when stored and when looked up, so the
                            // extension's case does not matter.
                            if (dictFilenameExtensionToSourceDictionary.ContainsKey(strTableFilenameExtension.ToUpper()))
                            {
                                Tuple<string, string> tplFilenameSourceComplex = dictFilenameExtensionToSourceDictionary[strTableFilenameExtension.ToUpper()];
                                string strDirectory = tplFilenameSourceComplex.Item1;
                                string strFilename = tplFilenameSourceComplex.Item2;
                                //get all the rows and stuff them into the name/value dictionary pair list collection
                                IEnumerable<SelectionItem> siSelections = GetRangeSelections(strDirectory, strFilename, (short)shTableID, strKeyName, (short)shKeyNumber, strDescriptionFieldName).Select(s => new SelectionItem { ID = s[0], Description = s[1] });

                                //current values for this range parameter field (if any)
                                IEnumerable<string> currentValues = pfd.CurrentValuesAsStrings;

                                //show the list items window to gather the user's desires
                                using (SelectListItemsWindowViewModel viewModel = new SelectListItemsWindowViewModel(Strings.SelectRangesWindowTitle, pfd.PromptText.Replace(TSRangeParameterInfo.TSRangeParameterNamePrefix, ""), siSelections, currentValues))
                                {
                                    SelectListItemsWindow selectListItemsWindow = new SelectListItemsWindow(viewModel);
                                    bool? bResult = selectListItemsWindow.ShowDialog();
                                    // The parameter's values change only when the dialog returns
                                    // true; cancelling keeps its current values.
                                    if (bResult.HasValue && bResult.Value == true)
                                    {
                                        pfd.CurrentValuesAsStrings = viewModel.SelectedItemValues;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Private Properties

        /// <summary>
        /// Created on first use from the current culture's LCID and then cached, so later changes
        /// to the thread's culture do not affect ToTitleCase in this instance.
        /// </summary>
        private System.Globalization.CultureInfo CultureInfo
        {
            get
            {
                if (_oCultureInfo == null)
                     _oCultureInfo = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.LCID);

                return _oCultureInfo;
            }
        }

        /// <summary>
        /// Created on first use and then reused by the lookups in GetFileRequestSpecFromExtension.
        /// </summary>
        private FileLocationServices FileLocationServices
        {
          get{ 
            if (_oFileLocationServices == null)                     
              _oFileLocationServices = new FileLocationServices();
		  return _oFileLocationServices;
          }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// Keeps one HelpProvider for its whole lifetime and opens a page of a help file through it,
    /// passing null as the first argument.
    /// </summary>
    public class WindowsHelp
    {
        private HelpProvider helpProvider;
        public WindowsHelp()
        {
            helpProvider = new HelpProvider();
        }

        public void ShowHelp(string helpFile, string helpPage)
        {
            helpProvider.ShowHelpPage(null, helpFile, helpPage);
        }
    }
}
