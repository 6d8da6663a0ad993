/*
 * Checks the static application logger through its public calls. It covers which of a text box, a
 * status label and the log file each ToFile call reaches, and when a resumed file gets a session
 * separator. It also covers the move to a fresh file once the current one is full, the deletion of
 * old log files by age and name, and the fixed status colours and icons. The logger keeps its
 * targets and current file in static state, so each logging test constructs an AppLogger before it
 * logs. Messages carry a GUID so that a file carried over from earlier tests or runs cannot
 * satisfy an assertion. The Window helper builds and shows a real form on the tests' UI thread, so
 * the logger has live controls to write to.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Workshop.Tests
{
    /// <summary>The application log (static state: every test sets up the logger it needs first).</summary>
    public class AppLogTests
    {
        /// <summary>
        /// The assertions expect each line the logger writes to the file to end with this newline,
        /// and they compare the file's tail against it.
        /// </summary>
        private static readonly string NL = Environment.NewLine;
        /// <summary>
        /// Expected start of every newly begun log file, checked after a cleanup and after a
        /// rotation.
        /// </summary>
        private const string Header = "=== Лог приложения Workshop Service ===";
        /// <summary>
        /// The folder next to the executable where the logger writes; the cleanup and rotation
        /// tests list and delete files here directly.
        /// </summary>
        private static string LogsDir => Path.Combine(Application.StartupPath, "Logs");
        /// <summary>
        /// Reads the whole file the logger is writing now, so after a rotation it returns the new
        /// file, not the padded one.
        /// </summary>
        private static string CurrentText => File.ReadAllText(AppLogger.GetCurrentLogFilePath());
        /// <summary>
        /// The GUID suffix keeps each message unique, so a line left in a resumed log by an earlier
        /// test or run cannot make an assertion pass.
        /// </summary>
        private static string Unique(string text) => text + " " + Guid.NewGuid().ToString("N");

        /// <summary>A shown form with a text box and a status label, on the tests' UI thread.</summary>
        private sealed class Window : IDisposable
        {
            public Form Form; public TextBox Box; public StatusStrip Strip; public ToolStripStatusLabel Label;

            public Window()
            {
                // Set from the Shown event; the constructor blocks until then, because Invoke on
                // the form in Texts and Dispose needs its window handle, which a shown form has.
                var shown = new ManualResetEventSlim();
                UiThread.Invoke(() =>
                {
                    Form = new Form();
                    Form.Controls.Add(Box = new TextBox { Multiline = true, Dock = DockStyle.Fill, Text = "old" });
                    Form.Controls.Add(Strip = new StatusStrip());
                    Strip.Items.Add(Label = new ToolStripStatusLabel("old"));
                    Form.Shown += (s, e) => shown.Set();
                    Form.Show();
                    return Form;
                });
                // Waits ten seconds at most, so a form that never shows fails the test here
                // instead of hanging it later.
                Assert.True(shown.Wait(10000), "form not shown");
            }

            /// <summary>
            /// Reads both texts on the UI thread through Invoke; TrimEnd drops trailing whitespace,
            /// so the box compares equal whether or not its last line ends with a newline.
            /// </summary>
            public (string box, string label) Texts => ((string, string))Form.Invoke((Func<(string, string)>)(() => (Box.Text.TrimEnd(), Label.Text)));

            public void Dispose()
            {
                // Closes the form on its own thread; the last step of
                // ToFile_WritesToTheChosenTargets logs after this has run.
                Form.Invoke((Action)Form.Close);
            }
        }

        [Fact]
        public void ToFile_WritesToTheChosenTargets()
        {
            string all = Unique("all"), boxOnly = Unique("box"), closed = Unique("closed");
            using (var w = new Window())
            {
                // The flags of ToFile are, in order, text box, status label and file: (true,
                // false, false) below changes only the box, and (false, false, true) writes only
                // the file.
                new AppLogger(w.Box, w.Strip, w.Label);
                // Construction clears both controls, which the Window set to "old".
                Assert.Equal(("", ""), w.Texts);

                AppLogger.ToFile(true, true, true, all);
                Assert.Equal((all, all), w.Texts);
                Assert.EndsWith(all + NL, CurrentText);

                // The box appends each message on its own line while the label text is replaced,
                // so afterwards the box holds all then boxOnly and the label still shows all.
                AppLogger.ToFile(true, false, false, boxOnly);
                Assert.Equal((all + NL + boxOnly, all), w.Texts);
                Assert.DoesNotContain(boxOnly, CurrentText);
            }
            // The closed form's controls are skipped; the file still gets the line.
            AppLogger.ToFile(true, true, true, closed);
            Assert.EndsWith(closed + NL, CurrentText);
        }

        [Fact]
        public void SessionSeparator_GoesIntoAResumedFile_NotANewOne()
        {
            // This logger has no controls, so only file output is exercised in this test.
            new AppLogger(null, null, null);
            AppLogger.CleanupOldLogs(-1);   // a negative age removes every log file
            Assert.Empty(Directory.GetFiles(LogsDir, "WorkshopService_*.log"));

            // After the cleanup there is no file to resume, so this logger starts a new one with
            // the header and no session separator.
            new AppLogger(null, null, null);
            string first = Unique("first");
            AppLogger.ToFile(false, false, true, first);
            string text = CurrentText;
            Assert.StartsWith(Header, text);
            Assert.EndsWith(NL + first + NL, text);
            Assert.DoesNotContain("Новая сессия", text);

            string path = AppLogger.GetCurrentLogFilePath();
            // Constructing a cLog keeps the same current file path, and the next message is
            // expected to follow a "=== Новая сессия: " separator in that file.
            new cLog(null, null, null, null);
            Assert.Equal(path, AppLogger.GetCurrentLogFilePath());
            string second = Unique("second");
            AppLogger.ToFile(false, false, true, second);
            text = CurrentText;
            int separator = text.IndexOf("=== Новая сессия: ");
            // InRange requires the separator to sit after the first message and before the second;
            // if the separator is absent, IndexOf gives -1 and the check fails.
            Assert.InRange(separator, text.IndexOf(first), text.IndexOf(second));
        }

        [Fact]
        public void FilePast10MB_IsReplacedByANewOne()
        {
            new AppLogger(null, null, null);
            string big = AppLogger.GetCurrentLogFilePath();
            // Grows the current file to one byte past 10 MB (10 * 1024 * 1024 + 1 = 10485761
            // bytes), so the next ToFile has to start a new file.
            using (var f = File.OpenWrite(big)) f.SetLength(10 * 1024 * 1024 + 1);
            string msg = Unique("rotated");
            AppLogger.ToFile(false, false, true, msg);
            string text = CurrentText;
            Assert.StartsWith(Header, text);
            Assert.EndsWith(msg + NL, text);
            // A fresh file holds only the header and one line, well under 4096 bytes, whereas the
            // padded file is over 10 MB.
            Assert.True(new FileInfo(AppLogger.GetCurrentLogFilePath()).Length < 4096);

            // The constructor does not resume a full file either.
            big = AppLogger.GetCurrentLogFilePath();
            // Exactly 10 MB this time: the constructor already treats a file of that size as full
            // and opens a new one.
            using (var f = File.OpenWrite(big)) f.SetLength(10 * 1024 * 1024);
            new AppLogger(null, null, null);
            Assert.True(new FileInfo(AppLogger.GetCurrentLogFilePath()).Length < 4096);
            // Deletes the padded files so later tests and runs do not keep 10 MB files in Logs.
            foreach (string file in Directory.GetFiles(LogsDir))
                if (new FileInfo(file).Length >= 10 * 1024 * 1024) File.Delete(file);
        }

        [Fact]
        public void CleanupOldLogs_DeletesOnlyOldLogFiles()
        {
            new AppLogger(null, null, null);
            // Writes a line so the current log file exists and is recent; the assertion below
            // requires it to survive the cleanup.
            AppLogger.ToFile(false, false, true, "keep");
            string Make(string name, int daysAgo)
            {
                string p = Path.Combine(LogsDir, name);
                File.WriteAllText(p, "x");
                File.SetLastWriteTime(p, DateTime.Now.AddDays(-daysAgo));
                return p;
            }
            // With a 7-day limit, the 8-day-old file matching WorkshopService_*.log is deleted and
            // the 6-day-old one is kept; other.log survives at 30 days because its name does not
            // match.
            string old = Make("WorkshopService_2000-01-01_00-00-00.log", 8);
            string recent = Make("WorkshopService_2000-01-02_00-00-00.log", 6);
            string other = Make("other.log", 30);

            AppLogger.CleanupOldLogs(7);
            Assert.False(File.Exists(old));
            Assert.True(File.Exists(recent) && File.Exists(other) && File.Exists(AppLogger.GetCurrentLogFilePath()));
            File.Delete(recent);
            File.Delete(other);
        }

        [Fact]
        public void StatusColors_MatchExactNamesOnly()
        {
            // Matching is case-sensitive: "inserted" in lower case falls back to Gray, just as
            // null does.
            Assert.Equal(new[] { Color.FromArgb(0, 128, 0), Color.FromArgb(220, 53, 69), Color.Gray, Color.Gray },
                Array.ConvertAll(new[] { "Inserted", "Not Inserted", "inserted", null }, StatusColors.GetCardStatusColor));
            // "Unknown" has Gray as its own entry, while a name with no entry, such as "Sleeping",
            // gets DarkGray.
            Assert.Equal(new[] { Color.FromArgb(0, 123, 255), Color.FromArgb(255, 193, 7), Color.FromArgb(40, 167, 69), Color.FromArgb(23, 162, 184), Color.Gray, Color.DarkGray },
                Array.ConvertAll(new[] { "Rest", "Available", "Work", "Driving", "Unknown", "Sleeping" }, StatusColors.GetActivityColor));
            // Lower-case "rest" and null both give the same fallback icon.
            Assert.Equal(new[] { "✓", "✗", "▶", "⏸", "🛏", "⚒", "🚗", "⏳", "○", "○" },
                Array.ConvertAll(new[] { "Inserted", "Not Inserted", "Active", "Inactive", "Rest", "Work", "Driving", "Available", "rest", null }, StatusColors.GetStatusIcon));
        }
    }
}
