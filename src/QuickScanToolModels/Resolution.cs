/*
 * Scan resolution choice held by a Profile: 200 or 300 dpi.
 */
namespace QuickScanToolModels.Profile
{
    public enum Resolution
    {
        RES_200,
        RES_300
    }
}
