/*
 * Adds a disposal hook to an ElementProxy subclass. Dispose(bool) calls the empty
 * ReleaseUnmanagedResources through ReleaseOnDispose or ReleaseOnFinalize, then calls
 * ElementProxy.Dispose with the same flag from a finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class CableTraySettingsProxy : ElementProxy, IDisposable
    {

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
        // True comes from an explicit Dispose call and false from finalization; both branches end
        // in base.Dispose even if the hook throws.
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
