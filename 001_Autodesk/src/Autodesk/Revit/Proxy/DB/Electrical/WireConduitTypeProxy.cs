/*
 * Carries only the name string given at construction, on an APIObjectProxy created with 0.
 */
using System;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB.Electrical
{
  internal class WireConduitTypeProxy : APIObjectProxy, IDisposable
  {
    private string m_name;

    internal WireConduitTypeProxy(string name)
      : base(0L)
    {
      this.m_name = name;
    }
  }
}
