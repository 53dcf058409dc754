/*
 * Drives PostProcess.Process end to end. Each test makes a page folder and a profile whose
 * destination is a new empty folder, then checks which files reach the destination and which
 * errors are logged about it. Every test logs to one shared in-memory appender, so ErrorsAbout
 * filters events by destination path to keep the tests apart. The last test runs FileUtility's
 * copy and delete on folders that do not exist.
 */
using System.IO;
using System.Linq;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using QuickScanToolModels.Profile;
using QuickScanToolPostProcess.Utilities;
using Xunit;

namespace QuickScanToolPostProcess.Tests
{
    public class PostProcessTests
    {
        /// <summary>
        /// Initialised once, when the class is first used, so BasicConfigurator attaches a single
        /// appender that collects events from every test.
        /// </summary>
        private static readonly MemoryAppender Log = Configure();

        private static MemoryAppender Configure()
        {
            MemoryAppender appender = new MemoryAppender();
            BasicConfigurator.Configure(appender);
            return appender;
        }

        /// <summary>
        /// The errors logged about one destination; other tests log beside them.
        /// </summary>
        private static string[] ErrorsAbout(string destination)
        {
            // Keeps events at Error or above whose rendered text mentions the destination path.
            return Log.GetEvents()
                .Where(e => e.Level >= Level.Error && e.RenderedMessage.Contains(destination))
                .Select(e => e.RenderedMessage)
                .ToArray();
        }

        /// <summary>
        /// FolderDestination is a fresh folder from Pages.NewFolder, so its path picks out this
        /// test's messages in the shared log.
        /// </summary>
        private static Profile Profile(FileFormat format, bool separate, AfterScanEvent afterScanEvent = AfterScanEvent.NONE)
        {
            return new Profile
            {
                FileFormat = format,
                FileName = "Scan",
                FileSeparation = separate,
                FolderDestination = Pages.NewFolder(),
                AfterScanEvent = afterScanEvent,
                Quality = 75
            };
        }

        [Fact]
        public void TIF_SINGLEWritesOnePDFOfAllPages()
        {
            Profile profile = Profile(FileFormat.TIF_SINGLE, false);
            profile.Resolution = Resolution.RES_300;

            Assert.True(PostProcess.Process(profile, Pages.Make(2)));

            Assert.Equal(new[] { "Scan.pdf" }, Pages.Names(profile.FolderDestination));
            // HPDFConverter sizes the 60-pixel pages at the profile's 300 dpi.
            double width = 60 * 72 / 300.0;
            // Both pages come out 60 * 72 / 300 = 14.4 points wide.
            Assert.Equal(new[] { width, width }, Pages.PdfPageWidths(Path.Combine(profile.FolderDestination, "Scan.pdf")));
        }

        [Fact]
        public void TIF_SINGLEKeepsMoreDetailAtAHigherCompressionQuality()
        {
            // Runs the same two-page scan once at MED and once at HIGH and collects the size of
            // each Scan.pdf.
            long[] sizes = new[] { CompressionQuality.MED, CompressionQuality.HIGH }.Select(quality =>
            {
                Profile profile = Profile(FileFormat.TIF_SINGLE, false);
                profile.CompressionQuality = quality;
                Assert.True(PostProcess.Process(profile, Pages.Make(2)));
                return new FileInfo(Path.Combine(profile.FolderDestination, "Scan.pdf")).Length;
            }).ToArray();

            Assert.True(sizes[0] < sizes[1], $"MED gave {sizes[0]} bytes, HIGH {sizes[1]}");
        }

        [Fact]
        public void JPEGWithSeparationCopiesEveryPage()
        {
            Profile profile = Profile(FileFormat.JPEG, true);

            Assert.True(PostProcess.Process(profile, Pages.Make(2)));

            Assert.Equal(new[] { "Scan_1.jpeg", "Scan_2.jpeg" }, Pages.Names(profile.FolderDestination));
        }

        [Fact]
        public void AfterScanActionRunsOnTheFirstFile()
        {
            Profile openLocation = Profile(FileFormat.PNG, true, AfterScanEvent.OPEN_FILE_LOCATION);
            Assert.True(PostProcess.Process(openLocation, Pages.Make(2)));
            // OPEN_FILE_LOCATION must finish without any error naming its destination.
            Assert.Empty(ErrorsAbout(openLocation.FolderDestination));

            // Mono's Process.Start fails on a document, and AfterSaving logs that with the path.
            Profile openFile = Profile(FileFormat.PNG, true, AfterScanEvent.OPEN_FILE);
            Assert.True(PostProcess.Process(openFile, Pages.Make(2)));
            string expected = Path.Combine(openFile.FolderDestination, "Scan_1.png");
            // The logged path is Scan_1.png, the first separated page, not Scan_2.png.
            Assert.Contains(ErrorsAbout(openFile.FolderDestination), message => message.EndsWith(" " + expected));
        }

        [Fact]
        public void FailedConversionRunsNoAfterScanAction()
        {
            Profile profile = Profile(FileFormat.PDF, false, AfterScanEvent.OPEN_FILE);

            // The empty page folder makes the PDF conversion fail, so Process returns false before
            // the copy or the after-scan action.
            Assert.False(PostProcess.Process(profile, Pages.NewFolder()));

            // Process's conversion error names the temp folder, not the destination, so this list
            // stays empty when no after-scan action has run.
            Assert.Empty(ErrorsAbout(profile.FolderDestination));
            // The copy was skipped, so the destination folder stays empty.
            Assert.Empty(Pages.Names(profile.FolderDestination));
        }

        [Fact]
        public void FileUtilityCopiesAMissingSourceAsEmptyAndReportsAFailedDelete()
        {
            string missing = Path.Combine(Pages.NewFolder(), "missing");
            string destination = Path.Combine(Pages.NewFolder(), "copy");

            // A missing source counts as success: the destination is created and left empty.
            Assert.True(FileUtility.CopyDirectory(missing, destination));
            Assert.Empty(Pages.Names(destination));

            // Deleting a folder that does not exist returns false.
            Assert.False(FileUtility.DeleteDirectory(Path.Combine(Pages.NewFolder(), "missing")));
        }
    }
}
