/*
 * Exposes the native wire material type by returning this.getWireMaterialType(). It also declares
 * an m_pWireMaterialInfo pointer that this class never assigns.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Electrical
{
  internal class WireMaterialTypeProxy : ElementTypeProxy, IDisposable
  {
    internal unsafe RbsWireMaterialInfo * m_pWireMaterialInfo;

    internal unsafe RbsWireMaterialType * getNativeObjectAsRbsWireMaterialType()
    {
      return this.getWireMaterialType();
    }
  }
}
