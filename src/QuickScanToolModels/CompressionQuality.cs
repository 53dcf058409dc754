/*
 * Three compression levels, from LOW to HIGH, chosen on a Profile.
 */
namespace QuickScanToolModels.Profile
{
    public enum CompressionQuality
    {
        LOW,
        MED,
        HIGH
    }
}
