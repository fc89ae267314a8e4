/*
 * Holds one native ConduitSizeIterator pointer and frees it through the IDisposable pattern. A
 * null pointer is rejected at construction. On release, the disposing flag and the results of
 * Module1.tsq and Module1.tsp choose among three routes, after which the field is set to zero.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class ConduitSizeIteratorProxy : IDisposable
    {
      protected unsafe ConduitSizeIterator * m_pOwnedObject;

      internal unsafe ConduitSizeIteratorProxy(ConduitSizeIterator * @object)
      {
        this.m_pOwnedObject = @object;
        if ((IntPtr) @object == IntPtr.Zero)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("d:\\ship\\2019_px64\\source\\buildingsystems\\buildingsystemsdbapi\\gensrc\\APIConduitSizesProxy.cpp", 221, "Autodesk::Revit::Proxy::DB::Electrical::ConduitSizeIteratorProxy::ConduitSizeIteratorProxy"), "object");
      }

      internal virtual unsafe void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        ConduitSizeIterator * conduitSizeIteratorPtr = this.m_pOwnedObject;
        // A zero field means release already ran, so this whole method is then a no-op and double
        // disposal does nothing.
        if ((IntPtr) conduitSizeIteratorPtr != IntPtr.Zero)
        {
          if (disposing)
          {
            // Explicit disposal: Module1.ruu runs on the object, then Module1.delete runs with a
            // size of 32.
            ConduitSizeIterator * conduitSizeIteratorPtr1 = conduitSizeIteratorPtr;
            Module1.ruu(conduitSizeIteratorPtr1);
            Module1.delete((void *) conduitSizeIteratorPtr1, 32UL);
          }
          else if ((IntPtr) Module1.tsq() != IntPtr.Zero)
          {
            // On the finalizer path with an application available, the object is passed to
            // Module1.ohq with Module1.ruf of that application instead of being deleted here.
            RevitApplication * revitApplicationPtr = Module1.tsq();
            conduitSizeIteratorPtr = this.m_pOwnedObject;
            Module1.ohq(Module1.ruf(revitApplicationPtr), conduitSizeIteratorPtr);
          }
          else if (Module1.tsp())
          {
            // On the finalizer path without an application, deletion happens here only when
            // Module1.tsp returns true; otherwise the object is left alone.
            conduitSizeIteratorPtr = this.m_pOwnedObject;
            ConduitSizeIterator * conduitSizeIteratorPtr1 = conduitSizeIteratorPtr;
            if ((IntPtr) conduitSizeIteratorPtr1 != IntPtr.Zero)
            {
              Module1.ruu(conduitSizeIteratorPtr1);
              Module1.delete((void *) conduitSizeIteratorPtr1, 32UL);
            }
          }
          // Cleared on every route, so getNativeObject and getNativeObjectAsConduitSizeIterator
          // return zero afterwards.
          this.m_pOwnedObject = (ConduitSizeIterator *) 0L;
        }
      }

      protected unsafe ConduitSizeIterator* getNativeObject()
      {
        return this.m_pOwnedObject;
      }

      internal unsafe ConduitSizeIterator* getNativeObjectAsConduitSizeIterator()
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
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }
    }
}
