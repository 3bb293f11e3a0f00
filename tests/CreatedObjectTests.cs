/*
 * Covers native objects that managed code builds through proxy constructors and creator functions,
 * and which side frees them. A creator function wraps a native workset filter either as a
 * reference or as owned. A referenced filter's proxy turns invalid once the object is deleted; an
 * owned filter is freed by disposing its proxy. Constructor-built proxies for workset kind
 * filters, schema closures, selection results, download options and download results must write
 * their arguments into the native fields that are read back here.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;
using static PersistenceDBAPI.Tests.Native;

namespace PersistenceDBAPI.Tests
{
/// <summary>Native objects that managed code builds through the proxies and hands to native.</summary>
public unsafe class CreatedObjectTests
{
	[Fact]
	public void CreatorFunctionsWrapOwnedAndReferencedWorksetFilters()
	{
		// With false the creator makes the proxy a reference to a filter it does not own.
		WorksetKindFilter* referenced = Module.createOwnedWorksetKindFilter(WorksetKindProxy.UserWorkset);
		var proxy = (WorksetKindFilterProxy)Module1.WorksetKindFilterProxy_WorksetKindFilter_Creator(referenced, false);
		Assert.True(proxy.IsValidObject);
		Assert.True(proxy.getNativeObjectAsWorksetFilter() == (WorksetFilter*)referenced);
		// After the object is deleted and its memory freed, the proxy sees it is gone:
		// IsValidObject turns false, and access throws with a message naming the native type.
		Module.DeleteObjectAsWorksetFilter((WorksetFilter*)referenced);
		Module.delete_(referenced, 0);
		Assert.False(proxy.IsValidObject);
		var error = Assert.Throws<InvalidObjectExceptionProxy>(() => { proxy.getNativeObjectAsWorksetFilter(); });
		Assert.Equal("Cannot access disposed object of type WorksetFilter.", error.Message);

		var owned = (WorksetFilter*)Module.createOwnedWorksetKindFilter(WorksetKindProxy.ViewWorkset);
		// With true the proxy owns the filter, so disposing it frees the native object.
		var ownedProxy = (WorksetFilterProxy)Module1.WorksetFilterProxy_WorksetFilter_Creator(owned, true);
		Assert.True(ownedProxy.IsValidObject);
		ownedProxy.Dispose();
		Assert.True(IsFreed(owned));
		// A null native pointer is refused with ArgumentNullExceptionProxy.
		Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.WorksetFilterProxy_WorksetFilter_Creator(null, false));
	}

	[Fact]
	public void WorksetKindFilterBuiltFromManagedCodeGoesToNative()
	{
		// The proxy builds a native WorksetKindFilter, so the WorksetFilter pointer written out
		// can be cast back to read the kind and the inverted flag.
		WorksetFilterProxy inverted = new WorksetKindFilterProxy(WorksetKindProxy.FamilyWorkset, true);
		WorksetFilter* native = null;
		Module1.WorksetFilterToNative(ref inverted, &native, null);
		Assert.Equal(WorksetKind.Enum.FamilyWorkset, ((WorksetKindFilter*)native)->m_kind);
		Assert.True(((WorksetKindFilter*)native)->m_inverted);

		// Without the second argument the filter is not inverted.
		WorksetFilterProxy plain = new WorksetKindFilterProxy(WorksetKindProxy.OtherWorkset);
		WorksetFilter* plainNative = null;
		Module1.WorksetFilterToNative(ref plain, &plainNative, null);
		Assert.Equal(WorksetKind.Enum.OtherWorkset, ((WorksetKindFilter*)plainNative)->m_kind);
		Assert.False(((WorksetKindFilter*)plainNative)->m_inverted);

		// Both filters belong to their proxies, so disposing them frees the native objects handed
		// out above.
		inverted.Dispose();
		plain.Dispose();
		Assert.True(IsFreed(native) && IsFreed(plainNative));
	}

	[Fact]
	public void SchemaClosuresAndTheSelectionResultBuiltFromThemGoToNative()
	{
		var dependencies = new Dictionary<string, string> { ["autodesk.spec:length"] = "1.0.0", ["autodesk.spec:area"] = "2.1.0" };
		var bindings = new List<string> { "autodesk.category:walls", "autodesk.category:doors" };
		// The second closure has empty collections and the opposite flags, so every field is
		// checked against two different values.
		var first = new ForgeSchemaClosureProxy("autodesk.parameter:wall-1.0.0", "{\"name\":\"Wall\"}", dependencies, bindings, "autodesk.group:general", true, false);
		var second = new ForgeSchemaClosureProxy("autodesk.parameter:door-2.0.0", "", new Dictionary<string, string>(), new List<string>(), "autodesk.group:data", false, true);
		ForgeSchemaClosure* closure = null;
		Module1.ForgeSchemaClosureManagedToNative(first, &closure, null);
		Assert.Equal("autodesk.parameter:wall-1.0.0", Read(&closure->m_typeId));
		Assert.Equal("{\"name\":\"Wall\"}", Read(&closure->m_schema));
		Assert.Equal("autodesk.group:general", Read(&closure->m_groupTypeId));
		IDictionary<string, string> readDependencies = null;
		// The dependency map and binding list are read back with the collection converters, which
		// checks their content and order.
		Module1.StringMapToManaged(&closure->m_dependencies, ref readDependencies);
		Assert.Equal(dependencies.ToList(), readDependencies.ToList());
		IList<string> readBindings = null;
		Module1.StringListToManaged(&closure->m_bindings, ref readBindings);
		Assert.Equal(bindings, readBindings);
		Assert.True(closure->m_isInstance);
		Assert.False(closure->m_isHidden);

		// The native result holds the same closure objects that the proxies wrap, item for item;
		// closure is the native object of first from above.
		var result = new ParameterSelectionResultProxy(new List<ForgeSchemaClosureProxy> { first, second });
		ParameterSelectionResult* native = null;
		Module1.ParameterSelectionResultToNative(ref result, &native, null);
		Assert.Equal(2, native->m_closures.m_count);
		Assert.True(native->m_closures.m_items[0] == closure);
		Assert.True(native->m_closures.m_items[1] == second.getNativeObjectAsForgeSchemaClosure());
		// A result made with the default constructor starts with no closures.
		var empty = new ParameterSelectionResultProxy();
		Assert.Equal(0, empty.getNativeObjectAsParameterSelectionResult()->m_closures.m_count);

		// A result created on the native side and converted to managed is taken over, so disposing
		// its proxy frees it.
		ParameterSelectionResult* fromCore = Module.createOwnedParameterSelectionResult();
		ParameterSelectionResultProxy taken = null;
		Module1.ParameterSelectionResultToManaged(fromCore, ref taken);
		Assert.True(taken.getNativeObjectAsParameterSelectionResult() == fromCore);
		taken.Dispose();
		Assert.True(IsFreed(fromCore));
		foreach (var disposable in new System.IDisposable[] { result, empty, first, second })
			disposable.Dispose();
	}

	[Fact]
	public void DownloadOptionsAndResultsHoldWhatTheyWereBuiltFrom()
	{
		ForgeTypeId* group = New<ForgeTypeId>();
		ForgeTypeIdProxy groupProxy = null;
		Module1.ConvertForgeTypeIdToManaged(group, ref groupProxy);
		// A negative id and one beyond 32 bits check that m_value keeps both sign and width; the
		// ids are compared by index below.
		long[] categoryIds = { -2000011, 5000000000 };
		var categories = new HashSet<ElementIdProxy>(categoryIds.Select(id => new ElementIdProxy(new ElementId { m_value = id })));
		var options = new ParameterDownloadOptionsProxy(categories, true, false, groupProxy);
		ParameterDownloadOptions* native = null;
		Module1.ParameterDownloadOptionsToNative(ref options, &native, null);
		Assert.Equal(categoryIds.Length, native->m_categoryCount);
		for (int i = 0; i < categoryIds.Length; i++)
			Assert.Equal(categoryIds[i], native->m_categories[i].m_value);
		Assert.True(native->m_isInstance);
		Assert.False(native->m_visible);
		// The group id is not copied: the native options point at the same ForgeTypeId that the
		// proxy wraps.
		Assert.True(native->m_groupTypeId == group);
		var defaults = new ParameterDownloadOptionsProxy();
		Assert.Equal(0, defaults.getNativeObjectAsParameterDownloadOptions()->m_categoryCount);

		// The one-argument constructor gives a successful result with a name; the two-argument
		// constructors give a status and a message.
		var account = new AccountDownloadResultProxy("Zoë Müller");
		Assert.Equal(ParameterDownloadStatus.Success, account.getNativeObjectAsAccountDownloadResult()->m_status);
		Assert.Equal("Zoë Müller", Read(&account.getNativeObjectAsAccountDownloadResult()->m_name));
		var refused = new AccountDownloadResultProxy(ParameterDownloadStatusProxy.Failure, "no entitlement");
		Assert.Equal(ParameterDownloadStatus.Failure, refused.getNativeObjectAsAccountDownloadResult()->m_status);
		Assert.Equal("no entitlement", Read(&refused.getNativeObjectAsAccountDownloadResult()->m_message));
		// A bindings result built from options points at the same native options object that was
		// written out above.
		var bindings = new BindingsDownloadResultProxy(options);
		Assert.True(bindings.getNativeObjectAsBindingsDownloadResult()->m_options == native);
		var cancelled = new BindingsDownloadResultProxy(ParameterDownloadStatusProxy.Cancelled, "stopped");
		Assert.Equal(ParameterDownloadStatus.Cancelled, cancelled.getNativeObjectAsBindingsDownloadResult()->m_status);
		Assert.Equal("stopped", Read(&cancelled.getNativeObjectAsBindingsDownloadResult()->m_message));
		// Every proxy constructed in this test owns its native object, so each one is disposed.
		foreach (var disposable in new System.IDisposable[] { options, defaults, account, refused, bindings, cancelled })
			disposable.Dispose();
	}
}
}
