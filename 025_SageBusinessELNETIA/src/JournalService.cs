/*
 * Collects an optional header and footer plus an ordered list of column sections, and renders them
 * to a printer, to a PDF file or to a fixed-width text file. Print hooks OnBeginPrint and
 * OnPrintPage into a PrintDocument. Each page places the header at the top margin and the footer
 * at the bottom, then fills the space between with body sections. It resumes from _currentSection
 * and _currentRowIndex, where the previous page stopped. SaveToFile picks the output from the file
 * extension, and the PDF path reuses Print through a print driver. _pageNumber is set by both
 * paths and replaces "#PageNumber#" in any text.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using Sage.Diagnostics;
using Sage.LinkedSourceCodeFiles;
using CDIntf;

using Sage.Formatting;
using Sage.Formatting.Formatters;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Summary description for JournalService.
    /// </summary>
    public sealed class JournalService : IJournalService
    {
        /// <summary>
        /// Sequential layout with Pack=1 so the native xpf_font_ts_default call can fill it by
        /// position. Field order, types and fixed sizes must stay as they are, or the native write
        /// lands in the wrong fields. OnPrintPage reads only face_name, point_size and modifiers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        private struct font_spec
        {
            private short originating_os;
            private short os_version;

            /// <summary>
            /// Marshalled as an inline 32-character buffer rather than a pointer, so a longer face
            /// name cannot be held.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst=32)]
            public string face_name;

            public short point_size;
            public short point_width;
            public short baseline;
            public short char_set;
            public short ave_width;
            public short attributes;
            public short modifiers;

            /// <summary>
            /// These fixed inline arrays keep their space in the native layout, and color after
            /// them depends on their sizes.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=4, ArraySubType=UnmanagedType.I2)]
            private short[] user_data;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst=2, ArraySubType=UnmanagedType.I2)]
            private short[] filler;
            private int color;
        };

        /// <summary>
        /// Chooses which text a row draws. Heading is a section's first heading, and
        /// ContinueHeading is drawn instead when a section resumes on a new page. Row reads body
        /// cells at a given index.
        /// </summary>
        private enum RowType 
        {
            Heading,
            ContinueHeading,
            Row
        }

        /*
        ** Returns a font spec with the current default font
        */
        [DllImport("tsCommon.dll", EntryPoint="?xpf_font_ts_default@@YAFPAU_font_spec@@@Z", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
        private static extern int xpf_font_ts_default(ref font_spec font);

        /// <summary>
        /// Header and footer are optional. A null one measures as zero height and draws nothing.
        /// </summary>
        private ISection _header;
        private ISection _footer;
        /// <summary>
        /// Resume point across OnPrintPage calls: the section index, and the row inside it that did
        /// not fit on the last page. OnBeginPrint resets both.
        /// </summary>
        private int _currentSection;
        private int _currentRowIndex;
        /// <summary>
        /// OnPrintPage counts up from 0 so the first page is 1. The text path fixes it at 1.
        /// </summary>
        private int _pageNumber;
        /// <summary>
        /// True once the region being drawn has placed at least one body row. Until then, a row
        /// that does not fit is drawn anyway, so an oversized row cannot cause endless empty pages.
        /// </summary>
        private bool  _printedPortionOfBody;
        private System.Collections.ArrayList _sections = new System.Collections.ArrayList();
        /// <summary>
        /// Used only by the text output, to turn column percentages into character widths.
        /// </summary>
        private int _pageWidthInChars = 80;

        public JournalService()
        {
        }

        /// <summary>
        /// The number of characters that can fit on your page when printing a text file.  Set
        /// this value to less than the size of your report to word wrap your report when printed
        /// as a text file.  DEFAULT = 80
        /// </summary>
        public int PageWidthInCharacters
        {
            set
            {
                // Values below 1 are rejected, so text column widths are computed from a positive
                // page width.
                ArgumentValidator.ValidateMinIntegerValue(value, "PageWidthInCharacters", this.GetType().Name, 1);
                _pageWidthInChars = value;
            }
        }

        /// <summary>
        /// This prints the journal with the settings specified.  
        /// </summary>
        /// <param name="settings">
        /// The printer settings to use to print your report
        /// </param>
        public void Print(PrinterSettings settings)
        {
            // StandardPrintController prints without a progress dialog. doc.Print raises
            // BeginPrint, then PrintPage while HasMorePages is true, then EndPrint, all before it
            // returns.
            ArgumentValidator.ValidateNonNullReference(settings, "settings", this.GetType().Name);
            try
            {
                PrintDocument doc = new PrintDocument();
                doc.PrintController = new StandardPrintController();
                doc.PrinterSettings = settings;
                doc.BeginPrint += new PrintEventHandler(OnBeginPrint);
                doc.PrintPage += new PrintPageEventHandler(OnPrintPage);
                doc.EndPrint += new PrintEventHandler(OnEndPrint);

                doc.Print();
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                // A bare throw rethrows the exception with its stack unchanged after it is logged.
                throw;
            }
        }

        /// <summary>
        /// This will save the journal to a file.  The path can include the following extensions (and their respective
        /// file types): .PDF and .TXT.  If the file specified by the path exists a sequence number will be added to 
        /// path making this new path the one that gets returned by this method.  The unique file number is the 
        /// responsibility of whatever component created this journal. 
        /// </summary>
        /// <param name="path">
        /// The path to the file.  The file extension must match one of the file types supported.
        /// </param>
        /// <param name="renameWhenInUse">
        /// Allow the file name to be renamed if the file name already exist and the file is being used.
        /// </param>
        public string SaveToFile(string path, bool renameWhenInUse)
        {
            string savedPath;

            try
            {
                ArgumentValidator.ValidateNonEmptyString(path, "path", this.GetType().Name);
                // This runs first, so the returned path may differ from the one passed in if the
                // file was locked and renaming is allowed.
                path = GetFileName(path, renameWhenInUse);

                // The dot is trimmed and case ignored, so "report.Pdf" gives "PDF". A path without
                // an extension gives an empty string and reaches the default case.
                string extension = Path.GetExtension(path).TrimStart(new char[] {'.'} );
                string upper = extension.ToUpper();

                switch (upper)
                {
                    case "PDF":
                        GeneratePDFFile(path);
                        break;
                    case "TXT":
                        GenerateTextFile(path);
                        break;
                    default:
                        // An unsupported extension throws only after GetFileName has already
                        // checked the file and possibly chosen a new name.
                        throw new ApplicationException("Invalid file type");
                }
            
                // Returns the path actually written, which callers need when a sequence number was
                // added.
                savedPath = path;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }

            return savedPath;
        }

        /// <summary>
        /// This will add a header for printing reports and creating text files
        /// </summary>
        /// <param name="header">
        /// The header (first section to print, last section to print when generating a text file)
        /// </param>
        public void AddHeader(ISection header)
        {
            ArgumentValidator.ValidateNonNullReference(header, "header", this.GetType().Name);
            _header = header;
        }

        /// <summary>
        /// This will add a footer for printing reports and creating text files
        /// </summary>
        /// <param name="footer">
        /// The footer (last section to print, first section to print when generating a text file)
        /// </param>
        public void AddFooter(ISection footer)
        {
            ArgumentValidator.ValidateNonNullReference(footer, "footer", this.GetType().Name);
            _footer = footer;
        }
        
        /// <summary>
        /// This will add a section for printing reports and creating text files
        /// </summary>
        /// <param name="section">
        /// The section to be added to the journal.  It will be added to the end of the journal.
        /// </param>
        public void AddSection(ISection section)
        {
            ArgumentValidator.ValidateNonNullReference(section, "section", this.GetType().Name);
            _sections.Add(section);
        }

        /// <summary>
        /// Tests whether an existing file is locked by opening it exclusively with FileShare.None.
        /// If the open succeeds, the path is kept and the file is later overwritten. A path that
        /// does not exist is returned unchanged.
        /// </summary>
        private string GetFileName(string path, bool renameWhenInUse)
        {
            try
            {
                if (File.Exists(path))
                {
                    try
                    {
                        FileInfo fileInfo = new FileInfo(path);
                        IDisposable stream = fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
                        // The handle is released right away so the PDF driver or StreamWriter can
                        // open the file afterwards.
                        stream.Dispose();
                    }
                    catch(IOException)
                    {
                        // An IOException here is taken to mean the file is in use. The path is
                        // renamed or the exception is rethrown, depending on the flag.
                        if (renameWhenInUse)
                        {
                            path = NewUniquePath(path);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
                
                return path;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Adds " n" before the extension, starting at 1, until no file of that name exists. For
        /// example, with "C:\out\journal.txt" and an existing "C:\out\journal 1.txt", it returns
        /// "C:\out\journal 2.txt". Only existence is checked, not locking.
        /// </summary>
        public string NewUniquePath(string path)
        {
            try
            {
                string directory = GetDirectory(path);
                string filename = Path.GetFileNameWithoutExtension(path);
                string extension = Path.GetExtension(path);
                string newPath = string.Empty;
                int sequence = 1;

                do
                {
                    newPath = string.Format("{0}{1} {2}{3}", directory, filename, sequence.ToString(), extension);
                    sequence++;
                }
            
                while (File.Exists(newPath));

                return newPath;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        private string GetDirectory(string path)
        {
            try
            {
                // Adds a separator when the directory lacks one, so NewUniquePath can join
                // directory and file name by plain formatting. For example, "C:\out\a.txt" gives
                // "C:\out" and then "C:\out\".
                string directory = Path.GetDirectoryName(path);

                if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()) && 
                    !directory.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    directory = string.Format("{0}{1}", directory, Path.DirectorySeparatorChar.ToString());
                }

                return directory;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }

        }

        private void GeneratePDFFile(string path)
        {
            try
            {
                // Sets the PDF driver to write straight to path without prompting, then prints
                // through the normal Print path to the printer of that driver name. The PDF
                // therefore uses the same page layout as a paper print.
                CDIntfControl driver = new CDIntfControl();
                driver.DriverInit(SagePdf.PdfPrintDriverName);
                driver.EnablePrinter(SagePdf.PdfCompanyName, SagePdf.PdfActivationCode);
                driver.FileNameOptions = (acFileNameOptions)(SagePdf.NoPrompt | SagePdf.UseFileName | SagePdf.EmbedFonts);
                driver.DefaultFileName = path;

                PrinterSettings settings = new PrinterSettings();
                settings.PrinterName = SagePdf.PdfPrintDriverName;
                this.Print(settings);

                // FileNameOptions is cleared after printing so later jobs on the driver do not
                // keep writing to this path.
                driver.FileNameOptions =  0;//Reset driver

                driver.DriverEnd();
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        private void GenerateTextFile(string path)
        {
            try
            {
                // A text file has no pages, so every "#PageNumber#" is written as 1.
                _pageNumber = 1;

                using(StreamWriter writer = new StreamWriter(path))
                {
                    // The header is written first, then the sections in the order they were added.
                    // The using block closes the file even when writing throws.
                    WriteTextSection(_header, writer);
                    WriteTextSections(writer);
                }
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        private void WriteTextSections(StreamWriter writer)
        {
            try
            {
                for (int i = 0; i < _sections.Count; i++)
                {
                    ISection section = (ISection)_sections[i];
                    WriteTextSection(section, writer);
                }
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes the heading row, then body rows for as long as any column still has a cell at
        /// that index. A column with fewer cells contributes empty text to the later rows.
        /// </summary>
        private void WriteTextSection(ISection section, StreamWriter writer)
        {
            try
            {
                if (section == null)
                {
                    return;
                }

                IColumnCollection columns = section.Columns;
                //handle heading
                WriteTextRow(columns, 0, RowType.Heading, writer);

                //handle rows
                int index = 0;
                bool textExists = DoesTextExistForRow(columns, index);
                while (textExists)
                {
                    WriteTextRow(columns, index, RowType.Row, writer);
                    textExists = DoesTextExistForRow(columns, ++index);
                }
            }

            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }            
        }

        /// <summary>
        /// Builds one text line from all columns. Every column except the last is padded to its
        /// character width by WriteTextCell. The last column is written unpadded with WriteLine,
        /// which ends the line.
        /// </summary>
        private void WriteTextRow(IColumnCollection columns, int currentRow, RowType type, StreamWriter writer)
        {
            try
            {
                float columnOverlap = 0;
                bool wroteAColumn = false;
                for (int j = 0; j < columns.Count; j++)
                {
                    Column column = (Column)columns[j];
                    bool isLastColumn = false;
                    if (j == (columns.Count - 1))
                    {
                        isLastColumn = true;
                    }

                    string text = string.Empty;

                    switch (type)
                    {
                        case RowType.Heading:
                            text = column.GetHeading().Text;
                            break;
                        case RowType.Row:
                            if (currentRow < column.Cells.Count)
                            {
                                text = column.Cells[currentRow].Text;
                            }
                            break;
                    }

                    text = ReplaceSpecialStrings(text);

                    if (isLastColumn)
                    {
                        // A newline is written when the last column has text or an earlier column
                        // wrote something. A row with every column empty, such as a section
                        // without headings, produces no line at all.
                        if ((text != string.Empty) | wroteAColumn)
                        {
                            writer.WriteLine(text);
                        }
                    }
                    else
                    {
                        // An empty column before the last writes nothing, not even padding.
                        if (text != string.Empty)
                        {
                            WriteTextCell(text, ref columnOverlap, column, writer);
                            wroteAColumn = true;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// A column's width in characters is page width × percentage / 100, minus any overflow
        /// carried in from the previous cell. For example, at 80 characters and 25% the width is
        /// 20, so "Amount" (6 characters) gets 14 spaces and the overlap resets to 0. A
        /// 26-character text gets no padding and sets the overlap to 6, so a following 20-character
        /// column shrinks to 14.
        /// </summary>
        private void WriteTextCell(string text, ref float columnOverlap, Column column, StreamWriter writer)
        {
            try
            {
                StringBuilder builder = new StringBuilder(text);
                float columnSize = _pageWidthInChars * (column.Percentage/100);
                columnSize -= columnOverlap;

                if (text.Length < columnSize)
                {
                    float padding = columnSize - text.Length;
                    // Inserts the padding as (int)padding copies of a space at the end. A
                    // fractional width rounds the padding down.
                    builder.Insert(builder.Length, " ", (int)padding);
                    columnOverlap = 0;
                }
            
                // When the length exactly equals columnSize, neither branch runs and columnOverlap
                // keeps its incoming value.
                if (text.Length > columnSize)
                {
                    columnOverlap = text.Length - columnSize;
                }

                writer.Write(builder.ToString());
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// The row loops in the text, measuring and printing paths all stop here. A row exists
        /// while at least one column has a cell at that index, so the longest column sets the row
        /// count. A section with no columns has no rows.
        /// </summary>
        private bool DoesTextExistForRow(IColumnCollection columns, int index)
        {
            try
            {
                bool textExists = false;

                for (int i = 0; i < columns.Count; i++)
                {
                    Column column = (Column)columns[i];

                    if (index < column.Cells.Count)
                    {
                        textExists = true;
                        break;
                    }
                }

                return textExists;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Replaces every "#PageNumber#" with the current _pageNumber. While printing, that is
        /// already the number of the page being drawn, because OnPrintPage increments it before
        /// drawing.
        /// </summary>
        private string ReplaceSpecialStrings(string text)
        {
            try
            {
                string pageNumber = text.Replace("#PageNumber#", _pageNumber.ToString());
                return pageNumber;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }
        #region Print File
        private void OnBeginPrint(object sender, PrintEventArgs eventArgs)
        {
            try
            {
                // Each print job, including the one run for a PDF, starts again from the first
                // section and row 0, with page numbering from 0.
                _currentSection = 0;
                _currentRowIndex = 0;
                _pageNumber = 0;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Lays out one page: measure header and footer, draw the header, fill the body from the
        /// resume point, draw the footer, then set HasMorePages.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs eventArgs)
        {
            try
            {
                // Inches are used so MarginBounds, which is in hundredths of an inch, converts by
                // dividing by 100. For example, a margin width of 650 gives 6.5 inches.
                eventArgs.Graphics.PageUnit = GraphicsUnit.Inch;
                font_spec font = new font_spec();
                JournalService.xpf_font_ts_default(ref font);
                // If the native default font has no face name or zero size, Courier New 12 point
                // regular is used instead.
                if (font.face_name == string.Empty || font.point_size == 0)
                {
                    font.face_name = "Courier New";
                    font.point_size = 12;
                    font.modifiers = 0;
                }
                // point_size is used as the em size in points, and the native modifier bits become
                // the base style that FormatFont adds to.
                Font f = new Font(font.face_name, font.point_size, this.TranslateToFontStyle(font.modifiers));

                float pageWidth = eventArgs.MarginBounds.Width / 100f;
                float pageHeight = eventArgs.MarginBounds.Height / 100f;
                float leftSide = eventArgs.MarginBounds.Left / 100f;
                float top = eventArgs.MarginBounds.Top / 100f;
                float bottom = eventArgs.MarginBounds.Bottom / 100f;

                // Header and footer are measured whole because they are redrawn in full on every
                // page and never split. The body gets whatever height is left.
                SizeF headerSize = GetSectionSize(eventArgs.Graphics, f, pageWidth, _header);
                SizeF footerSize = GetSectionSize(eventArgs.Graphics, f, pageWidth, _footer);

                SizeF bodySize = new SizeF(pageWidth, pageHeight - headerSize.Height - footerSize.Height);
                bool headerDoesNotFit =false;
                bool footerDoesNotFit = false;

                // A header taller than the page ends the job after this page, once the header is
                // drawn. If only header and footer together are too tall, the footer flag is set
                // instead. The else-if sets at most one flag.
                if (headerSize.Height > pageHeight)
                {
                    headerDoesNotFit = true;
                }
                else if (footerSize.Height + headerSize.Height > pageHeight)
                {
                    footerDoesNotFit = true;
                }
                
                PointF headerTopLeft = new PointF(leftSide, top);
                PointF bodyTopLeft = new PointF(leftSide, top + headerSize.Height);
                float tempBottom = bottom - footerSize.Height;
                // Places the footer so its bottom edge sits on the bottom margin.
                PointF footerTopLeft = new PointF(leftSide, tempBottom);

                // The page number is incremented before anything is drawn, so "#PageNumber#" in
                // the header, body and footer all show this page.
                _pageNumber = _pageNumber + 1;

                // Header and footer start at row 0 on every page, so their headings always draw. A
                // local row counter keeps _currentRowIndex for the body alone.
                int dummyInt1 = 0;
                // Reset before the header, the body and the footer, so the first row of each
                // region is drawn even when it does not fit.
                _printedPortionOfBody = false;
                PrintSection(eventArgs.Graphics, f, ref headerTopLeft, ref headerSize, _header, ref dummyInt1);

                if (headerDoesNotFit)
                {
                    eventArgs.HasMorePages = false;
                    return;
                }
                
                _printedPortionOfBody = false;
                bool sectionsPrinted = PrintSections(eventArgs.Graphics, f, bodyTopLeft, bodySize);

                int dummyInt2 = 0;
                _printedPortionOfBody = false;
                PrintSection(eventArgs.Graphics, f, ref footerTopLeft, ref footerSize, _footer, ref dummyInt2);
                if (footerDoesNotFit)
                {
                    eventArgs.HasMorePages = false;
                    return;
                }
                
                // More pages follow only when PrintSections stopped at a row that did not fit.
                if(sectionsPrinted)
                {
                    eventArgs.HasMorePages = true;
                }
                else
                {
                    eventArgs.HasMorePages = false;
                }
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Maps bits of the native modifiers to styles as the code tests them: 1 Bold, 2 Underline,
        /// 4 Italic, 8 Strikeout. Any other bits are ignored. For example, 5 gives Bold | Italic.
        /// </summary>
        private FontStyle TranslateToFontStyle(int xpf_modifier)
        {
            FontStyle fontStyle =  FontStyle.Regular;

            if ((xpf_modifier & 1) == 1)
            {
                fontStyle |= FontStyle.Bold;
            }
            
            if ((xpf_modifier & 4) == 4)
            {
                fontStyle |= FontStyle.Italic;
            }

            if ((xpf_modifier & 2) == 2)
            {
                fontStyle |= FontStyle.Underline;
            }

            if ((xpf_modifier & 8) == 8)
            {
                fontStyle |= FontStyle.Strikeout;
            }

            return fontStyle;
        }

        /// <summary>
        /// Adds the heading height and every body row height, using the same row walk as the print
        /// path. A null section is 0 × 0, which lets OnPrintPage treat a missing header or footer
        /// as taking no space.
        /// </summary>
        private SizeF GetSectionSize(Graphics graphics, Font font, float width, ISection section)
        {
            try
            {
                if (section == null)
                {
                    return new SizeF(0, 0);
                }

                float height = 0;
                int index = 0;
                IColumnCollection columns = section.Columns;
                //get heading height
                height += GetRowHeight(graphics, font, columns, 0, RowType.Heading, width);
                
                //get rows height
                bool textExists = DoesTextExistForRow(columns, index);
                while (textExists)
                {
                    height += GetRowHeight(graphics, font, columns, index, RowType.Row, width);
                    textExists = DoesTextExistForRow(columns, ++index);
                }

                SizeF size = new SizeF(width, height);

                return size;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// A row is as tall as its tallest cell. Each cell is measured with its own bold, italic or
        /// underline added to the font, wrapped at its column width. For example, a 6.5 inch width
        /// and a 50% column wrap at 3.25 inches.
        /// </summary>
        private float GetRowHeight(Graphics graphics, Font font, IColumnCollection columns, int currentRow, RowType type, float width)
        {
            try
            {
                float height = 0;
                
                for (int j = 0; j < columns.Count; j++)
                {
                    Column column = (Column)columns[j];
                    string text = string.Empty;
                    // Columns with no cell at this row keep this default format and are measured
                    // as empty text.
                    JournalStringFormat format = new JournalStringFormat();

                    switch (type)
                    {
                        case RowType.Heading:
                            text = column.GetHeading().Text;
                            format = column.GetHeading().Format;
                            break;
                        case RowType.ContinueHeading:
                            text = column.GetContinueHeading().Text;
                            format = column.GetHeading().Format;
                            break;
                        case RowType.Row:
                            if (currentRow < column.Cells.Count)
                            {
                                text = column.Cells[currentRow].Text;
                                format = column.Cells[currentRow].Format;
                            }
                            break;
                    }

                    // Special strings are replaced before measuring, so the height matches the
                    // text PrintRow will draw.
                    text = ReplaceSpecialStrings(text);

                    Font modifiedFont = FormatFont(font, format);

                    float boundsWidth = width * (column.Percentage/100);
                    SizeF size = graphics.MeasureString(text, modifiedFont, (int)boundsWidth);

                    if (size.Height > height)
                    {
                        height = size.Height;
                    }
                }

                return height;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }
		
        /// <summary>
        /// Prints sections from the saved resume point forward. topLeft and size arrive by value
        /// but go to PrintSection by ref, so position and remaining height carry from one section
        /// to the next on this page. _currentRowIndex is shared by ref, so a section stopped
        /// mid-way records its next row.
        /// </summary>
        private bool PrintSections(Graphics graphics, Font font, PointF topLeft, SizeF size)
        {
            try
            {
                bool overflow = false;
                int i = 0;
                for (i = _currentSection; i < _sections.Count; i++)
                {
                    ISection section = (ISection)_sections[i];
                    overflow = PrintSection(graphics, font, ref topLeft, ref size, section, ref _currentRowIndex);
                    if (overflow)
                    {
                        break;
                    }
                }
                // The section index is saved only on overflow. When every section finishes, the
                // method returns false and OnPrintPage ends the job.
                if (overflow)
                {
                    _currentSection = i;
                }
                return overflow;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns true when the page ran out before the section finished, leaving currentRow at
        /// the first row not drawn. A section starting at row 0 gets its heading, and a resumed one
        /// gets its continue heading.
        /// </summary>
        private bool PrintSection(Graphics graphics, Font font, ref PointF topLeft, ref SizeF size, ISection section, ref int currentRow)
        {
            try
            {
                if (section == null)
                {
                    return false;
                }

                IColumnCollection columns = section.Columns;
                bool rowPrinted = true;

                //print heading
                if (currentRow == 0)
                {
                    rowPrinted = PrintColumnHeadings(graphics, font, columns, 
                        RowType.Heading, ref topLeft, ref size);
                }
                else
                {
                    rowPrinted = PrintColumnHeadings(graphics, font, columns, 
                        RowType.ContinueHeading, ref topLeft, ref size);
                }

                // If the heading does not fit and body rows are already on this page, the section
                // moves to the next page. If nothing has been drawn yet, drawing continues without
                // the heading.
                if (!rowPrinted && _printedPortionOfBody)
                {
                    return !rowPrinted;
                }

                //print rows
                bool textExists = DoesTextExistForRow(columns, currentRow);
                while (textExists)
                {
                    rowPrinted = this.IsThereRoomOnThePage(graphics, font, columns, currentRow, RowType.Row, size);
                    // A row is drawn if it fits, or if it is the first body row in this region.
                    // Otherwise the section stops here and reports overflow.
                    if ((rowPrinted)||(!_printedPortionOfBody))
                    {
                        PrintRow(graphics, font, columns, currentRow, RowType.Row, ref topLeft, ref size);
                        textExists = DoesTextExistForRow(columns, ++currentRow);
                        _printedPortionOfBody = true;
                    }
                    else
                    {
                        return !rowPrinted;
                    }
                }

                // Reset so the next section sharing this counter starts at row 0 with its heading.
                currentRow = 0;
                return false;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        private bool PrintColumnHeadings(Graphics graphics, Font font, IColumnCollection columns, 
            RowType type, ref PointF topLeft, ref SizeF size)
        {
            try
            {
                // Headings always use row index 0. The heading is drawn only if it fits, and the
                // result tells PrintSection whether it was drawn.
                bool rowPrinted = this.IsThereRoomOnThePage(graphics, font, columns, 0, type, size);
                if (rowPrinted)
                {
                    PrintRow(graphics, font, columns, 0, type, ref topLeft, ref size);
                }

                return rowPrinted;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }
		
        private bool IsThereRoomOnThePage(Graphics graphics, Font font, IColumnCollection columns, int currentRow, RowType type, SizeF size)
        {
            try
            {
                float height = GetRowHeight(graphics, font, columns, currentRow, type, size.Width);

                // A row whose height exactly equals the remaining height still counts as fitting.
                if (size.Height >= height)
                {
                    return true;
                }

                return false;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Draws each column's text in a rectangle starting at the running x position, with the
        /// full column width and the measured height. For example, three columns of 20/30/50% on
        /// 6.5 inches start at x offsets 0, 1.3 and 3.25. Afterwards x returns to the left edge, y
        /// moves down by the tallest cell, and the remaining height shrinks by the same amount.
        /// These changes reach the caller through the ref parameters.
        /// </summary>
        private void PrintRow(Graphics graphics, Font font, IColumnCollection columns, int currentRow, RowType type, ref PointF colTopLeft, ref SizeF size)
        {
            try
            {
                float greatestHeight = 0;
                float originalX = colTopLeft.X;
                
                for (int j = 0; j < columns.Count; j++)
                {
                    Column column = (Column)columns[j];
                    string text = string.Empty;
                    JournalStringFormat format = new JournalStringFormat();
                    
                    switch (type)
                    {
                        case RowType.Heading:
                            text = column.GetHeading().Text;
                            format = column.GetHeading().Format;
                            break;
                        case RowType.ContinueHeading:
                            text = column.GetContinueHeading().Text;
                            format = column.GetContinueHeading().Format;
                            break;
                        case RowType.Row:
                            if (currentRow < column.Cells.Count)
                            {
                                text = column.Cells[currentRow].Text;
                                format = column.Cells[currentRow].Format;
                            }
                            break;
                    }

                    text = ReplaceSpecialStrings(text);

                    Font modifiedFont = FormatFont(font, format);

                    float columnWidth = size.Width * (column.Percentage/100);
                    SizeF boundsSize = graphics.MeasureString(text, modifiedFont, (int)columnWidth);
                    // The measured width is replaced by the full column width, so alignment in
                    // format.Format works across the whole column.
                    boundsSize.Width = columnWidth;
                    RectangleF bounds = new RectangleF(colTopLeft, boundsSize);
                    
                    // format.Format supplies the alignment and wrapping for this cell.
                    graphics.DrawString(text, modifiedFont, Brushes.Black, bounds, format.Format);

                    colTopLeft.X = colTopLeft.X + columnWidth;	

                    if (boundsSize.Height > greatestHeight)
                    {
                        greatestHeight = boundsSize.Height;
                    }
                }

                colTopLeft.X = originalX;
                colTopLeft.Y = colTopLeft.Y + greatestHeight;
                size.Height = size.Height - greatestHeight;

            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        private Font FormatFont(Font font, JournalStringFormat format)
        {
            try
            {
                // Styles are only added on top of the base font's style, never removed. A bold
                // base font stays bold even when the format's Bold is false.
                FontStyle fontStyle = font.Style;

                if (format.Bold)
                {
                    fontStyle |= FontStyle.Bold;
                }

                if (format.Italics)
                {
                    fontStyle |= FontStyle.Italic;
                }

                if (format.Underline)
                {
                    fontStyle |= FontStyle.Underline;
                }

                Font newFont = new Font(font.FontFamily, font.Size, fontStyle);

                return newFont;
            }
            catch(Exception e)
            {
                ErrorTrace.WriteLine(this, e.Message);
                throw;
            }
        }

        /// <summary>
        /// Nothing runs when the job ends. The resume fields keep their values until the next
        /// OnBeginPrint resets them.
        /// </summary>
        private void OnEndPrint(object sender, PrintEventArgs eventArgs)
        {
        }
        #endregion
    }
}
