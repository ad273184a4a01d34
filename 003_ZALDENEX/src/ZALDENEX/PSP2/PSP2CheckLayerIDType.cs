/*
 * Names two int comparison modes with fixed values 0 and 1.
 */
namespace ZALDENEX.PSP2
{
    public enum PSP2CheckLayerIDType : int
    {
        LessThanOrEqual = 0,
		Equal = 1
    }
}
