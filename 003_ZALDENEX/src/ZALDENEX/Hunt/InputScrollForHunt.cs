/*
 * Scroll input source whose IsInput is always false and whose Reset does nothing.
 */
namespace ZALDENEX.Hunt
{
    public class InputScrollForHunt
    {
        public bool IsInput { get { return false; } }

        public void Reset()
        {
        }
    }
}
