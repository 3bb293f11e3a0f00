using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit
{
/// <summary>
/// Lightweight analogue of a weak pointer.
/// The purpose of this class is to check whether owning object has been destroyed.
/// This class shares a reference count with owning object.
/// </summary>
internal class FilteredWorksetCollectorRef : IDisposable
{
	/// <summary>
	/// Null until assign runs and again after deleteWeakPointer. isValid reports false in both
	/// states.
	/// </summary>
	unsafe private WeakPointerLink*   m_weakPtr;        ///< Weak pointer to the linking proxy object

	unsafe internal FilteredWorksetCollectorRef()
	{
		m_weakPtr = null;
	}

	~FilteredWorksetCollectorRef()
	{
		Dispose(false);
	}

	#region IDisposable Members

	private void DisposeManaged()
	{
		deleteWeakPointer();
	}

	private void DisposeFromFinalizer()
	{
		deleteWeakPointer();
	}

	#endregion

	/// <summary>
	/// Atomically assigns a new value to a weak pointer for specified owning object.
	///   Owning object is required so that lifetime of the weak pointer corresponds
	///   to lifetime of the object.
	/// </summary>
	/// <param name="pObject">The pointer to owning object.</param>
	unsafe internal void assign(   FilteredWorksetCollector* pObject)
	{
		// Frees any earlier link first, so reassigning never leaks one. If the rest fails, the
		// field is left null.
		deleteWeakPointer();
		// A null allocation is not an error here; the reference simply stays unassigned.
		WeakPointerLink* pLinkProxy = (WeakPointerLink*)Module.new_(   8  );
		// Stays false only if toReferenceable or constructProxyLink throws. The finally then frees
		// the raw allocation, which was never stored in m_weakPtr.
		bool bConstructed = false;
		try   {
			if (pLinkProxy != null)   {
				ReferenceableClass*   pReferenceable;
				// A null owner still produces a link, just one with no client.
				if (pObject != null)   {
					pReferenceable =   Module.toReferenceable(   (ReferenceableClass*)pObject  );
				}  else  {
					pReferenceable = null;
				}
				Module.constructProxyLink(   (ProxyLink*)pLinkProxy, pReferenceable  );
				m_weakPtr = pLinkProxy;
				bConstructed = true;
			}  else  {
				m_weakPtr = null;
				bConstructed = true;
			}
		}
		finally   {
			if (!bConstructed)   {
				Module.delete_(   pLinkProxy, 8  );
			}
		}
	}

	/// <summary>
	/// Provides access to the owning object.
	/// </summary>
	/// <returns>If owning object has been destroyed, throws an exception.
	/// Otherwise, returns pointer to owning object.</returns>
	unsafe internal FilteredWorksetCollector* getValidPtr()
	{
		// The link itself is checked before it is dereferenced below.
		Module.validateManagedInstance(   m_weakPtr  );

		// we dereference weak pointer before validation of native instance to catch the case when
		// link instance points to managed object destructed before finalization of any unmanaged object referencing it.
		FilteredWorksetCollector* pReferenceableClass = (FilteredWorksetCollector*)Module.getProxyLinkClient(   (ProxyLink*)m_weakPtr  );

		Module.validateNativeInstance(pReferenceableClass);

		GC.KeepAlive(this);
		return pReferenceableClass;
	}

	/// <summary>
	/// Checks whether the owning object is still alive.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal bool isValid()
	{
		// The short-circuit avoids dereferencing a link that was never assigned or was already
		// deleted. No validation call is made, so this only reports and does not throw like
		// getValidPtr.
		bool bValid = m_weakPtr != null && Module.getProxyLinkClient(   (ProxyLink*)m_weakPtr  ) != null;
		GC.KeepAlive(this);
		return bValid;
	}

	/// <summary>
	/// The field is cleared in finally even if the native delete throws, so no later Dispose or
	/// finalizer deletes the same link twice.
	/// </summary>
	unsafe private    void deleteWeakPointer()
	{
		try   {
			WeakPointerLink* pWeakPtr = m_weakPtr;
			if (pWeakPtr != null)   {
				Module.deleteWeakPointer(   pWeakPtr, 1  );
			}
		}
		finally   {
			m_weakPtr = null;
		}
	}


	/// <summary>
	/// Both paths only free the link. The owning object is never deleted here, since this reference
	/// does not own it.
	/// </summary>
	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)   {
			deleteWeakPointer();
		}  else   {
			deleteWeakPointer();
		}
	}

	/// <summary>
	/// KeepAlive holds this object until the link is freed, so its finalizer cannot run during the
	/// delete.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
}

/// <summary>
/// Lightweight analogue of a weak pointer to a workset filter.
/// </summary>
internal class WorksetFilterRef : IDisposable
{
	unsafe private WorksetFilterLink*   m_weakPtr;        ///< Weak pointer to the linking proxy object

	unsafe internal WorksetFilterRef()
	{
		m_weakPtr = null;
	}

	~WorksetFilterRef()
	{
		Dispose(false);
	}

	#region IDisposable Members

	private void DisposeManaged()
	{
		deleteWeakPointer();
	}

	private void DisposeFromFinalizer()
	{
		deleteWeakPointer();
	}

	#endregion

