/*
 * Holds a weak link from managed code to a native CloudProjectInfo. assign allocates a small
 * native handle, builds a proxy link from it to the object, and stores the handle in m_weakPtr.
 * isValid and getValidPtr read the linked client back through that handle, so their answers depend
 * on whether the link still has a client. deleteWeakPointer is the one release path: assign,
 * Dispose and the finalizer all go through it, and it leaves m_weakPtr null.
 */
using System;

namespace Autodesk.Revit
{
  internal class CloudProjectInfoWeakRef : global::System.IDisposable
  {
    private unsafe global::Autodesk.Revit.CloudProjectInfoHandle* m_weakPtr;
    internal unsafe CloudProjectInfoWeakRef() => this.m_weakPtr = null;

    internal unsafe void assign(global::Autodesk.Revit.CloudProjectInfo* pObject)
    {
      // Releases any earlier handle first, so reassigning does not keep the previous link alive.
      this.deleteWeakPointer();
      global::Autodesk.Revit.CloudProjectInfoHandle* target = (global::Autodesk.Revit.CloudProjectInfoHandle*) global::Module.new_(8UL);
      bool constructed = false;
      global::Autodesk.Revit.CloudProjectInfoHandle* weakPtr;
      try
      {
        if (target != null)
        {
          global::ReferenceableClass* referenceable = pObject != null ? global::Module.toReferenceable((global::ReferenceableClass*) pObject) : null;
          global::Module.constructProxyLink((global::ProxyLink*) target, referenceable);
          weakPtr = target;
        }
        else
          weakPtr = null;
        constructed = true;
      }
      finally
      {
        // If constructProxyLink throws, constructed stays false and the block from new_(8UL) is
        // freed with that same size, so m_weakPtr keeps the null set by deleteWeakPointer.
        if (!constructed)
          global::Module.delete_((void*) target, 8UL);
      }
      this.m_weakPtr = weakPtr;
    }

    internal unsafe global::Autodesk.Revit.CloudProjectInfo* getValidPtr()
    {
      global::Module.validateManagedInstance((void *) this.m_weakPtr);
      global::Autodesk.Revit.CloudProjectInfo* proxyLinkClient = (global::Autodesk.Revit.CloudProjectInfo*) global::Module.getProxyLinkClient((global::ProxyLink*) this.m_weakPtr);
      global::Module.validateNativeInstance((void*) proxyLinkClient);
      // Keeps this instance reachable until the native calls above finish, so the finalizer cannot
      // delete the handle in the middle of them.
      GC.KeepAlive((object) this);
      return proxyLinkClient;
    }

    internal unsafe bool isValid()
    {
      bool valid = this.m_weakPtr != null && global::Module.getProxyLinkClient((global::ProxyLink*) this.m_weakPtr) != null;
      GC.KeepAlive((object) this);
      return valid;
    }

    private unsafe void deleteWeakPointer()
    {
      try
      {
        global::Autodesk.Revit.CloudProjectInfoHandle* m_weakPtr = this.m_weakPtr;
        if (m_weakPtr == null)
          return;
        global::Module.deleteWeakPointer(m_weakPtr, 1U);
      }
      finally
      {
        this.m_weakPtr = null;
      }
    }

    ~CloudProjectInfoWeakRef() => this.Dispose(false);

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
