/*
 * Tests how external servers are bridged between managed and native code. Converting a managed
 * server to native throws until a bridge creator is registered for its interface. After
 * registration, the native server keeps the managed object in a GCHandle. A native server that
 * comes over to managed is wrapped, and converting the wrapper back gives the original pointer
 * instead of a second bridge. The first test depends on running before anything else registers
 * creators.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;
using Xunit;

namespace PersistenceDBAPI.Tests
{
public unsafe class BridgeTests
{
	/// <summary>
	/// These empty classes only have to implement the server interfaces, so the converters have a
	/// managed object to bridge.
	/// </summary>
	private class ManagedEntitlementServer : IEntitlementExternalServerBase { }
	private class ManagedCloudModelUIServer : ICloudModelUIServerBase { }

	// The only test that registers creators: the registry has no way back.
	[Fact]
	public void RegisteredCreatorsBridgeManagedServersToNative()
	{
		IEntitlementExternalServerBase entitlement = new ManagedEntitlementServer();
		ICloudModelUIServerBase cloudModelUI = new ManagedCloudModelUIServer();
		// Each owner tag receives the native server that the conversion creates, in its m_server
		// field.
		OwnerTagPointer* owner = Native.New<OwnerTagPointer>();
		ServiceOwnerTagPointer* serviceOwner = Native.New<ServiceOwnerTagPointer>();
		// Both conversions throw because no creator is registered for their server interface yet,
		// so these checks must come before the registrations below.
		Assert.Throws<InvalidOperationException>(() => Module1.EntitlementServerToNative(ref entitlement, owner, null));
		Assert.Throws<InvalidOperationException>(() => Module1.CloudModelUIServerToNative(ref cloudModelUI, serviceOwner, null));

		// Each tuple pairs a registration call with the server interface it keys in
		// MapOfBridgeCreators and the creator type expected under that key.
		var creators = new (Action register, Type server, Type creator)[]
		{
			(Module1.RegisterCloudExternalServerBridge, typeof(ICloudExternalServerBase), typeof(ICloudExternalServerBridgeCreator)),
			(Module1.RegisterCloudModelUIServerBridge, typeof(ICloudModelUIServerBase), typeof(ICloudModelUIServerBridgeCreator)),
			(Module1.RegisterEntitlementExternalServerBridge, typeof(IEntitlementExternalServerBase), typeof(IEntitlementExternalServerBridgeCreator)),
			(Module1.RegisterExternalParameterServerBridge, typeof(IExternalParameterServerBase), typeof(IExternalParameterServerBridgeCreator)),
			(Module1.RegisterForgeSchemaServerBridge, typeof(IForgeSchemaServerBase), typeof(IForgeSchemaServerBridgeCreator)),
			(Module1.RegisterModelAccessValidationServerBridge, typeof(IModelAccessValidationServerBase), typeof(IModelAccessValidationServerBridgeCreator)),
		};
		foreach (var (register, server, creator) in creators)
		{
			register();
			// Checked straight after each registration, so a wrong key or creator type is reported
			// against the call that caused it.
			Assert.IsType(creator, MapOfBridgeCreators.getCreator(server));
		}

		// The Construct functions return the handle they are given and put a new creator in the
		// map, so the creator fetched before construction differs from the one fetched after it.
		var registered = MapOfBridgeCreators.getCreator(typeof(IForgeSchemaServerBase));
		var h = Native.New<BridgeCreators.IForgeSchemaServerBridgeCreatorConstructor>();
		Assert.True(Module1.ConstructForgeSchemaServerBridgeCreator(h) == h);
		Assert.NotSame(registered, MapOfBridgeCreators.getCreator(typeof(IForgeSchemaServerBase)));
		var c1 = Native.New<BridgeCreators.ICloudExternalServerBridgeCreatorConstructor>();
		var c2 = Native.New<BridgeCreators.ICloudModelUIServerBridgeCreatorConstructor>();
		var c3 = Native.New<BridgeCreators.IEntitlementExternalServerBridgeCreatorConstructor>();
		var c4 = Native.New<BridgeCreators.IExternalParameterServerBridgeCreatorConstructor>();
		var c5 = Native.New<BridgeCreators.IModelAccessValidationServerBridgeCreatorConstructor>();
		Assert.True(Module1.ConstructCloudExternalServerBridgeCreator(c1) == c1);
		Assert.True(Module1.ConstructCloudModelUIServerBridgeCreator(c2) == c2);
		Assert.True(Module1.ConstructEntitlementExternalServerBridgeCreator(c3) == c3);
		Assert.True(Module1.ConstructExternalParameterServerBridgeCreator(c4) == c4);
		Assert.True(Module1.ConstructModelAccessValidationServerBridgeCreator(c5) == c5);
		// After every reconstruction each key still maps to a creator of the expected type; only
		// the instance changed.
		foreach (var (_, server, creator) in creators)
			Assert.IsType(creator, MapOfBridgeCreators.getCreator(server));

		// The calls that threw above now succeed, and the bridged native server's GCHandle targets
		// the same managed object that was passed in.
		Module1.EntitlementServerToNative(ref entitlement, owner, null);
		Assert.Same(entitlement, owner->m_server->m_bridgedServer.Target);
		Module1.CloudModelUIServerToNative(ref cloudModelUI, serviceOwner, null);
		Assert.Same(cloudModelUI, serviceOwner->m_server->m_bridgedServer.Target);
	}

	[Fact]
	public void NativeServersComeOverAsTheirWrappersAndGoBackAsThemselves()
	{
		IEntitlementExternalServer* entitlement = Native.New<IEntitlementExternalServer>();
		IEntitlementExternalServerBase managed = null;
		// A native server with no managed counterpart comes over wrapped in
		// IEntitlementExternalServerNativeWrapper.
		Module1.EntitlementServerToManaged(entitlement, ref managed);
		Assert.IsType<IEntitlementExternalServerNativeWrapper>(managed);
		OwnerTagPointer* owner = Native.New<OwnerTagPointer>();
		// Converting the wrapper back unwraps it: the owner gets the same pointer that was
		// wrapped, not a new bridge around the wrapper.
		Module1.EntitlementServerToNative(ref managed, owner, null);
		Assert.True(owner->m_server == entitlement);

		ICloudModelUIServer* cloudModelUI = Native.New<ICloudModelUIServer>();
		ICloudModelUIServerBase managedUI = null;
		Module1.CloudModelUIServerToManaged(cloudModelUI, ref managedUI);
		Assert.IsType<ICloudModelUIServerNativeWrapper>(managedUI);
		ServiceOwnerTagPointer* serviceOwner = Native.New<ServiceOwnerTagPointer>();
		Module1.CloudModelUIServerToNative(ref managedUI, serviceOwner, null);
		Assert.True(serviceOwner->m_server == cloudModelUI);

		// A null native server converts to null and replaces the wrapper still held in managed.
		Module1.EntitlementServerToManaged(null, ref managed);
		Assert.Null(managed);
	}
}
}
