/*
 * Exposes the native wire insulation type by returning this.getWireInsulationType() unchanged.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Electrical
{
  internal class InsulationTypeProxy : ElementTypeProxy, IDisposable
  {
    internal unsafe RbsWireInsulationType * getNativeObjectAsRbsWireInsulationType()
    {
      return this.getWireInsulationType();
    }
  }
}
