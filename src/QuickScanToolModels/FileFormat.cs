namespace QuickScanToolModels.Profile
{
    /// <summary>
    /// The lower-case names are the extensions that the converters write.
    /// </summary>
    public enum FileFormat
    {
        BMP,
        JPEG,
        PNG,
        TIF,
        TIF_SINGLE,
        PDF
    }
}
