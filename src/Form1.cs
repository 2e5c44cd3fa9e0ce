/*
 * Windows Forms installer screen that, on Install, downloads four groups of files through
 * FileDownload and places them: an agreement RTF that must pass its MD5 check and be accepted
 * before anything else, program files into the folder typed in textBox1, data tables into a
 * FenmeVex folder under the Medisoft root data path read from the current user's registry, and two
 * DLLs into a Program Files folder where they are registered with regsvr32. Every step runs
 * synchronously on the UI thread, logging to richTextBox1 and advancing progressBar1 once per
 * file.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;

namespace EDIInstall5
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each entry is a file name appended to dlSrcDir plus "data/"; its checksum is expected at
        /// the same URL with ".MD5" added.
        /// </summary>
        private string[] AgreeList = new string[] { "EULA.RTF"};

        /// <summary>
        /// These tables are fetched from the "data/" path and land in the FenmeVex subfolder of the
        /// registry root data path, not in the program folder.
        /// </summary>
        private string[] DataList = new string[] { "AVAILITYPREMIUM.ADT", 
                                                   "AVAILITYPREMIUM.ADI",
                                                   "AVAILITYRCM.ADT",
                                                   "AVAILITYRCM.ADI",
                                                   "EDICODEDESCRIPTIONS.ADT",
                                                   "EDICODEDESCRIPTIONS.ADI",
                                                   "ERAADJREASONS.ADT",
                                                   "ERAADJREASONS.ADI",
                                                   "ERAMOAREMARKS.ADT",
                                                   "ERAMOAREMARKS.ADI"
                                                   };

        private string[] AppList = new string[] { "MEDEDI.EXE",
                                                  "UPDATEME4.EXE",
                                                  "MEGAEDIUT.DLL",
                                                  "MEGAEDICO.DLL"
                                                };

        /// <summary>
        /// These are unregistered from the Windows system folders before download and registered
        /// again afterwards.
        /// </summary>
        private string[] SysApps = new string[] { "WODFTPDLX.DLL", "WODHTTP.DLL" };

        /// <summary>
        /// Ends with a slash so file names can be appended directly.
        /// </summary>
        private const string dlSrcDir = "http://updates.fenmevex.example/updates5/";

        public Form1()
        {
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text = "FenmeVex Install Version 5";
            // Registry.GetValue returns the default "FAILED" when the value is missing but null
            // when the key itself is absent; either way a backslash is appended, and this only
            // logs the paths.
            string rootdatapath = ((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Medisoft", "Root Data Path", "FAILED")) + "\\";
            richTextBox1.Text += "Root Data Path : " + rootdatapath + "\n";
            string ediinstalldir = rootdatapath + "FenmeVex\\";
            richTextBox1.Text += "FenmeVex Root Data Path : " + ediinstalldir + "\n";
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // count total updatable files.
            int filecount = AppList.Count() + DataList.Count() + SysApps.Count() + AgreeList.Count();
            // Set initial progress bar values..
            progressBar1.Maximum = filecount;
            // The lists hold 1 + 4 + 10 + 2 = 17 files, the same Maximum the designer sets, and
            // each processed file calls PerformStep once.
            progressBar1.Value = 1;
            progressBar1.Step = 1;
            string exepath;
            // With a null default, a missing value or key yields null, and null + "\\" is just
            // "\\", which the next test catches.
            string rootdatapath = ((string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Medisoft", "Root Data Path", null)) + "\\";
            richTextBox1.Text += "Root Data Path : " + rootdatapath + "\n";
            if (rootdatapath == "\\")
            {
                MessageBox.Show("Root Data Directory is empty. Please run Medisoft and connect to the Medisoft data server.", "Root Data Directory", MessageBoxButtons.OK);
                // Application.Exit returns after requesting shutdown, so the return below is still
                // needed to stop the install using a bad path.
                Application.Exit();
                return;
            }
            string ediinstalldir = rootdatapath + "FenmeVex\\";
            richTextBox1.Text += "FenmeVex Root Data Path : " + ediinstalldir + "\n";
            // download and check for EULA
            foreach (string AgreementFile in AgreeList)
            {
                // Destination is empty, so Execute only downloads and verifies; the agreement is
                // shown from the temp copy and never copied elsewhere.
                using (FileDownload fdown = new FileDownload())
                {
                    fdown.SourceURL = dlSrcDir + "data/" + AgreementFile;
                    fdown.Destination = "";
                    fdown.DestinationTemp = textBox1.Text + @"\temp\";
                    fdown.Filename = AgreementFile;
                    fdown.CheckSumFile = dlSrcDir + "data/" + AgreementFile + ".MD5";
                    richTextBox1.Text += String.Format("Downloading : {0}\n",AgreementFile);
                    fdown.Execute();
                    if (fdown.ChecksumPassed)
                    {
                        richTextBox1.Text += String.Format("Checksum Passed : {0}\n", AgreementFile);
                        EULAAgreement eula = new EULAAgreement(fdown.DestinationTemp + AgreementFile);
                        DialogResult agree = eula.ShowDialog(this);
                        // Declining, or a failed checksum below, ends the whole install before any
                        // program file is fetched, and the bar is filled to show the run is over.
                        if (agree == DialogResult.Cancel)
                        {
                            richTextBox1.Text += "You must agree to the EULA to continue to install this program. \n Install Canceled. \n";
                            progressBar1.Value = progressBar1.Maximum;
                            return;
                        }
                    }
                    else
                    {
                        richTextBox1.Text += String.Format("\t Checksum Failed : {0}\n", AgreementFile);
                        richTextBox1.Text += "Install Canceled. \n";
                        progressBar1.Value = progressBar1.Maximum;
                        return;
                    }
                }
                progressBar1.PerformStep();
            }
            // do bin install
            foreach (string BinFile in AppList)
            {
                using (FileDownload fdown = new FileDownload())
                {
                    fdown.SourceURL = dlSrcDir + BinFile;
                    // All groups share one temp folder under the program folder typed by the user.
                    fdown.Destination = textBox1.Text + @"\";
                    fdown.DestinationTemp = textBox1.Text + @"\temp\";
                    fdown.Filename = BinFile;
                    fdown.CheckSumFile = dlSrcDir + BinFile + ".MD5";
                    richTextBox1.Text += String.Format("Downloading : {0}\n", BinFile);
                    // Unlike the agreement step, failures here are only logged and the loop moves
                    // on, so later files are still installed.
                    fdown.Execute();
                    if (fdown.ChecksumPassed)
                    {
                        richTextBox1.Text += String.Format("Checksum Passed : {0}\n", BinFile);
                    }
                    else
                    {
                        richTextBox1.Text += String.Format("\t Checksum Failed : {0}\n", BinFile);
                    }
                    if (fdown.FileCopied)
                    {
                        richTextBox1.Text += String.Format("Copy complete : {0}\n", BinFile);
                    }
                    else
                    {
                        richTextBox1.Text += String.Format("\t Copy failed : {0}\n", BinFile);
                    }
                }
                progressBar1.PerformStep();
            }
            // do data install
            foreach (string DataFile in DataList)
            {
                using (FileDownload fdown = new FileDownload())
                {
                    fdown.SourceURL = dlSrcDir + "data/" + DataFile;
                    // Execute creates this folder if it does not exist yet.
                    fdown.Destination = ediinstalldir;
                    fdown.DestinationTemp = textBox1.Text + @"\temp\";
                    fdown.Filename = DataFile;
                    fdown.CheckSumFile = dlSrcDir + "data/" + DataFile + ".MD5";
                    richTextBox1.Text += String.Format("Downloading : {0}\n", DataFile);
                    fdown.Execute();
                    if (fdown.ChecksumPassed)
                    {
                        richTextBox1.Text += String.Format("Checksum Passed : {0}\n", DataFile);
                    }
                    else
                    {
                        richTextBox1.Text += String.Format("\t Checksum Failed : {0}\n", DataFile);
                    }
                    if (fdown.FileCopied)
                    {
                        richTextBox1.Text += String.Format("Copy complete : {0}\n", DataFile);
                    }
                    else
                    {
                        richTextBox1.Text += String.Format("\t Copy failed : {0}\n", DataFile);
                    }
                }
                progressBar1.PerformStep();
            }
            // GetFolderPath follows the process bitness, so a 32-bit process on 64-bit Windows
            // gets the Program Files (x86) folder.
            exepath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles).TrimEnd() + "\\FenmeVex\\bin\\";
            // do sysapps install.
            foreach (string SysFile in SysApps)
            {
                // for x64 dll's they need to be in windows\syswow64 directory and registered, need to unregister 
                // and register as needed.
                if ((File.Exists(@"C:\windows\syswow64\" + SysFile)) || File.Exists(@"C:\windows\System32\" + SysFile))
                {
                    // Any existing copy in either system folder is unregistered first;
                    // UnRegSysApp's result is not checked.
                    if (File.Exists(@"C:\windows\syswow64\" + SysFile))
                    {
                        UnRegSysApp(@"C:\windows\syswow64\" + SysFile);
                    }
                    if (File.Exists(@"C:\windows\System32\" + SysFile))
                    {
                        UnRegSysApp(@"C:\windows\System32\" + SysFile);
                    }
                }
                using (FileDownload fdown = new FileDownload())
                {
                    fdown.SourceURL = dlSrcDir + SysFile;
                    fdown.Destination = exepath;
                    fdown.DestinationTemp = textBox1.Text + @"\temp\";
                    fdown.Filename = SysFile;
                    fdown.CheckSumFile = dlSrcDir + SysFile + ".MD5";
                    richTextBox1.Text += String.Format("Downloading : {0}\n", SysFile);
                    fdown.Execute();
                    if (fdown.ChecksumPassed)
                    {
                        richTextBox1.Text += String.Format("Checksum Passed : {0}\n", SysFile);
                    }
                    else
                    {
                        richTextBox1.Text += String.Format("\t Checksum Failed : {0}\n", SysFile);
                    }
                    if (fdown.FileCopied)
                    {
                        richTextBox1.Text += String.Format("Copy complete : {0}\n", SysFile);
                    }
                    else
                    {
                        richTextBox1.Text += String.Format("\t Copy failed : {0}\n", SysFile);
                    }
                }
                // If the download reached exepath that copy is registered; otherwise the
                // system-folder copies unregistered above are registered again so the DLL does not
                // stay unregistered.
                if (File.Exists(exepath + SysFile))
                {
                    RegSysApp(exepath + SysFile);
                }
                else
                {
                    if (File.Exists(@"C:\windows\syswow64\" + SysFile))
                    {
                        RegSysApp(@"C:\windows\syswow64\" + SysFile);
                    }
                    if (File.Exists(@"C:\windows\System32\" + SysFile))
                    {
                        RegSysApp(@"C:\windows\System32\" + SysFile);
                    }
                }
                progressBar1.PerformStep();
            }
            richTextBox1.Text += "\t  Done.\n";
            MessageBox.Show("Install is Complete.", "Complete", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Runs regsvr32 on the quoted path and blocks until it exits; without /s regsvr32 shows
        /// its own message box, so the wait lasts until the user dismisses it. Returns true only
        /// for exit code 0, and the callers here ignore the result.
        /// </summary>
        public bool RegSysApp(string dllpath)
        {
            // regsvr32 "pathtofile"

            bool result = false;
            using (System.Diagnostics.Process proc = new System.Diagnostics.Process())
            {
                proc.StartInfo.FileName = @"C:\windows\system32\regsvr32.exe ";
                proc.StartInfo.Arguments = "\"" + dllpath + "\"";
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = false;
                proc.StartInfo.RedirectStandardInput = false;
                richTextBox1.Text += "Registering " + dllpath + "\n";
                proc.Start();
                proc.WaitForExit();
                if (proc.ExitCode == 0)
                {
                    result = true;
                }
                proc.Close();
            }
            return result;
        }

        /// <summary>
        /// Same process setup with /u added; starts true and turns false on a nonzero exit code,
        /// giving the same mapping as RegSysApp.
        /// </summary>
        public bool UnRegSysApp(string dllpath)
        {
            // regsvr32 /u "pathtofile"

            bool result = true;
            using (System.Diagnostics.Process proc = new System.Diagnostics.Process())
            {
                proc.StartInfo.FileName = @"C:\windows\system32\regsvr32.exe ";
                proc.StartInfo.Arguments = "/u \"" + dllpath + "\"";
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.RedirectStandardOutput = false;
                proc.StartInfo.RedirectStandardInput = false;
                richTextBox1.Text += "Unregistering " + dllpath + "\n";
                proc.Start();
                proc.WaitForExit();
                if (proc.ExitCode != 0)
                {
                    result = false;
                }
                proc.Close();
            }
            return result;
        }

        /// <summary>
        /// Each tick disables the timer, so once enabled it fires a single time, 400 ms later per
        /// the designer interval.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
        }

    }
}
