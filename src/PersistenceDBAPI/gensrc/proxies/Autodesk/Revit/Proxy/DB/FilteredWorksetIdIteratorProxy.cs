/*
 * Takes ownership of a native FilteredWorksetIdIterator passed in by pointer and deletes it when
 * disposed. There is no borrowed mode: the constructor stores the pointer as owned. getValidObject
 * returns it until ReleaseUnmanagedResources clears it, and throws after that. Explicit Dispose
 * deletes the iterator at once, while the finalizer hands it to the discarded-objects hospice or
 * deletes it during application shutdown.
 */
using System;

namespace Autodesk.Revit.Proxy.DB
{
  internal class FilteredWorksetIdIteratorProxy : global::System.IDisposable
  {
    protected unsafe global::FilteredWorksetIdIterator* m_pOwnedObject;
    internal unsafe FilteredWorksetIdIteratorProxy(global::FilteredWorksetIdIterator* @object)
    {
      // The pointer is stored before the null check. A null argument throws
      // ArgumentNullExceptionProxy and leaves the field null, so a later finalizer run returns at
      // its own null check.
      this.m_pOwnedObject = @object;
      if (@object == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 34U, "Autodesk::Revit::Proxy::DB::FilteredWorksetIdIteratorProxy::FilteredWorksetIdIteratorProxy"), "object");
    }

    /// <summary>
    /// Traced: Dispose passes disposing true and deletes the iterator. A finalizer with a hospice
    /// queues the object there. A finalizer with no hospice deletes it only if the application is
    /// terminating. Each of these paths ends by setting m_pOwnedObject to null.
    /// </summary>
    internal virtual unsafe void ReleaseUnmanagedResources(
      [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      global::FilteredWorksetIdIterator* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        return;
      if (disposing)
      {
        global::FilteredWorksetIdIterator* objPtr = pOwnedObject;
        global::Module.DeleteObjectAsFilteredWorksetIdIterator(objPtr);
        global::Module.delete_((void*) objPtr, 16UL);
      }
      else if (global::Module.get_g_hospiceOfDiscardedObjects() != null)
      {
        global::DiscardedObjectsHospice* hospiceOfDiscardedObjects = global::Module.GetHospiceOfDiscardedObjects(global::Module.get_g_hospiceOfDiscardedObjects());
        global::FilteredWorksetIdIterator* native = this.m_pOwnedObject;
        global::Module.AddDiscardedObject(hospiceOfDiscardedObjects, native);
      }
      else if (global::Module.get_g_isApplicationTerminating())
      {
        global::FilteredWorksetIdIterator* objPtr = this.m_pOwnedObject;
        if (objPtr != null)
        {
          global::Module.DeleteObjectAsFilteredWorksetIdIterator(objPtr);
          global::Module.delete_((void*) objPtr, 16UL);
        }
      }
      this.m_pOwnedObject = null;
    }

    protected unsafe global::FilteredWorksetIdIterator* getValidObject()
    {
      global::FilteredWorksetIdIterator* pOwnedObject = this.m_pOwnedObject;
      if (pOwnedObject == null)
        throw new global::Autodesk.Revit.Proxy.Exceptions.InvalidObjectExceptionProxy(new global::Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 143U, "Autodesk::Revit::Proxy::DB::FilteredWorksetIdIteratorProxy::getValidObject"), "Cannot access disposed object of type FilteredWorksetIdIterator.");
      return pOwnedObject;
    }

    /// <summary>
    /// Callers receive the raw iterator only through getValidObject, so after disposal they get an
    /// exception rather than a freed pointer.
    /// </summary>
    internal unsafe global::FilteredWorksetIdIterator* getNativeObjectAsFilteredWorksetIdIterator() => this.getValidObject();

    ~FilteredWorksetIdIteratorProxy() => this.Dispose(false);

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
