/*
 * Returns the wrapped element as an RbsWireTemperatureRatingType only after a runtime class check.
 * It also holds an owning WireMaterialTypeProxy and a temperature rating pointer that this class
 * never sets.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Electrical
{
  internal class TemperatureRatingTypeProxy : ElementTypeProxy, IDisposable
  {
    internal WireMaterialTypeProxy m_pMaterialBelongTo;
    internal unsafe RbsWireTemperatureRatingInfo * m_pTemperatureRatingMap;

    internal unsafe RbsWireTemperatureRatingType * getNativeObjectAsRbsWireTemperatureRatingType()
    {
      AObject * pManagedObj = (AObject *) this.getNativeObjectAsElement();
      if (pManagedObj != null)
      {
        ARuntimeClass * pClass = Module1.rrt();
        // The cast is used only when Module1.rru accepts the object against the class from
        // Module1.rrt. A null element or a rejected check returns null.
        if (Module1.rru(pManagedObj, pClass))
          return (RbsWireTemperatureRatingType *) pManagedObj;
      }
      return null;
    }
  }
}
