/*
 * Holds one native RbsSize pointer and frees it through the IDisposable pattern. The constructor
 * rejects null. ReleaseUnmanagedResources picks a route from the disposing flag and the results of
 * Module1.tsq and Module1.tsp, then zeroes the field.
 */
using System;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Autodesk.Revit.Proxy.DB
{
  internal class MEPSizeProxy : IDisposable
  {
    protected unsafe RbsSize * m_pOwnedObject;

    internal unsafe MEPSizeProxy(RbsSize * @object)
    {
      this.m_pOwnedObject = @object;
      if ((IntPtr) @object == IntPtr.Zero)
        throw new ArgumentNullExceptionProxy(new FunctionIdProxy("d:\\ship\\2019_px64\\source\\buildingsystems\\buildingsystemsdbapi\\gensrc\\APIRbsSizeProxy.cpp", 24, "Autodesk::Revit::Proxy::DB::MEPSizeProxy::MEPSizeProxy"), "object");
    }

    internal virtual void ReleaseUnmanagedResources([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      unsafe
      {
        RbsSize * rbsSizePtr = this.m_pOwnedObject;
        // A zero field means release already ran, so the method does nothing on a second call.
        if ((IntPtr) rbsSizePtr != IntPtr.Zero)
        {
          if (disposing)
          {
            // Explicit disposal calls Module1.tui on the object, then Module1.rtp with the
            // pointer.
            RbsSize * rbsSizePtr1 = rbsSizePtr;
            Module1.tui(rbsSizePtr1);
            Module1.rtp((void *) rbsSizePtr1);
          }
          else if ((IntPtr) Module1.tsq() != IntPtr.Zero)
          {
            // On the finalizer path with an application available, the object is handed to
            // Module1.oth with Module1.ruf of that application rather than freed here.
            RevitApplication * revitApplicationPtr = Module1.tsq();
            rbsSizePtr = this.m_pOwnedObject;
            Module1.oth(Module1.ruf(revitApplicationPtr), rbsSizePtr);
          }
          else if (Module1.tsp())
          {
            // On the finalizer path without an application, freeing happens only when Module1.tsp
            // returns true.
            rbsSizePtr = this.m_pOwnedObject;
            RbsSize * rbsSizePtr1 = rbsSizePtr;
            if ((IntPtr) rbsSizePtr1 != IntPtr.Zero)
            {
              Module1.tui(rbsSizePtr1);
              Module1.rtp((void *) rbsSizePtr1);
            }
          }
          // Cleared on every route so the getters return zero after release.
          this.m_pOwnedObject = (RbsSize *) 0L;
        }
      }
    }

    protected unsafe RbsSize* getNativeObject()
    {
      return this.m_pOwnedObject;
    }

    internal unsafe RbsSize* getNativeObjectAsRbsSize()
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
