/*
 * Holds one native ConduitSize pointer and frees it through the IDisposable pattern. The
 * constructor rejects null. ReleaseUnmanagedResources follows three routes chosen by the disposing
 * flag, Module1.tsq and Module1.tsp, then zeroes the field so later calls do nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class ConduitSizeProxy : IDisposable
    {
      protected unsafe ConduitSize * m_pOwnedObject;

      internal unsafe ConduitSizeProxy(ConduitSize * @object)
      {
        this.m_pOwnedObject = @object;
        if ((IntPtr) @object == IntPtr.Zero)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("d:\\ship\\2019_px64\\source\\buildingsystems\\buildingsystemsdbapi\\gensrc\\APIConduitSizesProxy.cpp", 27, "Autodesk::Revit::Proxy::DB::Electrical::ConduitSizeProxy::ConduitSizeProxy"), "object");
      }

      internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        ConduitSize * conduitSizePtr = this.m_pOwnedObject;
        // Skips everything when the pointer is already zero, which makes repeated Dispose calls
        // harmless.
        if ((IntPtr) conduitSizePtr != IntPtr.Zero)
        {
          if (disposing)
          {
            // Explicit disposal calls Module1.tqp on the object and then Module1.rur with the
            // pointer alone; unlike the iterator proxies, no size argument is passed.
            ConduitSize * conduitSizePtr1 = conduitSizePtr;
            Module1.tqp(conduitSizePtr1);
            Module1.rur((void *) conduitSizePtr1);
          }
          else if ((IntPtr) Module1.tsq() != IntPtr.Zero)
          {
            // On the finalizer path with an application available, the object goes to Module1.ohp
            // along with Module1.ruf of that application instead of being freed here.
            RevitApplication * revitApplicationPtr = Module1.tsq();
            conduitSizePtr = this.m_pOwnedObject;
            Module1.ohp(Module1.ruf(revitApplicationPtr), conduitSizePtr);
          }
          else if (Module1.tsp())
          {
            // On the finalizer path without an application, the object is freed here only if
            // Module1.tsp returns true.
            conduitSizePtr = this.m_pOwnedObject;
            ConduitSize * conduitSizePtr1 = conduitSizePtr;
            if ((IntPtr) conduitSizePtr1 != IntPtr.Zero)
            {
              Module1.tqp(conduitSizePtr1);
              Module1.rur((void *) conduitSizePtr1);
            }
          }
          this.m_pOwnedObject = (ConduitSize *) 0L;
        }
      }

      protected unsafe ConduitSize* getNativeObject()
      {
        return this.m_pOwnedObject;
      }

      internal unsafe ConduitSize* getNativeObjectAsConduitSize()
      {
        return this.m_pOwnedObject;
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          this.ReleaseUnmanagedResources(true);
        }
        else
        {
          this.ReleaseUnmanagedResources(false);
        }
      }

      public void Dispose()
      {
        // Runs the disposing branch, then GC.SuppressFinalize, so the runtime will not finalize
        // this object later.
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }
    }
}
