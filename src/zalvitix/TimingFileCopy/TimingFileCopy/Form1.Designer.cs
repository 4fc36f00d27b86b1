namespace TimingFileCopy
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btn_sourceButton = new System.Windows.Forms.Button();
            this.btn_destination = new System.Windows.Forms.Button();
            this.lab_SourceFile = new System.Windows.Forms.Label();
            this.lab_destination = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BackupTime = new System.Windows.Forms.DateTimePicker();
            this.lab_FileOprationProgress = new System.Windows.Forms.Label();
            this.IsZipMode = new System.Windows.Forms.CheckBox();
            this.txt_CopyDays = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lab_descFileCount = new System.Windows.Forms.Label();
            this.lab_LastCopyTime = new System.Windows.Forms.Label();
            this.btn_Stop = new System.Windows.Forms.Button();
            this.btn_startCopy = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.Setting = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.DisplayWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.Close = new System.Windows.Forms.ToolStripMenuItem();
            this.txt_Recently = new System.Windows.Forms.TextBox();
            this.lab_recently = new System.Windows.Forms.Label();
            this.check_autoBackup = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.Setting.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_sourceButton
            // 
            this.btn_sourceButton.Location = new System.Drawing.Point(21, 20);
            this.btn_sourceButton.Name = "btn_sourceButton";
            this.btn_sourceButton.Size = new System.Drawing.Size(75, 23);
            this.btn_sourceButton.TabIndex = 0;
            this.btn_sourceButton.Text = "源文件夹";
            this.btn_sourceButton.UseVisualStyleBackColor = true;
            this.btn_sourceButton.Click += new System.EventHandler(this.btn_sourceButton_Click);
            // 
            // btn_destination
            // 
            this.btn_destination.Location = new System.Drawing.Point(21, 49);
            this.btn_destination.Name = "btn_destination";
            this.btn_destination.Size = new System.Drawing.Size(75, 23);
            this.btn_destination.TabIndex = 2;
            this.btn_destination.Text = "目标文件夹";
            this.btn_destination.UseVisualStyleBackColor = true;
            this.btn_destination.Click += new System.EventHandler(this.btn_destination_Click);
            // 
            // lab_SourceFile
            // 
            this.lab_SourceFile.AutoSize = true;
            this.lab_SourceFile.Location = new System.Drawing.Point(112, 25);
            this.lab_SourceFile.Name = "lab_SourceFile";
            this.lab_SourceFile.Size = new System.Drawing.Size(41, 12);
            this.lab_SourceFile.TabIndex = 3;
            this.lab_SourceFile.Text = "源地址";
            // 
            // lab_destination
            // 
            this.lab_destination.AutoSize = true;
            this.lab_destination.Location = new System.Drawing.Point(112, 54);
            this.lab_destination.Name = "lab_destination";
            this.lab_destination.Size = new System.Drawing.Size(53, 12);
            this.lab_destination.TabIndex = 4;
            this.lab_destination.Text = "目标地址";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.check_autoBackup);
            this.groupBox1.Controls.Add(this.txt_Recently);
            this.groupBox1.Controls.Add(this.BackupTime);
            this.groupBox1.Controls.Add(this.lab_FileOprationProgress);
            this.groupBox1.Controls.Add(this.IsZipMode);
            this.groupBox1.Controls.Add(this.txt_CopyDays);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lab_descFileCount);
            this.groupBox1.Controls.Add(this.lab_LastCopyTime);
            this.groupBox1.Controls.Add(this.btn_Stop);
            this.groupBox1.Controls.Add(this.btn_startCopy);
            this.groupBox1.Controls.Add(this.btn_sourceButton);
            this.groupBox1.Controls.Add(this.lab_destination);
            this.groupBox1.Controls.Add(this.btn_destination);
            this.groupBox1.Controls.Add(this.lab_SourceFile);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.lab_recently);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(485, 228);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "操作：";
            // 
            // BackupTime
            // 
            this.BackupTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.BackupTime.Location = new System.Drawing.Point(208, 87);
            this.BackupTime.Name = "BackupTime";
            this.BackupTime.Size = new System.Drawing.Size(108, 21);
            this.BackupTime.TabIndex = 12;
            this.BackupTime.Value = new System.DateTime(2022, 7, 26, 0, 0, 0, 0);
            // 
            // lab_FileOprationProgress
            // 
            this.lab_FileOprationProgress.AutoSize = true;
            this.lab_FileOprationProgress.Location = new System.Drawing.Point(394, 204);
            this.lab_FileOprationProgress.Name = "lab_FileOprationProgress";
            this.lab_FileOprationProgress.Size = new System.Drawing.Size(29, 12);
            this.lab_FileOprationProgress.TabIndex = 11;
            this.lab_FileOprationProgress.Text = "进度";
            // 
            // IsZipMode
            // 
            this.IsZipMode.AutoSize = true;
            this.IsZipMode.Location = new System.Drawing.Point(331, 27);
            this.IsZipMode.Name = "IsZipMode";
            this.IsZipMode.Size = new System.Drawing.Size(72, 16);
            this.IsZipMode.TabIndex = 10;
            this.IsZipMode.Text = "压缩模式";
            this.IsZipMode.UseVisualStyleBackColor = true;
            this.IsZipMode.CheckedChanged += new System.EventHandler(this.IsZipMode_CheckedChanged);
            // 
            // txt_CopyDays
            // 
            this.txt_CopyDays.Location = new System.Drawing.Point(141, 87);
            this.txt_CopyDays.Name = "txt_CopyDays";
            this.txt_CopyDays.Size = new System.Drawing.Size(36, 21);
            this.txt_CopyDays.TabIndex = 9;
            this.txt_CopyDays.Text = "7";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "备份间隔（天）：";
            // 
            // lab_descFileCount
            // 
            this.lab_descFileCount.AutoSize = true;
            this.lab_descFileCount.Location = new System.Drawing.Point(206, 183);
            this.lab_descFileCount.Name = "lab_descFileCount";
            this.lab_descFileCount.Size = new System.Drawing.Size(77, 12);
            this.lab_descFileCount.TabIndex = 7;
            this.lab_descFileCount.Text = "总共备份次数";
            // 
            // lab_LastCopyTime
            // 
            this.lab_LastCopyTime.AutoSize = true;
            this.lab_LastCopyTime.Location = new System.Drawing.Point(206, 204);
            this.lab_LastCopyTime.Name = "lab_LastCopyTime";
            this.lab_LastCopyTime.Size = new System.Drawing.Size(101, 12);
            this.lab_LastCopyTime.TabIndex = 6;
            this.lab_LastCopyTime.Text = "最后一次备份时间";
            // 
            // btn_Stop
            // 
            this.btn_Stop.Location = new System.Drawing.Point(114, 199);
            this.btn_Stop.Name = "btn_Stop";
            this.btn_Stop.Size = new System.Drawing.Size(75, 23);
            this.btn_Stop.TabIndex = 5;
            this.btn_Stop.Text = "停止";
            this.btn_Stop.UseVisualStyleBackColor = true;
            this.btn_Stop.Click += new System.EventHandler(this.btn_Stop_Click);
            // 
            // btn_startCopy
            // 
            this.btn_startCopy.Location = new System.Drawing.Point(21, 199);
            this.btn_startCopy.Name = "btn_startCopy";
            this.btn_startCopy.Size = new System.Drawing.Size(75, 23);
            this.btn_startCopy.TabIndex = 5;
            this.btn_startCopy.Text = "开始";
            this.btn_startCopy.UseVisualStyleBackColor = true;
            this.btn_startCopy.Click += new System.EventHandler(this.btn_startCopy_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125, 90);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "每        天";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.Setting;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "定时拷贝工具";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // Setting
            // 
            this.Setting.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.DisplayWindow,
            this.Close});
            this.Setting.Name = "Setting";
            this.Setting.Size = new System.Drawing.Size(125, 48);
            this.Setting.Text = "设置";
            // 
            // DisplayWindow
            // 
            this.DisplayWindow.Name = "DisplayWindow";
            this.DisplayWindow.Size = new System.Drawing.Size(124, 22);
            this.DisplayWindow.Text = "显示窗口";
            this.DisplayWindow.Click += new System.EventHandler(this.DisplayWindow_Click);
            // 
            // Close
            // 
            this.Close.Name = "Close";
            this.Close.Size = new System.Drawing.Size(124, 22);
            this.Close.Text = "退出";
            this.Close.Click += new System.EventHandler(this.Close_Click);
            // 
            // txt_Recently
            // 
            this.txt_Recently.Location = new System.Drawing.Point(370, 51);
            this.txt_Recently.Name = "txt_Recently";
            this.txt_Recently.Size = new System.Drawing.Size(53, 21);
            this.txt_Recently.TabIndex = 14;
            this.txt_Recently.Text = "3";
            // 
            // lab_recently
            // 
            this.lab_recently.AutoSize = true;
            this.lab_recently.Location = new System.Drawing.Point(329, 54);
            this.lab_recently.Name = "lab_recently";
            this.lab_recently.Size = new System.Drawing.Size(137, 12);
            this.lab_recently.TabIndex = 15;
            this.lab_recently.Text = "保留近          次备份";
            // 
            // check_autoBackup
            // 
            this.check_autoBackup.AutoSize = true;
            this.check_autoBackup.Location = new System.Drawing.Point(331, 78);
            this.check_autoBackup.Name = "check_autoBackup";
            this.check_autoBackup.Size = new System.Drawing.Size(96, 16);
            this.check_autoBackup.TabIndex = 16;
            this.check_autoBackup.Text = "开启自动备份";
            this.check_autoBackup.UseVisualStyleBackColor = true;
            this.check_autoBackup.CheckedChanged += new System.EventHandler(this.check_autoBackup_CheckedChanged);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(503, 248);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.Text = "定时拷贝工具";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.F_Main_FormClosing);
            this.SizeChanged += new System.EventHandler(this.F_Main_SizeChanged);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.Setting.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_sourceButton;
        private System.Windows.Forms.Button btn_destination;
        private System.Windows.Forms.Label lab_SourceFile;
        private System.Windows.Forms.Label lab_destination;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_startCopy;
        private System.Windows.Forms.Button btn_Stop;
        private System.Windows.Forms.Label lab_descFileCount;
        private System.Windows.Forms.Label lab_LastCopyTime;
        private System.Windows.Forms.TextBox txt_CopyDays;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox IsZipMode;
        private System.Windows.Forms.Label lab_FileOprationProgress;
        private System.Windows.Forms.DateTimePicker BackupTime;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ContextMenuStrip Setting;
        private System.Windows.Forms.ToolStripMenuItem DisplayWindow;
        private new System.Windows.Forms.ToolStripMenuItem Close;
        private System.Windows.Forms.TextBox txt_Recently;
        private System.Windows.Forms.Label lab_recently;
        private System.Windows.Forms.CheckBox check_autoBackup;
    }
}
