/*
 * Presents a native schema server as IForgeSchemaServerBase through IExternalServerNativeWrapper.
 * Disposal runs the empty, overridable ReleaseUnmanagedResources hook first and the base Dispose
 * second. Explicit and finalizer disposal both follow that order.
 */
using System;
using global::Autodesk.Revit.Proxy.DB.ExternalService;

namespace Autodesk.Revit.Proxy.DB
{
  internal class IForgeSchemaServerNativeWrapper :
    global::Autodesk.Revit.Proxy.DB.ExternalService.IExternalServerNativeWrapper,
    global::Autodesk.Revit.Proxy.DB.IForgeSchemaServerBase
  {
    private void DisposeManaged()
    {
      this.ReleaseUnmanagedResources(true);
      // Explicit disposal takes this wrapper off the finalization queue, so the hook is not run a
      // second time from the finalizer.
      GC.SuppressFinalize((object) this);
    }

    protected virtual void ReleaseUnmanagedResources(
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
    }

    protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          this.DisposeManaged();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        try
        {
          this.ReleaseUnmanagedResources(disposing);
        }
        finally
        {
          base.Dispose(false);
        }
      }
    }
  }
}
