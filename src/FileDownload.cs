/*
 * Downloads one file from a URL into a temporary folder, optionally checks it against an MD5 text
 * file fetched from a second URL, and copies it into a destination folder only when that check
 * passes. Callers fill the public fields, call Execute, then read ChecksumPassed and FileCopied,
 * both of which start false on each new instance. Paths are joined by plain concatenation, so
 * DestinationTemp and Destination need a trailing separator.
 */
using System;
using System.Windows;
using System.Net;
using System.Linq;
using System.Security.Cryptography;
using System.IO;

namespace EDIInstall5
{
    /// <summary>
    /// Holds no unmanaged resources; IDisposable lets callers wrap each download in a using block.
    /// </summary>
    class FileDownload : IDisposable
    {

        public string SourceURL;
        public string Destination;
        public string DestinationTemp;
        public string Filename;
        /// <summary>
        /// An empty string skips verification, which leaves ChecksumPassed false and so also skips
        /// the copy step in Execute.
        /// </summary>
        public string CheckSumFile;

        private bool checksumpassed;
        public bool ChecksumPassed
        {
            get { return checksumpassed; }
        }

        private bool filecopied;
        public bool FileCopied
        {
            get { return filecopied; }
        }

        private bool OverwriteDest;
        private int timecount;
        public int Timecount
        {
            get { return timecount; }
        }

        private void DoChecksum(string filename, string md5File)
        {
            // filename is the file to calculate the MD5 value on.
            // md5File is the url to the md5 file used to compare.
            checksumpassed = false;
            using (var md5 = MD5.Create())
            {
                // File.OpenRead sits outside the try, so a missing or locked local file throws to
                // Execute's caller instead of counting as a failed check.
                using (var stream = File.OpenRead(filename))
                {
                    try
                    {
                        var hash = BitConverter.ToString(md5.ComputeHash(stream));
                        using (var client = new System.Net.WebClient())
                        {
                            // download MD5 file from a url.
                            string purehash = client.DownloadString(md5File);
                            // BitConverter.ToString renders the 16 hash bytes as uppercase hex
                            // pairs joined by dashes, 47 characters, and the downloaded text must
                            // equal that string exactly, with no lowercase or surrounding
                            // whitespace.
                            if (hash == purehash)
                            {
                                checksumpassed = true;
                            }
                        }
                    }
                    catch
                    {
                        // Any error while hashing or fetching the MD5 text counts as a failed
                        // check rather than an exception.
                        checksumpassed = false;
                    }
                    stream.Close();
                }
            }
        }

        public FileDownload()
        {
            filecopied = false;
            timecount = 0;
            checksumpassed = false;
            // OverwriteDest is private and only set here, so Execute removes an existing
            // destination file before copying.
            OverwriteDest = true;

            SourceURL = "";
            Destination = "";
            DestinationTemp = "";
            Filename = "";
        }

        public bool Execute()
        {
            timecount = 0;
            // Attempt to download the file to the temp directory.
            using (WebClient wb = new WebClient())
            {
                // Created before the download so the first run has a folder to write into; an
                // existing folder is left as it is.
                System.IO.Directory.CreateDirectory(DestinationTemp);
                try
                {
                    wb.DownloadFile(new Uri(SourceURL), DestinationTemp + Filename);
                }
                catch (WebException)
                {
                    // A new instance returns false here; exceptions other than WebException, such
                    // as a malformed URI, propagate to the caller.
                    return filecopied;
                }
            }
            if (CheckSumFile != "")
            {
                // if a md5 file was provided then do checksum
                DoChecksum(DestinationTemp + Filename, CheckSumFile);
            }
            // if the check sum passed and destination is not empty then
            if (checksumpassed && (Destination != ""))
            {
                System.IO.Directory.CreateDirectory(Destination);
                // delete the existing
                if (File.Exists(Destination + Filename) && (OverwriteDest))
                {
                    // A failed delete is ignored; the existence test below then reports FileCopied
                    // false instead of copying over the old file.
                    try
                    {
                        File.Delete(Destination + Filename);
                    }
                    catch { }
                }
                if (!File.Exists(Destination + Filename))
                {
                    // copy the file to the destination
                    File.Copy(DestinationTemp + Filename, Destination + Filename, OverwriteDest);
                    // check if the destination file exists
                    filecopied = File.Exists(Destination + Filename);
                }
                else
                {
                    filecopied = false;
                }
            }
            return filecopied;
        }

        #region IDisposable Support
        private bool disposedValue = false;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
