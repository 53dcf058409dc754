/*
 * Re-encodes every file in the temporary folder as a PNG beside the original, then deletes the
 * original, and the base Convert renames the results. A missing folder does nothing, and failures
 * are logged and rethrown.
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
    public class PNGConverter : BaseConverter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public override FileFormat FileFormat => FileFormat.PNG;

        public PNGConverter( )
        {
            
        }

        public override void ToFormat(Profile profile, string tempLocation)
        {
            log.Info("[PostProcess][PNGConversion] Converting image");
            try
            {
                if (Directory.Exists(tempLocation))
                {
                    DirectoryInfo source = new DirectoryInfo(tempLocation);
                    // The files are listed once, so PNGs written inside the loop are not visited.
                    FileInfo[] files = source.GetFiles();
                    foreach(var file in files)
                    {
                        Bitmap img = new Bitmap(file.FullName);
                        // The name is cut at its first dot, so "3.bmp" becomes "3.png", while
                        // "a.b.bmp" would become "a.png".
                        string destination = Path.Combine(tempLocation, file.Name.Split('.')[0] + "." + FileFormat.PNG.ToString().ToLower());
                        img.Save(destination, ImageFormat.Png);
                        // The bitmap keeps its source file open until it is disposed, so disposing
                        // comes before the delete.
                        img.Dispose();
                        File.Delete(file.FullName);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][PNGConversion] Failed to convert BMP to PNG", ex);
                throw ex;
            }

        }

    }
}
