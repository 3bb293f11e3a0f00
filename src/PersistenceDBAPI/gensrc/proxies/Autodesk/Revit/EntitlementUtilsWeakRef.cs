/*
 * Holds a weak link from managed code to a native EntitlementExternalServiceUtils, stored as a
 * handle in m_weakPtr and read back through the proxy link. isValid only tests whether the link
 * still has a client. getValidPtr validates the handle and the client before returning it.
 * deleteWeakPointer releases the handle and clears the field, and both Dispose and the finalizer
 * call it.
 */
using System;

namespace Autodesk.Revit
{
  internal class EntitlementUtilsWeakRef : global::System.IDisposable
  {
    private unsafe global::Autodesk.Revit.EntitlementUtilsHandle* m_weakPtr;

    internal unsafe global::EntitlementExternalServiceUtils* getValidPtr()
    {
      global::Module.validateManagedInstance((void *) this.m_weakPtr);
      global::EntitlementExternalServiceUtils* proxyLinkClient = (global::EntitlementExternalServiceUtils*) global::Module.getProxyLinkClient((global::ProxyLink*) this.m_weakPtr);
      global::Module.validateNativeInstance((void*) proxyLinkClient);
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
        global::Autodesk.Revit.EntitlementUtilsHandle* m_weakPtr = this.m_weakPtr;
        // An absent handle returns early, but the finally block still clears the field, so a
        // repeated Dispose does nothing.
        if (m_weakPtr == null)
          return;
        global::Module.deleteWeakPointer(m_weakPtr, 1U);
      }
      finally
      {
        this.m_weakPtr = null;
      }
    }

    ~EntitlementUtilsWeakRef() => this.Dispose(false);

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
