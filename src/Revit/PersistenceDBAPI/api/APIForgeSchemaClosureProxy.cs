/*
 * Owns a native ForgeSchemaClosure built from a type id, a schema, dependency and binding
 * collections, a group type id and two flags. The constructor asks Module to create the native
 * object, so this proxy always owns it. getValidObject hands the native pointer out until release
 * and throws after. Explicit Dispose deletes the object at once; the finalizer queues it in the
 * discarded-objects hospice when one exists, or deletes it if the application is terminating.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.ExceptionsBridging;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
namespace Autodesk.Revit.Proxy.DB
{
/// <summary>
/// Represents a type of ForgeSchemaClosure.
/// </summary>
internal class ForgeSchemaClosureProxy : IDisposable
{
	/// <summary>
	/// Null after release; getValidObject treats null as a disposed closure.
	/// </summary>
	unsafe protected ForgeSchemaClosure*   m_pOwnedObject;

	unsafe internal ForgeSchemaClosureProxy(   string typeId, string schema, System.Collections.Generic.IDictionary<string, string> dependencies, System.Collections.Generic.IList<string> bindings, string groupTypeId, [MarshalAs(UnmanagedType.U1)] bool isInstance, [MarshalAs(UnmanagedType.U1)] bool isHidden)
	{
		// The native closure is built from the managed arguments here, and the proxy takes
		// ownership of the result.
		m_pOwnedObject =   Module.createOwnedForgeSchemaClosure(   typeId, schema, dependencies, bindings, groupTypeId, isInstance, isHidden  );
		// Keeps the proxy reachable until the native creation call and the field assignment have
		// finished.
		GC.KeepAlive(this);
	}

	~ForgeSchemaClosureProxy()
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
	/// Explicit dispose deletes the closure. From the finalizer it goes to the hospice if one
	/// exists, or is deleted only during termination. In every case the field is cleared afterward.
	/// </summary>
	internal virtual    unsafe void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{

		ForgeSchemaClosure*    pObject = m_pOwnedObject;
		if (pObject != null)   {
			if (disposing)   {
				Module.DeleteObjectAsForgeSchemaClosure(   pObject  );
				Module.delete_(   pObject, 48  );
			}  else  if (   Module.get_g_hospiceOfDiscardedObjects() != null  )   {
				DiscardedObjectsHospice*   pHospice =   Module.GetHospiceOfDiscardedObjects(   Module.get_g_hospiceOfDiscardedObjects()  );
				Module.AddDiscardedObject(   pHospice, pObject  );
			}  else  if (  Module.get_g_isApplicationTerminating()  )   {
				if (   pObject != null  )   {
					Module.DeleteObjectAsForgeSchemaClosure(   pObject  );
					Module.delete_(   pObject, 48  );
				}
			}
			m_pOwnedObject = null;
		}
	}


	#region Helper Methods

	/// <summary>
	/// Throws InvalidObjectExceptionProxy once the closure has been released, instead of returning
	/// a null pointer.
	/// </summary>
	unsafe protected  ForgeSchemaClosure* getValidObject()
	{
		ForgeSchemaClosure* pObject = m_pOwnedObject;
		if (pObject == null)	{
			string message = "Cannot access disposed object of type ForgeSchemaClosure.";
			throw new InvalidObjectExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIForgeSchemaClosureProxy.cpp", 221, "Autodesk::Revit::Proxy::DB::ForgeSchemaClosureProxy::getValidObject")
				, message);
		}
		return pObject;
	}
	#endregion

	#endregion

	/// <summary>
	/// Callers that need the raw native closure, for example to build other native objects, get it
	/// through this accessor, which carries the same disposed-object check.
	/// </summary>
	unsafe internal  ForgeSchemaClosure* getNativeObjectAsForgeSchemaClosure()
	{
		return ( getValidObject()  );
	}

	#region IDisposable Members

	/// <summary>
	/// Suppresses finalization on the explicit path, so the native closure is released only once.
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
	/// KeepAlive keeps this object alive until Dispose(true) has finished freeing the native
	/// closure.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
	#endregion

}
}
