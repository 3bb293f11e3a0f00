/*
 * Wraps a native WorksetFilter, either owned by this proxy or only tracked through a
 * WorksetFilterRef weak link. WorksetKindFilterProxy derives from it and creates owned filters for
 * a given workset kind, with an optional inversion flag. Every native access goes through
 * getValidObject, which throws once the owned filter has been released or the tracked filter is
 * gone. The subclass's Dispose runs its own empty release step and then always calls the base
 * Dispose, which frees the native filter and the weak link.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.ExceptionsBridging;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.SafeCallBridging;
namespace Autodesk.Revit.Proxy.DB
{
/// <summary>
/// Context utility for filtering workset based on worksetKind.
/// </summary>
internal partial class WorksetFilterProxy : IDisposable
{
	/// <summary>
	/// Always constructed, so Dispose can dispose it without checking. It points at a filter only
	/// for a non-owned proxy.
	/// </summary>
	protected readonly WorksetFilterRef   m_wpRefObject;
	/// <summary>
	/// Non-null only while this proxy owns the filter.
	/// </summary>
	unsafe protected WorksetFilter*   m_pOwnedObject;

	/// <summary>
	/// With owned true the filter is deleted by this proxy later. With owned false it is only
	/// tracked through the weak link.
	/// </summary>
	unsafe internal WorksetFilterProxy(   WorksetFilter* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		m_wpRefObject = new WorksetFilterRef(   );
		if (@object == null)   {
			string argName = "object";
			throw new ArgumentNullExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 560, "Autodesk::Revit::Proxy::DB::WorksetFilterProxy::WorksetFilterProxy")
				, argName);
		}
		if (owned)   {
			m_pOwnedObject = @object;
		}  else   {
			m_wpRefObject.assign(   @object  );
		}
	}

	/// <summary>
	/// Defaults to non-owned, so this proxy never deletes the filter passed in.
	/// </summary>
	unsafe internal WorksetFilterProxy(   WorksetFilter* @object)
		: this(   @object, false  )
	{
	}

	~WorksetFilterProxy()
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
	/// Affects only an owned filter. Explicit dispose deletes it; the finalizer hands it to the
	/// hospice if one exists, or deletes it only during termination. The field is cleared in each
	/// case.
	/// </summary>
	internal virtual    unsafe void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{

		WorksetFilter*    pObject = m_pOwnedObject;
		if (pObject != null)   {
			if (disposing)   {
				Module.DeleteObjectAsWorksetFilter(   pObject  );
				Module.delete_(   pObject, 16  );
			}  else  if (   Module.get_g_hospiceOfDiscardedObjects() != null  )   {
				DiscardedObjectsHospice*   pHospice =   Module.GetHospiceOfDiscardedObjects(   Module.get_g_hospiceOfDiscardedObjects()  );
				Module.AddDiscardedObject(   pHospice, pObject  );
			}  else  if (  Module.get_g_isApplicationTerminating()  )   {
				if (   pObject != null  )   {
					Module.DeleteObjectAsWorksetFilter(   pObject  );
					Module.delete_(   pObject, 16  );
				}
			}
			m_pOwnedObject = null;
		}
	}
	#endregion


	#region Accessors
	/// <summary>
	/// An owned filter counts as valid without asking the native side. A referenced filter is valid
	/// only while the weak link still resolves to it.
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
	/// Uses the owned pointer first and the weak link second. Throws InvalidObjectExceptionProxy if
	/// neither gives a filter.
	/// </summary>
	unsafe protected  WorksetFilter* getValidObject()
	{
		WorksetFilter*   pValidObject;
		WorksetFilter*   pObject = m_pOwnedObject;
		if (pObject != null)	{
			pValidObject = pObject;
		}     else {
			pValidObject = m_wpRefObject.getValidPtr();
		}
		if (pValidObject == null)	{
			string message = "Cannot access disposed object of type WorksetFilter.";
			throw new InvalidObjectExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIFilteredWorksetCollectorProxy.cpp", 633, "Autodesk::Revit::Proxy::DB::WorksetFilterProxy::getValidObject")
				, message);
		}
		GC.KeepAlive(this);
		return pValidObject;
	}
	#endregion

	unsafe internal  WorksetFilter* getNativeObjectAsWorksetFilter()
	{
		return ( getValidObject()  );
	}

	/// <summary>
	/// On the explicit path the weak link is disposed in finally, even if releasing the owned
	/// filter throws.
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
/// <summary>
/// Filters worksets by their kind.
/// </summary>
internal class WorksetKindFilterProxy : WorksetFilterProxy
{
	/// <summary>
	/// Passes the kind-filter pointer to the base as a WorksetFilter pointer; the owned flag
	/// decides who deletes it.
	/// </summary>
	unsafe internal WorksetKindFilterProxy(   WorksetKindFilter* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
		: base(   (WorksetFilter*)@object, owned  )
	{
	}

	/// <summary>
	/// Non-owned form: the base only tracks this filter through the weak link.
	/// </summary>
	unsafe internal WorksetKindFilterProxy(   WorksetKindFilter* @object)
		: base(   (WorksetFilter*)@object  )
	{
	}

	/// <summary>
	/// Creates a new native kind filter and passes owned true, so the base deletes it on Dispose.
	/// </summary>
	unsafe internal WorksetKindFilterProxy(   WorksetKindProxy worksetKind, [MarshalAs(UnmanagedType.U1)] bool inverted)
		: base(   (WorksetFilter*)Module.createOwnedWorksetKindFilter(   worksetKind, inverted  ), true  )
	{
	}

	/// <summary>
	/// Same as the constructor above but without the inversion flag; the new filter is still owned
	/// by this proxy.
	/// </summary>
	unsafe internal WorksetKindFilterProxy(   WorksetKindProxy worksetKind)
		: base(   (WorksetFilter*)Module.createOwnedWorksetKindFilter(   worksetKind  ), true  )
	{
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
	/// Hides the base member instead of overriding it and does nothing. The native filter is still
	/// freed by the base Dispose, which calls the base version.
	/// </summary>
	internal new virtual void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{

	}

	/// <summary>
	/// Runs the empty local release step first, then always calls base.Dispose with the same flag
	/// in finally, and that call frees the native filter and the weak link.
	/// </summary>
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)   {
			try   {
				DisposeManaged();
			}
			finally   {
				base.Dispose(true);
			}
		}  else   {
			try   {
				DisposeFromFinalizer();
			}
			finally   {
				base.Dispose(false);
			}
		}
	}

	#endregion
}
}
