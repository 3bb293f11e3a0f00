/*
 * Exercises the Module1 converters that carry values, collections and proxies between managed and
 * native memory. The null rule is checked first. A null managed value leaves the native target as
 * it was when no parameter is passed. It throws ArgumentNullExceptionProxy when the parameter
 * lacks AllowNull, and it clears the target only with AllowNull. Later tests round-trip strings,
 * GUIDs, numbers, enums and ids, and check that collections keep count and order, including when
 * empty. Native objects owned by the core come over as proxies around the same pointer and go back
 * as that pointer. Null native objects come over as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.ForgeDM;
using Autodesk.Revit.Proxy.Exceptions;
using Xunit;
using static PersistenceDBAPI.Tests.Native;

namespace PersistenceDBAPI.Tests
{
public unsafe class ConverterTests
{
	[Fact]
	public void ManagedProxyToNativeFollowsTheNullRule()
	{
		ModelPath* path = New<ModelPath>();
		ModelPathProxy proxy = null;
		// Wrapping an existing native path gives a proxy around path itself, which the first
		// ToNative call writes back into target.
		Module1.ModelPathToManaged(path, ref proxy);
		ModelPath** target = NewArray<ModelPath>(1);
		Module1.ModelPathToNative(ref proxy, target, new ManagedProxyToNativeParameter("path"));
		Assert.True(*target == path);
		// A null proxy with a null parameter is ignored, so target keeps the pointer from the
		// previous write.
		Module1.ModelPathManagedToNative(null, target, null);
		Assert.True(*target == path);
		// A parameter without options refuses null. The exception carries the parameter name, a
		// message beginning with the parameter's text and the id of the converter that threw, and
		// target is still left untouched.
		var refuse = new ManagedProxyToNativeParameter("path");
		var error = Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.ModelPathManagedToNative(null, target, refuse));
		Assert.Equal("path", error.ParamName);
		Assert.StartsWith(refuse.ToString(), error.Message);
		Assert.Equal("APIModelPathProxyTypeConverter::ManagedToNative", error.FunctionId.Function);
		Assert.True(*target == path);
		// Only AllowNull lets the null through, and target then becomes null.
		Module1.ModelPathManagedToNative(null, target, new ManagedProxyToNativeParameter("path", ManagedProxyToNativeOption.AllowNull));
		Assert.True(*target == null);
	}

	[Fact]
	public void ConvertersOfValuesCollectionsAndServersFollowTheNullRuleToo()
	{
		// One AllowNull parameter is reused for every converter below, showing that strings,
		// lists, ids and servers follow the same null rule.
		var allowNull = new ManagedProxyToNativeParameter("value", ManagedProxyToNativeOption.AllowNull);
		AString* text = New<AString>();
		string value = "kept";
		Module1.StringToNative(ref value, text, null);
		string none = null;
		// Without a parameter the null string is skipped and "kept" survives; with AllowNull the
		// native string then reads back as the empty string.
		Module1.StringToNative(ref none, text, null);
		Assert.Equal("kept", Read(text));
		Module1.StringToNative(ref none, text, allowNull);
		Assert.Equal("", Read(text));

		IList<string> noList = null;
		StringPointer* list = New<StringPointer>();
		// A null list with a plain parameter throws, and the exception names the parameter.
		var error = Assert.Throws<ArgumentNullExceptionProxy>(() => Module1.StringListToNative(ref noList, list, new ManagedProxyToNativeParameter("bindings")));
		Assert.Equal("bindings", error.ParamName);

		ExternalServiceId* serviceId = New<ExternalServiceId>();
		var id = new ExternalServiceIdProxy(Guid.NewGuid());
		Module1.ExternalServiceIdToNative(ref id, serviceId, null);
		ExternalServiceIdProxy noId = null;
		// With AllowNull a null id overwrites the random GUID written just before it, and the
		// field reads back as Guid.Empty.
		Module1.ExternalServiceIdToNative(ref noId, serviceId, allowNull);
		Guid written = default;
		Module1.GuidToManaged(&serviceId->m_guid, ref written);
		Assert.Equal(Guid.Empty, written);

		IEntitlementExternalServerBase noServer = null;
		OwnerTagPointer* owner = New<OwnerTagPointer>();
		owner->m_server = New<IEntitlementExternalServer>();
		// A null server with AllowNull clears the owner's server pointer, even though one was set
		// beforehand.
		Module1.EntitlementServerToNative(ref noServer, owner, allowNull);
		Assert.True(owner->m_server == null);
	}

	[Fact]
	public void ScalarValuesCrossBothWaysUnchanged()
	{
		AString* text = New<AString>();
		// The sample has an accented letter, a symbol, a character that needs a UTF-16 surrogate
		// pair and a CJK character, plus the empty string; both managed readers must return each
		// one unchanged.
		foreach (string original in new[] { "Zoë ✓ 𝄞 壁", "" })
		{
			string value = original, back = null, backAgain = null;
			Module1.StringToNative(ref value, text, null);
			Module1.StringToManaged(text, ref back);
			Module1.AStringToManaged(text, ref backAgain);
			Assert.Equal(original, back);
			Assert.Equal(original, backAgain);
		}

		Guid guid = Guid.NewGuid(), guidBack = default, guidBackAgain = default;
		GUIDvalue* nativeGuid = New<GUIDvalue>();
		// GuidToManaged and GuidValueToManaged read the same native GUID and must both give back
		// the source value; the service id keeps its GUID in m_guid.
		Module1.GuidToNative(ref guid, nativeGuid, null);
		Module1.GuidToManaged(nativeGuid, ref guidBack);
		Module1.GuidValueToManaged(nativeGuid, ref guidBackAgain);
		Assert.Equal(guid, guidBack);
		Assert.Equal(guid, guidBackAgain);
		var service = new ExternalServiceIdProxy(guid);
		ExternalServiceId* serviceId = New<ExternalServiceId>();
		Module1.ExternalServiceIdToNative(ref service, serviceId, null);
		Module1.GuidToManaged(&serviceId->m_guid, ref guidBack);
		Assert.Equal(guid, guidBack);

		// A negative int checks that the sign survives, and the bool checks that true is not lost.
		int number = -70000, numberBack = 0, nativeNumber;
		Module1.IntToNative(ref number, &nativeNumber, null);
		Module1.IntToManaged(&nativeNumber, ref numberBack);
		Assert.Equal(number, numberBack);
		bool flag = true, flagBack = false, nativeFlag;
		Module1.BoolToNative(ref flag, &nativeFlag, null);
		Module1.BoolToManaged(&nativeFlag, ref flagBack);
		Assert.True(flagBack);

		// 5000000001 does not fit in 32 bits, so this checks that the element id proxy keeps the
		// full 64-bit m_value.
		var elementId = new ElementId { m_value = 5000000001 };
		ElementIdProxy elementIdProxy = null;
		Module1.ElementIdNativeToManaged(&elementId, ref elementIdProxy);
		Assert.Equal(5000000001, elementIdProxy.getNativeObjectAsElementId().m_value);
		var partitionId = new PartitionId { m_id = 42 };
		WorksetIdProxy worksetId = null;
		Module1.WorksetIdToManaged(&partitionId, ref worksetId);
		Assert.Equal(42, worksetId.IntegerValue);

		// Every managed kind must map to the native member of the same name and back again, so the
		// two enums need matching member names.
		foreach (WorksetKindProxy kind in Enum.GetValues<WorksetKindProxy>())
		{
			WorksetKindProxy value = kind, back = default;
			WorksetKind.Enum native;
			Module1.WorksetKindToNative(ref value, &native, null);
			Assert.Equal(kind.ToString(), native.ToString());
			Module1.WorksetKindToManaged(&native, ref back);
			Assert.Equal(kind, back);
		}
		// Download statuses are checked only in the native direction, by member name.
		foreach (ParameterDownloadStatusProxy status in Enum.GetValues<ParameterDownloadStatusProxy>())
		{
			ParameterDownloadStatusProxy value = status;
			ParameterDownloadStatus native;
			Module1.ParameterDownloadStatusToNative(ref value, &native, null);
			Assert.Equal(status.ToString(), native.ToString());
		}
	}

	[Fact]
	public void StringCollectionsCrossBothWaysInOrder()
	{
		// One list has an empty entry and non-ASCII entries; the other is empty. Both must come
		// back equal and in the same order.
		foreach (var original in new[] { new List<string> { "walls", "", "Türen", "壁" }, new List<string>() })
		{
			IList<string> list = original, back = null;
			StringPointer* native = New<StringPointer>();
			Module1.StringListToNative(ref list, Module1.Forward(native), null);
			Module1.StringListToManaged(native, ref back);
			Assert.Equal(original, back);

			// The map keys each string to its index, for example walls to "0" and the empty string
			// to "1"; comparing the ToList results checks the order of the pairs as well as their
			// content.
			IDictionary<string, string> map = original.Select((s, i) => (s, i)).ToDictionary(p => p.s, p => p.i.ToString()), mapBack = null;
			crs.StringMapPointer* nativeMap = New<crs.StringMapPointer>();
			Module1.StringMapToNative(ref map, Module1.Forward(nativeMap), null);
			Module1.StringMapToManaged(nativeMap, ref mapBack);
			Assert.Equal(map.ToList(), mapBack.ToList());
		}
	}

	[Fact]
	public void ObjectCollectionsCrossBothWaysInOrder()
	{
		// The test runs with three items and then with none, so the empty path of every collection
		// converter is covered.
		foreach (int count in new[] { 3, 0 })
		{
			var hubs = New<CloudHubListPointer>();
			var projects = New<CloudProjectListPointer>();
			var typeIds = New<ForgeTypeIdListPointer>();
			var worksets = New<WorksetListNative>();
			var worksetIds = New<WorksetIdCollectionPointer>();
			hubs->m_count = projects->m_count = typeIds->m_count = worksets->m_count = worksetIds->m_count = count;
			hubs->m_items = NewArray<CloudHub>(count);
			projects->m_items = NewArray<CloudProject>(count);
			typeIds->m_items = NewArray<ForgeTypeId>(count);
			worksets->m_items = NewArray<PartitionInterface>(count);
			// NewArray gives arrays of pointers, but workset ids are stored by value, so their
			// array is sized in bytes and allocated with Module.new_.
			worksetIds->m_items = (PartitionId*)Module.new_((ulong)(count * sizeof(PartitionId)));
			for (int i = 0; i < count; i++)
			{
				hubs->m_items[i] = New<CloudHub>();
				projects->m_items[i] = New<CloudProject>();
				typeIds->m_items[i] = New<ForgeTypeId>();
				worksets->m_items[i] = New<PartitionInterface>();
				// The ids count down (100, 99, 98), so the order check at the end fails if the
				// collection reverses or sorts them.
				worksetIds->m_items[i].m_id = 100 - i;
			}

			IList<CloudHubProxy> hubProxies = null;
			Module1.CloudHubListToManaged(hubs, ref hubProxies);
			Assert.Equal(count, hubProxies.Count);
			var hubsBack = New<CloudHubListPointer>();
			Module1.CloudHubListToNative(ref hubProxies, hubsBack, null);
			IList<CloudProjectProxy> projectProxies = null;
			Module1.CloudProjectListToManaged(projects, ref projectProxies);
			var projectsBack = New<CloudProjectListPointer>();
			Module1.CloudProjectListToNative(ref projectProxies, projectsBack, null);
			IList<ForgeTypeIdProxy> typeIdProxies = null;
			Module1.ForgeTypeIdListToManaged(typeIds, ref typeIdProxies);
			var typeIdsBack = New<ForgeTypeIdListPointer>();
			Module1.ForgeTypeIdListToNative(ref typeIdProxies, Module1.Forward(typeIdsBack), null);
			IList<WorksetProxy> worksetProxies = null;
			Module1.WorksetListToManaged(worksets, ref worksetProxies);
			ICollection<WorksetIdProxy> worksetIdProxies = null;
			Module1.WorksetIdCollectionToManaged(worksetIds, ref worksetIdProxies);

			// Every managed list and every native list written back must hold count items.
			Assert.Equal(new[] { count, count, count, count, count, count, count }, new[] { hubsBack->m_count, projectProxies.Count, projectsBack->m_count, typeIdProxies.Count, typeIdsBack->m_count, worksetProxies.Count, worksetIdProxies.Count });
			for (int i = 0; i < count; i++)
			{
				// Each proxy wraps the very native object at its index, and the lists written back
				// hold those same pointers in the same places.
				Assert.True(hubProxies[i].getNativeObjectAsCloudHub() == hubs->m_items[i] && hubsBack->m_items[i] == hubs->m_items[i]);
				Assert.True(projectProxies[i].getNativeObjectAsCloudProject() == projects->m_items[i] && projectsBack->m_items[i] == projects->m_items[i]);
				Assert.True(typeIdProxies[i].getNativeObjectAsForgeTypeId() == typeIds->m_items[i] && typeIdsBack->m_items[i] == typeIds->m_items[i]);
				Assert.True(worksetProxies[i].getNativeObjectAsPartitionInterface() == worksets->m_items[i]);
			}
			// With count 3 the expected sequence is 100, 99, 98, and with count 0 it is empty.
			Assert.Equal(Enumerable.Range(0, count).Select(i => 100 - i), worksetIdProxies.Select(id => id.IntegerValue));
		}
	}

	[Fact]
	public void ClosureListGoesToNativeInOrder()
	{
		// Three closures built from managed values; the native list must hold each closure's own
		// native object at the matching index.
		var closures = Enumerable.Range(0, 3).Select(i => new ForgeSchemaClosureProxy("type" + i, "", new Dictionary<string, string>(), new List<string>(), "", false, false)).ToList();
		IList<ForgeSchemaClosureProxy> list = closures;
		var native = New<ForgeSchemaClosureListPointer>();
		Module1.ForgeSchemaClosureListToNative(ref list, native, null);
		Assert.Equal(3, native->m_count);
		for (int i = 0; i < 3; i++)
			Assert.True(native->m_items[i] == closures[i].getNativeObjectAsForgeSchemaClosure());
		// The closures were created by this test, so it disposes them.
		closures.ForEach(c => c.Dispose());
	}

	[Fact]
	public void NativeObjectsOfTheCoreComeOverAsProxiesAndGoBackAsThemselves()
	{
		// The by-value and pointer converters both wrap the same native object, and converting
		// back returns that pointer.
		var access = New<ProjectParameterAccess>();
		ProjectParameterAccessProxy accessProxy = null, accessPointerProxy = null;
		Module1.ProjectParameterAccessToManaged(access, ref accessProxy);
		Module1.ProjectParameterAccessPointerToManaged(access, ref accessPointerProxy);
		ProjectParameterAccess* accessBack = null;
		Module1.ProjectParameterAccessToNative(ref accessProxy, &accessBack, null);
		Assert.True(accessBack == access && accessPointerProxy.getNativeObjectAsProjectParameterAccess() == access);

		var collector = New<FilteredWorksetCollector>();
		FilteredWorksetCollectorProxy collectorProxy = null;
		Module1.FilteredWorksetCollectorToManaged(collector, ref collectorProxy);
		Assert.True(collectorProxy.getNativeObjectAsFilteredWorksetCollector() == collector);

		var info = New<Autodesk.Revit.CloudProjectInfo>();
		CloudProjectInfoProxy infoProxy = null;
		Module1.CloudProjectInfoToManaged(info, ref infoProxy);
		Autodesk.Revit.CloudProjectInfo* infoBack = null;
		Module1.CloudProjectInfoToNative(ref infoProxy, &infoBack, null);
		Assert.True(infoBack == info);

		var document = New<ADocument>();
		DocumentProxy documentProxy = null;
		Module1.DocumentToManaged(document, ref documentProxy);
		ADocument* documentBack = null;
		Module1.DocumentToNative(ref documentProxy, &documentBack, null);
		Assert.True(documentBack == document);

		var hub = New<CloudHub>();
		CloudHubProxy hubProxy = null;
		// Hubs, projects and type ids go back through converters that take the proxy directly
		// rather than by ref; each must return the original pointer.
		Module1.ConvertCloudHubToManaged(hub, ref hubProxy);
		CloudHub* hubBack = null;
		Module1.CloudHubManagedToNative(hubProxy, &hubBack, null);
		var project = New<CloudProject>();
		CloudProjectProxy projectProxy = null;
		Module1.ConvertCloudProjectToManaged(project, ref projectProxy);
		CloudProject* projectBack = null;
		Module1.CloudProjectManagedToNative(projectProxy, &projectBack, null);
		var typeId = New<ForgeTypeId>();
		ForgeTypeIdProxy typeIdProxy = null;
		Module1.ForgeTypeIdToManaged(typeId, ref typeIdProxy);
		ForgeTypeId* typeIdBack = null;
		Module1.ForgeTypeIdToNative(ref typeIdProxy, &typeIdBack, null);
		Assert.True(hubBack == hub && projectBack == project && typeIdBack == typeId);

		var workset = New<PartitionInterface>();
		WorksetProxy worksetProxy = null;
		Module1.WorksetToManaged(workset, ref worksetProxy);
		var definition = New<ParamDef>();
		ParamDef* definitionBack = null;
		// Proxies made by constructor around a native pointer also convert back to that pointer.
		Module1.InternalDefinitionManagedToNative(new InternalDefinitionProxy(definition), &definitionBack, null);
		var download = New<SchemaDownloadResult>();
		var downloadProxy = new SchemaDownloadResultProxy(download);
		SchemaDownloadResult* downloadBack = null;
		Module1.SchemaDownloadResultToNative(ref downloadProxy, &downloadBack, null);
		Assert.True(worksetProxy.getNativeObjectAsPartitionInterface() == workset && definitionBack == definition && downloadBack == download);

		// The iterators are handed over: their proxies own them.
		var idIterator = New<FilteredWorksetIdIterator>();
		FilteredWorksetIdIteratorProxy idIteratorProxy = null;
		Module1.FilteredWorksetIdIteratorToManaged(idIterator, ref idIteratorProxy);
		Assert.True(idIteratorProxy.getNativeObjectAsFilteredWorksetIdIterator() == idIterator);
		var iterator = New<FilteredWorksetIterator>();
		FilteredWorksetIteratorProxy iteratorProxy = null;
		Module1.FilteredWorksetIteratorToManaged(iterator, ref iteratorProxy);
		Assert.True(iteratorProxy.getNativeObjectAsFilteredWorksetIterator() == iterator);
		// Disposing each iterator proxy frees the native iterator it owns, and IsFreed confirms
		// both.
		idIteratorProxy.Dispose();
		iteratorProxy.Dispose();
		Assert.True(IsFreed(idIterator) && IsFreed(iterator));
	}

	[Fact]
	public void NullNativeObjectsComeOverAsNull()
	{
		// Proxies that already exist, even around null, are replaced: a null native object sets
		// the ref to null instead of keeping or rewrapping the old proxy.
		CloudHubProxy hub = new CloudHubProxy(null);
		Module1.ConvertCloudHubToManaged(null, ref hub);
		DocumentProxy document = new DocumentProxy(null);
		Module1.DocumentToManaged(null, ref document);
		ProjectParameterAccessProxy access = null;
		Module1.ProjectParameterAccessToManaged(null, ref access);
		ParameterSelectionResultProxy result = new ParameterSelectionResultProxy();
		// Even a selection result proxy made by its own constructor is replaced by null when the
		// native side is null.
		Module1.ParameterSelectionResultToManaged(null, ref result);
		FilteredWorksetIteratorProxy iterator = null;
		Module1.FilteredWorksetIteratorToManaged(null, ref iterator);
		Assert.True(hub == null && document == null && access == null && result == null && iterator == null);
	}
}
}
