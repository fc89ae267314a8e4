/*
 * Wraps a native ElectricalSetting as an ElementProxy. Dispose(bool) calls the empty local hook
 * through ReleaseOnDispose or ReleaseOnFinalize, then calls ElementProxy.Dispose with the same
 * flag from a finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class ElectricalSettingProxy : ElementProxy, IDisposable
    {
      /// <summary>
      /// This is the only constructor, so callers must state owned; the pointer is cast to Element
      /// for ElementProxy.
      /// </summary>
      internal unsafe ElectricalSettingProxy(ElectricalSetting* @object, [MarshalAs(UnmanagedType.U1)] bool owned) : base((Element *) @object, owned) { }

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
        // Whatever the local hook does, the base release still runs with the original flag.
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