	/// <summary>
	/// Atomically assigns a new value to a weak pointer for specified owning object.
	/// </summary>
	/// <param name="pObject">The pointer to owning object.</param>
	unsafe internal void assign(   WorksetFilter* pObject)
	{
		// Releases the previous link first, so a failed reassignment leaves the reference unset
		// rather than pointing at the old owner.
		deleteWeakPointer();
		WorksetFilterLink* pLinkProxy = (WorksetFilterLink*)Module.new_(   8  );
		bool bConstructed = false;
		try   {
			if (pLinkProxy != null)   {
				ReferenceableClass*   pReferenceable;
				if (pObject != null)   {
					pReferenceable =   Module.toReferenceable(   (ReferenceableClass*)pObject  );
				}  else  {
					pReferenceable = null;
				}
				Module.constructProxyLink(   (ProxyLink*)pLinkProxy, pReferenceable  );
				m_weakPtr = pLinkProxy;
			}  else  {
				m_weakPtr = null;
			}
			// Reached by both branches. Only a throw from toReferenceable or constructProxyLink
			// leaves it false and frees the allocation.
			bConstructed = true;
		}
		finally   {
			if (!bConstructed)   {
				Module.delete_(   pLinkProxy, 8  );
			}
		}
	}

	/// <summary>
	/// Provides access to the owning object.
	/// </summary>
	/// <returns>If owning object has been destroyed, throws an exception.
	/// Otherwise, returns pointer to owning object.</returns>
	unsafe internal WorksetFilter* getValidPtr()
	{
		// Validates the link before it is dereferenced below.
		Module.validateManagedInstance(   m_weakPtr  );

		WorksetFilter* pReferenceableClass = (WorksetFilter*)Module.getProxyLinkClient(   (ProxyLink*)m_weakPtr  );

		Module.validateNativeInstance(pReferenceableClass);

		GC.KeepAlive(this);
		return pReferenceableClass;
	}

	/// <summary>
	/// Checks whether the owning object is still alive.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal bool isValid()
	{
		// Never dereferences a null link. This is a check only and does not throw like
		// getValidPtr.
		bool bValid = m_weakPtr != null && Module.getProxyLinkClient(   (ProxyLink*)m_weakPtr  ) != null;
		GC.KeepAlive(this);
		return bValid;
	}

	unsafe private    void deleteWeakPointer()
	{
		try   {
			WorksetFilterLink* pWeakPtr = m_weakPtr;
			if (pWeakPtr != null)   {
				Module.deleteWeakPointer(   pWeakPtr, 1  );
			}
		}
		finally   {
			// Cleared even when the native delete throws, preventing a second delete from the
			// finalizer.
			m_weakPtr = null;
		}
	}


	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)   {
			deleteWeakPointer();
		}  else   {
			deleteWeakPointer();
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
/// Lightweight analogue of a weak pointer to a project parameter access object.
/// </summary>
internal class ProjectParameterAccessRef : IDisposable
{
	unsafe private ProjectParameterLink*   m_weakPtr;        ///< Weak pointer to the linking proxy object

	unsafe internal ProjectParameterAccessRef()
	{
		m_weakPtr = null;
	}

	~ProjectParameterAccessRef()
	{
		Dispose(false);
	}

	#region IDisposable Members

	private void DisposeManaged()
	{
		deleteWeakPointer();
	}

	private void DisposeFromFinalizer()
	{
		deleteWeakPointer();
	}

	#endregion

	/// <summary>
	/// Atomically assigns a new value to a weak pointer for specified owning object.
	/// </summary>
	/// <param name="pObject">The pointer to owning object.</param>
	unsafe internal void assign(   ProjectParameterAccess* pObject)
	{
		// Drops any earlier link before allocating, so each reference holds at most one link.
		deleteWeakPointer();
		ProjectParameterLink* pLinkProxy = (ProjectParameterLink*)Module.new_(   8  );
		bool bConstructed = false;
		try   {
			if (pLinkProxy != null)   {
				ReferenceableClass*   pReferenceable;
				if (pObject != null)   {
					pReferenceable =   Module.toReferenceable(   (ReferenceableClass*)pObject  );
				}  else  {
					pReferenceable = null;
				}
				Module.constructProxyLink(   (ProxyLink*)pLinkProxy, pReferenceable  );
				m_weakPtr = pLinkProxy;
			}  else  {
				m_weakPtr = null;
			}
			// Reached by both branches. A throw before this point frees the raw allocation in the
			// finally.
			bConstructed = true;
		}
		finally   {
			if (!bConstructed)   {
				Module.delete_(   pLinkProxy, 8  );
			}
		}
	}

	/// <summary>
	/// Provides access to the owning object.
	/// </summary>
	/// <returns>If owning object has been destroyed, throws an exception.
	/// Otherwise, returns pointer to owning object.</returns>
	unsafe internal ProjectParameterAccess* getValidPtr()
	{
		Module.validateManagedInstance(   m_weakPtr  );

		ProjectParameterAccess* pReferenceableClass = (ProjectParameterAccess*)Module.getProxyLinkClient(   (ProxyLink*)m_weakPtr  );

		Module.validateNativeInstance(pReferenceableClass);

		GC.KeepAlive(this);
		return pReferenceableClass;
	}

	/// <summary>
	/// Checks whether the owning object is still alive.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	unsafe internal bool isValid()
	{
		// A null link or a link without a client both report the owner as gone.
		bool bValid = m_weakPtr != null && Module.getProxyLinkClient(   (ProxyLink*)m_weakPtr  ) != null;
		GC.KeepAlive(this);
		return bValid;
	}

	unsafe private    void deleteWeakPointer()
	{
		try   {
			ProjectParameterLink* pWeakPtr = m_weakPtr;
			if (pWeakPtr != null)   {
				Module.deleteWeakPointer(   pWeakPtr, 1  );
			}
		}
		finally   {
			// Cleared even on failure, so Dispose and the finalizer never delete the same link
			// twice.
			m_weakPtr = null;
		}
	}


	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)   {
			deleteWeakPointer();
		}  else   {
			deleteWeakPointer();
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
