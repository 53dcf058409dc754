/*
 * Builds throwaway inputs and reads results back. NewFolder and Make give each test its own temp
 * folder of distinct white bitmaps, while Names, FormatOf and PdfPageWidths report what a
 * converter left behind.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace QuickScanToolPostProcess.Tests
{
    /// <summary>
    /// Makes the scanner's page bitmaps (1.bmp … N.bmp) in a new folder, and reads results back.
    /// </summary>
    internal static class Pages
    {
        public static string NewFolder()
        {
            // The GUID makes each call's folder unique, so tests do not share files.
            string folder = Path.Combine(Path.GetTempPath(), "qst-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Make(int count)
        {
            string folder = NewFolder();
            for (int i = 1; i <= count; i++)
            {
                using (Bitmap page = new Bitmap(60, 40))
                using (Graphics graphics = Graphics.FromImage(page))
                {
                    graphics.Clear(Color.White);
                    // The black square moves 5 pixels right per page (x = 5 on page 1, 10 on page
                    // 2), so no two pages are identical.
                    graphics.FillRectangle(Brushes.Black, 5 * i, 5, 20, 20);
                    page.Save(Path.Combine(folder, i + ".bmp"), ImageFormat.Bmp);
                }
            }
            return folder;
        }

        public static string[] Names(string folder)
        {
            string[] names = Array.ConvertAll(Directory.GetFiles(folder), Path.GetFileName);
            // Ordinal sorting puts Scan_1 before Scan_2 whatever the culture or directory order,
            // so results can be compared with fixed arrays.
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        public static ImageFormat FormatOf(string file)
        {
            // RawFormat is read before the using block disposes the image and releases the file.
            using (Image image = Image.FromFile(file))
            {
                return image.RawFormat;
            }
        }

        /// <summary>
        /// The width of each page of a PDF, in points.
        /// </summary>
        public static double[] PdfPageWidths(string file)
        {
            using (var document = PdfReader.Open(file, PdfDocumentOpenMode.Import))
            {
                return document.Pages.Cast<PdfPage>().Select(page => page.Width.Point).ToArray();
            }
        }
    }
}
