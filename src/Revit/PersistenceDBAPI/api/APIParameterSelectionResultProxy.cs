/*
 * Owns a native ParameterSelectionResult. The native object is created from a list of
 * ForgeSchemaClosureProxy objects, created empty, or taken over from an existing native pointer.
 * Whichever constructor runs, the proxy owns the object and deletes it on explicit Dispose. If
 * only the finalizer runs, it queues the object in the discarded-objects hospice when one exists,
 * or deletes it during application termination. getValidObject guards every native access and
 * throws once the object has been released.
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
/// Represents a type of ParameterSelectionResult.
/// </summary>
internal class ParameterSelectionResultProxy : IDisposable
{
	/// <summary>
	/// Owned native result; set to null after release.
	/// </summary>
	unsafe protected ParameterSelectionResult*   m_pOwnedObject;

	/// <summary>
	/// Builds the native result from the given closure proxies.
	/// </summary>
	unsafe internal ParameterSelectionResultProxy(   System.Collections.Generic.IList<ForgeSchemaClosureProxy> closureArr)
	{
		m_pOwnedObject =   Module.createOwnedParameterSelectionResult(   closureArr  );
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Builds a native result with no closures supplied.
	/// </summary>
	unsafe internal ParameterSelectionResultProxy()
	{
		m_pOwnedObject =   Module.createOwnedParameterSelectionResult();
		GC.KeepAlive(this);
	}

	/// <summary>
	/// Takes ownership of an existing native result, so this proxy will delete it later. The field
	/// is set before the null check, so a null argument leaves it null and throws
	/// ArgumentNullExceptionProxy.
	/// </summary>
	unsafe internal ParameterSelectionResultProxy(   ParameterSelectionResult* @object)
	{
		m_pOwnedObject = @object;
		if (@object == null)   {
			string argName = "object";
			throw new ArgumentNullExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIIExternalParameterServerProxy.cpp", 34, "Autodesk::Revit::Proxy::DB::ParameterSelectionResultProxy::ParameterSelectionResultProxy")
				, argName);
		}
	}

	~ParameterSelectionResultProxy()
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
	/// The result is deleted on explicit dispose. The finalizer hands it to the hospice, or deletes
	/// it only while terminating. The cleared field makes repeated calls do nothing.
	/// </summary>
	internal virtual    unsafe void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{

		ParameterSelectionResult*    pObject = m_pOwnedObject;
		if (pObject != null)   {
			if (disposing)   {
				Module.DeleteObjectAsParameterSelectionResult(   pObject  );
				Module.delete_(   pObject, 16  );
			}  else  if (   Module.get_g_hospiceOfDiscardedObjects() != null  )   {
				DiscardedObjectsHospice*   pHospice =   Module.GetHospiceOfDiscardedObjects(   Module.get_g_hospiceOfDiscardedObjects()  );
				Module.AddDiscardedObject(   pHospice, pObject  );
			}  else  if (  Module.get_g_isApplicationTerminating()  )   {
				if (   pObject != null  )   {
					Module.DeleteObjectAsParameterSelectionResult(   pObject  );
					Module.delete_(   pObject, 16  );
				}
			}
			m_pOwnedObject = null;
		}
	}


	#region Helper Methods

	/// <summary>
	/// Throws InvalidObjectExceptionProxy after release rather than passing on a null native
	/// pointer.
	/// </summary>
	unsafe protected  ParameterSelectionResult* getValidObject()
	{
		ParameterSelectionResult* pObject = m_pOwnedObject;
		if (pObject == null)	{
			string message = "Cannot access disposed object of type ParameterSelectionResult.";
			throw new InvalidObjectExceptionProxy(
				  new FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\gensrc\\APIIExternalParameterServerProxy.cpp", 119, "Autodesk::Revit::Proxy::DB::ParameterSelectionResultProxy::getValidObject")
				, message);
		}
		return pObject;
	}
	#endregion

	#endregion

	/// <summary>
	/// Gives native code the raw result pointer, with the same check for a released object.
	/// </summary>
	unsafe internal  ParameterSelectionResult* getNativeObjectAsParameterSelectionResult()
	{
		return ( getValidObject()  );
	}

	#region IDisposable Members

	/// <summary>
	/// The explicit path suppresses finalization, so the result is not released twice.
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

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
		System.GC.KeepAlive(this);
	}
	#endregion

}
}
