/*
 * Runs a throughput tester for one existing file. The form collects the file, access and share
 * modes, block size and cache setting, then either does a single-byte read or rewrite on the UI
 * thread, or starts one of two background workers that loop over the whole file and report rates.
 * Each worker gets a ThreadParameters snapshot and sends one ThreadResponse per full pass through
 * ReportProgress; the progress handlers fold it into the min and max fields before UpdateStats
 * fills the text boxes. The Start buttons' captions double as the running flag that
 * SetControlState reads, so a caption must change before SetControlState runs. Separately, a
 * one-second timer samples a network performance counter for the chosen interface and tracks its
 * own minimum and maximum.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;


namespace FileShareMonitor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Not a named FileOptions member; the cast lets it be OR-ed into the options passed to
        /// FileStream when the cache is disabled.
        /// </summary>
        private const FileOptions FileFlagNoBuffering = (FileOptions)0x20000000;
        /// <summary>
        /// Sentinels: MaxValue for minimums and MinValue for maximums mean no sample yet, so the
        /// first reading replaces both, and the display code skips any box whose field is still at
        /// its sentinel.
        /// </summary>
        private double MinReadRate = Double.MaxValue;
        private double MaxReadRate = Double.MinValue;
        private double MinWriteRate = Double.MaxValue;
        private double MaxWriteRate = Double.MinValue;
        private float MinNetworkRate = Single.MaxValue;
        private float MaxNetworkRate = Single.MinValue;

        public Form1()
        {
            InitializeComponent();

            // The access, share and interface lists are filled before the saved settings are
            // restored, because assigning SelectedItem only selects an entry already in the list.
            foreach (string accessMode in Enum.GetNames(typeof(FileAccess)))
            {
                this.AccessMode.Items.Add(accessMode);
            }

            foreach (string shareMode in Enum.GetNames(typeof(FileShare)))
            {
                this.ShareMode.Items.Add(shareMode);
            }

            // The instance names of the counter's category become the interface choices; the
            // counter's own InstanceName is replaced once one is chosen.
            var category = new PerformanceCounterCategory(this.Network.CategoryName, this.Network.MachineName);
            foreach (var instance in category.GetInstanceNames())
            {
                this.Interfaces.Items.Add(instance);
            }

            this.FileName.Text = Properties.Settings.Default.FileName;
            this.AccessMode.SelectedItem = Properties.Settings.Default.AccessMode;
            this.ShareMode.SelectedItem = Properties.Settings.Default.ShareMode;
            this.BlockSize.Value = Properties.Settings.Default.BlockSize;
            this.DisableCache.Checked = Properties.Settings.Default.DisableCache;

            // restore network interface setting
            this.Interfaces.SelectedItem = Properties.Settings.Default.Interface;

            // When the saved interface matches a listed instance, the assignment above raises
            // SelectedIndexChanged, which starts the network timer; otherwise the timer stays
            // stopped until the user picks one. This runs last so the enabled states reflect the
            // restored file and access mode.
            this.SetControlState();
        }

        /// <summary>
        /// Stores the file test inputs when a continuous run starts; the interface choice is saved
        /// separately whenever it changes.
        /// </summary>
        private void SaveSettings()
        {
            var settings = Properties.Settings.Default;
            settings.FileName = this.FileName.Text ;
            settings.AccessMode = this.AccessMode.SelectedItem as string;
            settings.ShareMode = this.ShareMode.SelectedItem as string;
            settings.BlockSize = this.BlockSize.Value;
            settings.DisableCache = this.DisableCache.Checked;
            settings.Save();
        }

        private void SetControlState()
        {
            var isValidFile = this.ValidFile();
            // A caption starting with Stop means that worker is running. All inputs are then
            // locked, but the Start buttons are left as the click handlers set them.
            if (!this.StartContRead.Text.StartsWith("Stop") && !this.StartContWrite.Text.StartsWith("Stop"))
            {
                this.FileName.Enabled = true;
                this.AccessMode.Enabled = this.ShareMode.Enabled = this.BlockSize.Enabled = this.DisableCache.Enabled = isValidFile;
                // Enum.GetNames lists FileAccess by value, so index 0 is Read, 1 is Write and 2 is
                // ReadWrite; reading is allowed only for Read or ReadWrite.
                this.StartContRead.Enabled = this.ReadOne.Enabled = isValidFile && (this.AccessMode.SelectedIndex == 0 || this.AccessMode.SelectedIndex == 2);
                // Rewriting reads each block before writing it back, so it needs ReadWrite.
                this.StartContWrite.Enabled = this.WriteOne.Enabled = isValidFile && this.AccessMode.SelectedIndex == 2;
            }
            else
            {
                this.FileName.Enabled = false;
                this.AccessMode.Enabled = false;
                this.ShareMode.Enabled = false;
                this.ReadOne.Enabled = false;
                this.WriteOne.Enabled = false;
                this.BlockSize.Enabled = false;
                this.DisableCache.Enabled = false;
            }
        }

        /// <summary>
        /// Any exception from the path check counts as not valid, so a malformed path just disables
        /// the controls.
        /// </summary>
        private bool ValidFile()
        {
            try
            {
                return File.Exists(this.FileName.Text);
            }
            catch
            {
                return false;
            }
        }

        private void FileName_TextChanged(object sender, EventArgs e)
        {
            this.SetControlState();
        }

        private void AccessMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetControlState();
        }

        private void ShareMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetControlState();
        }

        private void StartContRead_Click(object sender, EventArgs e)
        {
            // The caption is the toggle: Start begins a run, and anything else requests
            // cancellation.
            if (this.StartContRead.Text.StartsWith("Start"))
            {
                this.StartContRead.Text = "Stop Continuous &Reading";
                // SetControlState leaves the Start buttons alone while a run is active, so the
                // other Start button is disabled here.
                this.StartContWrite.Enabled = false;
                this.SetControlState();
                this.SaveSettings();
                // All sentinels are reset, including the network ones, so the next timer tick also
                // starts a fresh minimum and maximum.
                this.MinReadRate = double.MaxValue;
                this.MaxReadRate = double.MinValue;
                this.MinWriteRate = double.MaxValue;
                this.MaxWriteRate = double.MinValue;
                this.MinNetworkRate = Single.MaxValue;
                this.MaxNetworkRate = Single.MinValue;
                // Passing zero for both rates blanks all six rate boxes.
                this.UpdateStats(0,0);
                // BlockSize is in KB: 256 becomes 262,144 bytes, and the 65,536 maximum gives
                // 67,108,864, which still fits an int.
                this.ReadThread.RunWorkerAsync(new ThreadParameters(
                    this.FileName.Text,
                    (FileAccess)Enum.Parse(typeof(FileAccess), this.AccessMode.SelectedItem as string),
                    (FileShare)Enum.Parse(typeof(FileShare), this.ShareMode.SelectedItem as string),
                    Convert.ToInt32((this.BlockSize.Value * 1024)),
                    this.DisableCache.Checked
                ));
            }
            else
            {
                // The button stays disabled until RunWorkerCompleted restores the caption and
                // SetControlState re-enables it.
                this.StartContRead.Enabled = false;
                this.ReadThread.CancelAsync();
            }
        }

        /// <summary>
        /// Mirrors StartContRead_Click for the rewrite worker, with the roles of the two Start
        /// buttons swapped.
        /// </summary>
        private void StartContWrite_Click(object sender, EventArgs e)
        {
            if (this.StartContWrite.Text.StartsWith("Start"))
            {
                this.StartContWrite.Text = "Stop Continuous &Writing";
                this.StartContRead.Enabled = false;
                this.SetControlState();
                this.SaveSettings();
                this.MinReadRate = double.MaxValue;
                this.MaxReadRate = double.MinValue;
                this.MinWriteRate = double.MaxValue;
                this.MaxWriteRate = double.MinValue;
                this.MinNetworkRate = Single.MaxValue;
                this.MaxNetworkRate = Single.MinValue;
                this.UpdateStats(0, 0);
                this.WriteThread.RunWorkerAsync(new ThreadParameters(
                    this.FileName.Text,
                    (FileAccess)Enum.Parse(typeof(FileAccess), this.AccessMode.SelectedItem as string),
                    (FileShare)Enum.Parse(typeof(FileShare), this.ShareMode.SelectedItem as string),
                    Convert.ToInt32((this.BlockSize.Value * 1024)),
                    this.DisableCache.Checked
                ));
            }
            else
            {
                this.StartContWrite.Enabled = false;
                this.WriteThread.CancelAsync();
            }
        }

        /// <summary>
        /// Each pass times a full read of the file, then a read and write-back of every block, and
        /// reports both rates. The loop runs until cancellation or an exception.
        /// </summary>
        private void WriteThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var p = e.Argument as ThreadParameters;
                // The size is read once, so every pass measures against the length the file had
                // when the run started.
                var fileSize = new FileInfo(p.FileName).Length;
                var buffer = new byte[p.BlockSize];

                while (!this.WriteThread.CancellationPending)
                {
                    var readOpts = FileOptions.RandomAccess;
                    if (p.DisableCache)
                    {
                        // With the cache disabled, the read pass also asks for no buffering; the
                        // write pass below uses write-through only.
                        readOpts |= FileFlagNoBuffering | FileOptions.WriteThrough;
                    }

                    var start = DateTime.Now;
                    using (var stream = new FileStream(p.FileName, FileMode.Open, p.AccessMode, p.ShareMode, p.BlockSize, readOpts))
                    {
                        // The loop stops at the recorded size, on cancellation, or after a short
                        // read, which marks the last partial block.
                        while (stream.Position != fileSize && !this.WriteThread.CancellationPending)
                        {
                            var readSize = stream.Read(buffer, 0, p.BlockSize);
                            if (readSize < p.BlockSize)
                                break;
                        }
                    }

                    var timeDiffMs = (DateTime.Now - start).TotalMilliseconds;
                    // Worked value: 10,485,760 bytes in 500 ms gives 10,485,760 / 500 / 1024 =
                    // 20.48.
                    var readRateMBs = Convert.ToDouble(fileSize) / timeDiffMs / (double)1024;

                    var writeOpts = FileOptions.RandomAccess;
                    if (p.DisableCache)
                    {
                        writeOpts |= FileOptions.WriteThrough;
                    }

                    start = DateTime.Now;
                    using (var stream = new FileStream(p.FileName, FileMode.Open, p.AccessMode, p.ShareMode, p.BlockSize, writeOpts))
                    {
                        while (stream.Position != fileSize && !this.WriteThread.CancellationPending)
                        {
                            var readSize = stream.Read(buffer, 0, p.BlockSize);
                            // Stepping back by the count just read makes the write overwrite the
                            // same bytes, so the content is unchanged and the position ends after
                            // the block.
                            stream.Position -= readSize;
                            stream.Write(buffer, 0, readSize);
                            if (readSize < p.BlockSize)
                                break;
                        }
                    }

                    timeDiffMs = (DateTime.Now - start).TotalMilliseconds;
                    var writeRateMBs = Convert.ToDouble(fileSize) / timeDiffMs / (double)1024;

                    // A pass cut short by cancellation still computes rates, but they are not
                    // reported because they cover only part of the file.
                    if (!this.WriteThread.CancellationPending)
                    {
                        this.WriteThread.ReportProgress(0, new ThreadResponse(
                        readRateMBs,
                        writeRateMBs
                        ));
                    }
                }
            }
            catch (Exception ex)
            {
                // The log file is overwritten with the last exception, which is then sent as
                // progress for the UI thread to show. The worker ends here because the catch sits
                // outside the loop.
                File.WriteAllText(Application.ProductName + ".log", ex.ToString());
                this.WriteThread.ReportProgress(0, ex);
            }
        }

        private void WriteThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // UserState is either a ThreadResponse with rates or an Exception from DoWork;
            // anything else is ignored.
            if (e.UserState != null)
            {
                var response = e.UserState as ThreadResponse;
                if (response != null)
                {
                    if (response.ReadRate < this.MinReadRate) { this.MinReadRate = response.ReadRate; }
                    if (response.ReadRate > this.MaxReadRate) { this.MaxReadRate = response.ReadRate; }
                    if (response.WriteRate < this.MinWriteRate) { this.MinWriteRate = response.WriteRate; }
                    if (response.WriteRate > this.MaxWriteRate) { this.MaxWriteRate = response.WriteRate; }

                    this.UpdateStats(response.ReadRate, response.WriteRate);
                }
                else
                {
                    var ex = e.UserState as Exception;
                    if (ex != null)
                    {
                        MessageBox.Show(this, ex.ToString(), Application.ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after cancellation or an exception. The Start caption is restored
        /// first so SetControlState sees the idle state and re-enables the inputs.
        /// </summary>
        private void WriteThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.StartContWrite.Text = "Start Continuous &Writing";
            this.SetControlState();
        }

        /// <summary>
        /// Repeats the timed read pass from the first half of WriteThread_DoWork and reports only a
        /// read rate. Write is sent as 0.0, so UpdateStats blanks the write boxes.
        /// </summary>
        private void ReadThread_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var p = e.Argument as ThreadParameters;
                var fileSize = new FileInfo(p.FileName).Length;
                var buffer = new byte[p.BlockSize];

                while (!this.ReadThread.CancellationPending)
                {
                    var readOpts = FileOptions.RandomAccess;
                    if (p.DisableCache)
                    {
                        readOpts |= FileFlagNoBuffering | FileOptions.WriteThrough;
                    }

                    var start = DateTime.Now;
                    using (var stream = new FileStream(p.FileName, FileMode.Open, p.AccessMode, p.ShareMode, p.BlockSize, readOpts))
                    {
                        while (stream.Position != fileSize && !this.ReadThread.CancellationPending)
                        {
                            var readSize = stream.Read(buffer, 0, p.BlockSize);
                            if (readSize < p.BlockSize)
                                break;
                        }
                    }

                    var timeDiffMs = (DateTime.Now - start).TotalMilliseconds;
                    var rateMBs = Convert.ToDouble(fileSize) / timeDiffMs / (double)1024;

                    if (!this.ReadThread.CancellationPending)
                    {
                        this.ReadThread.ReportProgress(0, new ThreadResponse(
                        rateMBs,
                        0.0
                        ));
                    }
                }
            }
            catch (Exception ex)
            {
                File.WriteAllText(Application.ProductName + ".log", ex.ToString());
                this.ReadThread.ReportProgress(0, ex);
            }
        }

        private void ReadThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState != null)
            {
                var response = e.UserState as ThreadResponse;
                if (response != null)
                {
                    if (response.ReadRate < this.MinReadRate) { this.MinReadRate = response.ReadRate; }
                    if (response.ReadRate > this.MaxReadRate) { this.MaxReadRate = response.ReadRate; }
                    // The write sentinels are reset so no write extremes from an earlier rewrite
                    // run carry over.
                    this.MinWriteRate = Double.MaxValue;
                    this.MaxWriteRate = Double.MinValue;

                    this.UpdateStats(response.ReadRate, response.WriteRate);
                }
                else
                {
                    var ex = e.UserState as Exception;
                    if (ex != null)
                    {
                        MessageBox.Show(this, ex.ToString(), Application.ProductName);
                    }
                }
            }
        }

        /// <summary>
        /// A rate of zero blanks its row, since zero stands for no rate. The min and max boxes
        /// update only once their field has left its sentinel. The format groups thousands and
        /// keeps three decimals, so 1234.5 shows as 1,234.500.
        /// </summary>
        private void UpdateStats(double read, double write)
        {
            if (read != 0.0)
            {
                if (this.MinReadRate != Double.MaxValue) { this.MinRead.Text = String.Format("{0:#,###,###,##0.000}", this.MinReadRate); }
                this.ReadRate.Text = String.Format("{0:#,###,###,##0.000}", read);
                if (this.MaxReadRate != Double.MinValue) { this.MaxRead.Text = String.Format("{0:#,###,###,##0.000}", this.MaxReadRate); }
            }
            else
            {
                this.MinRead.Text = this.ReadRate.Text = this.MaxRead.Text = "";
            }

            if (write != 0.0)
            {
                if (this.MinWriteRate != Double.MaxValue) { this.MinWrite.Text = String.Format("{0:#,###,###,##0.000}", this.MinWriteRate); }
                this.WriteRate.Text = String.Format("{0:#,###,###,##0.000}", write);
                if (this.MaxWriteRate != Double.MinValue) { this.MaxWrite.Text = String.Format("{0:#,###,###,##0.000}", this.MaxWriteRate); }
            }
            else
            {
                this.MinWrite.Text = this.WriteRate.Text = this.MaxWrite.Text = "";
            }
        }

        private void ReadThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.StartContRead.Text = "Start Continuous &Reading";
            this.SetControlState();
        }

        /// <summary>
        /// Opens and closes the file with the chosen modes on the UI thread, reading one byte to
        /// test whether access is granted. Any failure is shown in a message box.
        /// </summary>
        private void ReadOne_Click(object sender, EventArgs e)
        {
            try
            {
                var accessMode = (FileAccess)Enum.Parse(typeof(FileAccess), this.AccessMode.SelectedItem as string);
                var shareMode = (FileShare)Enum.Parse(typeof(FileShare), this.ShareMode.SelectedItem as string);
                using (var stream = File.Open(this.FileName.Text, FileMode.Open, accessMode, shareMode))
                {
                    var _ = stream.ReadByte();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), Application.ProductName);
            }
        }

        private void WriteOne_Click(object sender, EventArgs e)
        {
            try
            {
                var accessMode = (FileAccess)Enum.Parse(typeof(FileAccess), this.AccessMode.SelectedItem as string);
                var shareMode = (FileShare)Enum.Parse(typeof(FileShare), this.ShareMode.SelectedItem as string);
                using (var stream = File.Open(this.FileName.Text, FileMode.Open, accessMode, shareMode))
                {
                    // On an empty file ReadByte returns -1 and stepping the position back below
                    // zero throws, which ends in the message box.
                    var b = stream.ReadByte();
                    stream.Position--;
                    stream.WriteByte(Convert.ToByte(b));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.ToString(), Application.ProductName);
            }
        }

        private void NetTimer_Tick(object sender, EventArgs e)
        {
            // NextValue gives bytes per second, and dividing twice by 1024 gives the shown figure;
            // for example, 5,242,880 becomes 5.000.
            var value = this.Network.NextValue() / (float)1024 /*KB*/ / (float)1024; /*MB*/
            // Zero readings are ignored when tracking the minimum
            if (value != 0.0 && value < this.MinNetworkRate) { this.MinNetworkRate = value; }
            if (value > this.MaxNetworkRate) { this.MaxNetworkRate = value; }

            this.NetRate.Text = String.Format("{0:#,##0.000}", value);
            // The min and max boxes keep their previous text until their field leaves its
            // sentinel.
            if (this.MinNetworkRate != Single.MaxValue) { this.NetMin.Text = String.Format("{0:#,##0.000}", this.MinNetworkRate); }
            if (this.MaxNetworkRate != Single.MinValue) { this.NetMax.Text = String.Format("{0:#,##0.000}", this.MaxNetworkRate); }
        }

        private void Interfaces_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The timer is stopped while the counter instance changes, and the extremes are reset
            // for the new interface. The choice is saved at once because SaveSettings does not
            // include it.
            this.NetTimer.Stop();
            this.Network.InstanceName = this.Interfaces.SelectedItem as string;
            this.MinNetworkRate = Single.MaxValue;
            this.MaxNetworkRate = Single.MinValue;

            // persist setting
            Properties.Settings.Default.Interface = this.Interfaces.SelectedItem as string;
            Properties.Settings.Default.Save();

            this.NetTimer.Start();
        }

        /// <summary>
        /// Values are copied from the controls on the UI thread so the worker never reads the
        /// controls. The constructor sets every field, overriding the defaults.
        /// </summary>
        private class ThreadParameters
        {
            public string FileName;
            public FileAccess AccessMode = FileAccess.Read;
            public FileShare ShareMode = FileShare.ReadWrite;
            public int BlockSize;
            public bool DisableCache;

            public ThreadParameters(
                string fileName,
                FileAccess accessMode,
                FileShare shareMode,
                int blockSize,
                bool disableCache
            )
            {
                this.FileName = fileName;
                this.AccessMode = accessMode;
                this.ShareMode = shareMode;
                this.BlockSize = blockSize;
                this.DisableCache = disableCache;
            }
        }

        /// <summary>
        /// Holds the rates from one pass; the read worker always sends 0.0 for WriteRate.
        /// </summary>
        private class ThreadResponse
        {
            public double ReadRate;
            public double WriteRate;

            public ThreadResponse(double read, double write)
            {
                this.ReadRate = read;
                this.WriteRate = write;
            }
        }
    }
}
