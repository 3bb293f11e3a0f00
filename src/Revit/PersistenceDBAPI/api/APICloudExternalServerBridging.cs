/*
 * Registers how managed code bridges to the ICloudExternalServerBase interface and supplies the
 * wrapper that puts its own disposal step on top of IExternalServerNativeWrapper. Calling create()
 * builds one creator, and its private constructor adds it to MapOfBridgeCreators, keyed by the
 * interface type. The wrapper's Dispose runs its local release hook first and then passes the same
 * disposing flag to the base class, even if the hook throws.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit;
using Autodesk.Revit.Proxy.Base;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.ExceptionsBridging;
using Autodesk.Revit.Proxy.Exceptions;
using Autodesk.Revit.Proxy.SafeCallBridging;
using Autodesk.Revit.Proxy.DB.ExternalService;
namespace Autodesk.Revit.Proxy.DB
{
/// <summary>
/// Creation mechanism for the ICloudExternalServerBridge class.
/// </summary>
internal class ICloudExternalServerBridgeCreator : InterfaceBridgeCreator
{
	/// <summary>
	/// Holds the creator built by create(), so the registered instance stays reachable from a
	/// static root.
	/// </summary>
	private static ICloudExternalServerBridgeCreator s_bridgeCreator;

	public static void create()
	{
		s_bridgeCreator = new ICloudExternalServerBridgeCreator(   );
	}

	private ICloudExternalServerBridgeCreator()
	{
		MapOfBridgeCreators.add(   typeof(ICloudExternalServerBase), this  );
	}
}
/// <summary>
/// Bridges between unmanaged IExternalServer implemented in Revit and managed corresponding interface.
/// </summary>
internal class ICloudExternalServerNativeWrapper : IExternalServerNativeWrapper, ICloudExternalServerBase
{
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
	/// Releases nothing at this level; Dispose calls it before the base class runs its own cleanup,
	/// and derived classes can override it.
	/// </summary>
	protected    virtual void ReleaseUnmanagedResources(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{

	}

	/// <summary>
	/// Each finally block makes sure base.Dispose always runs with the same flag, even if the local
	/// release step throws; only the explicit path also suppresses finalization.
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
