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
	unsafe private WeakPointerLink*   m_weakPtr;        ///< Weak pointer to the linking proxy object

	unsafe internal FilteredWorksetCollectorRef()
	{
		m_weakPtr = null;
	}

	#region IDisposable Members

	private void Dispose_0()
	{
		deleteWeakPointer();
	}

	private void Dispose_1()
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
		deleteWeakPointer();
		WeakPointerLink* pLinkProxy = (WeakPointerLink*)Module1.@new(   8  );
		bool bDeleteMemory = false;
		try   {
			if (pLinkProxy != null)   {
				ReferenceableClass*   pObject1;
				if (pObject != null)   {
					pObject1 =   Module1.nlb(   (ReferenceableClass*)pObject  );
				}  else  {
					pObject1 = null;
				}
				Module1.nlc(   (ProxyLink*)pLinkProxy, pObject1  );
				m_weakPtr = (WeakPointerLink*)pLinkProxy;
				bDeleteMemory = true;
			}  else  {
				m_weakPtr = null;
				bDeleteMemory = true;
			}
		}
		finally   {
			if (!bDeleteMemory)   {
				Module1.delete(   pLinkProxy, 8  );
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
		Module1.validateManagedInstance(   m_weakPtr  );

		// we dereference weak pointer before validation of native instance to catch the case when
		// link instance points to managed object destructed before finalization of any unmanaged object referencing it.
		FilteredWorksetCollector* pReferenceableClass = (FilteredWorksetCollector*)Module1.nkw(   (ProxyLink*)m_weakPtr  );

		Module1.validateNativeInstance(pReferenceableClass);

		GC.KeepAlive(this);
		return pReferenceableClass;
	}

	unsafe private    void deleteWeakPointer()
	{
		try   {
			WeakPointerLink* pWeakPtr = m_weakPtr;
			if (pWeakPtr != null)   {
				Module1.mjk(   pWeakPtr, 1  );
			}
		}
		finally   {
			m_weakPtr = null;
		}
	}


	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		if (A_0)   {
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
/// Lightweight analogue of a weak pointer to a workset filter.
/// </summary>
internal class WorksetFilterRef : IDisposable
{
	unsafe private WorksetFilterLink*   m_weakPtr;        ///< Weak pointer to the linking proxy object

	#region IDisposable Members

	private void Dispose_0()
	{
		deleteWeakPointer();
	}

	private void Dispose_1()
	{
		deleteWeakPointer();
	}

	#endregion

	unsafe private    void deleteWeakPointer()
	{
		try   {
			WorksetFilterLink* pWeakPtr = m_weakPtr;
			if (pWeakPtr != null)   {
				Module1.mjj(   pWeakPtr, 1  );
			}
		}
		finally   {
			m_weakPtr = null;
		}
	}


	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		if (A_0)   {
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

	#region IDisposable Members

	private void Dispose_0()
	{
		deleteWeakPointer();
	}

	private void Dispose_1()
	{
		deleteWeakPointer();
	}

	#endregion

	/// <summary>
	/// Provides access to the owning object.
	/// </summary>
	/// <returns>If owning object has been destroyed, throws an exception.
	/// Otherwise, returns pointer to owning object.</returns>
	unsafe internal ProjectParameterAccess* getValidPtr()
	{
		Module1.validateManagedInstance(   m_weakPtr  );

		ProjectParameterAccess* pReferenceableClass = (ProjectParameterAccess*)Module1.nkw(   (ProxyLink*)m_weakPtr  );

		Module1.validateNativeInstance(pReferenceableClass);

		GC.KeepAlive(this);
		return pReferenceableClass;
	}

	unsafe private    void deleteWeakPointer()
	{
		try   {
			ProjectParameterLink* pWeakPtr = m_weakPtr;
			if (pWeakPtr != null)   {
				Module1.mji(   pWeakPtr, 1  );
			}
		}
		finally   {
			m_weakPtr = null;
		}
	}


	protected    virtual void Dispose(   [MarshalAs(UnmanagedType.U1)] bool A_0)
	{
		if (A_0)   {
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
