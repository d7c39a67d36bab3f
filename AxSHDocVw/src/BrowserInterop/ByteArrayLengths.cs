/*
 * Returns an array's element count as a UIntPtr; a null array throws NullReferenceException.
 */
using System;

namespace BrowserInterop
{
    internal sealed class ByteArrayLengths
    {
        internal static UIntPtr GetByteLength(byte[] data)
        {
            return (UIntPtr)(uint)data.Length;
        }
    }
}
