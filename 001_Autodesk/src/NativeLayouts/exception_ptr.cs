/*
 * Mirrors a native exception_ptr as a 16-byte sequential struct. Copying and destroying pass the
 * raw addresses to Module1.__ExceptionPtrCopy and Module1.__ExceptionPtrDestroy.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace NativeLayouts
{
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size = 16)]
  internal struct exception_ptr
  {
    /// <summary>
    /// Only eight bytes are named here; StructLayout Size makes the whole struct occupy 16 bytes.
    /// </summary>
    private long payload;

    [SpecialName]
    public static unsafe void CopyExceptionPtr(exception_ptr * destination, exception_ptr* source)
    {
      Module1.__ExceptionPtrCopy((void *) destination, (void *) source);
    }

    [SpecialName]
    public static unsafe void DestroyExceptionPtr(exception_ptr* target)
    {
      Module1.__ExceptionPtrDestroy((void *) target);
    }
  }
}
