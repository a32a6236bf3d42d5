namespace FileShareMonitor
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.FileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.AccessMode = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ShareMode = new System.Windows.Forms.ComboBox();
            this.StartContRead = new System.Windows.Forms.Button();
            this.StartContWrite = new System.Windows.Forms.Button();
            this.ReadOne = new System.Windows.Forms.Button();
            this.WriteOne = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ReadRate = new System.Windows.Forms.TextBox();
            this.WriteRate = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ReadThread = new System.ComponentModel.BackgroundWorker();
            this.WriteThread = new System.ComponentModel.BackgroundWorker();
            this.label8 = new System.Windows.Forms.Label();
            this.BlockSize = new System.Windows.Forms.NumericUpDown();
            this.label9 = new System.Windows.Forms.Label();
            this.MinRead = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.MaxRead = new System.Windows.Forms.TextBox();
            this.MinWrite = new System.Windows.Forms.TextBox();
            this.MaxWrite = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.DisableCache = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.NetMax = new System.Windows.Forms.TextBox();
            this.NetMin = new System.Windows.Forms.TextBox();
            this.NetRate = new System.Windows.Forms.TextBox();
            this.Interfaces = new System.Windows.Forms.ComboBox();
            this.Network = new System.Diagnostics.PerformanceCounter();
            this.label13 = new System.Windows.Forms.Label();
            this.NetTimer = new System.Windows.Forms.Timer(this.components);
            this.label15 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.BlockSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Network)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "&File:";
            // 
            // FileName
            // 
            this.FileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FileName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.FileName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.FileSystem;
            this.FileName.Location = new System.Drawing.Point(49, 10);
            this.FileName.Name = "FileName";
            this.FileName.Size = new System.Drawing.Size(541, 20);
            this.FileName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.FileName, "The name of an existing file on a local drive or network share.");
            this.FileName.TextChanged += new System.EventHandler(this.FileName_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(17, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "&Access Mode:";
            // 
            // AccessMode
            // 
            this.AccessMode.FormattingEnabled = true;
            this.AccessMode.Location = new System.Drawing.Point(98, 40);
            this.AccessMode.Name = "AccessMode";
            this.AccessMode.Size = new System.Drawing.Size(76, 21);
            this.AccessMode.TabIndex = 3;
            this.toolTip1.SetToolTip(this.AccessMode, "Indicates the mode in which the file will be opened. Files must by opened in Write or ReadWrite mode to enable file writing.");
            this.AccessMode.SelectedIndexChanged += new System.EventHandler(this.AccessMode_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(180, 43);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "&Share Mode:";
            // 
            // ShareMode
            // 
            this.ShareMode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ShareMode.FormattingEnabled = true;
            this.ShareMode.Location = new System.Drawing.Point(254, 40);
            this.ShareMode.Name = "ShareMode";
            this.ShareMode.Size = new System.Drawing.Size(74, 21);
            this.ShareMode.TabIndex = 5;
            this.toolTip1.SetToolTip(this.ShareMode, "Indicates the mode that the file can be shared.");
            this.ShareMode.SelectedIndexChanged += new System.EventHandler(this.ShareMode_SelectedIndexChanged);
            // 
            // StartContRead
            // 
            this.StartContRead.Location = new System.Drawing.Point(23, 114);
            this.StartContRead.Name = "StartContRead";
            this.StartContRead.Size = new System.Drawing.Size(151, 23);
            this.StartContRead.TabIndex = 9;
            this.StartContRead.Text = "Start Continuous &Reading";
            this.toolTip1.SetToolTip(this.StartContRead, "Continuously reads the entire contents of the file and reports the throughput.");
            this.StartContRead.UseVisualStyleBackColor = true;
            this.StartContRead.Click += new System.EventHandler(this.StartContRead_Click);
            // 
            // StartContWrite
            // 
            this.StartContWrite.Location = new System.Drawing.Point(23, 144);
            this.StartContWrite.Name = "StartContWrite";
            this.StartContWrite.Size = new System.Drawing.Size(151, 23);
            this.StartContWrite.TabIndex = 11;
            this.StartContWrite.Text = "Start Continuous &Writing";
            this.toolTip1.SetToolTip(this.StartContWrite, "Continuously reads and writes the entire contents of the file and reports the throughput.");
            this.StartContWrite.UseVisualStyleBackColor = true;
            this.StartContWrite.Click += new System.EventHandler(this.StartContWrite_Click);
            // 
            // ReadOne
            // 
            this.ReadOne.Location = new System.Drawing.Point(180, 114);
            this.ReadOne.Name = "ReadOne";
            this.ReadOne.Size = new System.Drawing.Size(99, 23);
            this.ReadOne.TabIndex = 10;
            this.ReadOne.Text = "Read One Byte";
            this.toolTip1.SetToolTip(this.ReadOne, "Reads the first byte of the file.");
            this.ReadOne.UseVisualStyleBackColor = true;
            this.ReadOne.Click += new System.EventHandler(this.ReadOne_Click);
            // 
            // WriteOne
            // 
            this.WriteOne.Location = new System.Drawing.Point(180, 144);
            this.WriteOne.Name = "WriteOne";
            this.WriteOne.Size = new System.Drawing.Size(99, 23);
            this.WriteOne.TabIndex = 12;
            this.WriteOne.Text = "Write One Byte";
            this.toolTip1.SetToolTip(this.WriteOne, "Reads and writes the first byte of the file.");
            this.WriteOne.UseVisualStyleBackColor = true;
            this.WriteOne.Click += new System.EventHandler(this.WriteOne_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(306, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Read:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(307, 147);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Write:";
            // 
            // ReadRate
            // 
            this.ReadRate.Location = new System.Drawing.Point(415, 117);
            this.ReadRate.Name = "ReadRate";
            this.ReadRate.ReadOnly = true;
            this.ReadRate.Size = new System.Drawing.Size(62, 20);
            this.ReadRate.TabIndex = 12;
            this.ReadRate.TabStop = false;
            this.ReadRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.ReadRate, "The last read throughput value recorded.");
            // 
            // WriteRate
            // 
            this.WriteRate.Location = new System.Drawing.Point(415, 144);
            this.WriteRate.Name = "WriteRate";
            this.WriteRate.ReadOnly = true;
            this.WriteRate.Size = new System.Drawing.Size(62, 20);
            this.WriteRate.TabIndex = 13;
            this.WriteRate.TabStop = false;
            this.WriteRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.WriteRate, "The last write throughput value recorded.");
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(551, 119);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "MB/s";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(551, 149);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "MB/s";
            // 
            // ReadThread
            // 
            this.ReadThread.WorkerReportsProgress = true;
            this.ReadThread.WorkerSupportsCancellation = true;
            this.ReadThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ReadThread_DoWork);
            this.ReadThread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ReadThread_ProgressChanged);
            this.ReadThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ReadThread_RunWorkerCompleted);
            // 
            // WriteThread
            // 
            this.WriteThread.WorkerReportsProgress = true;
            this.WriteThread.WorkerSupportsCancellation = true;
            this.WriteThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.WriteThread_DoWork);
            this.WriteThread.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.WriteThread_ProgressChanged);
            this.WriteThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.WriteThread_RunWorkerCompleted);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(334, 43);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 13);
            this.label8.TabIndex = 6;
            this.label8.Text = "&Block Size:";
            // 
            // BlockSize
            // 
            this.BlockSize.Increment = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.BlockSize.Location = new System.Drawing.Point(400, 40);
            this.BlockSize.Maximum = new decimal(new int[] {
            65536,
            0,
            0,
            0});
            this.BlockSize.Minimum = new decimal(new int[] {
            256,
            0,
            0,
            0});
            this.BlockSize.Name = "BlockSize";
            this.BlockSize.Size = new System.Drawing.Size(60, 20);
            this.BlockSize.TabIndex = 7;
            this.toolTip1.SetToolTip(this.BlockSize, "Indicates the size of the buffer block for file operations.");
            this.BlockSize.Value = new decimal(new int[] {
            256,
            0,
            0,
            0});
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(466, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(21, 13);
            this.label9.TabIndex = 18;
            this.label9.Text = "KB";
            // 
            // MinRead
            // 
            this.MinRead.Location = new System.Drawing.Point(347, 117);
            this.MinRead.Name = "MinRead";
            this.MinRead.ReadOnly = true;
            this.MinRead.Size = new System.Drawing.Size(62, 20);
            this.MinRead.TabIndex = 19;
            this.MinRead.TabStop = false;
            this.MinRead.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.MinRead, "The minimum read throughput value recorded.");
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(360, 101);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 13);
            this.label10.TabIndex = 20;
            this.label10.Text = "Minimum";
            // 
            // MaxRead
            // 
            this.MaxRead.Location = new System.Drawing.Point(483, 117);
            this.MaxRead.Name = "MaxRead";
            this.MaxRead.ReadOnly = true;
            this.MaxRead.Size = new System.Drawing.Size(62, 20);
            this.MaxRead.TabIndex = 21;
            this.MaxRead.TabStop = false;
            this.MaxRead.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.MaxRead, "The maximum read throughput value recorded.");
            // 
            // MinWrite
            // 
            this.MinWrite.Location = new System.Drawing.Point(347, 144);
            this.MinWrite.Name = "MinWrite";
            this.MinWrite.ReadOnly = true;
            this.MinWrite.Size = new System.Drawing.Size(62, 20);
            this.MinWrite.TabIndex = 22;
            this.MinWrite.TabStop = false;
            this.MinWrite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.MinWrite, "The minimum write throughput value recorded.");
            // 
            // MaxWrite
            // 
            this.MaxWrite.Location = new System.Drawing.Point(483, 144);
            this.MaxWrite.Name = "MaxWrite";
            this.MaxWrite.ReadOnly = true;
            this.MaxWrite.Size = new System.Drawing.Size(62, 20);
            this.MaxWrite.TabIndex = 23;
            this.MaxWrite.TabStop = false;
            this.MaxWrite.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.MaxWrite, "The maximum write throughput value recorded.");
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(494, 101);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 13);
            this.label11.TabIndex = 24;
            this.label11.Text = "Maximum";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(437, 101);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "Current";
            // 
            // DisableCache
            // 
            this.DisableCache.AutoSize = true;
            this.DisableCache.Location = new System.Drawing.Point(495, 42);
            this.DisableCache.Name = "DisableCache";
            this.DisableCache.Size = new System.Drawing.Size(95, 17);
            this.DisableCache.TabIndex = 8;
            this.DisableCache.Text = "&Disable Cache";
            this.toolTip1.SetToolTip(this.DisableCache, "Disables the file system cache. When current and maximum throughput values are very high (GBs / second), this indicates that the file system is using a local RAM cache.");
            this.DisableCache.UseVisualStyleBackColor = true;
            // 
            // NetMax
            // 
            this.NetMax.Location = new System.Drawing.Point(484, 208);
            this.NetMax.Name = "NetMax";
            this.NetMax.ReadOnly = true;
            this.NetMax.Size = new System.Drawing.Size(62, 20);
            this.NetMax.TabIndex = 30;
            this.NetMax.TabStop = false;
            this.NetMax.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NetMax, "The maximum write throughput value recorded.");
            // 
            // NetMin
            // 
            this.NetMin.Location = new System.Drawing.Point(348, 208);
            this.NetMin.Name = "NetMin";
            this.NetMin.ReadOnly = true;
            this.NetMin.Size = new System.Drawing.Size(62, 20);
            this.NetMin.TabIndex = 29;
            this.NetMin.TabStop = false;
            this.NetMin.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NetMin, "The minimum write throughput value recorded.");
            // 
            // NetRate
            // 
            this.NetRate.Location = new System.Drawing.Point(416, 208);
            this.NetRate.Name = "NetRate";
            this.NetRate.ReadOnly = true;
            this.NetRate.Size = new System.Drawing.Size(62, 20);
            this.NetRate.TabIndex = 27;
            this.NetRate.TabStop = false;
            this.NetRate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip(this.NetRate, "The last write throughput value recorded.");
            // 
            // Interfaces
            // 
            this.Interfaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Interfaces.FormattingEnabled = true;
            this.Interfaces.Location = new System.Drawing.Point(81, 208);
            this.Interfaces.Name = "Interfaces";
            this.Interfaces.Size = new System.Drawing.Size(261, 21);
            this.Interfaces.TabIndex = 14;
            this.toolTip1.SetToolTip(this.Interfaces, "Select the network interface to monitor.");
            this.Interfaces.SelectedIndexChanged += new System.EventHandler(this.Interfaces_SelectedIndexChanged);
            // 
            // Network
            // 
            this.Network.CategoryName = "Network Interface";
            this.Network.CounterName = "Bytes Total/sec";
            this.Network.InstanceName = "Intel[R] 82579LM Gigabit Network Connection";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(552, 211);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(33, 13);
            this.label13.TabIndex = 28;
            this.label13.Text = "MB/s";
            // 
            // NetTimer
            // 
            this.NetTimer.Interval = 1000;
            this.NetTimer.Tick += new System.EventHandler(this.NetTimer_Tick);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(25, 211);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(50, 13);
            this.label15.TabIndex = 13;
            this.label15.Text = "Network:";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 252);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.Interfaces);
            this.Controls.Add(this.NetMax);
            this.Controls.Add(this.NetMin);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.NetRate);
            this.Controls.Add(this.DisableCache);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.MaxWrite);
            this.Controls.Add(this.MinWrite);
            this.Controls.Add(this.MaxRead);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.MinRead);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.BlockSize);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.WriteRate);
            this.Controls.Add(this.ReadRate);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.WriteOne);
            this.Controls.Add(this.ReadOne);
            this.Controls.Add(this.StartContWrite);
            this.Controls.Add(this.StartContRead);
            this.Controls.Add(this.ShareMode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.AccessMode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.FileName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(609, 266);
            this.Name = "Form1";
            this.Text = "FileShareMonitor";
            ((System.ComponentModel.ISupportInitialize)(this.BlockSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Network)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox FileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox AccessMode;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ShareMode;
        private System.Windows.Forms.Button StartContRead;
        private System.Windows.Forms.Button StartContWrite;
        private System.Windows.Forms.Button ReadOne;
        private System.Windows.Forms.Button WriteOne;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox ReadRate;
        private System.Windows.Forms.TextBox WriteRate;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.ComponentModel.BackgroundWorker ReadThread;
        private System.ComponentModel.BackgroundWorker WriteThread;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown BlockSize;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox MinRead;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox MaxRead;
        private System.Windows.Forms.TextBox MinWrite;
        private System.Windows.Forms.TextBox MaxWrite;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox DisableCache;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Diagnostics.PerformanceCounter Network;
        private System.Windows.Forms.TextBox NetMax;
        private System.Windows.Forms.TextBox NetMin;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox NetRate;
        private System.Windows.Forms.Timer NetTimer;
        private System.Windows.Forms.ComboBox Interfaces;
        private System.Windows.Forms.Label label15;
    }
}
