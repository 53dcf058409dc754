/*
 * Handles BMP output: the pages are already bitmaps, so converting only means renaming them to the
 * profile's file name.
 */
using System;
using QuickScanToolPostProcess.Converter;
using QuickScanToolModels.Profile;
using log4net;
using System.Reflection;

namespace QuickScanToolPostProcess.Converter
{
    /// <summary>
    /// Process scan setting and format each supported image
    /// </summary>
    public class BMPConverter : BaseConverter
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gives "bmp" as the extension that RenameFile uses when files are not separated.
        /// </summary>
        public override FileFormat FileFormat => FileFormat.BMP;

        public BMPConverter()
        {
        }
        /// <summary>
        /// Skips ToFormat and only calls RenameFile, logging any failure and reporting it as false.
        /// </summary>
        public override bool Convert(Profile profile, string tempLocation)
        {
            log.Info("[PostProcess][BMPConverter] Converting image");
            try
            {
                RenameFile(profile, tempLocation);
            }
            catch (Exception ex)
            {
                log.Error("[PostProcess][BMPConverter] Failed on Convert", ex);
                return false;
            }

            return true;
        }

        public override void ToFormat(Profile profile, string tempLocation)
        {
            // Never reached through Convert, which this class overrides.
            throw new NotSupportedException();
        }

    }
}
