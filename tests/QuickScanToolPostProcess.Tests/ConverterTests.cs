/*
 * Runs each converter directly on a fresh folder of generated bitmaps and checks what it leaves
 * there in place of 1.bmp … N.bmp, by file name and by decoded format. The shared profile names
 * the output Scan. With separation that gives Scan_1, Scan_2 and so on, and without it every page
 * goes into one Scan file. The last two tests cover failing results: no pages at all, and two
 * pages that would both be named Scan.png.
 */
using System.Drawing.Imaging;
using System.IO;
using QuickScanToolModels.Profile;
using QuickScanToolPostProcess.Converter;
using Xunit;

namespace QuickScanToolPostProcess.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// No FolderDestination is set, because the converters only rewrite the pages inside the
        /// folder passed to Convert.
        /// </summary>
        private static Profile Profile(bool separate)
        {
            return new Profile { FileName = "Scan", FileSeparation = separate, Quality = 75 };
        }

        [Fact]
        public void BMPConverterOnlyRenamesThePages()
        {
            string folder = Pages.Make(2);

            Assert.True(new BMPConverter().Convert(Profile(true), folder));

            // Only the names change for BMP, and FormatOf confirms that Scan_2.bmp still decodes
            // as a bitmap.
            Assert.Equal(new[] { "Scan_1.bmp", "Scan_2.bmp" }, Pages.Names(folder));
            Assert.Equal(ImageFormat.Bmp, Pages.FormatOf(Path.Combine(folder, "Scan_2.bmp")));
        }

        [Fact]
        public void JPEGConverterWritesJPEGPages()
        {
            string folder = Pages.Make(2);

            Assert.True(new JPEGConverter().Convert(Profile(true), folder));

            Assert.Equal(new[] { "Scan_1.jpeg", "Scan_2.jpeg" }, Pages.Names(folder));
            Assert.Equal(ImageFormat.Jpeg, Pages.FormatOf(Path.Combine(folder, "Scan_1.jpeg")));
        }

        [Fact]
        public void PNGConverterWritesPNGPages()
        {
            string folder = Pages.Make(2);

            Assert.True(new PNGConverter().Convert(Profile(true), folder));

            Assert.Equal(new[] { "Scan_1.png", "Scan_2.png" }, Pages.Names(folder));
            Assert.Equal(ImageFormat.Png, Pages.FormatOf(Path.Combine(folder, "Scan_2.png")));
        }

        [Fact]
        public void TIFFConverterWritesOneTIFFAPageWithSeparation()
        {
            string folder = Pages.Make(2);

            Assert.True(new TIFFConverter().Convert(Profile(true), folder));

            Assert.Equal(new[] { "Scan_1.tif", "Scan_2.tif" }, Pages.Names(folder));
            Assert.Equal(ImageFormat.Tiff, Pages.FormatOf(Path.Combine(folder, "Scan_2.tif")));
        }

        [Fact]
        public void TIFFConverterWritesOneTIFFWithoutSeparation()
        {
            // One page only: libgdiplus lacks Image.SaveAdd, which a second page needs.
            string folder = Pages.Make(1);

            Assert.True(new TIFFConverter().Convert(Profile(false), folder));

            Assert.Equal(new[] { "Scan.tif" }, Pages.Names(folder));
            Assert.Equal(ImageFormat.Tiff, Pages.FormatOf(Path.Combine(folder, "Scan.tif")));
        }

        [Fact]
        public void PDFConverterWritesOneDocumentWithoutSeparation()
        {
            string folder = Pages.Make(3);

            Assert.True(new PDFConverter().Convert(Profile(false), folder));

            Assert.Equal(new[] { "Scan.pdf" }, Pages.Names(folder));
            // PdfPageWidths returns one entry per page, so a length of 3 shows that all three
            // bitmaps went into Scan.pdf.
            Assert.Equal(3, Pages.PdfPageWidths(Path.Combine(folder, "Scan.pdf")).Length);
        }

        [Fact]
        public void PDFConverterWritesOneDocumentAPageWithSeparation()
        {
            string folder = Pages.Make(2);

            Assert.True(new PDFConverter().Convert(Profile(true), folder));

            Assert.Equal(new[] { "Scan_1.pdf", "Scan_2.pdf" }, Pages.Names(folder));
            // Each separated PDF holds exactly one page.
            Assert.Equal(1, Pages.PdfPageWidths(Path.Combine(folder, "Scan_1.pdf")).Length);
            Assert.Equal(1, Pages.PdfPageWidths(Path.Combine(folder, "Scan_2.pdf")).Length);
        }

        [Fact]
        public void PDFConverterFailsOnAnEmptyFolder()
        {
            // A folder with no bitmaps makes Convert return false.
            Assert.False(new PDFConverter().Convert(Profile(false), Pages.NewFolder()));
        }

        [Fact]
        public void ConvertFailsWhenTwoFilesWouldTakeOneName()
        {
            string folder = Pages.Make(2);

            // Without separation both pages would be written as Scan.png, and Convert reports that
            // clash by returning false.
            Assert.False(new PNGConverter().Convert(Profile(false), folder));
        }
    }
}
