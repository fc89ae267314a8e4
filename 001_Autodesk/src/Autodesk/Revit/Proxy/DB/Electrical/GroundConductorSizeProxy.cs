/*
 * Pairs a WireMaterialTypeProxy with a native NativeLayouts.SizedRecord27 pointer on an
 * APIObjectProxy created with 0. Both are only stored; nothing here reads or frees them.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Electrical
{
  internal class GroundConductorSizeProxy : APIObjectProxy, IDisposable
  {
    private WireMaterialTypeProxy m_pMaterial;
    private unsafe NativeLayouts.SizedRecord27* m_pGroundSize;
    internal unsafe GroundConductorSizeProxy(WireMaterialTypeProxy materialBelongTo, NativeLayouts.SizedRecord27* pGroundSize)
      : base(0L)
    {
      this.m_pMaterial = materialBelongTo;
      this.m_pGroundSize = pGroundSize;
    }
  }
}
