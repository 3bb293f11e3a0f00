/*
 * Tests how proxies release their native objects. Dispose deletes what a proxy owns, and
 * afterwards any use throws. A referencing proxy turns invalid once the core deletes its object. A
 * finalized proxy parks its object in the hospice, leaves it alone, or deletes it once the
 * application is terminating.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;
using static PersistenceDBAPI.Tests.Native;

namespace PersistenceDBAPI.Tests
{
public unsafe class LifetimeTests
{
	/// <summary>
	/// NoInlining keeps the proxy in its own frame, so only the native pointer leaves it and the
	/// collector can finalize the unreferenced proxy.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private static IntPtr DropUndisposedClosure() =>
		(IntPtr)new ForgeSchemaClosureProxy("t", "s", new Dictionary<string, string> { ["k"] = "v" }, new List<string> { "b" }, "g", true, true).getNativeObjectAsForgeSchemaClosure();

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static IntPtr DropUndisposedAccountResult() => (IntPtr)new AccountDownloadResultProxy("name").getNativeObjectAsAccountDownloadResult();

	[Fact]
	public void DisposeDeletesWhatTheProxyOwnsAndADisposedProxyRefusesUse()
	{
		var closure = new ForgeSchemaClosureProxy("t", "s", new Dictionary<string, string>(), new List<string>(), "g", false, false);
		ForgeSchemaClosure* native = closure.getNativeObjectAsForgeSchemaClosure();
		closure.Dispose();
		Assert.True(IsFreed(native));
		var error = Assert.Throws<InvalidObjectExceptionProxy>(() => { closure.getNativeObjectAsForgeSchemaClosure(); });
		Assert.Equal("Cannot access disposed object of type ForgeSchemaClosure.", error.Message);

		var access = New<ProjectParameterAccess>();
		// The true flag makes this proxy the owner, so Dispose deletes the native object, as the
		// IsFreed check shows.
		var owner = new ProjectParameterAccessProxy(access, true);
		Assert.True(owner.IsValidObject);
		owner.Dispose();
		Assert.True(IsFreed(access));
		Assert.False(owner.IsValidObject);
		error = Assert.Throws<InvalidObjectExceptionProxy>(() => { owner.getNativeObjectAsProjectParameterAccess(); });
		Assert.Equal("Cannot access disposed object of type ProjectParameterAccess.", error.Message);
	}

	[Fact]
	public void AReferencedObjectThatTheCoreDestroysIsNoLongerValid()
	{
		var collector = New<FilteredWorksetCollector>();
		// With false the proxies only reference their objects, so their validity depends on the
		// core keeping the objects alive.
		var collectorProxy = new FilteredWorksetCollectorProxy(collector, false);
		var info = New<Autodesk.Revit.CloudProjectInfo>();
		var infoProxy = new CloudProjectInfoProxy(info, false);
		Assert.True(collectorProxy.IsValidObject && infoProxy.IsValidObject);

		// The core's own delete helpers run here, not the proxies', so these objects are freed
		// without either proxy being disposed.
		Module.DeleteObjectAsFilteredWorksetCollector(collector);
		Module.delete_(collector, 56);
		Module.DeleteObjectAsCloudProjectInfo_OptionalSingle(info);
		Module.delete_(info, 80);
		Assert.False(collectorProxy.IsValidObject);
		Assert.False(infoProxy.IsValidObject);
		var error = Assert.Throws<InvalidObjectExceptionProxy>(() => { collectorProxy.getNativeObjectAsFilteredWorksetCollector(); });
		Assert.Equal("Cannot access disposed object of type FilteredWorksetCollector.", error.Message);
		error = Assert.Throws<InvalidObjectExceptionProxy>(() => { infoProxy.getNativeObjectAsCloudProjectInfo(); });
		Assert.Equal("Cannot access disposed object of type CloudProjectInfo.", error.Message);
		// A null native pointer is rejected at construction rather than when the proxy is first
		// used.
		Assert.Throws<ArgumentNullExceptionProxy>(() => new CloudProjectInfoProxy(null, false));
	}

	[Fact]
	public void AFinalizedProxyParksItsObjectInTheHospiceOrDeletesItWhenTheApplicationTerminates()
	{
		var hospice = New<DiscardedObjectsHospice>();
		try
		{
			// These globals are shared by the whole host, so the finally block restores them.
			Module.g_hospiceOfDiscardedObjects = hospice;
			var parked = (void*)DropUndisposedClosure();
			CollectGarbage();
			bool held = false;
			// The hospice is a singly linked list from m_first through m_next, and the closure's
			// pointer must appear somewhere in it.
			for (HospiceEntry* entry = hospice->m_first; entry != null; entry = entry->m_next)
				held |= entry->m_object == parked;
			Assert.True(held);
			Assert.False(IsFreed(parked));

			// With no hospice and the terminating flag clear, the finalizer neither parks nor
			// deletes the object.
			Module.g_hospiceOfDiscardedObjects = null;
			var kept = (void*)DropUndisposedAccountResult();
			CollectGarbage();
			Assert.False(IsFreed(kept));

			// The terminating flag makes the finalizer delete the object instead.
			Module.g_isApplicationTerminating = true;
			var deleted = (void*)DropUndisposedAccountResult();
			CollectGarbage();
			Assert.True(IsFreed(deleted));
		}
		finally
		{
			Module.g_hospiceOfDiscardedObjects = null;
			Module.g_isApplicationTerminating = false;
		}
	}
}
}
