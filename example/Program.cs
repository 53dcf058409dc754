using System;
using System.IO;

using QuickScanToolModels.Profile;
using QuickScanToolPostProcess;
using QuickScanToolPostProcess.Utilities;

namespace Example
{
    /// <summary>
    /// Does the scanning application's part: hands a folder of page bitmaps (1.bmp … N.bmp) to
    /// the post-process.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: Example.exe <pages folder> <format> <destination> <file name> [separate: true|false] [after-scan event: NONE|OPEN_FILE|OPEN_FILE_LOCATION]");
                return 2;
            }

            log4net.Config.BasicConfigurator.Configure();

            // The post-process works on a copy of the pages, as on a scan's temporary folder.
            string tempLocation = Path.Combine(Path.GetTempPath(), FileUtility.GenerateTimeStamp());
            FileUtility.CopyDirectory(args[0], tempLocation);

            Profile profile = new Profile
            {
                FileFormat = (FileFormat)Enum.Parse(typeof(FileFormat), args[1], true),
                FolderDestination = args[2],
                FileName = args[3],
                FileSeparation = args.Length > 4 && bool.Parse(args[4]),
                AfterScanEvent = args.Length > 5 ? (AfterScanEvent)Enum.Parse(typeof(AfterScanEvent), args[5], true) : AfterScanEvent.NONE,
                Quality = 75
            };

            bool isSuccess = PostProcess.Process(profile, tempLocation);
            FileUtility.DeleteDirectory(tempLocation);

            Console.WriteLine(isSuccess ? "Post-process done: " + profile.FolderDestination : "Post-process failed");
            return isSuccess ? 0 : 1;
        }
    }
}
