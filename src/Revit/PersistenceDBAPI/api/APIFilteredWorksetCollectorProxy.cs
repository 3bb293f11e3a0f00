/*
 * Wraps the native FilteredWorksetIterator and FilteredWorksetCollector objects for managed
 * callers. The iterator proxy always owns its native object. The collector proxy either owns its
 * object or, when built with owned false, only tracks it through a FilteredWorksetCollectorRef
 * weak link. Every native access goes through getValidObject, which throws
 * InvalidObjectExceptionProxy once the object has been released or the tracked object is gone. An
 * explicit Dispose deletes an owned object at once, while the finalizer hands it to the
 * discarded-objects hospice when one exists.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.ExceptionsBridging;
using Autodesk.Revit.Proxy.Exceptions;
namespace Autodesk.Revit.Proxy.DB
{
/// <summary>
/// Represents an iterator of the collector.
/// </summary>
internal class FilteredWorksetIteratorProxy : IDisposable
{
	/// <summary>
	/// Holds the native iterator this proxy owns; it becomes null after release, and getValidObject
	/// treats null as disposed.
	/// </summary>
	unsafe protected FilteredWorksetIterator* m_pOwnedObject;

	unsafe internal FilteredWorksetIteratorProxy(   FilteredWorksetIterator* @object)
	{
		// The field is assigned before the null check, so a null argument leaves the field null
		// and then throws.
		m_pOwnedObject = @object;
		if (@object == null)   {
			string argName = "object";
			throw new ArgumentNullExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 159, "Autodesk::Revit::Proxy::DB::FilteredWorksetIteratorProxy::FilteredWorksetIteratorProxy")
				, argName);
		}
	}

	/// <summary>
	/// The finalizer passes disposing false, which sends the native object down the hospice or
	/// termination branches instead of deleting it directly.
	/// </summary>
	~FilteredWorksetIteratorProxy()
	{
		Dispose(false);
	}

	#region IDisposable Members

	private void DisposeManaged()
	{
		ReleaseUnmanagedResources(true);
		System.GC.SuppressFinalize(this);
	}

	private void DisposeFromFinalizer()
	{
		ReleaseUnmanagedResources(false);
	}


	/// <summary>
	/// An explicit dispose deletes the native object here. On the finalizer path it is queued in
	/// the hospice if the global hospice exists; without a hospice it is deleted only while the
	/// application is terminating. If neither holds, the field is just cleared.
	/// </summary>
	internal virtual    unsafe void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{

		FilteredWorksetIterator*    pObject = m_pOwnedObject;
		if (pObject != null)   {
			if (disposing)   {
				Module.DeleteObjectAsFilteredWorksetIterator(pObject);
				Module.delete_(   pObject, 16  );
			}  else  if (   Module.get_g_hospiceOfDiscardedObjects() != null  )   {
				DiscardedObjectsHospice*   pHospice =   Module.GetHospiceOfDiscardedObjects(   Module.get_g_hospiceOfDiscardedObjects()  );
				Module.AddDiscardedObject(   pHospice, pObject  );
			}  else  if (  Module.get_g_isApplicationTerminating()  )   {
				if (   pObject != null  )   {
					Module.DeleteObjectAsFilteredWorksetIterator(   pObject  );
					Module.delete_(   pObject, 16  );
				}
			}
			// Clearing the pointer makes any later release call do nothing and makes
			// getValidObject throw from then on.
			m_pOwnedObject = null;
		}
	}


	#region Helper Methods

	/// <summary>
	/// Throws InvalidObjectExceptionProxy when the owned pointer is already null, so callers never
	/// receive a released iterator.
	/// </summary>
	unsafe protected  FilteredWorksetIterator* getValidObject()
	{
		FilteredWorksetIterator* pObject = m_pOwnedObject;
		if (pObject == null)	{
			string message = "Cannot access disposed object of type FilteredWorksetIterator.";
			throw new InvalidObjectExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 268, "Autodesk::Revit::Proxy::DB::FilteredWorksetIteratorProxy::getValidObject")
				, message);
		}
		return pObject;
	}
	#endregion

	#endregion

	unsafe internal  FilteredWorksetIterator* getNativeObjectAsFilteredWorksetIterator()
	{
		return ( getValidObject()  );
	}

	#region IDisposable Members

	/// <summary>
	/// On the explicit path this also suppresses finalization, so the finalizer cannot release the
	/// object a second time.
	/// </summary>
	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)   {
			ReleaseUnmanagedResources(true);
			System.GC.SuppressFinalize(this);
		}  else   {
			ReleaseUnmanagedResources(false);
		}
	}

	/// <summary>
	/// KeepAlive keeps this proxy reachable until the release above has finished, so the finalizer
	/// cannot run partway through Dispose.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
	#endregion

}
/// <summary>
/// Represents a collector of worksets.
/// </summary>
internal class FilteredWorksetCollectorProxy : IDisposable
{
	/// <summary>
	/// Always created, even for owned objects, so Dispose can dispose it without checking. It is
	/// assigned only when the constructor receives owned false.
	/// </summary>
	protected readonly FilteredWorksetCollectorRef   m_wpRefObject;
	/// <summary>
	/// Non-null only for an owned collector; a referenced collector is reached through
	/// m_wpRefObject instead.
	/// </summary>
	unsafe protected FilteredWorksetCollector*   m_pOwnedObject;

	unsafe internal FilteredWorksetCollectorProxy(   FilteredWorksetCollector* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		m_wpRefObject = new FilteredWorksetCollectorRef(   );
		if (@object == null)   {
			string argName = "object";
			throw new ArgumentNullExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 405, "Autodesk::Revit::Proxy::DB::FilteredWorksetCollectorProxy::FilteredWorksetCollectorProxy")
				, argName);
		}
		// An owned pointer is deleted by this proxy later. A non-owned pointer is only tracked by
		// the weak link and is never deleted here.
		if (owned)   {
			m_pOwnedObject = @object;
		}  else   {
			m_wpRefObject.assign(   @object  );
		}
	}

	~FilteredWorksetCollectorProxy()
	{
		Dispose(false);
	}

	#region IDisposable Members

	private void DisposeManaged()
	{
		ReleaseUnmanagedResources(true);
		System.GC.SuppressFinalize(this);
	}

	private void DisposeFromFinalizer()
	{
		ReleaseUnmanagedResources(false);
	}


	/// <summary>
	/// Affects only an owned collector; a referenced collector is left to whoever owns it. The
	/// branches are the same as for the iterator: delete on explicit dispose, hospice from the
	/// finalizer, or delete during termination.
	/// </summary>
	internal virtual    unsafe void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{

		FilteredWorksetCollector*    pObject = m_pOwnedObject;
		if (pObject != null)   {
			if (disposing)   {
				Module.DeleteObjectAsFilteredWorksetCollector(   pObject  );
				Module.delete_(   pObject, 56  );
			}  else  if (   Module.get_g_hospiceOfDiscardedObjects() != null  )   {
				DiscardedObjectsHospice*   pHospice =   Module.GetHospiceOfDiscardedObjects(   Module.get_g_hospiceOfDiscardedObjects()  );
				Module.AddDiscardedObject(   pHospice, pObject  );
			}  else  if (  Module.get_g_isApplicationTerminating()  )   {
				if (   pObject != null  )   {
					Module.DeleteObjectAsFilteredWorksetCollector(   pObject  );
					Module.delete_(   pObject, 56  );
				}
			}
			m_pOwnedObject = null;
		}
	}
	#endregion


	#region Accessors
	/// <summary>
	/// Returns true for an owned collector without asking the native side. Otherwise it asks the
	/// weak link, which reports false if it was never assigned or if its target is gone.
	/// </summary>
	public unsafe bool IsValidObject
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool valid;
			if (m_pOwnedObject != null)	{
				valid = true;
			}     else {
				valid = m_wpRefObject.isValid(   );
			}
			GC.KeepAlive(this);
			return valid;
		}
	}
	#endregion

	#region Helper Methods

	/// <summary>
	/// Uses the owned pointer first and falls back to the weak link, whose getValidPtr runs its own
	/// validation. The null check covers a released owned collector.
	/// </summary>
	unsafe protected  FilteredWorksetCollector* getValidObject()
	{
		FilteredWorksetCollector*   pValidObject;
		FilteredWorksetCollector*   pObject = m_pOwnedObject;
		if (pObject != null)	{
			pValidObject = pObject;
		}     else {
			pValidObject = m_wpRefObject.getValidPtr();
		}
		if (pValidObject == null)	{
			string message = "Cannot access disposed object of type FilteredWorksetCollector.";
			throw new InvalidObjectExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 515, "Autodesk::Revit::Proxy::DB::FilteredWorksetCollectorProxy::getValidObject")
				, message);
		}
		// Keeps the proxy, and so the weak link it holds, alive until the pointer has been read.
		GC.KeepAlive(this);
		return pValidObject;
	}
	#endregion

	unsafe internal  FilteredWorksetCollector* getNativeObjectAsFilteredWorksetCollector()
	{
		return ( getValidObject()  );
	}

	/// <summary>
	/// The weak link is disposed in finally only on the explicit path, after the owned collector is
	/// released. On the finalizer path the link is left to its own finalizer.
	/// </summary>
	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)   {
			try   {
				DisposeManaged();
			}
			finally   {
				((IDisposable)m_wpRefObject).Dispose();
			}
		}  else   {
			DisposeFromFinalizer();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}
}
