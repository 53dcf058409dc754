/*
 * Produces TIFF output in three passes over the temporary folder. All pages are first made JPEG,
 * then each is re-encoded as an LZW-compressed 24-bit TIFF frame, and finally the files are
 * renamed to the profile's name. Without separation every page is appended to one multi-page TIFF
 * built in memory, and with separation each page gets its own TIFF. SaveImages holds the shared
 * encoder settings and keeps the first frame, which later pages are added to.
 */
using System;
using System.IO;
using System.Linq;
using QuickScanToolPostProcess.Converter;
using QuickScanToolModels.Profile;
using log4net;
using System.Reflection;
using System.Drawing.Imaging;
using System.Drawing;

namespace QuickScanToolPostProcess.Converter
{
    /// <summary>
    /// Process scan setting and format each supported image
    /// </summary>
    public class TIFFConverter : BaseConverter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override FileFormat FileFormat => FileFormat.TIF;

        public TIFFConverter()
        {

        }

        /// <summary>
        /// Order matters: ToFormat reads the JPEG pages that JPEGConverter leaves, and RenameFile
        /// expects only the TIFFs that ToFormat leaves behind. Any failure is logged and reported
        /// as false.
        /// </summary>
        public override bool Convert(Profile profile, string tempLocation)
        {
            log.Info("[PostProcess][TIFFConverter] Converting image");
            try
            {
                JPEGConverter jpegConverter = new JPEGConverter();
                jpegConverter.ToFormat(profile, tempLocation);

                ToFormat(profile, tempLocation);
                RenameFile(profile, tempLocation);

            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][TIFFConverter] Failed on Convert", ex);
                return false;
            }

            return true;
        }

        public override void ToFormat(Profile profile, string tempLocation)
        {
            try
            {
                bool isFileSeparated = profile.FileSeparation;

                // The folder is not checked first, so a missing folder throws here and ends as
                // false in Convert.
                DirectoryInfo source = new DirectoryInfo(tempLocation);
                // Pages are taken in numeric order, a shorter name first, so "2.jpeg" comes
                // before "10.jpeg".
                FileInfo[] filesInTempDir = source.GetFiles().OrderBy(file => file.Name.Length).ThenBy(file => file.Name, StringComparer.Ordinal).ToArray();
                int fileCount = filesInTempDir.Length;

                // The encoder is looked up once and used for every frame, and SaveImages needs it
                // for the first Save.
                ImageCodecInfo codecInfo = GetEncoderInfo(ImageFormat.Tiff);

                if (!isFileSeparated)
                {
                    Image firstTiff = null;
                    byte[] bytes = null;

                    // Each page is saved to TIFF in its own stream and read back, so every frame
                    // handed to SaveImages is a TIFF image.
                    using (MemoryStream memoryTIFF = new MemoryStream())
                    {
                        for (int i = 0; i < filesInTempDir.Length; i++)
                        {
                            using (Image page = Image.FromFile(filesInTempDir[i].FullName))
                            {

                                using (var stream = new MemoryStream())
                                {
                                    page.Save(stream, ImageFormat.Tiff);

                                    if (i == 0)
                                    {
                                        // The first page becomes the image that owns the output
                                        // stream, and later pages are appended to it, so it must
                                        // stay alive until the flush below.
                                        firstTiff = Image.FromStream(stream);
                                        firstTiff = SaveImages(codecInfo, memoryTIFF, firstTiff, null);
                                    }
                                    else
                                    {
                                        using (Image img = Image.FromStream(stream))
                                        {
                                            firstTiff = SaveImages(codecInfo, memoryTIFF, img, firstTiff);
                                        }
                                    }
                                }
                            }
                        }

                        // Flush closes the multi-page file after its last page. A single page takes
                        // no SaveAdd, and disposing the first image ends its file.
                        if (fileCount > 1)
                        {
                            using (EncoderParameters flush = new EncoderParameters(1))
                            {
                                flush.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
                                firstTiff.SaveAdd(flush);
                            }
                        }
                        // With no pages firstTiff is still null, so this call throws and Convert
                        // reports false.
                        firstTiff.Dispose();

                        bytes = memoryTIFF.ToArray();
                    }

                    // The file is named after the first page, so "1.jpeg" gives "1.tif", which
                    // RenameFile later turns into FileName.tif.
                    string destination = Path.Combine(tempLocation, filesInTempDir[0].Name.Split('.')[0] + "." + FileFormat.TIF.ToString().ToLower());
                    File.WriteAllBytes(destination, bytes);
                }
                else
                {
                    // Each page, such as "2.jpeg", becomes its own "2.tif" with the same encoder
                    // settings.
                    for (int i = 0; i < filesInTempDir.Length; i++)
                    {
                        using (MemoryStream memoryTIFF = new MemoryStream())
                        {
                            byte[] bytes = null;

                            using (Image page = Image.FromFile(filesInTempDir[i].FullName))
                            {
                                using (var stream = new MemoryStream())
                                {
                                    page.Save(stream, ImageFormat.Tiff);

                                    Image img = Image.FromStream(stream);
                                    img = SaveImages(codecInfo, memoryTIFF, img, null);
                                    bytes = memoryTIFF.ToArray();
                                    string destination = Path.Combine(tempLocation, filesInTempDir[i].Name.Split('.')[0] + "." + FileFormat.TIF.ToString().ToLower());
                                    File.WriteAllBytes(destination, bytes);

                                    img.Dispose();
                                }
                            }
                        }
                    }
                }


                // Removes the numbered BMP and JPEG pages up to fileCount, leaving only TIFFs for
                // RenameFile.
                DeleteTempFiles(fileCount, tempLocation);
            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][TiffConversion] Failed to generate tiff file", ex);
                throw ex;
            }

        }

        /// <summary>
        /// With no first image, saves tiffImage to outputStream as the start of a multi-frame file
        /// and returns it as the new first image. Otherwise it appends tiffImage as the next page
        /// of firstImage and returns firstImage unchanged. Both paths use 24-bit colour and LZW
        /// compression.
        /// </summary>
        private Image SaveImages(ImageCodecInfo codecInfo, MemoryStream outputStream, Image tiffImage, Image firstImage)
        {

            using (EncoderParameters parameters = new EncoderParameters(3))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag,
                                                             firstImage == null ? (long)EncoderValue.MultiFrame : (long)EncoderValue.FrameDimensionPage);
                parameters.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ColorDepth, 24L);
                parameters.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, (long)EncoderValue.CompressionLZW);

                if (firstImage == null)
                {
                    firstImage = tiffImage;
                    firstImage.Save(outputStream, codecInfo, parameters);
                }
                else
                {
                    firstImage.SaveAdd(tiffImage, parameters);
                }

                // Disposes each parameter value set above before the parameter set itself is
                // released at the end of the using block.
                for (int i = 0; i < parameters.Param.Length; i++)
                {
                    if (parameters.Param[i] != null)
                        parameters.Param[i].Dispose();
                }

            }

            return firstImage;

        }
    }
}
