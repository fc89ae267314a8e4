/*
 * Wraps a native CableTrayConduitBase pointer as an MEPCurveProxy by casting it to RbsCurve for
 * the base constructor. Dispose(bool) uses the disposing flag to pick ReleaseOnDispose or
 * ReleaseOnFinalize, and both run this level's ReleaseUnmanagedResources hook. It then calls the
 * base Dispose with the same flag inside a finally block, so MEPCurveProxy cleanup still happens
 * if the hook throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class CableTrayConduitBaseProxy : MEPCurveProxy, IDisposable
    {

      /// <summary>
      /// The owned flag goes to MEPCurveProxy unchanged, and this class keeps no fields of its own.
      /// </summary>
      internal unsafe CableTrayConduitBaseProxy(CableTrayConduitBase* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
        : base((RbsCurve *) @object, owned)
      {
      }

      internal unsafe CableTrayConduitBaseProxy(CableTrayConduitBase* @object)
        : base((RbsCurve *) @object)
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
