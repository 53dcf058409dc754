/*
 * Lists what can follow a successful post-process: nothing, opening the file, or opening its
 * location.
 */
namespace QuickScanToolModels.Profile
{
    public enum AfterScanEvent
    {
        NONE,
        OPEN_FILE,
        OPEN_FILE_LOCATION
    }
}
