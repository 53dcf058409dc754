/*
 * Re-encodes scanned pages as JPEG with GDI+, using the profile's quality setting. ToFormat
 * converts every file in the temporary folder. ToJPEG, which PDFConverter also calls page by page,
 * writes one file and deletes its source. Failures are logged and rethrown.
 */
using System;
using System.IO;
using QuickScanToolPostProcess.Converter;
using QuickScanToolModels.Profile;
using log4net;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;

namespace QuickScanToolPostProcess.Converter
{
    /// <summary>
    /// Process scan setting and format each supported image
    /// </summary>
    public class JPEGConverter : BaseConverter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override FileFormat FileFormat => FileFormat.JPEG;

        public JPEGConverter()
        {

        }

        public override void ToFormat(Profile profile, string tempLocation)
        {
            try
            {
                // A missing folder converts nothing and raises no error.
                if (Directory.Exists(tempLocation))
                {
                    string[] files = Directory.GetFiles(tempLocation);
                    foreach (var file in files)
                    {
                        ToJPEG(profile, file);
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
        /// Public and static so that other converters can convert a single page without creating
        /// this converter.
        /// </summary>
        public static void ToJPEG(Profile profile, string file)
        {
            log.Info("[PostProcess][JPEGConversion] Converting image");
            try
            {
                Bitmap bitmap = new Bitmap(file);

                ImageCodecInfo jpgEncoder = GetEncoderInfo(ImageFormat.Jpeg);

                EncoderParameters myEncoderParameters = new EncoderParameters(1);

                myEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, profile.Quality);

                // Keeps the folder and base name and swaps the extension, so "3.bmp" becomes
                // "3.jpeg".
                string jpegFile = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + string.Format(".{0}", FileFormat.JPEG.ToString().ToLower()));
                bitmap.Save(jpegFile, jpgEncoder, myEncoderParameters);
                // The bitmap holds its source file open, so it is disposed before the source is
                // deleted.
                bitmap.Dispose();
                File.Delete(file);
            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][JPEGConversion] JPEG conversion failed.", ex);
                throw ex;
            }
        }
    }
}
