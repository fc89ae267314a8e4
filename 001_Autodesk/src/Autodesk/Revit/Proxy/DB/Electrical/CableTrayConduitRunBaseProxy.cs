/*
 * Wraps a native CableTrayConduitRunBase as an ElementProxy, passing the pointer cast to Element,
 * with an owned flag if one is given. Disposal runs this class's own hook first. It then hands off
 * to ElementProxy.Dispose with the same flag from a finally block, so a throwing hook cannot skip
 * the base release.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class CableTrayConduitRunBaseProxy : ElementProxy, IDisposable
    {
      internal unsafe CableTrayConduitRunBaseProxy(CableTrayConduitRunBase* @object, [MarshalAs(UnmanagedType.U1)] bool owned) : base((Element *) @object, owned) { }
      internal unsafe CableTrayConduitRunBaseProxy(CableTrayConduitRunBase* @object) : base((Element *) @object) { }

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
      /// On .NET Framework this attribute lets this method's try/finally handle corrupted-state
      /// exceptions, such as native access faults, instead of letting them pass through unhandled.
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
