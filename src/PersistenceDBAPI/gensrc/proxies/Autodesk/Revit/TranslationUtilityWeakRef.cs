/*
 * Pairs a weak link to a native TranslationUtility with a proxy that may also own one.
 * TranslationUtilityWeakRef keeps a proxy-link handle in m_weakPtr, reports whether the link still
 * has a client, and deletes the handle at most once. TranslationUtilityProxy chooses between its
 * owned pointer and that weak reference in getValidObject, and throws when neither gives an
 * object. Explicit disposal of the proxy deletes the owned object and then the weak handle. Each
 * class also has its own finalizer, which deals only with what that object holds.
 */
using System;

namespace Autodesk.Revit
{
  internal class TranslationUtilityWeakRef : global::System.IDisposable
  {
    private unsafe global::Autodesk.Revit.TranslationUtilityHandle* m_weakPtr;

    /// <summary>
    /// Validates the handle, reads the client through the proxy link, then validates the client; a
    /// null handle is passed to validateManagedInstance as it is.
    /// </summary>
    internal unsafe global::TranslationUtility* getValidPtr()
    {
      global::Module.validateManagedInstance((void *) this.m_weakPtr);
      global::TranslationUtility* proxyLinkClient = (global::TranslationUtility*) global::Module.getProxyLinkClient((global::ProxyLink*) this.m_weakPtr);
      global::Module.validateNativeInstance((void*) proxyLinkClient);
      GC.KeepAlive((object) this);
      return proxyLinkClient;
    }

    internal unsafe bool isValid()
    {
      // The && short-circuits, so a null handle yields false without touching the proxy link.
      bool valid = this.m_weakPtr != null && global::Module.getProxyLinkClient((global::ProxyLink*) this.m_weakPtr) != null;
      GC.KeepAlive((object) this);
      return valid;
    }

    private unsafe void deleteWeakPointer()
    {
      try
      {
        global::Autodesk.Revit.TranslationUtilityHandle* m_weakPtr = this.m_weakPtr;
        if (m_weakPtr == null)
          return;
        global::Module.deleteWeakPointer(m_weakPtr, 1U);
      }
      finally
      {
        // This runs even after the early return, so the field is null afterwards and the same
        // handle cannot be deleted twice.
        this.m_weakPtr = null;
      }
    }

    ~TranslationUtilityWeakRef() => this.Dispose(false);

    /// <summary>
    /// Both branches do the same thing: the handle is freed whether disposal is explicit or comes
    /// from the finalizer.
    /// </summary>
    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.deleteWeakPointer();
      }
      else
      {
        this.deleteWeakPointer();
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

namespace Autodesk.Revit.Proxy.DB
{
  internal class TranslationUtilityProxy : global::System.IDisposable
  {
    protected readonly global::Autodesk.Revit.TranslationUtilityWeakRef m_wpRefObject;
    protected unsafe global::TranslationUtility* m_pOwnedObject;

    private void DisposeManaged()
    {
      this.ReleaseUnmanagedResources(true);
      GC.SuppressFinalize((object) this);
    }

    /// <summary>
    /// A second call returns at the null check, because every path past it ends by clearing
    /// m_pOwnedObject. With disposing false, the object goes to the hospice when one exists and is
    /// otherwise deleted only during termination.
    /// </summary>
    internal virtual unsafe void ReleaseUnmanagedResources(
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      global::TranslationUtility* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        return;
      if (disposing)
      {
        global::TranslationUtility* objPtr = pOwnedObject;
        global::Module.DeleteObjectAsTranslationUtility_OptionalSingle(objPtr);
        global::Module.delete_((void*) objPtr, 16UL);
      }
      else if (global::Module.get_g_hospiceOfDiscardedObjects() != null)
      {
        global::DiscardedObjectsHospice* hospiceOfDiscardedObjects = global::Module.GetHospiceOfDiscardedObjects(global::Module.get_g_hospiceOfDiscardedObjects());
        global::TranslationUtility* native = this.m_pOwnedObject;
        global::Module.AddDiscardedObject(hospiceOfDiscardedObjects, native);
      }
      else if (global::Module.get_g_isApplicationTerminating())
      {
        global::TranslationUtility* objPtr = this.m_pOwnedObject;
        if (objPtr != null)
        {
          global::Module.DeleteObjectAsTranslationUtility_OptionalSingle(objPtr);
          global::Module.delete_((void*) objPtr, 16UL);
        }
      }
      this.m_pOwnedObject = null;
    }

    public unsafe bool IsValidObject
    {
      [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] get
      {
        // An owned object is valid until it is released; otherwise validity is whatever the weak
        // reference's isValid reports.
        bool valid = this.m_pOwnedObject != null || this.m_wpRefObject.isValid();
        GC.KeepAlive((object) this);
        return valid;
      }
    }

    protected unsafe global::TranslationUtility* getValidObject()
    {
      global::TranslationUtility* proxyLinkClient;
      global::TranslationUtility* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        proxyLinkClient = this.m_wpRefObject.getValidPtr();
      else
        proxyLinkClient = pOwnedObject;
      // Guards the case where neither an owned object nor a weak-link client is available.
      if (proxyLinkClient == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIDocTranslateUtilProxy.cpp", 99U, "Autodesk::Revit::Proxy::DB::TranslationUtilityProxy::getValidObject"), "Cannot access disposed object of type TranslationUtility.");
      GC.KeepAlive((object) this);
      return proxyLinkClient;
    }

    internal unsafe global::TranslationUtility* getNativeObjectAsTranslationUtility() => this.getValidObject();

    ~TranslationUtilityProxy() => this.Dispose(false);

    protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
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
