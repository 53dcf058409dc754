// Stand-in for PDFLibWrapper, an outside PDF library that can't be had: it writes the PDF with
// PDFsharp.
using System.IO;
using PdfSharp.Pdf;

namespace PDFLibWrapper
{
    /// <summary>
    /// Turns JPEG pages into PDF. Page 1 starts a new document, named after that JPEG's base name
    /// in the output folder ("3.jpeg" gives "3.pdf"), and later pages join it.
    /// </summary>
    public class PDFLibWrapperClass
    {
        private PdfDocument document;
        private string documentPath;

        public void ConvertToPDF(int page, int bitsPerPixel, string jpegFile, string outputFolder, bool separate, int pdfa, int width, int height, int dpi)
        {
            if (page == 1)
            {
                ClosePDFLib();
                document = ImagePage.NewDocument(pdfa);
                documentPath = Path.Combine(outputFolder, Path.GetFileNameWithoutExtension(jpegFile) + ".pdf");
            }

            using (MemoryStream jpeg = new MemoryStream(File.ReadAllBytes(jpegFile)))
            {
                ImagePage.Add(document, jpeg, width, height, dpi);
            }
        }

        /// <summary>
        /// Writes the document that is still open, if any.
        /// </summary>
        public void ClosePDFLib()
        {
            if (document != null)
            {
                document.Save(documentPath);
                document = null;
            }
        }
    }
}
