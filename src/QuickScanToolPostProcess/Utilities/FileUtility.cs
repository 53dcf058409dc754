/*
 * Holds the shared scan folders and small file helpers that log failures and report them as a
 * false result instead of throwing.
 */
using System;
using System.IO;

namespace QuickScanToolPostProcess.Utilities
{
    public class FileUtility
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Both folders sit under the machine-wide application data folder, so every user of the
        /// machine shares them.
        /// </summary>
        public static string TWAINTempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Jalrovik\Quick Scan\TempData");
        public static string QuickScanTempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Jalrovik\Quick Scan\Scanned");
        /// <summary>
        /// Deletes the folder with everything in it, and a missing folder also ends as false.
        /// </summary>
        public static bool DeleteDirectory(string filepath)
        {
            bool isSuccess = false;
            try
            {
                Directory.Delete(filepath, true);
                isSuccess = true;
                log.Debug("[Utility] Deleted directory " + filepath);
            }
            catch (Exception ex)
            {
                log.Error("[Utility] Failed to delete directory " +filepath, ex);
            }

            return isSuccess;
        }

        /// <summary>
        /// Creates both folders first, so a missing source gives an empty copy and true. Only
        /// top-level files are copied, overwriting any with the same name. The first failure stops
        /// the copy and leaves earlier files in place.
        /// </summary>
        public static bool CopyDirectory(string source, string destination)
        {
            bool isSuccess = false;
            try
            {
                Directory.CreateDirectory(source);
                Directory.CreateDirectory(destination);
                log.Debug($"[Utility] Copying files from \"{source}\" to \"{destination}\"");

                string[] files = Directory.GetFiles(source);
                foreach (string file in files)
                {
                    string newfile = Path.GetFileName(file);
                    string filepath = Path.Combine(destination, newfile);

                    File.Copy(file, filepath, true);
                }

                isSuccess = true;
            }
            catch (Exception ex)
            {
                log.Error("[Utility] failed to copy files", ex);
            }

            return isSuccess;
        }

        /// <summary>
        /// Uses local time to the second, so two calls within one second return the same text.
        /// </summary>
        public static string GenerateTimeStamp()
        {
            return DateTime.Now.ToString("yyyyMMddHHmmss");
        }
    }
}
