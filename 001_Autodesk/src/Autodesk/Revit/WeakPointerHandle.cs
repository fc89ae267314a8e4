/*
 * Holds a native auj pointer and reads a ConduitSizeSet through it. getValidPtr validates the
 * stored pointer, reads the target with Module1.rqv, validates the result and returns it. Dispose,
 * on either path, passes the pointer to Module1.nxa once and then nulls it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;

namespace Autodesk.Revit
{
    internal class WeakPointerHandle : IDisposable
    {
      private unsafe auj * m_weakPtr;

      /// <summary>
      /// The stored pointer is checked before use and the result after, so both checks run on every
      /// call.
      /// </summary>
      internal unsafe ConduitSizeSet* getValidPtr()
      {
        Module1.validateManagedInstance((void *) this.m_weakPtr);
        ConduitSizeSet * pProxied = (ConduitSizeSet *) Module1.rqv((ProxyLink *) this.m_weakPtr);
        Module1.validateNativeInstance((void *) pProxied);
        return pProxied;
      }

      /// <summary>
      /// A null field skips the nxa call, so calling Dispose again does nothing.
      /// </summary>
      private unsafe void deleteWeakPointer()
      {
        try
        {
          auj * weakPtr = this.m_weakPtr;
          if (weakPtr != null)
          {
            Module1.nxa(weakPtr, 1U);
          }
        }
        finally
        {
          // The field is nulled in a finally block, so it is cleared even when Module1.nxa throws.
          this.m_weakPtr = null;
        }
      }

      [HandleProcessCorruptedStateExceptions]
      protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
      {
        if (disposing)
        {
          this.deleteWeakPointer();
        }
        else
        {
          this.deleteWeakPointer();
        }
      }

      public void Dispose()
      {
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }
    }
}
