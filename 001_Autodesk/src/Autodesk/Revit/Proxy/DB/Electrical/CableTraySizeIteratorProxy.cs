/*
 * Holds one native CableTraySizeIterator pointer and releases it through the IDisposable pattern.
 * The constructor stores the pointer and rejects null with ArgumentNullExceptionProxy.
 * ReleaseUnmanagedResources picks a release route from the disposing flag and from the results of
 * Module1.tsq and Module1.tsp. It then zeroes the field, so any later call does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit.Proxy.DB.Electrical
{
    internal class CableTraySizeIteratorProxy : IDisposable
    {
      protected unsafe CableTraySizeIterator * m_pOwnedObject;

      internal unsafe CableTraySizeIteratorProxy(CableTraySizeIterator * @object)
      {
        this.m_pOwnedObject = @object;
        if (@object == null)
          throw new ArgumentNullExceptionProxy(new FunctionIdProxy("d:\\ship\\2019_px64\\source\\buildingsystems\\buildingsystemsdbapi\\gensrc\\APICableTraySizesElemProxy.cpp", 31, "Autodesk::Revit::Proxy::DB::Electrical::CableTraySizeIteratorProxy::CableTraySizeIteratorProxy"), "object");
      }

      internal virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        unsafe
        {
          CableTraySizeIterator * traySizeIteratorPtr = this.m_pOwnedObject;
          // A zero field means the pointer is already released, so repeated Dispose calls fall
          // straight through.
          if ((IntPtr) traySizeIteratorPtr != IntPtr.Zero)
          {
            // Explicit disposal tears the object down at once: Module1.rug runs on it, then
            // Module1.delete runs with a size argument of 32.
            if (disposing)
            {
              CableTraySizeIterator * traySizeIteratorPtr1 = traySizeIteratorPtr;
              Module1.rug(traySizeIteratorPtr1);
              Module1.delete((void *) traySizeIteratorPtr1, 32UL);
            }
            else if ((IntPtr) Module1.tsq() != IntPtr.Zero)
            {
              // On the finalizer path, when Module1.tsq returns an application, the object goes to
              // Module1.ogz together with Module1.ruf of that application instead of being deleted
              // here.
              RevitApplication * revitApplicationPtr = Module1.tsq();
              traySizeIteratorPtr = this.m_pOwnedObject;
              Module1.ogz(Module1.ruf(revitApplicationPtr), traySizeIteratorPtr);
            }
            else if (Module1.tsp())
            {
              // With no application, the object is deleted as in the disposing branch only when
              // Module1.tsp returns true. Otherwise it is left untouched, but the field is still
              // cleared below.
              traySizeIteratorPtr = this.m_pOwnedObject;
              CableTraySizeIterator * traySizeIteratorPtr1 = traySizeIteratorPtr;
              if ((IntPtr) traySizeIteratorPtr1 != IntPtr.Zero)
              {
                Module1.rug(traySizeIteratorPtr1);
                Module1.delete((void *) traySizeIteratorPtr1, 32UL);
              }
            }
            // This runs after every branch, including the one that frees nothing, so the proxy
            // never hands out the old pointer again.
            this.m_pOwnedObject = (CableTraySizeIterator *) 0L;
          }
        }
      }

      protected unsafe CableTraySizeIterator* getNativeObject()
      {
        return this.m_pOwnedObject;
      }

      internal unsafe CableTraySizeIterator* getNativeObjectAsCableTraySizeIterator()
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

      /// <summary>
      /// Runs the disposing branch, then GC.SuppressFinalize, so the runtime will not finalize this
      /// object later.
      /// </summary>
      public void Dispose()
      {
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }
    }
}
