/*
 * xUnit tests that drive Form1 only through its named controls and the saved JSON settings,
 * checking defaults, persistence, folder and zip backups, cleanup of old backups, the backup
 * interval, stopping, error reporting and the close prompt. Each test gets a fresh temp root
 * holding my_src (a.txt, sub/b.txt) and an empty dst, and makes that root the current directory so
 * the form's relative Config path lands inside it. Open plays a fresh program start. A WinForms
 * timer answers every other open window with answer and counts them. WaitFor and NextPass pump the
 * message loop so timers and UI updates run while the test waits.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Xunit;

namespace TimingFileCopy.Tests
{
    // 每个测试都切换当前目录，所以全部放在这一个类里顺序执行
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// A unique folder per test instance, named by a GUID in "N" format (32 hex digits, no
        /// dashes); Dispose deletes it recursively.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string src;
        private readonly string dst;
        /// <summary>
        /// Captured once at construction and formatted yyyy-MM-dd, like the dated folder and zip
        /// names asserted below.
        /// </summary>
        private readonly string today = Day(0);
        private Form1 form;
        private int messageBoxes;
        /// <summary>
        /// The result given to every message box; LeavingAsksFirst switches it to Cancel to refuse
        /// closing.
        /// </summary>
        private DialogResult answer = DialogResult.OK;
        private System.Windows.Forms.Timer closer;

        public Form1Tests()
        {
            src = Path.Combine(root, "my_src");
            dst = Path.Combine(root, "dst");
            Directory.CreateDirectory(Path.Combine(src, "sub"));
            Directory.CreateDirectory(dst);
            File.WriteAllText(Path.Combine(src, "a.txt"), "A");
            File.WriteAllText(Path.Combine(src, "sub", "b.txt"), "B");
            // Relative paths such as "Config//pathRecord" in SaveAutoBackup and Saved resolve
            // under root, which is why root must end up holding only Config, dst and my_src.
            Directory.SetCurrentDirectory(root);
        }

        public void Dispose()
        {
            // Stop runs before the tree is deleted so no backup pass writes into it afterwards;
            // the current directory then moves off root, because deleting the current directory
            // can fail.
            CloseForm();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(root, true);
        }

        private static string Day(int offset)
        {
            // Day(-1) is yesterday's name, Day(0) today's.
            return DateTime.Now.AddDays(offset).ToString("yyyy-MM-dd");
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested controls too; indexing [0] throws if no control has that name.
            return (T)form.Controls.Find(name, true)[0];
        }

        private void Open()
        {
            // Disposing the old form first (stopping its loop) lets each Open read the saved
            // config the way a new start would.
            CloseForm();
            form = new Form1();
            form.Show();
            // 用 answer 回答弹出的提示框并计数，免得测试卡在模态框里
            closer = new System.Windows.Forms.Timer { Interval = 200 };
            closer.Tick += (sender, e) =>
            {
                // ToList takes a snapshot, because setting DialogResult closes the box and would
                // change Application.OpenForms during the loop.
                foreach (Form messageBox in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    messageBoxes++;
                    messageBox.DialogResult = answer;
                }
            };
            closer.Start();
            // Lets the form's startup handlers run before the test reads its controls.
            Application.DoEvents();
        }

        private void CloseForm()
        {
            if (form != null)
            {
                closer.Dispose();
                // The IsDisposed check covers LeavingAsksFirst, where Close has already disposed
                // the form; Stop is clicked only while the loop is running.
                if (!form.IsDisposed && Find<Button>("btn_Stop").Enabled)
                {
                    Find<Button>("btn_Stop").PerformClick();
                }
                form.Dispose();
            }
        }

        private static bool WaitFor(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // Polls every 100 ms and pumps messages in between; WaitFor(() => false, n) is used as
            // a plain n-second pump.
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            // Checks once more so a condition that turns true right at the deadline still counts.
            return done();
        }

        // 等待一次完整的备份循环
        private void NextPass()
        {
            Label count = Find<Label>("lab_descFileCount");
            // The loop writes this label again on each pass, so clearing it and waiting for new
            // text marks a finished pass; the extra second lets the rest of that pass finish.
            count.Text = "";
            Assert.True(WaitFor(() => count.Text != ""));
            WaitFor(() => false, 1);
        }

        private void SaveAutoBackup(bool isZipMode, string day)
        {
            // IsAutoBack true makes the next Open start the loop at once; day is the interval in
            // days as text, and the tests expect "0" to back up on every pass.
            PathRecord record = new PathRecord { SourceFile = src, Destination = dst, IsAutoBack = true, IsZipMode = isZipMode, Day = day };
            FileHelper.SaveString2File(JsonConvert.SerializeObject(record), "Config//pathRecord");
        }

        private static PathRecord Saved()
        {
            return JsonConvert.DeserializeObject<PathRecord>(File.ReadAllText(Path.Combine("Config", "pathRecord")));
        }

        private static void Age(string dir, int days)
        {
            // Mono 把 ctime 与 mtime 中较早的一个当作创建时间
            Directory.SetCreationTime(dir, DateTime.Now.AddDays(-days));
            // Both times move back, so the folder looks made days ago whichever time counts as
            // creation.
            Directory.SetLastWriteTime(dir, DateTime.Now.AddDays(-days));
        }

        [Fact]
        public void StartShowsDefaultsThenSavedSettings()
        {
            Open();
            Assert.Equal("定时拷贝工具", form.Text);
            Assert.Equal("7", Find<TextBox>("txt_CopyDays").Text);
            Assert.Equal("3", Find<TextBox>("txt_Recently").Text);
            // With no saved config the picker shows midnight.
            Assert.Equal(TimeSpan.Zero, Find<DateTimePicker>("BackupTime").Value.TimeOfDay);
            Assert.False(Find<CheckBox>("check_autoBackup").Checked);

            // The saved record differs from every default (5, 2, 01:00, zip on), so each assertion
            // below shows the value came from the file.
            PathRecord record = new PathRecord { SourceFile = src, Destination = dst, IsZipMode = true, Day = "5", RecordCount = "2", backUpTime = DateTime.Today.AddHours(1) };
            FileHelper.SaveString2File(JsonConvert.SerializeObject(record), "Config//pathRecord");
            Open();
            Assert.Equal(src, Find<Label>("lab_SourceFile").Text);
            Assert.Equal(dst, Find<Label>("lab_destination").Text);
            Assert.True(Find<CheckBox>("IsZipMode").Checked);
            Assert.Equal("5", Find<TextBox>("txt_CopyDays").Text);
            Assert.Equal("2", Find<TextBox>("txt_Recently").Text);
            Assert.Equal(TimeSpan.FromHours(1), Find<DateTimePicker>("BackupTime").Value.TimeOfDay);
        }

        [Fact]
        public void StartAndTicksSaveSettings_SavedAutoBackupStartsTheLoop()
        {
            Open();
            Find<CheckBox>("IsZipMode").Checked = true;
            // Each checkbox change is written to the config at once, before any start click.
            Assert.True(Saved().IsZipMode);
            Find<CheckBox>("check_autoBackup").Checked = true;
            Assert.True(Saved().IsAutoBack);

            // The labels are set directly, because picking a folder would open a dialog.
            Find<Label>("lab_SourceFile").Text = src;
            Find<Label>("lab_destination").Text = dst;
            Find<TextBox>("txt_CopyDays").Text = "9";
            Find<TextBox>("txt_Recently").Text = "4";
            Find<DateTimePicker>("BackupTime").Value = DateTime.Today.AddHours(2);
            Find<Button>("btn_startCopy").PerformClick();
            Assert.False(Find<Button>("btn_startCopy").Enabled);
            Assert.True(Find<Button>("btn_Stop").Enabled);
            PathRecord saved = Saved();
            // Compared as two object arrays so one assertion covers every saved field.
            Assert.Equal(new object[] { src, dst, true, true, "9", "4", TimeSpan.FromHours(2) },
                new object[] { saved.SourceFile, saved.Destination, saved.IsAutoBack, saved.IsZipMode, saved.Day, saved.RecordCount, saved.backUpTime.TimeOfDay });

            // A restart with IsAutoBack saved comes up already running.
            Open();
            Assert.False(Find<Button>("btn_startCopy").Enabled);
            Assert.True(Find<Button>("btn_Stop").Enabled);
        }

        [Fact]
        public void FolderModeCopiesIntoDatedFolderAndKeepsNewestN()
        {
            for (int i = 1; i <= 4; i++)
            {
                Directory.CreateDirectory(Path.Combine(dst, Day(-i)));
            }
            // A name that is not a date is never counted or removed.
            Directory.CreateDirectory(Path.Combine(dst, "notadate"));
            SaveAutoBackup(false, "0");
            Open();
            string copy = Path.Combine(dst, today, "my_src");
            Assert.True(WaitFor(() => File.Exists(Path.Combine(copy, "sub", "b.txt")) && !Directory.Exists(Path.Combine(dst, Day(-4)))));
            Assert.Equal("A", File.ReadAllText(Path.Combine(copy, "a.txt")));
            Assert.Equal("B", File.ReadAllText(Path.Combine(copy, "sub", "b.txt")));
            // After today's copy there are five dated folders; only the three newest stay, so
            // Day(-3) and Day(-4) are gone.
            Assert.Equal(new[] { Day(-2), Day(-1), today, "notadate" }, Directory.GetDirectories(dst).Select(Path.GetFileName).OrderBy(n => n));
            // Shows the backup leaves no temporary files in root.
            Assert.Equal(new[] { "Config", "dst", "my_src" }, Directory.GetFileSystemEntries(root).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void ZipModeZipsSourceAndKeepsNewestNOfThisSource()
        {
            for (int i = 1; i <= 4; i++)
            {
                File.WriteAllText(Path.Combine(dst, "my_src_" + Day(-i) + ".zip"), "");
            }
            // Older than every my_src zip, yet it stays, because cleanup counts only zips of this
            // source.
            File.WriteAllText(Path.Combine(dst, "other_" + Day(-9) + ".zip"), "");
            SaveAutoBackup(true, "0");
            Open();
            Label progress = Find<Label>("lab_FileOprationProgress");
            Assert.True(WaitFor(() => progress.Text == "完成！" && !File.Exists(Path.Combine(dst, "my_src_" + Day(-4) + ".zip"))));
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(dst, "my_src_" + today + ".zip")))
            {
                // Separators are normalized since zip entry names may use backslashes.
                Assert.Equal(new[] { "a.txt", "sub/b.txt" }, zip.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n));
                Assert.Equal("B", new StreamReader(zip.GetEntry(zip.Entries.Single(e => e.Name == "b.txt").FullName).Open()).ReadToEnd());
            }
            Assert.Equal(new[] { "my_src_" + Day(-2), "my_src_" + Day(-1), "my_src_" + today, "other_" + Day(-9) },
                Directory.GetFiles(dst).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n));
            Assert.Equal(new[] { "Config", "dst", "my_src" }, Directory.GetFileSystemEntries(root).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void FolderModeWaitsForTheInterval_NonNumericCountsAsSevenDays()
        {
            string last = Path.Combine(dst, Day(-6));
            Directory.CreateDirectory(last);
            // The last backup is 6 days old with a 7-day interval, so the first pass must skip.
            Age(last, 6);
            SaveAutoBackup(false, "7");
            Open();
            NextPass();
            Assert.False(Directory.Exists(Path.Combine(dst, today)));

            // Text that is not a number is treated as 7 days, so it still skips at 6 days.
            Find<TextBox>("txt_CopyDays").Text = "abc";
            NextPass();
            Assert.False(Directory.Exists(Path.Combine(dst, today)));

            // 循环记住已见过的最新备份时间，所以换一次启动
            Age(last, 8);
            SaveAutoBackup(false, "abc");
            Open();
            Assert.True(WaitFor(() => File.Exists(Path.Combine(dst, today, "my_src", "sub", "b.txt"))));
        }

        [Fact]
        public void StopEndsBackups()
        {
            SaveAutoBackup(false, "0");
            Open();
            NextPass();
            Assert.True(Directory.Exists(Path.Combine(dst, today)));

            Find<Button>("btn_Stop").PerformClick();
            Assert.True(Find<Button>("btn_startCopy").Enabled);
            Directory.Delete(Path.Combine(dst, today), true);
            // Long enough for further passes to run if the loop had not stopped.
            WaitFor(() => false, 12);
            Assert.False(Directory.Exists(Path.Combine(dst, today)));
        }

        [Fact]
        public void LoopErrorsAreShownAndTheLoopGoesOn()
        {
            // Without dst every backup attempt fails.
            Directory.Delete(dst);
            Open();
            // 窗口建好后才点开始：之前出错时 BeginInvoke 会抛出，循环随之结束
            Find<Label>("lab_destination").Text = dst;
            Find<Button>("btn_startCopy").PerformClick();
            // Two or more boxes show the loop went on after the first error.
            Assert.True(WaitFor(() => messageBoxes >= 2));
        }

        [Fact]
        public void LeavingAsksFirst()
        {
            Open();
            answer = DialogResult.Cancel;
            form.Close();
            // Cancel on the prompt keeps the form open.
            Assert.Equal(1, messageBoxes);
            Assert.False(form.IsDisposed);

            answer = DialogResult.OK;
            form.Close();
            Assert.Equal(2, messageBoxes);
            Assert.True(form.IsDisposed);
        }
    }
}
