// Part of the stand-ins for the outside PDF libraries PDFLibWrapper and HCPDFLibWrapper: the PDF
// writing is handed on to PDFsharp.
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.UniversalAccessibility;

namespace PDFLibWrapper
{
    /// <summary>
    /// What both stand-ins share: a new document and a page that holds one JPEG image.
    /// </summary>
    internal static class ImagePage
    {
        /// <summary>
        /// Any pdfa value other than 0 asks for PDF/A.
        /// </summary>
        public static PdfDocument NewDocument(int pdfa)
        {
            PdfDocument document = new PdfDocument();
            if (pdfa != 0)
            {
                document.SetPdfA();
            }
            return document;
        }

        /// <summary>
        /// Adds one page sized from the image's pixels and dpi, the image filling it. The JPEG
        /// bytes are read here, so the file may be deleted afterwards. A dpi of 0, which libgdiplus
        /// reports for a JPEG that it wrote, counts as GDI+'s default of 96.
        /// </summary>
        public static void Add(PdfDocument document, Stream jpeg, int width, int height, int dpi)
        {
            if (dpi <= 0)
            {
                dpi = 96;
            }
            PdfPage page = document.AddPage();
            page.Width = XUnit.FromPoint(width * 72.0 / dpi);
            page.Height = XUnit.FromPoint(height * 72.0 / dpi);
            XRect area = new XRect(0, 0, page.Width.Point, page.Height.Point);
            using (XImage image = XImage.FromStream(jpeg))
            using (XGraphics graphics = XGraphics.FromPdfPage(page))
            {
                // PDF/A is tagged: what is drawn must stand in a structure element.
                StructureBuilder structure = document.IsPdfA ? UAManager.ForDocument(document).StructureBuilder : null;
                structure?.BeginElement(PdfIllustrationElementTag.Figure, "Scanned page", area);
                graphics.DrawImage(image, area);
                structure?.End();
            }
        }
    }
}
