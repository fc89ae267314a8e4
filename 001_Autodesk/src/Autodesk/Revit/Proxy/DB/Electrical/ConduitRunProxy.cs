/*
 * Wraps a native ConduitRun as a CableTrayConduitRunBaseProxy via a pointer cast. Dispose(bool)
 * runs the hook chosen by the disposing flag, then calls CableTrayConduitRunBaseProxy.Dispose from
 * a finally block. That method does the same before ElementProxy.Dispose, so the release runs from
 * the most derived class to the base.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class ConduitRunProxy : CableTrayConduitRunBaseProxy, IDisposable
    {

      internal unsafe ConduitRunProxy(ConduitRun* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
        : base((CableTrayConduitRunBase *) @object, owned)
      {
      }

      internal unsafe ConduitRunProxy(ConduitRun* @object)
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
      /// The same flag is handed down, so an explicit Dispose and a finalizer-driven call follow
      /// separate paths through every layer.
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
