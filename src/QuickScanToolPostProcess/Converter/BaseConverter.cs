/*
 * Shared base for output converters that work on a temporary folder of scanned pages. Convert runs
 * the subclass's ToFormat to turn the pages into its format, then RenameFile gives the results the
 * profile's name, and any failure becomes a false result. Helpers find a GDI+ encoder and delete
 * leftover numbered BMP and JPEG pages.
 */
using System;
using System.IO;
using QuickScanToolPostProcess.Converter;
using QuickScanToolModels.Profile;
using log4net;
using System.Reflection;
using System.Drawing.Imaging;

namespace QuickScanToolPostProcess.Converter
{
    /// <summary>
    /// Process scan setting and format each supported image
    /// </summary>
    public abstract class BaseConverter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public abstract FileFormat FileFormat { get; }

        public BaseConverter()
        {

        }

        public virtual bool Convert(Profile profile, string tempLocation)
        {
            try
            {
                ToFormat(profile, tempLocation);

                RenameFile(profile, tempLocation);
            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][BaseConverter] Failed on Convert", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// With separation each file keeps its name behind a prefix, so FileName "scan" and "1.pdf"
        /// give "scan_1.pdf". Without separation each file becomes "scan" plus this converter's
        /// extension, so the folder should hold just one file, or File.Move finds the target taken
        /// and throws. A missing folder renames nothing.
        /// </summary>
        public void RenameFile(Profile profile, string tempLocation)
        {
            try
            {
                if (Directory.Exists(tempLocation))
                {
                    string[] filesInTemporaryFolder = Directory.GetFiles(tempLocation);

                    foreach (string filename in filesInTemporaryFolder)
                    {

                        string baseFileName = Path.GetFileName(filename);
                        string newName = profile.FileSeparation ? string.Format("{0}_{1}", profile.FileName, baseFileName.ToLower()) : string.Format("{0}.{1}", profile.FileName, this.FileFormat.ToString().ToLower());
                        string oldNamePath = Path.Combine(tempLocation, baseFileName);
                        string newNamePath = Path.Combine(tempLocation, newName);
                        File.Move(oldNamePath, newNamePath);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("[Utility] failed to copy files", ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the installed encoder whose format ID matches, or null when none does.
        /// </summary>
        public static ImageCodecInfo GetEncoderInfo(ImageFormat format)
        {
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo encoder in encoders)
                if (encoder.FormatID == format.Guid)
                    return encoder;
            return null;
        }

        public abstract void ToFormat(Profile profile, string tempLocation);

        /// <summary>
        /// Deletes i.bmp and i.jpeg for every i from 0 to count inclusive. Pages start at 1, so
        /// index 0 is just an absent name, and File.Delete ignores files that are not there.
        /// </summary>
        public void DeleteTempFiles(int count, string tempLocation)
        {
            for (int i = 0; i <= count; i++)
            {
                string tempBMPFilename = string.Format("{0}.{1}", i, FileFormat.BMP.ToString().ToLower());
                string tempJPEGFilename = string.Format("{0}.{1}", i, FileFormat.JPEG.ToString().ToLower());
                File.Delete(Path.Combine(tempLocation, tempBMPFilename));
                File.Delete(Path.Combine(tempLocation, tempJPEGFilename));
            }
        }
    }
}
