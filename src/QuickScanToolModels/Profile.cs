namespace QuickScanToolModels.Profile
{
    /// <summary>
    /// Scan settings that the post-process reads.
    /// </summary>
    public class Profile
    {
        public FileFormat FileFormat { get; set; }

        public string FileName { get; set; }

        public bool FileSeparation { get; set; }

        public string FolderDestination { get; set; }

        public AfterScanEvent AfterScanEvent { get; set; }

        public Resolution Resolution { get; set; }

        public bool SpeedPriority { get; set; }

        public PDFA PDFA { get; set; }

        public CompressionQuality CompressionQuality { get; set; }

        /// <summary>
        /// JPEG quality on GDI+'s 0-100 scale.
        /// </summary>
        public int Quality { get; set; }
    }
}
