using System;
using System.Reflection;

using QuickScanToolModels.Profile;
using QuickScanToolPostProcess.Actions;
using QuickScanToolPostProcess.Converter;
using QuickScanToolPostProcess.Utilities;
using log4net;

namespace QuickScanToolPostProcess
{
    /// <summary>
    /// What the scanning application calls once a scan has left its pages in a folder.
    /// </summary>
    public class PostProcess
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Converts the pages in tempLocation, copies the result to the profile's destination,
        /// then runs the after-scan action. Returns false, with no after-scan action, when the
        /// conversion or the copy fails.
        /// </summary>
        public static bool Process(Profile profile, string tempLocation)
        {
            log.Info("[PostProcess] Processing " + tempLocation);

            if (!GetConverter(profile.FileFormat).Convert(profile, tempLocation))
            {
                log.Error("[PostProcess] Failed to convert the pages in " + tempLocation);
                return false;
            }

            if (!FileUtility.CopyDirectory(tempLocation, profile.FolderDestination))
            {
                log.Error("[PostProcess] Failed to copy the output to " + profile.FolderDestination);
                return false;
            }

            AfterSavingFile.AfterSaving(profile);
            return true;
        }

        private static BaseConverter GetConverter(FileFormat fileFormat)
        {
            switch (fileFormat)
            {
                case FileFormat.BMP:
                    return new BMPConverter();
                case FileFormat.JPEG:
                    return new JPEGConverter();
                case FileFormat.PNG:
                    return new PNGConverter();
                case FileFormat.TIF:
                    return new TIFFConverter();
                // AfterSavingFile names TIF_SINGLE's output .pdf, and HPDFConverter is the PDF converter that nothing else reaches.
                case FileFormat.TIF_SINGLE:
                    return new HPDFConverter();
                case FileFormat.PDF:
                default:
                    return new PDFConverter();
            }
        }
    }
}
