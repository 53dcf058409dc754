// Stand-in for HCPDFLibWrapper, an outside PDF library that can't be had: it writes the PDF with
// PDFsharp.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PdfSharp.Pdf;
using PDFLibWrapper;

namespace HCPDFLibWrapper
{
    /// <summary>
    /// Writes one document of bitmap pages, each stored as JPEG at the quality given to Create and
    /// sized at its resolution (dpi).
    /// </summary>
    public class HCPDFLibWrapperClass
    {
        private static readonly ImageCodecInfo jpegCodec = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == ImageFormat.Jpeg.Guid);

        private PdfDocument document;
        private string file;
        private int quality;
        private int resolution;

        /// <summary>
        /// speedPriority trades smaller output for faster compression.
        /// </summary>
        public void Create(string file, int quality, int resolution, int pdfa, bool speedPriority)
        {
            this.file = file;
            this.quality = quality;
            this.resolution = resolution;
            document = ImagePage.NewDocument(pdfa);
            document.Options.FlateEncodeMode = speedPriority ? PdfFlateEncodeMode.BestSpeed : PdfFlateEncodeMode.BestCompression;
        }

        public void AddImage(string bmpFile)
        {
            using (Bitmap bitmap = new Bitmap(bmpFile))
            using (EncoderParameters parameters = new EncoderParameters(1))
            using (MemoryStream jpeg = new MemoryStream())
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                bitmap.Save(jpeg, jpegCodec, parameters);
                jpeg.Position = 0;
                ImagePage.Add(document, jpeg, bitmap.Width, bitmap.Height, resolution);
            }
        }

        public void Close()
        {
            document.Save(file);
            document = null;
        }
    }
}
