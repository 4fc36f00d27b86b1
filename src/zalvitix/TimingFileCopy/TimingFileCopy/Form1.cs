/*
 * Runs a tray-resident scheduler that backs up one source folder into a destination folder, either
 * as dated zip archives or as dated folder copies, and deletes the oldest backups beyond a kept
 * count. The constructor restores settings from a JSON config file, then starts one background
 * task that wakes every ten seconds and acts only while the shared isRunning flag is set by the
 * Start and Stop buttons. Each tick reads the current control values, checks the newest existing
 * backup against the interval, and marshals label updates back to the UI thread. Settings are
 * written back by saveConfig and the two checkbox handlers, and PathRecord is the serialized
 * shape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace TimingFileCopy
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Shared between the UI-thread button handlers and the background loop. The loop checks it
        /// once per tick, so Stop takes effect at the next tick and does not interrupt a copy or
        /// zip already in progress.
        /// </summary>
        private bool isRunning = false;
        private PathRecord pathRecord = new PathRecord();

        public Form1()
        {
            InitializeComponent();
            // Reads the saved settings. If deserialization yields null, the defaults from
            // PathRecord are used instead.
            pathRecord = JsonConvert.DeserializeObject<PathRecord>(FileHelper.LoadStringFromFile("Config//pathRecord"));
            if (pathRecord == null)
            {
                pathRecord = new PathRecord();
            }
            lab_destination.Text = pathRecord.Destination;
            lab_SourceFile.Text = pathRecord.SourceFile;
            // Setting Checked here raises the CheckedChanged handlers when the value differs, so
            // loading a saved true flag already rewrites the config file.
            check_autoBackup.Checked = pathRecord.IsAutoBack;
            IsZipMode.Checked = pathRecord.IsZipMode;
            txt_CopyDays.Text = pathRecord.Day;

            // The stored value is loaded into the picker, which is then switched to a time-only
            // spinner. The scheduler uses only its hour, minute and second.
            BackupTime.Value = pathRecord.backUpTime;
            txt_Recently.Text= pathRecord.RecordCount;
            BackupTime.ShowUpDown = true;
            BackupTime.CustomFormat = "HH:mm:ss";
            BackupTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            btn_Stop.Enabled = false;
            // One loop runs for the life of the process. LongRunning asks for a dedicated thread
            // because the body blocks on Wait between ticks. lastFileTime is declared outside the
            // while loop, so its value carries from one tick to the next and across mode switches.
            Task.Factory.StartNew(() =>
            {
                DateTime lastFileTime = DateTime.MinValue;
                while (true)
                {
                    //以开启停止模式确定是否执行
                    if (isRunning)
                    {
                        try
                        {
                            // Zip mode: archives are named by the source folder name, an
                            // underscore and the date as yyyy-MM-dd, and sit directly in the
                            // destination.
                            if (IsZipMode.Checked)
                            {
                                if (FileHelper.IsDirExist(lab_SourceFile.Text))
                                {
                                    DirectoryInfo sourceDir = new DirectoryInfo(lab_SourceFile.Text);
                                    // Finds the newest creation time among archives whose name
                                    // contains the source folder name plus an underscore. The
                                    // count shown later covers every zip in the destination, not
                                    // only these.
                                    var descZips = Directory.GetFiles(lab_destination.Text,"*.zip").ToList();
                                    foreach (var item in descZips)
                                    {
                                        FileInfo fileInfo = new FileInfo(item);
                                        // 判断是否是当前资源的压缩包
                                        if (fileInfo.Name.Contains(sourceDir.Name + "_"))
                                        {
                                            if (fileInfo.CreationTime > lastFileTime)
                                            {
                                                lastFileTime = fileInfo.CreationTime;
                                            }
                                        }
                                    }

                                    // On the worker thread, label writes are marshalled with
                                    // Invoke. The file count label is updated only on this path.
                                    if (lab_LastCopyTime.InvokeRequired)
                                    {
                                        lab_LastCopyTime.Invoke(new Action<string>(s => lab_LastCopyTime.Text = s), lastFileTime.ToString());
                                        lab_descFileCount.Invoke(new Action<string>(s => lab_descFileCount.Text = s), "存在：" + descZips.Count.ToString());
                                    }
                                    else
                                    {
                                        lab_LastCopyTime.Text = lastFileTime.ToString();
                                    }

                                    // 整合到指定时间备份
                                    lastFileTime = new DateTime(lastFileTime.Year,
                                        lastFileTime.Month,
                                        lastFileTime.Day,
                                        BackupTime.Value.Hour,
                                        BackupTime.Value.Minute,
                                        BackupTime.Value.Second);
                                    // If today's archive already exists, creation and the progress
                                    // messages are skipped, so at most one archive per calendar
                                    // day is made. Pruning below still runs on every tick.
                                    if (!FileHelper.IsFileExist(lab_destination.Text + Path.DirectorySeparatorChar + sourceDir.Name + "_" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".zip"))
                                    {
                                        if (this.lab_FileOprationProgress.InvokeRequired)
                                        {
                                            this.lab_FileOprationProgress.BeginInvoke(new Action(() =>
                                            {
                                                this.lab_FileOprationProgress.Text = "正在压缩中...";
                                            }));
                                        }
                                        else
                                        {
                                            this.lab_FileOprationProgress.Text = "正在压缩中...";
                                        }
                                        // The interval is re-read from the text box on every tick.
                                        // If the text is not an integer, the else branch uses 7
                                        // days.
                                        if (int.TryParse(this.txt_CopyDays.Text, out int operateInterval))
                                        {
                                            // lastFileTime now holds the newest backup's date at
                                            // the chosen time of day, and Duration makes the gap
                                            // positive whichever side now is on. Example: an
                                            // archive created at 14:05 with backup time 03:00
                                            // becomes that day at 03:00. Six days later at 14:00
                                            // the gap is 6 days 11 hours, Days is 6 and nothing
                                            // happens. From 03:00 on the seventh day, Days is 7
                                            // and, with interval 7, the archive is made within
                                            // about ten seconds. On a first tick with no archives
                                            // the value is still near DateTime.MinValue, so the
                                            // gap is huge and a backup runs at once.
                                            var timespan = lastFileTime.Subtract(DateTime.Now).Duration();
                                            if (timespan.Days >= operateInterval)
                                            {
                                                ZipHelper.CreateZip(lab_SourceFile.Text, lab_destination.Text + Path.DirectorySeparatorChar + sourceDir.Name + "_" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".zip");
                                            }
                                        }
                                        else
                                        {
                                            var timespan = lastFileTime.Subtract(DateTime.Now).Duration();
                                            if (timespan.Days >= 7)
                                            {
                                                ZipHelper.CreateZip(lab_SourceFile.Text, lab_destination.Text + Path.DirectorySeparatorChar + sourceDir.Name + "_" + System.DateTime.Now.ToString("yyyy-MM-dd") + ".zip");
                                            }

                                        }
                                        if (this.lab_FileOprationProgress.InvokeRequired)
                                        {
                                            this.lab_FileOprationProgress.BeginInvoke(new Action(() =>
                                            {
                                                this.lab_FileOprationProgress.Text = "完成！";
                                            }));
                                        }
                                        else
                                        {
                                            this.lab_FileOprationProgress.Text = "完成！";
                                        }
                                    }

                                    // 检查压缩包次数
                                    CultureInfo en_US = new CultureInfo("en-US"); //  构造器（指定 C# 中的美国英语）

                                    // Retention keeps the newest maxCount archives for this
                                    // source. Each archive is dated by its name, not by file
                                    // times. If the count text is not an integer, pruning is
                                    // skipped.
                                    if (int.TryParse(txt_Recently.Text, out int maxCount))
                                    {
                                        string[] files = Directory.GetFiles(lab_destination.Text,"*.zip");
                                        Dictionary<string, DateTime> fileTimeMaps = new Dictionary<string, DateTime>();
                                        foreach (var item in files)
                                        {
                                            string fileName = Path.GetFileNameWithoutExtension(item);
                                            var split = fileName.Split('_');
                                            if (split.Length > 1)
                                            {
                                                // All parts but the last are rejoined with
                                                // underscores, so a source named my_data still
                                                // matches my_data_ followed by a date. A plain
                                                // Contains test would not exclude a source named
                                                // data from matching it.
                                                if(string.Join("_", split.Take(split.Length - 1)).Equals(sourceDir.Name))
                                                {
                                                    // An exact parse with en-US keeps the reading
                                                    // independent of the machine culture. Archives whose
                                                    // suffix is not a valid yyyy-MM-dd date are ignored
                                                    // and never deleted.
                                                    if (DateTime.TryParseExact(split[split.Length - 1], "yyyy-MM-dd", en_US, System.Globalization.DateTimeStyles.None, out DateTime d))
                                                    {
                                                        // Keys are full paths from GetFiles, which are
                                                        // distinct, so Add does not meet a duplicate key.
                                                        fileTimeMaps.Add(item, d);
                                                    }
                                                }
                                            }
                                        }
                                        // Example: with maxCount 3 and five matching archives,
                                        // sorting newest first and skipping 3 leaves the two
                                        // oldest, which are deleted. A count of 0 or a negative
                                        // count deletes every matching archive, because Skip then
                                        // returns all of them.
                                        foreach (var item in fileTimeMaps.OrderByDescending(x => x.Value).Skip(maxCount))
                                        {
                                            FileHelper.DeleteFile(item.Key);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // 非压缩模式使用文件夹备份 原文件夹模式
                                var subDirs = FileHelper.GetAllPureSubDirs(lab_destination.Text);
                                // 如果没有子文件夹也不存在压缩包 则需要继续创建副本
                                if (subDirs.Count == 0)
                                {
                                    // lastFileTime survives between ticks. Without this reset, a
                                    // value from earlier backups would keep postponing the copy
                                    // after the destination is emptied.
                                    lastFileTime = DateTime.MinValue;
                                }
                                foreach (var item in subDirs)
                                {
                                    // Subfolder entries are joined onto the destination as names.
                                    // FileInfo on a folder path reports that folder's creation
                                    // time. Any subfolder counts here, dated or not.
                                    FileInfo fileInfo = new FileInfo(this.lab_destination.Text + Path.DirectorySeparatorChar + item);

                                    if (fileInfo.CreationTime > lastFileTime)
                                    {
                                        lastFileTime = fileInfo.CreationTime;
                                    }
                                }

                                // 按指定时间备份
                                lastFileTime = new DateTime(lastFileTime.Year,
                                lastFileTime.Month,
                                lastFileTime.Day,
                                BackupTime.Value.Hour,
                                BackupTime.Value.Minute,
                                BackupTime.Value.Second);


                                // On the worker thread the label gets the time of this check, and
                                // the count covers all subfolders of the destination.
                                if (lab_LastCopyTime.InvokeRequired)
                                {
                                    lab_LastCopyTime.Invoke(new Action<string>(s => lab_LastCopyTime.Text = s), DateTime.Now.ToString());
                                    lab_descFileCount.Invoke(new Action<string>(s => lab_descFileCount.Text = s), "存在：" + subDirs.Count.ToString());
                                }
                                else
                                {
                                    lab_LastCopyTime.Text = lastFileTime.ToString();
                                }

                                // This uses the same interval rule as zip mode: non-integer text
                                // falls back to 7 days.
                                if (int.TryParse(this.txt_CopyDays.Text, out int operateInterval))
                                {
                                    var timespan = lastFileTime.Subtract(DateTime.Now).Duration();
                                    if (timespan.Days >= operateInterval)
                                    {
                                        DirectoryInfo sourceDir = new DirectoryInfo(lab_SourceFile.Text);
                                        // Copies into a yyyy-MM-dd folder under the destination,
                                        // with the source folder name beneath it. Unlike zip mode,
                                        // no check for today's folder precedes this, so the
                                        // interval test alone gates the copy.
                                        FileHelper.CopyDirectory(lab_SourceFile.Text, lab_destination.Text + Path.DirectorySeparatorChar + System.DateTime.Now.ToString("yyyy-MM-dd") + Path.DirectorySeparatorChar + sourceDir.Name);
                                    }
                                }
                                else
                                {
                                    var timespan = lastFileTime.Subtract(DateTime.Now).Duration();
                                    if (timespan.Days >= 7)
                                    {
                                        DirectoryInfo sourceDir = new DirectoryInfo(lab_SourceFile.Text);
                                        FileHelper.CopyDirectory(lab_SourceFile.Text, lab_destination.Text + Path.DirectorySeparatorChar + System.DateTime.Now.ToString("yyyy-MM-dd") + Path.DirectorySeparatorChar + sourceDir.Name);
                                    }
                                }





                                // 检查副本次数
                                CultureInfo en_US = new CultureInfo("en-US"); //  构造器（指定 C# 中的美国英语）

                                // Folder retention considers only subfolders whose whole name
                                // parses as a yyyy-MM-dd date. With maxCount 3 and five dated
                                // folders, the two oldest are passed to DeletePath. Other
                                // subfolders are never pruned but still feed lastFileTime above.
                                if (int.TryParse(txt_Recently.Text, out int maxCount))
                                {
                                    var dirs = FileHelper.GetAllPureSubDirs(lab_destination.Text);
                                    Dictionary<string, DateTime> dirTimeMaps = new Dictionary<string, DateTime>();
                                    foreach (var item in dirs)
                                    {
                                        if (DateTime.TryParseExact(item, "yyyy-MM-dd", en_US, System.Globalization.DateTimeStyles.None, out DateTime d))
                                        {
                                            dirTimeMaps.Add(item, d);
                                        }
                                    }
                                    foreach (var item in dirTimeMaps.OrderByDescending(x => x.Value).Skip(maxCount))
                                    {
                                        FileHelper.DeletePath(lab_destination.Text + Path.DirectorySeparatorChar + item.Key);
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {

                            // A failure in a tick is reported on the UI thread without ending the
                            // loop. BeginInvoke does not wait, so the worker keeps polling, and a
                            // failure that persists shows a new message box every ten seconds.
                            this.BeginInvoke(new Action(() =>
                            {
                                MessageBox.Show(ex.Message + ex.StackTrace);
                            }));

                        }
                    }
                    // The ten-second wait runs even while stopped, so Start resumes work within
                    // one tick.
                    Task.Delay(1000 * 10).Wait();
                }

            }, TaskCreationOptions.LongRunning);
            if (pathRecord.IsAutoBack)
            {
                // Auto-start reuses the Start handler, which also rewrites the config file with
                // the values just loaded into the controls.
                btn_startCopy_Click(null,null);
            }
        }

        /// <summary>
        /// Start and Stop are kept mutually exclusive: only one is enabled at a time.
        /// </summary>
        private void btn_startCopy_Click(object sender, EventArgs e)
        {
            this.isRunning = true;
            btn_startCopy.Enabled = false;
            btn_Stop.Enabled = true;
            saveConfig();
        }

        /// <summary>
        /// Copies every setting from the controls into the record, including the unvalidated
        /// interval and count text, and overwrites the config file. The folder paths are persisted
        /// only through this method.
        /// </summary>
        public void saveConfig()
        {
            pathRecord.Destination = lab_destination.Text;
            pathRecord.SourceFile = lab_SourceFile.Text;
            pathRecord.IsAutoBack = check_autoBackup.Checked;
            pathRecord.IsZipMode = IsZipMode.Checked;
            pathRecord.Day = txt_CopyDays.Text;
            pathRecord.backUpTime = BackupTime.Value;
            pathRecord.RecordCount = txt_Recently.Text;
            FileHelper.SaveString2File(JsonConvert.SerializeObject(pathRecord), "Config//pathRecord");
        }


        private void btn_Stop_Click(object sender, EventArgs e)
        {
            this.isRunning = false;
            btn_startCopy.Enabled = true;
            btn_Stop.Enabled = false;
        }

        /// <summary>
        /// Cancelling the dialog keeps the previous path. The chosen path is saved only at the next
        /// Start and is read by the loop on its next tick.
        /// </summary>
        private void btn_sourceButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.Description = "请选择源文件夹";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(fbd.SelectedPath))
                {
                    MessageBox.Show(this, "文件夹路径不能为空", "提示");
                    return;
                }
                this.lab_SourceFile.Text = fbd.SelectedPath;
            }

        }

        /// <summary>
        /// Mirrors the source picker. The destination is re-read by the loop on every tick, so
        /// changing it while running redirects both backups and pruning.
        /// </summary>
        private void btn_destination_Click(object sender, EventArgs e)
        {

            FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
            fbd.Description = "请选择目标文件夹";
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                if (string.IsNullOrEmpty(fbd.SelectedPath))
                {
                    MessageBox.Show(this, "文件夹路径不能为空", "提示");
                    return;
                }
                this.lab_destination.Text = fbd.SelectedPath;
            }
        }
        /// <summary>
        /// Restores only from the minimized state and hides the tray icon again, reversing
        /// F_Main_SizeChanged.
        /// </summary>
        private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //双击左键,程序显示，图标隐藏
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
                this.Activate();
                this.ShowInTaskbar = true;
                notifyIcon1.Visible = false;
            }
        }

        /// <summary>
        /// Minimizing moves the window to the tray: the taskbar button is removed and the tray icon
        /// is shown.
        /// </summary>
        private void F_Main_SizeChanged(object sender, EventArgs e)
        {
            //判断是否选择的是最小化按钮
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
                this.notifyIcon1.Visible = true;
            }
        }

        /// <summary>
        /// Declining the confirmation sets e.Cancel, which keeps the form and the background loop
        /// alive.
        /// </summary>
        private void F_Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (MessageBox.Show("是否确认退出程序？", "退出", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {

                this.Dispose();
                this.Close();
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// A right click opens the tray menu. A left click makes the form visible and restores it
        /// from minimized.
        /// </summary>
        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.Setting.Show();
            }
            if (e.Button == MouseButtons.Left)
            {
                //点击左键,程序显示
                this.Visible = true;
                this.WindowState = FormWindowState.Normal;
            }
        }
        private void DisplayWindow_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
        }

        private void Close_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("是否确认退出程序？", "退出", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {

                this.Dispose();
                this.Close();
            }
        }

        /// <summary>
        /// Persists this flag at once by serializing the whole record. The record's other fields
        /// hold the values from the last load or saveConfig, not the current controls.
        /// </summary>
        private void check_autoBackup_CheckedChanged(object sender, EventArgs e)
        {
            pathRecord.IsAutoBack = check_autoBackup.Checked;
            FileHelper.SaveString2File(JsonConvert.SerializeObject(pathRecord), "Config//pathRecord");
        }

        /// <summary>
        /// This works like the auto-backup handler. The loop reads the checkbox directly, so
        /// switching modes takes effect on the next tick even without a save.
        /// </summary>
        private void IsZipMode_CheckedChanged(object sender, EventArgs e)
        {
            pathRecord.IsZipMode = IsZipMode.Checked;
            FileHelper.SaveString2File(JsonConvert.SerializeObject(pathRecord), "Config//pathRecord");
        }
    }

    /// <summary>
    /// Json.NET serializes this record to and from the config file through its public properties.
    /// The interval and the kept count are stored as text and parsed on every tick.
    /// </summary>
    public class PathRecord
    {
        private string _SourceFilePath;
        private string _destination;


        private bool _isAutoBack = false;

        private bool _IsZipMode = false;

        /// <summary>
        /// The default of 3 kept backups matches the initial text in the count box.
        /// </summary>
        private string _RecordCount = "3";

        public string SourceFile
        {
            get
            {
                return _SourceFilePath;
            }
            set
            {
                _SourceFilePath = value;
            }
        }

        public string Destination
        {
            get
            {
                return _destination;
            }
            set
            {
                _destination = value;
            }
        }
        public bool IsAutoBack
        {
            get
            {
                return _isAutoBack;
            }
            set
            {
                _isAutoBack = value;
            }
        }

        public bool IsZipMode
        {
            get
            {
                return _IsZipMode;
            }
            set
            {
                _IsZipMode = value;
            }
        }
        public string RecordCount
        {
            get
            {
                return _RecordCount;
            }
            set
            {
                _RecordCount = value;
            }
        }
        /// <summary>
        /// The default interval of 7 days matches the loop's fallback when the interval text is not
        /// a number.
        /// </summary>
        private string _day = "7";
        public string Day
        {
            get
            {
                return _day;
            }
            set
            {
                _day = value;
            }
        }
        /// <summary>
        /// Defaults to midnight of the day the record is created. Only the time of day matters to
        /// the scheduler.
        /// </summary>
        private DateTime _backUpTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month,DateTime.Now.Day,0,0,0,0);
        public DateTime backUpTime
        {
            get
            {
                return _backUpTime;
            }
            set
            {
                _backUpTime = value;
            }
        }
    }
}
