/*
 * Wraps a native RbsWireCorrectionFactorInfo pointer on an APIObjectProxy built with 0. The
 * pointer is kept in m_pCorrectionFactor, and the TemperatureRatingTypeProxy it belongs to is kept
 * when the caller supplies one. The owned constructor rejects owned set to true.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Electrical
{
  internal class CorrectionFactorProxy : APIObjectProxy, IDisposable
  {
    internal TemperatureRatingTypeProxy m_pTempRatingType;
    internal unsafe RbsWireCorrectionFactorInfo * m_pCorrectionFactor;
    /// <summary>
    /// APIObjectProxy receives 0, while the wrapped pointer is stored in m_pCorrectionFactor before
    /// the owned check runs.
    /// </summary>
    internal unsafe CorrectionFactorProxy(RbsWireCorrectionFactorInfo * @object, [MarshalAs(UnmanagedType.U1)] bool owned)
      : base(0L, owned)
    {
      RbsWireCorrectionFactorInfo * local = @object;
      this.m_pCorrectionFactor = local;
      // The flag becomes true only after the owned check passes. If the throw happens, the finally
      // block sees false and calls Dispose(true) before the exception leaves the constructor.
      bool flag = false;
      try
      {
        if (owned)
          throw new InvalidOperationExceptionProxy(new FunctionIdProxy("Source\\APIWireTypeProxy.cpp", 182, "Autodesk::Revit::Proxy::DB::Electrical::CorrectionFactorProxy::CorrectionFactorProxy"), "Illegal use of owned=true for the construction of the API object.");
        flag = true;
      }
      finally
      {
        if (!flag)
          this.Dispose(true);
      }
    }

    internal unsafe CorrectionFactorProxy(RbsWireCorrectionFactorInfo * @object)
      : base(0L)
    {
      this.m_pCorrectionFactor = @object;
    }

    /// <summary>
    /// Records the owning TemperatureRatingTypeProxy next to the pointer; the other two
    /// constructors leave m_pTempRatingType null.
    /// </summary>
    internal unsafe CorrectionFactorProxy(TemperatureRatingTypeProxy belongTo, RbsWireCorrectionFactorInfo * pCorrectionFactor)
      : base(0L)
    {
      this.m_pTempRatingType = belongTo;
      this.m_pCorrectionFactor = pCorrectionFactor;
    }

    internal unsafe RbsWireCorrectionFactorInfo * getNativeObjectAsRbsWireCorrectionFactorInfo()
    {
      return this.m_pCorrectionFactor;
    }
  }
}
