/*
 * After a scan is saved, rebuilds the path of the output file from the profile. Depending on the
 * profile, it then opens that file or opens its folder with the file selected. Errors from either
 * action are logged and swallowed, so a failure here never reaches the caller.
 */
using System;
using System.IO;
using System.Diagnostics;

using QuickScanToolModels.Profile;

namespace QuickScanToolPostProcess.Actions
{
    internal class AfterSavingFile
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public static void AfterSaving(Profile profile)
        {
            string format = profile.FileFormat.ToString().ToLower();
            // The path uses the pdf extension for TIF_SINGLE, so that format is expected to be
            // saved as a PDF.
            if (profile.FileFormat == FileFormat.TIF_SINGLE)
            {
                format = FileFormat.PDF.ToString().ToLower();
            }

            string filename;
            // Mirrors RenameFile: with separation the first page is named FileName_1, so "scan"
            // with pdf gives "scan_1.pdf", and without separation it gives "scan.pdf".
            if(profile.FileSeparation)
            {
                filename = profile.FileName + "_1" + "." + format;
            }else
            {
                filename = profile.FileName + "." + format;
            }

            string filepath = Path.Combine(profile.FolderDestination, filename);

            try
            {
                switch (profile.AfterScanEvent)
                {
                    case AfterScanEvent.OPEN_FILE:
                        OpenFile(filepath);
                        break;
                    case AfterScanEvent.OPEN_FILE_LOCATION:
                        OpenFileLocation(filepath);
                        break;
                    case AfterScanEvent.NONE:
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error("[AfterSaving] Failed to do after saving function: " + filepath, ex);
            }

        }

        static void OpenFile(string filepath)
        {
            try
            {
                // Passes the full path of the saved file to Process.Start.
                Process.Start(filepath);
            }
            catch (Exception ex)
            {
                log.Error("[AfterSavingFile] Failed to open file : " + filepath, ex);
                throw ex;
            }
        }

        
        public static void OpenFileLocation(string filePath)
        {
            if (filePath == null) throw new ArgumentNullException("filePath");

            // Builds a shell item ID list for the file. With no child items,
            // SHOpenFolderAndSelectItems opens the file's parent folder and selects the file, and
            // ILFree then releases the list.
            IntPtr pidl = ILCreateFromPathW(filePath);
            SHOpenFolderAndSelectItems(pidl, 0, IntPtr.Zero, 0);
            ILFree(pidl);
        }

        [System.Runtime.InteropServices.DllImport("shell32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern IntPtr ILCreateFromPathW(string pszPath);

        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        private static extern int SHOpenFolderAndSelectItems(IntPtr pidlFolder, int cild, IntPtr apidl, int dwFlags);

        [System.Runtime.InteropServices.DllImport("shell32.dll")]
        private static extern void ILFree(IntPtr pidl);
    }
}
