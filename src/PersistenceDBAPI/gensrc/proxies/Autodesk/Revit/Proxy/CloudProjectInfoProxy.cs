/*
 * Wraps a native CloudProjectInfo for managed callers, either owning it or only watching it. The
 * constructor picks the mode: an owned pointer goes into m_pOwnedObject and is deleted by this
 * proxy, while a borrowed one goes into the weak reference m_wpRefObject and is not deleted here.
 * getValidObject prefers the owned pointer and falls back to the weak reference. It throws when
 * neither yields an object, which is how callers detect use after disposal. Explicit Dispose
 * releases the owned object and then the weak reference, while the finalizer releases only the
 * owned object.
 */
using System;
using Autodesk.Revit;
using global::Autodesk.Revit.Proxy;
using global::Autodesk.Revit.Proxy.DB.ExternalService;

namespace Autodesk.Revit.Proxy
{
  internal class CloudProjectInfoProxy : 
    global::Autodesk.Revit.Proxy.DB.ExternalService.IExternalDataBase,
    global::System.IDisposable
  {
    protected readonly global::Autodesk.Revit.CloudProjectInfoWeakRef m_wpRefObject;
    protected unsafe global::Autodesk.Revit.CloudProjectInfo* m_pOwnedObject;

    internal unsafe CloudProjectInfoProxy(global::Autodesk.Revit.CloudProjectInfo* @object, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool owned)
    {
      // The weak reference is created before the null check, so m_wpRefObject is non-null in every
      // constructed proxy and IsValidObject and Dispose can call it without checking.
      this.m_wpRefObject = new global::Autodesk.Revit.CloudProjectInfoWeakRef();
      if (@object == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APICloudProjectInfoProxy.cpp", 34U, "Autodesk::Revit::Proxy::CloudProjectInfoProxy::CloudProjectInfoProxy"), "object");
      if (owned)
        this.m_pOwnedObject = @object;
      else
        this.m_wpRefObject.assign(@object);
    }

    private void DisposeManaged()
    {
      this.ReleaseUnmanagedResources(true);
      GC.SuppressFinalize((object) this);
    }

    /// <summary>
    /// Frees the owned object at most once. With disposing true it runs
    /// DeleteObjectAsCloudProjectInfo_OptionalSingle and then frees the memory. From the finalizer
    /// it hands the object to the discarded-objects hospice if one exists, and otherwise deletes it
    /// only while the application is terminating. Every path past the null check ends by clearing
    /// m_pOwnedObject, so later calls return at that check.
    /// </summary>
    internal virtual unsafe void ReleaseUnmanagedResources(
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      global::Autodesk.Revit.CloudProjectInfo* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        return;
      if (disposing)
      {
        global::Autodesk.Revit.CloudProjectInfo* objPtr = pOwnedObject;
        global::Module.DeleteObjectAsCloudProjectInfo_OptionalSingle(objPtr);
        global::Module.delete_((void*) objPtr, 80UL);
      }
      else if (global::Module.get_g_hospiceOfDiscardedObjects() != null)
      {
        global::DiscardedObjectsHospice* hospiceOfDiscardedObjects = global::Module.GetHospiceOfDiscardedObjects(global::Module.get_g_hospiceOfDiscardedObjects());
        global::Autodesk.Revit.CloudProjectInfo* native = this.m_pOwnedObject;
        global::Module.AddCloudProjectInfoOptionalSingleDiscardedObject(hospiceOfDiscardedObjects, native);
      }
      else if (global::Module.get_g_isApplicationTerminating())
      {
        global::Autodesk.Revit.CloudProjectInfo* objPtr = this.m_pOwnedObject;
        if (objPtr != null)
        {
          global::Module.DeleteObjectAsCloudProjectInfo_OptionalSingle(objPtr);
          global::Module.delete_((void*) objPtr, 80UL);
        }
      }
      this.m_pOwnedObject = null;
    }

    public unsafe bool IsValidObject
    {
      [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] get
      {
        // True for an owned object; for a borrowed one, true only while the weak link still has a
        // native client.
        bool valid = this.m_pOwnedObject != null || this.m_wpRefObject.isValid();
        GC.KeepAlive((object) this);
        return valid;
      }
    }

    protected unsafe global::Autodesk.Revit.CloudProjectInfo* getValidObject()
    {
      global::Autodesk.Revit.CloudProjectInfo* proxyLinkClient;
      global::Autodesk.Revit.CloudProjectInfo* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        proxyLinkClient = this.m_wpRefObject.getValidPtr();
      else
        proxyLinkClient = pOwnedObject;
      if (proxyLinkClient == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APICloudProjectInfoProxy.cpp", 303U, "Autodesk::Revit::Proxy::CloudProjectInfoProxy::getValidObject"), "Cannot access disposed object of type CloudProjectInfo.");
      GC.KeepAlive((object) this);
      return proxyLinkClient;
    }

    internal unsafe global::Autodesk.Revit.CloudProjectInfo* getNativeObjectAsCloudProjectInfo() => this.getValidObject();

    ~CloudProjectInfoProxy() => this.Dispose(false);

    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        try
        {
          // The finally makes sure the weak reference is released even if deleting the owned
          // object throws.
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
