/*
 * Builds PDFs from the numbered BMP pages through PDFLibWrapperClass. Each page is first turned
 * into JPEG, and the wrapper gets the JPEG with its size and horizontal resolution. After all
 * pages are passed, the BMP and JPEG pages are deleted and the wrapper is closed. Any failure is
 * logged and rethrown, so Convert returns false.
 */
using System;
using System.IO;
using System.Reflection;
using System.Drawing;

using QuickScanToolModels.Profile;
using PDFLibWrapper;
using log4net;

namespace QuickScanToolPostProcess.Converter
{
    public class PDFConverter : BaseConverter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override FileFormat FileFormat => FileFormat.PDF;

        public PDFConverter()
        {
            
        }

        public override void ToFormat(Profile profile, string tempLocation)
        {
            log.Info("[PostProcess][PDFConversion] Converting image");
            try
            {
                int fileCount = 0;
                bool isFileSeparated = profile.FileSeparation;
                int pdfa = 0;
                // Same mapping as in HPDFConverter: NONE is 0, PDFA_1 is 2, PDFA_2 is 3 and
                // anything else is 0.
                switch (profile.PDFA)
                {
                    case PDFA.NONE:
                        pdfa = 0;
                        break;
                    case PDFA.PDFA_1:
                        pdfa = 2;
                        break;
                    case PDFA.PDFA_2:
                        pdfa = 3;
                        break;
                }

                PDFLibWrapperClass wrapper = new PDFLibWrapperClass();

                if (Directory.Exists(tempLocation))
                {

                    DirectoryInfo source = new DirectoryInfo(tempLocation);
                    FileInfo[] filesInTempDir = source.GetFiles();
                    // Every file counts as a page, so the folder must hold only 1.bmp through
                    // n.bmp.
                    fileCount = filesInTempDir.Length;

                    if(fileCount == 0)
                    {
                        throw new Exception("No files found.");
                    }

                    for (int i = 1; i <= fileCount; i++)
                    {
                        string BMPfile = Path.Combine(tempLocation, string.Format("{0}.{1}", i, FileFormat.BMP.ToString().ToLower()));

                        // Convert BMP to JPEG
                        JPEGConverter.ToJPEG(profile, BMPfile);

                        string jpegFile = Path.Combine(tempLocation, string.Format("{0}.{1}", i, FileFormat.JPEG.ToString().ToLower()));
                        Image img = Image.FromFile(jpegFile);
                        // The first argument is 1 for every page when files are separated, and the
                        // page number otherwise.
                        wrapper.ConvertToPDF(isFileSeparated ? 1 : i, 24, jpegFile, tempLocation, isFileSeparated, pdfa, img.Width, img.Height, (int)img.HorizontalResolution);
                        // Disposing releases the JPEG file so that DeleteTempFiles can remove it.
                        img.Dispose();
                    }

                    // Pages are deleted before ClosePDFLib runs, and an exception before this
                    // point means the close is never reached.
                    DeleteTempFiles(fileCount, tempLocation);
                    wrapper.ClosePDFLib();
                }
                else
                {
                    log.Error("[PostProcess][PDFConversion] Directory does not exist");
                    throw new DirectoryNotFoundException();
                }


            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][PDFConversion] Failed to create a PDF file", ex);
                throw ex;
            }

        }

    }
}
