/*
 * Exposes the native wire type by returning this.getWireType() unchanged.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Electrical
{
  internal class WireTypeProxy : ElementTypeProxy, IDisposable
  {
    internal unsafe RbsWireType * getNativeObjectAsRbsWireType()
    {
      return this.getWireType();
    }
  }
}
