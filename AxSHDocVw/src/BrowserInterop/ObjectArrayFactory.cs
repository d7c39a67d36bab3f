/*
 * Allocates an object array of the given length with every slot null; a negative length throws
 * OverflowException.
 */
namespace BrowserInterop
{
    internal sealed class ObjectArrayFactory
    {
        internal static object[] CreateObjectArray(int length)
        {
            return new object[length];
        }
    }
}
