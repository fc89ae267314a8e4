/*
 * Wraps a native Conduit as a CableTrayConduitBaseProxy by casting it to CableTrayConduitBase.
 * Dispose(bool) runs this class's hook, then CableTrayConduitBaseProxy.Dispose, which runs its own
 * hook before MEPCurveProxy.Dispose. Each handoff sits in a finally block, so an exception at one
 * level does not stop the levels below.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class ConduitProxy : CableTrayConduitBaseProxy, IDisposable
    {

      internal unsafe ConduitProxy(Conduit* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
        : base((CableTrayConduitBase *) @object, owned)
      {
      }

      internal unsafe ConduitProxy(Conduit* @object)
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

      /// <summary>
      /// Keep the hook call before base.Dispose: the base layers finish their release afterwards,
      /// so derived cleanup must come first.
      /// </summary>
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
