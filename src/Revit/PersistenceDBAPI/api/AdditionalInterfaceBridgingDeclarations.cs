/*
 * Provides proxies for two native objects and registers one more interface bridge.
 * ProjectParameterAccessProxy either owns a native ProjectParameterAccess or tracks a non-owned
 * one through a ProjectParameterAccessRef weak link. ParameterDownloadOptionsProxy always owns
 * options that Module builds from categories, two flags and a group type id, or with no arguments.
 * For both proxies, explicit Dispose deletes an owned object, and the finalizer queues it in the
 * discarded-objects hospice or deletes it during termination.
 * IModelAccessValidationServerBridgeCreator adds itself to MapOfBridgeCreators when create() is
 * called.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.ExceptionsBridging;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Attributes;
namespace Autodesk.Revit.Proxy.DB
{
/// <summary>
/// Provides the set of information needed to filter element of each category to allow computing
///   the model access during the 'SynchronizeWithCentral' process.
/// </summary>
internal class ProjectParameterAccessProxy : IDisposable
{
	/// <summary>
	/// Provides weak pointer to 'this' object.
	/// </summary>
	protected readonly   ProjectParameterAccessRef    m_wpRefObject;
	/// <summary>
	/// Provides the access to the native instance owned by this Proxy object or
	///   null if this is just a reference to non-owned native instance.
	/// </summary>
	protected unsafe ProjectParameterAccess* m_pOwnedObject;

	unsafe internal ProjectParameterAccessProxy(   ProjectParameterAccess* @object, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		// Created before the null check and in every case, so Dispose can always dispose the weak
		// link.
		m_wpRefObject = new ProjectParameterAccessRef();
		if (@object == null)    {
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIProjectParameterAccessProxy.cpp", 34, "Autodesk::Revit::Proxy::DB::ProjectParameterAccessProxy::ProjectParameterAccessProxy"), "object");
		}
		// An owned pointer is deleted by this proxy later. A non-owned one is only watched through
		// the weak link.
		if (owned)    {
			m_pOwnedObject = @object;
		}    else    {
			m_wpRefObject.assign(@object);
		}
	}

	/// <summary>
	/// Runs release with disposing false, which sends an owned object to the hospice instead of
	/// deleting it directly.
	/// </summary>
	~ProjectParameterAccessProxy()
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
	/// Acts only on an owned object. A referenced one is left untouched here and only loses its
	/// weak link when Dispose runs.
	/// </summary>
	internal virtual    unsafe void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (m_pOwnedObject != null)    {
			if (disposing)    {
				var pObject = m_pOwnedObject;
				Module.DeleteObjectAsProjectParameterAccess(   pObject  );
				Module.delete_(pObject,56);
			}    else    if (   Module.get_g_hospiceOfDiscardedObjects() != null  )    {
				var pHospice =   Module.GetHospiceOfDiscardedObjects(   Module.get_g_hospiceOfDiscardedObjects()  );
				Module.AddDiscardedObject(pHospice,m_pOwnedObject);
			}    else    if (  Module.get_g_isApplicationTerminating()  )    {
				if (m_pOwnedObject != null)    {
					var pObject = m_pOwnedObject;
					Module.DeleteObjectAsProjectParameterAccess(   pObject  );
					Module.delete_(pObject,56);
				}
			}
			m_pOwnedObject = null;
		}
	}

	#endregion

	#region Accessors
	/// <summary>
	/// An owned object counts as valid without asking the native side. A referenced one is valid
	/// only while its weak link still resolves.
	/// </summary>
	public unsafe bool IsValidObject
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			bool valid;
			if (m_pOwnedObject != null)    {
				valid = true;
			}    else    {
				valid = m_wpRefObject.isValid();
			}
			GC.KeepAlive(this);
			return valid;
		}
	}
	#endregion

	#region Helper Methods

	/// <summary>
	/// Returns the owned pointer if there is one. Otherwise it asks the weak link, which does its
	/// own validation. A null result from either throws InvalidObjectExceptionProxy.
	/// </summary>
	unsafe protected ProjectParameterAccess* getValidObject()
	{
		ProjectParameterAccess* pObject;
		var pOwned = m_pOwnedObject;
		if (pOwned != null)    {
			pObject = pOwned;
		}    else    {
			pObject = m_wpRefObject.getValidPtr();
		}
		if (pObject == null)    {
			throw new InvalidObjectExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIProjectParameterAccessProxy.cpp", 171, "Autodesk::Revit::Proxy::DB::ProjectParameterAccessProxy::getValidObject"), "Cannot access disposed object of type ProjectParameterAccess.");
		}
		GC.KeepAlive(this);
		return pObject;
	}
	#endregion

	#region unmanaged object accessor

	/// <summary>
	/// Gives native code the raw pointer with the same check for a disposed object.
	/// </summary>
	unsafe internal ProjectParameterAccess* getNativeObjectAsProjectParameterAccess()
	{
		return (getValidObject());
	}

	#endregion

	/// <summary>
	/// On the explicit path the weak link is disposed in finally after the owned object is
	/// released. The finalizer path leaves the link to its own finalizer.
	/// </summary>
	protected    virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)    {
			try    {
				DisposeManaged();
			}
			finally    {
				((IDisposable)m_wpRefObject).Dispose();
			}
		}    else    {
			DisposeFromFinalizer();
		}
	}

	/// <summary>
	/// KeepAlive keeps the proxy reachable until Dispose(true) has finished.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}

}
/// <summary>
/// The options of parameter downloading.
/// </summary>
internal class ParameterDownloadOptionsProxy : IDisposable
{
	/// <summary>
	/// Provides the access to the native instance owned by this Proxy object or
	///   null if this is just a reference to non-owned native instance.
	/// </summary>
	protected unsafe ParameterDownloadOptions* m_pOwnedObject;

	/// <summary>
	/// Builds native options from the category ids, the instance and visibility flags, and the
	/// group type id. This proxy owns the result.
	/// </summary>
	unsafe internal ParameterDownloadOptionsProxy(   System.Collections.Generic.ISet<ElementIdProxy> categories, [MarshalAs(UnmanagedType.U1)] bool isInstance, [MarshalAs(UnmanagedType.U1)] bool visible, ForgeTypeIdProxy groupTypeId)
	{
		m_pOwnedObject =   Module.createOwnedParameterDownloadOptions(   categories, isInstance, visible, groupTypeId  );
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Builds native options with no values supplied; the proxy still owns the object.
	/// </summary>
	unsafe internal ParameterDownloadOptionsProxy()
	{
		m_pOwnedObject =   Module.createOwnedParameterDownloadOptions();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// The finalizer passes disposing false, so the options go to the hospice or are deleted during
	/// termination.
	/// </summary>
	~ParameterDownloadOptionsProxy()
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
	/// Explicit dispose deletes the options at once. The finalizer queues them in the hospice if
	/// one exists, or deletes them only while terminating. The field is always cleared, so a later
	/// call does nothing.
	/// </summary>
	internal virtual    unsafe void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (m_pOwnedObject != null)    {
			if (disposing)    {
				var pObject = m_pOwnedObject;
				Module.DeleteObjectAsParameterDownloadOptions(   pObject  );
				Module.delete_(pObject,24);
			}    else    if (   Module.get_g_hospiceOfDiscardedObjects() != null  )    {
				var pHospice =   Module.GetHospiceOfDiscardedObjects(   Module.get_g_hospiceOfDiscardedObjects()  );
				Module.AddDiscardedObject(pHospice,m_pOwnedObject);
			}    else    if (  Module.get_g_isApplicationTerminating()  )    {
				if (m_pOwnedObject != null)    {
					var pObject = m_pOwnedObject;
					Module.DeleteObjectAsParameterDownloadOptions(   pObject  );
					Module.delete_(pObject,24);
				}
			}
			m_pOwnedObject = null;
		}
	}

	#region Helper Methods
	/// <summary>
	/// Throws InvalidObjectExceptionProxy once the options have been released.
	/// </summary>
	unsafe protected ParameterDownloadOptions* getValidObject()
	{
		ParameterDownloadOptions* pObject = m_pOwnedObject;
		if (pObject == null)    {
			throw new InvalidObjectExceptionProxy(new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIParameterDownloadOptionsProxy.cpp", 248, "Autodesk::Revit::Proxy::DB::ParameterDownloadOptionsProxy::getValidObject"), "Cannot access disposed object of type ParameterDownloadOptions.");
		}
		return pObject;
	}
	#endregion

	unsafe internal ParameterDownloadOptions* getNativeObjectAsParameterDownloadOptions()
	{
		return (getValidObject());
	}

	/// <summary>
	/// Suppresses finalization on the explicit path, so the options are released only once.
	/// </summary>
	protected    virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)    {
			ReleaseUnmanagedResources(true);
			System.GC.SuppressFinalize(this);
		}    else    {
			ReleaseUnmanagedResources(false);
		}
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}

	#endregion

}
/// <summary>
/// Creation mechanism for the IModelAccessValidationServerBridge class.
/// </summary>
internal class IModelAccessValidationServerBridgeCreator : InterfaceBridgeCreator
{
	/// <summary>
	/// Holds the creator built by create(), so the registration stays reachable.
	/// </summary>
	private static IModelAccessValidationServerBridgeCreator s_bridgeCreator;

	public static void create()
	{
		s_bridgeCreator = new IModelAccessValidationServerBridgeCreator(   );
	}

	/// <summary>
	/// Adds this creator to MapOfBridgeCreators, keyed by IModelAccessValidationServerBase, so
	/// later lookups for that interface find it.
	/// </summary>
	private IModelAccessValidationServerBridgeCreator()
	{
		MapOfBridgeCreators.add(   typeof(IModelAccessValidationServerBase), this  );
	}
}
}
