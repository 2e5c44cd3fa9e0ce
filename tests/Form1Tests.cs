/*
 * Runs the installer form end to end against a fresh temporary tree for each test. The constructor
 * fills an update tree with program, system and data files, starts a python3 update server on a
 * free loopback port, sends WebRequest's default proxy there and points the registry Root Data
 * Path at a temporary folder. Tests call Start before Install, since both and the assertions read
 * controls from the form Start creates. Install answers every dialog from a timer, recording it in
 * answered. Tests then check those answers, the log text and copied bytes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace EDIInstall5.Tests
{
    // Form1 as Program starts it, against stubs/updateserver.py on a temporary folder,
    // with Medisoft's "Root Data Path" value set to a temporary folder and stubs/ on PATH.
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Four levels above the test output folder, where the stub programs and server script sit.
        /// </summary>
        private static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
        private static readonly string[] AppList = { "MEDEDI.EXE", "UPDATEME4.EXE", "MEGAEDIUT.DLL", "MEGAEDICO.DLL" };
        private static readonly string[] DataList = { "AVAILITYPREMIUM.ADT", "AVAILITYPREMIUM.ADI", "AVAILITYRCM.ADT", "AVAILITYRCM.ADI",
            "EDICODEDESCRIPTIONS.ADT", "EDICODEDESCRIPTIONS.ADI", "ERAADJREASONS.ADT", "ERAADJREASONS.ADI", "ERAMOAREMARKS.ADT", "ERAMOAREMARKS.ADI" };
        private static readonly string[] SysApps = { "WODFTPDLX.DLL", "WODHTTP.DLL" };
        /// <summary>
        /// A real machine folder outside the temporary tree, so tests delete files there themselves
        /// before relying on them.
        /// </summary>
        private static readonly string ExePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\FenmeVex\\bin\\";
        // Under Mono, Form1's File.Exists sees this as a file of that name in the current folder, which File.Move makes.
        private const string SystemCopy = @"C:\windows\System32\WODHTTP.DLL";

        /// <summary>
        /// A new Guid per test instance keeps parallel or leftover runs from sharing files.
        /// </summary>
        private readonly string work = Path.Combine(Path.GetTempPath(), "EDIInstall5Tests-" + Guid.NewGuid().ToString("N"));
        private readonly string updates, root, dest;
        private readonly Process server;
        /// <summary>
        /// Text of each dialog Install closed, in the order they appeared.
        /// </summary>
        private readonly List<string> answered = new List<string>();
        private string eulaButton = "button1";
        private Form1 form;

        static Form1Tests()
        {
            // Prepending puts the stubs ahead of every other folder on PATH for programs looked up
            // by name.
            Environment.SetEnvironmentVariable("PATH", Stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }

        public Form1Tests()
        {
            updates = Path.Combine(work, "server", "updates5");
            root = Path.Combine(work, "root");
            dest = Path.Combine(work, "dest");
            Directory.CreateDirectory(Path.Combine(updates, "data"));
            File.WriteAllText(Path.Combine(updates, "data", "EULA.RTF"), @"{\rtf1\ansi Test licence terms.\par}");
            // Each file holds a fresh Guid, so equal bytes later prove the right file reached the
            // right place.
            foreach (string name in AppList.Concat(SysApps))
                File.WriteAllText(Path.Combine(updates, name), "program " + name + " " + Guid.NewGuid());
            foreach (string name in DataList)
                File.WriteAllText(Path.Combine(updates, "data", name), "table " + name + " " + Guid.NewGuid());

            // Binding port 0 lets the system pick a free port; the listener is stopped so the
            // server process can take it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            server = Process.Start(new ProcessStartInfo("python3", $"\"{Path.Combine(Stubs, "updateserver.py")}\" \"{Path.Combine(work, "server")}\" {port}") { UseShellExecute = false });
            // Polls every 100 ms until the server accepts a connection; on the hundred-and-first
            // failure the filter is false and the SocketException fails the test after about ten
            // seconds.
            for (int tries = 0; ; tries++)
            {
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) when (tries < 100) { System.Threading.Thread.Sleep(100); }
            }
            // Requests made through WebRequest's default proxy reach the local server whatever
            // host they name.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Medisoft", "Root Data Path", root);
        }

        public void Dispose()
        {
            // The form may be null when a test never called Start.
            form?.Dispose();
            server.Kill();
            // File.Delete does nothing when the file is absent, so this suits tests that never
            // made it.
            File.Delete(SystemCopy);
            Directory.Delete(work, true);
        }

        /// <summary>
        /// Searches all nested controls and takes the first match, throwing if none has that name.
        /// </summary>
        private T Control<T>(string name) where T : Control => (T)form.Controls.Find(name, true)[0];

        private string Log => Control<RichTextBox>("richTextBox1").Text;

        private void Start()
        {
            form = new Form1();
            form.Show();
            // Lets the form finish showing so its startup log lines are in place before assertions
            // read them.
            Application.DoEvents();
        }

        // Installs into dest, typed with the given ending, answering the EULA with its eulaButton and every message box with OK.
        private void Install(string destEnd = @"\")
        {
            Control<TextBox>("textBox1").Text = dest + destEnd;
            // Modal dialogs opened by the click keep pumping messages, so the timer still ticks
            // and can close them while PerformClick has not returned.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // A copy is iterated because closing a form changes OpenForms.
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (open is EULAAgreement)
                        {
                            answered.Add("EULA: " + open.Controls.Find("richTextBox1", true)[0].Text);
                            ((Button)open.Controls.Find(eulaButton, true)[0]).PerformClick();
                        }
                        else if (open != form)
                        {
                            answered.Add(open.Text);
                            // Setting DialogResult closes a modal form, returning OK to whatever
                            // showed it.
                            open.DialogResult = DialogResult.OK;
                        }
                    }
                };
                timer.Start();
                Control<Button>("button2").PerformClick();
            }
        }

        [Fact]
        public void StartShowsTitleAndRootDataPaths()
        {
            Start();

            Assert.Equal("FenmeVex Install Version 5", form.Text);
            // The log keeps a trailing backslash on the path and separates lines with a bare
            // newline.
            Assert.Contains("Root Data Path : " + root + "\\\n", Log);
            Assert.Contains("FenmeVex Root Data Path : " + root + "\\FenmeVex\\\n", Log);
        }

        [Theory]
        [InlineData(@"\")]
        [InlineData("")]
        public void AgreeingInstallsEveryFileAndRegistersTheDlls(string destEnd)
        {
            // Removes copies left from earlier runs so the checks below see only this install's
            // files.
            foreach (string name in SysApps)
                File.Delete(ExePath + name);
            Start();

            Install(destEnd);

            // Trim ignores surrounding whitespace in the dialog text.
            Assert.Equal(new[] { "EULA: Test licence terms.", "Complete" }, answered.Select(a => a.Trim()));
            foreach (string name in AppList)
                Assert.Equal(File.ReadAllBytes(Path.Combine(updates, name)), File.ReadAllBytes(Path.Combine(dest, name)));
            foreach (string name in DataList)
                Assert.Equal(File.ReadAllBytes(Path.Combine(updates, "data", name)), File.ReadAllBytes(Path.Combine(root, "FenmeVex", name)));
            foreach (string name in SysApps)
            {
                Assert.Equal(File.ReadAllBytes(Path.Combine(updates, name)), File.ReadAllBytes(ExePath + name));
                Assert.Contains("Checksum Passed : " + name + "\nCopy complete : " + name + "\nRegistering " + ExePath + name + "\n", Log);
            }
            Assert.EndsWith("Done.\n", Log);
        }

        [Fact]
        public void DamagedChecksumSkipsOnlyThatFile()
        {
            // Puts a .MD5 file beside ERAMOAREMARKS.ADT on the server, which the assertions expect
            // that table to fail.
            File.WriteAllText(Path.Combine(updates, "data", "ERAMOAREMARKS.ADT.MD5"), "00-00-00-00");
            Start();

            Install();

            Assert.Contains("\t Checksum Failed : ERAMOAREMARKS.ADT\n\t Copy failed : ERAMOAREMARKS.ADT\n", Log);
            Assert.False(File.Exists(Path.Combine(root, "FenmeVex", "ERAMOAREMARKS.ADT")));
            // Its index file and the program files still arrive, so one failure does not stop the
            // rest.
            Assert.True(File.Exists(Path.Combine(root, "FenmeVex", "ERAMOAREMARKS.ADI")));
            Assert.True(File.Exists(Path.Combine(dest, "MEDEDI.EXE")));
        }

        [Fact]
        public void MissingSystemDllOnTheServerKeepsTheSystemCopyRegistered()
        {
            File.Delete(Path.Combine(updates, "WODHTTP.DLL"));
            File.Delete(ExePath + "WODHTTP.DLL");
            // The file is written inside the temporary tree first, then moved to the system path.
            File.WriteAllText(Path.Combine(work, "old.DLL"), "old WODHTTP.DLL");
            File.Move(Path.Combine(work, "old.DLL"), SystemCopy);
            Start();

            Install();

            Assert.Contains("Unregistering " + SystemCopy + "\n", Log);
            // After the failed copy the older system copy is registered again, and the install
            // still ends with Complete.
            Assert.Contains("\t Copy failed : WODHTTP.DLL\nRegistering " + SystemCopy + "\n", Log);
            Assert.Equal("Complete", answered.Last());
        }

        [Theory]
        [InlineData("button2", null)]
        [InlineData("button1", "00-00-00-00")]
        public void DecliningOrADamagedEulaCancelsBeforeAnyProgramFile(string button, string eulaMd5)
        {
            // button2 is the licence dialog's Cancel; the second case agrees but supplies an EULA
            // checksum expected to fail.
            eulaButton = button;
            if (eulaMd5 != null)
                File.WriteAllText(Path.Combine(updates, "data", "EULA.RTF.MD5"), eulaMd5);
            Start();

            Install();

            Assert.Contains("Install Canceled.", Log);
            // Only the licence file was downloaded into the temp folder before the install
            // stopped.
            Assert.Equal(new[] { "EULA.RTF" }, Directory.GetFiles(Path.Combine(dest, "temp")).Select(Path.GetFileName));
            Assert.False(Directory.Exists(Path.Combine(root, "FenmeVex")));
        }

        [Fact]
        public void EmptyRootDataPathStopsBeforeAnyDownload()
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Medisoft", "Root Data Path", "");
            Start();

            Install();

            // The only dialog is the one about the empty data directory, and the destination
            // folder is never created.
            Assert.Equal(new[] { "Root Data Directory" }, answered);
            Assert.False(Directory.Exists(dest));
        }
    }
}
