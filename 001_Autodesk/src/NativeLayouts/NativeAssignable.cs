/*
 * Gives a native C++ type an empty CopyNativeState, so copying a value through it changes nothing.
 */
using System.Runtime.CompilerServices;
namespace NativeLayouts
{
  [NativeCppClass]
  internal struct NativeAssignable
  {
    [SpecialName]
    public static unsafe void CopyNativeState(NativeAssignable * destination, NativeAssignable* source)
    {
    }
  }
}
