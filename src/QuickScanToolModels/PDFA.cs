/*
 * PDF/A choice held by a Profile: none, level 1 or level 2.
 */
namespace QuickScanToolModels.Profile
{
    public enum PDFA
    {
        NONE,
        PDFA_1,
        PDFA_2
    }
}
