/*
 * Wraps a native CableTrayRun as a CableTrayConduitRunBaseProxy through a pointer cast.
 * Dispose(bool) runs this level's hook, chosen by the disposing flag, then calls
 * CableTrayConduitRunBaseProxy.Dispose in a finally block. That method repeats the pattern before
 * ElementProxy.Dispose, so cleanup goes from the most derived class toward ElementProxy.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class CableTrayRunProxy : CableTrayConduitRunBaseProxy, IDisposable
    {

      internal unsafe CableTrayRunProxy(CableTrayRun* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
        : base((CableTrayConduitRunBase *) @object, owned)
      {
      }

      internal unsafe CableTrayRunProxy(CableTrayRun* @object)
        : base((CableTrayConduitRunBase *) @object)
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
      /// The disposing flag is forwarded unchanged, so a finalizer-driven call stays on the
      /// finalize path at every level of the chain.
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
