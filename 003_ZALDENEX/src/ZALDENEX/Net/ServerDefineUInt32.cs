/*
 * Holds one unsigned 32-bit mask constant.
 */
namespace ZALDENEX.Net
{
    public enum ServerDefineUInt32 : uint
    {
        /// <summary>
        /// The uint backing type is needed because this value exceeds int.MaxValue.
        /// </summary>
        MASK_TEMPLATE_ID = 4026531840u
    }
}
