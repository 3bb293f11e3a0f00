/*
 * Owns a native AccountDownloadResult that the module creates, either from a name or from a
 * download status and message, and exposes it to managed code. This proxy has no weak reference,
 * so it only ever holds an owned object, and getValidObject throws as soon as m_pOwnedObject has
 * been released. Dispose deletes the object directly. The finalizer instead hands it to the
 * discarded-objects hospice or, during application shutdown, deletes it.
 */
using System;
using global::Autodesk.Revit.Proxy;

namespace Autodesk.Revit.Proxy.DB
{
  internal class AccountDownloadResultProxy : global::System.IDisposable
  {
    protected unsafe global::AccountDownloadResult* m_pOwnedObject;
    internal unsafe AccountDownloadResultProxy(string name)
    {
      this.m_pOwnedObject = global::Module.createOwnedAccountDownloadResult(name);
      // Keeps this proxy reachable until after the native creation call has stored its result.
      GC.KeepAlive((object) this);
    }

    internal unsafe AccountDownloadResultProxy(
      global::Autodesk.Revit.Proxy.DB.ParameterDownloadStatusProxy status,
      string message)
    {
      this.m_pOwnedObject = global::Module.createOwnedAccountDownloadResult(status, message);
      GC.KeepAlive((object) this);
    }

    /// <summary>
    /// Clears m_pOwnedObject at the end of every path past the null check, so a second Dispose, or
    /// a finalizer run after Dispose, finds null and returns. If the finalizer finds neither a
    /// hospice nor a terminating application, the pointer is only cleared.
    /// </summary>
    internal virtual unsafe void ReleaseUnmanagedResources(
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      global::AccountDownloadResult* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        return;
      if (disposing)
      {
        global::AccountDownloadResult* objPtr = pOwnedObject;
        global::Module.DeleteObjectAsAccountDownloadResult(objPtr);
        global::Module.delete_((void*) objPtr, 24UL);
      }
      else if (global::Module.get_g_hospiceOfDiscardedObjects() != null)
      {
        global::DiscardedObjectsHospice* hospiceOfDiscardedObjects = global::Module.GetHospiceOfDiscardedObjects(global::Module.get_g_hospiceOfDiscardedObjects());
        global::AccountDownloadResult* native = this.m_pOwnedObject;
        global::Module.AddDiscardedObject(hospiceOfDiscardedObjects, native);
      }
      else if (global::Module.get_g_isApplicationTerminating())
      {
        global::AccountDownloadResult* objPtr = this.m_pOwnedObject;
        if (objPtr != null)
        {
          global::Module.DeleteObjectAsAccountDownloadResult(objPtr);
          global::Module.delete_((void*) objPtr, 24UL);
        }
      }
      this.m_pOwnedObject = null;
    }

    protected unsafe global::AccountDownloadResult* getValidObject()
    {
      global::AccountDownloadResult* pOwnedObject = this.m_pOwnedObject;
      // A released proxy fails here with InvalidObjectExceptionProxy rather than handing out a
      // freed pointer.
      if (pOwnedObject == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIIForgeSchemaServerProxy.cpp", 308U, "Autodesk::Revit::Proxy::DB::AccountDownloadResultProxy::getValidObject"), "Cannot access disposed object of type AccountDownloadResult.");
      return pOwnedObject;
    }

    internal unsafe global::AccountDownloadResult* getNativeObjectAsAccountDownloadResult() => this.getValidObject();

    ~AccountDownloadResultProxy() => this.Dispose(false);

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

    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize((object) this);
      GC.KeepAlive((object) this);
    }
  }
}
