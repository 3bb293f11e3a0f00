/*
 * Owns a native BindingsDownloadResult, built either from ParameterDownloadOptionsProxy bindings
 * or from a status and message. Callers get the raw pointer through
 * getNativeObjectAsBindingsDownloadResult. All access goes through getValidObject, which throws
 * once the object has been released. Release follows a three-way rule: explicit Dispose deletes at
 * once, and the finalizer passes the object to the discarded-objects hospice or deletes it only
 * during application shutdown.
 */
using System;
using global::Autodesk.Revit.Proxy;

namespace Autodesk.Revit.Proxy.DB
{
  internal class BindingsDownloadResultProxy : global::System.IDisposable
  {
    protected unsafe global::BindingsDownloadResult* m_pOwnedObject;
    internal unsafe BindingsDownloadResultProxy(global::Autodesk.Revit.Proxy.DB.ParameterDownloadOptionsProxy bindings)
    {
      this.m_pOwnedObject = global::Module.createOwnedBindingsDownloadResult(bindings);
      GC.KeepAlive((object) this);
    }

    internal unsafe BindingsDownloadResultProxy(
      global::Autodesk.Revit.Proxy.DB.ParameterDownloadStatusProxy status,
      string message)
    {
      this.m_pOwnedObject = global::Module.createOwnedBindingsDownloadResult(status, message);
      GC.KeepAlive((object) this);
    }

    internal virtual unsafe void ReleaseUnmanagedResources(
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      global::BindingsDownloadResult* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        return;
      // Explicit disposal runs the type's delete routine and then frees the block with the same
      // size both delete paths in this class use.
      if (disposing)
      {
        global::BindingsDownloadResult* objPtr = pOwnedObject;
        global::Module.DeleteObjectAsBindingsDownloadResult(objPtr);
        global::Module.delete_((void*) objPtr, 40UL);
      }
      else if (global::Module.get_g_hospiceOfDiscardedObjects() != null)
      {
        global::DiscardedObjectsHospice* hospiceOfDiscardedObjects = global::Module.GetHospiceOfDiscardedObjects(global::Module.get_g_hospiceOfDiscardedObjects());
        global::BindingsDownloadResult* native = this.m_pOwnedObject;
        global::Module.AddDiscardedObject(hospiceOfDiscardedObjects, native);
      }
      else if (global::Module.get_g_isApplicationTerminating())
      {
        global::BindingsDownloadResult* objPtr = this.m_pOwnedObject;
        if (objPtr != null)
        {
          global::Module.DeleteObjectAsBindingsDownloadResult(objPtr);
          global::Module.delete_((void*) objPtr, 40UL);
        }
      }
      this.m_pOwnedObject = null;
    }

    protected unsafe global::BindingsDownloadResult* getValidObject()
    {
      global::BindingsDownloadResult* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIIForgeSchemaServerProxy.cpp", 213U, "Autodesk::Revit::Proxy::DB::BindingsDownloadResultProxy::getValidObject"), "Cannot access disposed object of type BindingsDownloadResult.");
      return pOwnedObject;
    }

    internal unsafe global::BindingsDownloadResult* getNativeObjectAsBindingsDownloadResult() => this.getValidObject();

    ~BindingsDownloadResultProxy() => this.Dispose(false);

    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.ReleaseUnmanagedResources(true);
        GC.SuppressFinalize((object) this);
      }
      else
      {
        this.ReleaseUnmanagedResources(disposing);
      }
    }

    /// <summary>
    /// Public entry point: it releases the native object and takes this proxy off the finalization
    /// queue, so the finalizer path does not run afterwards.
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
      GC.KeepAlive((object) this);
    }
  }
}
