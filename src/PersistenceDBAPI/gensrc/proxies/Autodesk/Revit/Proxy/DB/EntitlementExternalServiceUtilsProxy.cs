/*
 * Wraps a native EntitlementExternalServiceUtils that is either owned through m_pOwnedObject or
 * reached through the weak reference m_wpRefObject. getValidObject tries the owned pointer first,
 * then asks the weak reference, and throws InvalidObjectExceptionProxy when both come back empty.
 * This proxy deletes only the owned object. Explicit disposal also releases the weak handle, while
 * the finalizer touches only the owned object.
 */
using System;
using Autodesk.Revit;
using global::Autodesk.Revit.Proxy;

namespace Autodesk.Revit.Proxy.DB
{
  internal class EntitlementExternalServiceUtilsProxy : global::System.IDisposable
  {
    protected readonly global::Autodesk.Revit.EntitlementUtilsWeakRef m_wpRefObject;
    protected unsafe global::EntitlementExternalServiceUtils* m_pOwnedObject;

    private void DisposeManaged()
    {
      this.ReleaseUnmanagedResources(true);
      GC.SuppressFinalize((object) this);
    }

    /// <summary>
    /// From the finalizer, the hospice branch takes priority over termination: if a hospice exists,
    /// the object is queued there even while the application is terminating.
    /// </summary>
    internal virtual unsafe void ReleaseUnmanagedResources(
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      global::EntitlementExternalServiceUtils* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        return;
      if (disposing)
      {
        global::EntitlementExternalServiceUtils* objPtr = pOwnedObject;
        global::Module.DeleteObjectAsEntitlementExternalServiceUtils_OptionalSingle(objPtr);
        global::Module.delete_((void*) objPtr, 16UL);
      }
      else if (global::Module.get_g_hospiceOfDiscardedObjects() != null)
      {
        global::DiscardedObjectsHospice* hospiceOfDiscardedObjects = global::Module.GetHospiceOfDiscardedObjects(global::Module.get_g_hospiceOfDiscardedObjects());
        global::EntitlementExternalServiceUtils* native = this.m_pOwnedObject;
        global::Module.AddDiscardedObject(hospiceOfDiscardedObjects, native);
      }
      else if (global::Module.get_g_isApplicationTerminating())
      {
        global::EntitlementExternalServiceUtils* objPtr = this.m_pOwnedObject;
        if (objPtr != null)
        {
          global::Module.DeleteObjectAsEntitlementExternalServiceUtils_OptionalSingle(objPtr);
          global::Module.delete_((void*) objPtr, 16UL);
        }
      }
      this.m_pOwnedObject = null;
    }

    public unsafe bool IsValidObject
    {
      [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] get
      {
        // An owned object counts as valid until it is released; a borrowed one is valid only while
        // getProxyLinkClient on the weak handle returns non-null.
        bool valid = this.m_pOwnedObject != null || this.m_wpRefObject.isValid();
        GC.KeepAlive((object) this);
        return valid;
      }
    }

    protected unsafe global::EntitlementExternalServiceUtils* getValidObject()
    {
      global::EntitlementExternalServiceUtils* proxyLinkClient;
      global::EntitlementExternalServiceUtils* pOwnedObject = this.m_pOwnedObject;
      // With no owned object, getValidPtr validates the weak handle and its client before
      // returning it.
      if (pOwnedObject == null)
        proxyLinkClient = this.m_wpRefObject.getValidPtr();
      else
        proxyLinkClient = pOwnedObject;
      if (proxyLinkClient == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIEntitlementExternalServiceUtilsProxy.cpp", 150U, "Autodesk::Revit::Proxy::DB::EntitlementExternalServiceUtilsProxy::getValidObject"), "Cannot access disposed object of type EntitlementExternalServiceUtils.");
      // Keeps this proxy alive until the pointer has been read, so the finalizer cannot clear it
      // in between.
      GC.KeepAlive((object) this);
      return proxyLinkClient;
    }

    internal unsafe global::EntitlementExternalServiceUtils* getNativeObjectAsEntitlementExternalServiceUtils() => this.getValidObject();

    ~EntitlementExternalServiceUtilsProxy() => this.Dispose(false);

    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        // The weak handle is released in a finally, so a failure in DisposeManaged does not leave
        // it allocated.
        try
        {
          this.DisposeManaged();
        }
        finally
        {
          ((global::System.IDisposable) this.m_wpRefObject).Dispose();
        }
      }
      else
      {
        this.ReleaseUnmanagedResources(disposing);
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
      GC.KeepAlive((object) this);
    }
  }
}
