/*
 * Wraps a native AbsDuctType as an MEPCurveTypeProxy, casting it to AbsCurveType for the base.
 * Dispose(bool) runs the empty local hook chosen by the disposing flag, then calls
 * MEPCurveTypeProxy.Dispose with the same flag in a finally block, so the base release happens
 * even if the hook throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Mechanical
{
  internal class DuctTypeProxy : MEPCurveTypeProxy, IDisposable
  {
    /// <summary>
    /// The owned flag is forwarded as given; this class adds no state.
    /// </summary>
    internal unsafe DuctTypeProxy(AbsDuctType * @object, [MarshalAs(UnmanagedType.U1)] bool owned)
      : base((AbsCurveType *) @object, owned)
    {
    }

    internal unsafe DuctTypeProxy(AbsDuctType * @object)
      : base((AbsCurveType *) @object)
    {
    }

    private void ReleaseOnDispose()
    {
      this.ReleaseUnmanagedResources(true);
    }

    private void ReleaseOnFinalize()
    {
      this.ReleaseUnmanagedResources(false);
    }

    internal virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.ReleaseOnDispose();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          this.ReleaseOnFinalize();
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
  }
}
