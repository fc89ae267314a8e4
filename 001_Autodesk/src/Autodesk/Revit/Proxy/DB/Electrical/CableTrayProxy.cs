/*
 * Wraps a native CableTray as a CableTrayConduitBaseProxy by casting the pointer to
 * CableTrayConduitBase. Disposal is layered: this class's hook runs first, then
 * CableTrayConduitBaseProxy.Dispose runs its own hook, then MEPCurveProxy.Dispose. Each step sits
 * in a finally block, so later steps still run when an earlier hook throws.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class CableTrayProxy : CableTrayConduitBaseProxy, IDisposable
    {

      /// <summary>
      /// The owned flag is passed on as given; the two constructors differ only in whether the base
      /// receives it.
      /// </summary>
      internal unsafe CableTrayProxy(CableTray* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
        : base((CableTrayConduitBase *) @object, owned)
      {
      }

      internal unsafe CableTrayProxy(CableTray* @object)
        : base((CableTrayConduitBase *) @object)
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
