/*
 * Builds PDFs from the numbered BMP pages in the temporary folder through HCPDFLibWrapperClass,
 * turning profile settings into the numbers the wrapper takes. Pages go either one per PDF or all
 * into a single 1.pdf. The BMPs are then deleted and the base Convert renames what is left. Any
 * failure is logged and rethrown, so Convert returns false.
 */
using System;
using System.IO;
using System.Reflection;

using QuickScanToolModels.Profile;
using HCPDFLibWrapper;
using log4net;

namespace QuickScanToolPostProcess.Converter
{
    class HPDFConverter : BaseConverter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override FileFormat FileFormat => FileFormat.PDF;

        public HPDFConverter()
        {

        }

        public override void ToFormat(Profile profile, string tempLocation)
        {
            log.Info("[PostProcess][HCPDFConversion] Converting image");
            try
            {
                int fileCount = 0;
                int quality = 0;
                int pdfa = 0;
                // Only RES_200 gives 200, and every other resolution is sent as 300.
                int resolution = (profile.Resolution == Resolution.RES_200) ? 200 : 300;
                bool speedPriority = profile.SpeedPriority;

                // NONE maps to 0, PDFA_1 to 2 and PDFA_2 to 3, and any other value keeps 0.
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

                // LOW is 25, MED is 75 and HIGH is 95, and a value outside these leaves quality at
                // 0.
                switch (profile.CompressionQuality)
                {
                    case CompressionQuality.LOW:
                        quality = 25;
                        break;
                    case CompressionQuality.HIGH:
                        quality = 95;
                        break;
                    case CompressionQuality.MED:
                        quality = 75;
                        break;
                }

                if (Directory.Exists(tempLocation))
                {
                    DirectoryInfo source = new DirectoryInfo(tempLocation);
                    FileInfo[] filesInTempDir = source.GetFiles();
                    // Every file in the folder is counted as a page, so the folder must hold only
                    // 1.bmp through n.bmp. A stray file raises the count past the last page.
                    fileCount = filesInTempDir.Length;

                    if(fileCount == 0)
                    {
                        throw new Exception("No files found.");
                    }

                    var wrapper = new HCPDFLibWrapperClass();

                    if (profile.FileSeparation)
                    {
                        // Each page i.bmp gets its own i.pdf, which is created, given the image
                        // and closed in that order.
                        for (int i = 1; i <= fileCount; i++)
                        {
                            string filepath = Path.Combine(tempLocation, string.Format("{0}.{1}", i, FileFormat.BMP.ToString().ToLower()));
                            string fileTo = Path.Combine(tempLocation, string.Format("{0}.{1}", i, FileFormat.PDF.ToString().ToLower()));
                            wrapper.Create(fileTo, quality, resolution, pdfa, speedPriority);
                            wrapper.AddImage(filepath);
                            wrapper.Close();
                        }

                        if (Directory.GetFiles(tempLocation, "*." + FileFormat.PDF.ToString().ToLower()).Length == 0)
                        {
                            throw new Exception("No PDF file generated.");
                        }
                    }
                    else
                    {
                        // All pages go into 1.pdf in page order, with one Create before them and
                        // one Close after.
                        string fileTo = Path.Combine(tempLocation, string.Format("1.{0}", FileFormat.PDF.ToString().ToLower()));
                        wrapper.Create(fileTo, quality, resolution, pdfa, speedPriority);
                        for (int i = 1; i <= fileCount; i++)
                        {
                            string filepath = Path.Combine(tempLocation, string.Format("{0}.{1}", i, FileFormat.BMP.ToString().ToLower()));
                            wrapper.AddImage(filepath);
                        }
                        wrapper.Close();
                    }

                    // Removes the BMPs so that only PDFs are left for RenameFile, which turns
                    // 1.pdf into "scan.pdf".
                    DeleteTempFiles(fileCount, tempLocation);
                }
                else
                {
                    // A missing folder is an error here, unlike in RenameFile.
                    throw new DirectoryNotFoundException();
                }

            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][HCPDFConversion] Failed to create a PDF file", ex);
                throw ex;
            }

        }

    }
}
