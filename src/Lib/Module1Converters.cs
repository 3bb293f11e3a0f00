/*
 * Converts values between the managed proxies and the native structures of the Revit core, in both
 * directions. Native-to-managed converters read a native pointer or struct and build a new proxy,
 * list or dictionary, and turn a null pointer into null. Managed-to-native converters write into a
 * native slot the caller supplies, and send a null managed value through NullAllowed, which either
 * writes nothing, clears the slot, or throws. Collection converters allocate native arrays with
 * Module.new_ and fill each element through the single-value converters, passing a null parameter.
 * Server converters either unwrap the native server a wrapper already holds, or build a native
 * server around a GCHandle bridge taken from MapOfBridgeCreators.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ExternalService;
using Autodesk.Revit.Proxy.DB.ForgeDM;
using Autodesk.Revit.Proxy.Exceptions;

/// <summary>
/// The converters that Module1's forwarding converters call
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The null rule of the managed to native converters for a null managed value: with no parameter nothing is
	/// written (false); with AllowNull the target is cleared (true); otherwise ArgumentNullExceptionProxy.
	/// </summary>
	private static bool NullAllowed(ManagedProxyToNativeParameter convParam, string functionName, [CallerFilePath] string file = null, [CallerLineNumber] int line = 0)
	{
		// The caller-info arguments are filled at the converter's call site, so the
		// FunctionIdProxy names the converter that met the null, not this method. The collection
		// converters pass a null convParam for their elements, so a null element there returns
		// false instead of throwing.
		if (convParam is null)
			return false;
		// Any option other than AllowNull, None included, refuses the null. The message comes from
		// convParam.ToString(); for an argument named path it reads: The input argument "path" is
		// null.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
			throw new ArgumentNullExceptionProxy(new FunctionIdProxy(file, (uint)line, functionName), convParam.ArgName, convParam.ToString());
		return true;
	}

	#region values

	internal static unsafe char* GetStringChars(AString* nativeObj)
	{
		// Returns the raw buffer without copying it. Callers hand it to new string(char*), which
		// reads up to the terminating '\0'.
		return nativeObj->m_chars;
	}

	internal static unsafe void StringManagedToNative(string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj is null)
		{
			// With AllowNull the native string is deleted. With no convParam it keeps whatever it
			// held before.
			if (NullAllowed(convParam, "APIStringConverter::ManagedToNative"))
				Module.DeleteObjectAsAString(nativeObj);
			return;
		}
		// Length + 1 leaves room for the terminator that readers such as GetStringChars callers
		// depend on. For "abc" this is (3 + 1) * 2 = 8 bytes.
		char* chars = (char*)Module.new_((ulong)(managedObj.Length + 1) * sizeof(char));
		managedObj.AsSpan().CopyTo(new Span<char>(chars, managedObj.Length));
		chars[managedObj.Length] = '\0';
		// The old contents are released only after the new buffer is complete. If Module.new_
		// fails, the native string still holds its previous value.
		Module.DeleteObjectAsAString(nativeObj);
		nativeObj->m_chars = chars;
	}

	internal static unsafe void GuidNativeToManaged(GUIDvalue* nativeObj, ref Guid managedObj)
	{
		// The span covers exactly the 16 bytes the Guid constructor requires. It uses the same
		// byte order as Guid.TryWriteBytes, so a value written by GuidManagedToNative reads back
		// unchanged.
		managedObj = new Guid(new ReadOnlySpan<byte>(nativeObj->m_bytes, 16));
	}

	internal static unsafe void GuidManagedToNative(ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		// A Guid is always 16 bytes, so TryWriteBytes cannot run short here. convParam is not
		// consulted because a Guid value cannot be null.
		managedObj.TryWriteBytes(new Span<byte>(nativeObj->m_bytes, 16));
	}

	internal static unsafe int GetPartitionIdValue(PartitionId* nativeObj)
	{
		return nativeObj->m_id;
	}

	internal static unsafe void ExternalServiceIdManagedToNative(ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		// m_guid is embedded in the id rather than pointed to, so there is no pointer to null out.
		// When the null is allowed, the field is reset to the default Guid instead.
		if (!(managedObj is null))   {
			Guid guid = managedObj.Guid;
			GuidManagedToNative(ref guid, &nativeObj->m_guid, convParam);
		}  else if (NullAllowed(convParam, "APIExternalServiceIdProxyTypeConverter::ManagedToNative"))   {
			nativeObj->m_guid = default;
		}
	}

	#endregion

	#region objects

	internal static unsafe void DocumentManagedToNative(DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		// Only the native pointer the proxy already holds is copied into the slot; nothing is
		// allocated here.
		if (!(managedObj is null))
			*nativeObj = managedObj.getNativeObjectAsADocument();
		else if (NullAllowed(convParam, "APIDocumentProxyTypeConverter::ManagedToNative"))
			*nativeObj = null;
	}

	internal static unsafe void CloudProjectInfoManagedToNative(CloudProjectInfoProxy managedObj, Autodesk.Revit.CloudProjectInfo** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (!(managedObj is null))
			*nativeObj = managedObj.getNativeObjectAsCloudProjectInfo();
		else if (NullAllowed(convParam, "APICloudProjectInfoProxyTypeConverter::ManagedToNative"))
			*nativeObj = null;
	}

	internal static unsafe void CloudHubNativeToManaged(CloudHub* nativeObj, ref CloudHubProxy managedObj)
	{
		// Each call builds a new proxy, so two conversions of the same native pointer give two
		// distinct proxy objects that are not reference-equal.
		managedObj = nativeObj == null ? null : new CloudHubProxy(nativeObj);
	}

	internal static unsafe void CloudProjectNativeToManaged(CloudProject* nativeObj, ref CloudProjectProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new CloudProjectProxy(nativeObj);
	}

	internal static unsafe void ForgeTypeIdNativeToManaged(ForgeTypeId* nativeObj, ref ForgeTypeIdProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new ForgeTypeIdProxy(nativeObj);
	}

	internal static unsafe void DocumentNativeToManaged(ADocument* nativeObj, ref DocumentProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new DocumentProxy(nativeObj);
	}

	internal static unsafe void ModelPathNativeToManaged(ModelPath* nativeObj, ref ModelPathProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new ModelPathProxy(nativeObj);
	}

	internal static unsafe void WorksetNativeToManaged(PartitionInterface* nativeObj, ref WorksetProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new WorksetProxy(nativeObj);
	}

	// The proxies below own their native object, so they take ownership of what the core hands over.

	internal static unsafe void ParameterSelectionResultNativeToManaged(ParameterSelectionResult* nativeObj, ref ParameterSelectionResultProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new ParameterSelectionResultProxy(nativeObj);
	}

	internal static unsafe void FilteredWorksetIdIteratorNativeToManaged(FilteredWorksetIdIterator* nativeObj, ref FilteredWorksetIdIteratorProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new FilteredWorksetIdIteratorProxy(nativeObj);
	}

	internal static unsafe void FilteredWorksetIteratorNativeToManaged(FilteredWorksetIterator* nativeObj, ref FilteredWorksetIteratorProxy managedObj)
	{
		managedObj = nativeObj == null ? null : new FilteredWorksetIteratorProxy(nativeObj);
	}

	#endregion

	#region collections

	internal static unsafe void StringArrayNativeToManaged(StringPointer* nativeObj, ref IList<string> managedObj, _api_proxytype_tag_arr tag)
	{
		// m_count sets the capacity, so a negative count makes the List constructor throw
		// ArgumentOutOfRangeException. A count of zero gives an empty list, not null.
		var list = new List<string>(nativeObj->m_count);
		for (int i = 0; i < nativeObj->m_count; i++)
			list.Add(new string(GetStringChars(&nativeObj->m_items[i])));
		managedObj = list;
	}

	internal static unsafe void StringArrayManagedToNative(ref IList<string> managedObj, StringPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr tag)
	{
		if (managedObj is null)   {
			// The result of NullAllowed is not used; the call serves only to throw when nulls are
			// refused. With AllowNull the native array is left as it was.
			NullAllowed(convParam, "APIStringArrayConverter::ManagedToNative");
			return;
		}
		// The items buffer comes from Module.new_, and each element then gets its own character
		// buffer. StringManagedToNative receives a null convParam, so a null element writes
		// nothing into its slot.
		nativeObj->m_items = (AString*)Module.new_((ulong)(managedObj.Count * sizeof(AString)));
		nativeObj->m_count = managedObj.Count;
		for (int i = 0; i < managedObj.Count; i++)
			StringManagedToNative(managedObj[i], &nativeObj->m_items[i], null);
	}

	internal static unsafe void StringMapNativeToManaged(crs.StringMapPointer* nativeObj, ref IDictionary<string, string> managedObj, _api_proxytype_tag_map tag)
	{
		// Keys and values are parallel arrays of m_count entries each. Dictionary.Add throws
		// ArgumentException if two native keys hold the same text, so duplicate keys are refused
		// rather than overwritten.
		var map = new Dictionary<string, string>(nativeObj->m_count);
		for (int i = 0; i < nativeObj->m_count; i++)
			map.Add(new string(GetStringChars(&nativeObj->m_keys[i])), new string(GetStringChars(&nativeObj->m_values[i])));
		managedObj = map;
	}

	internal static unsafe void StringMapManagedToNative(ref IDictionary<string, string> managedObj, crs.StringMapPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_map tag)
	{
		if (managedObj is null)   {
			NullAllowed(convParam, "APIStringMapConverter::ManagedToNative");
			return;
		}
		nativeObj->m_keys = (AString*)Module.new_((ulong)(managedObj.Count * sizeof(AString)));
		nativeObj->m_values = (AString*)Module.new_((ulong)(managedObj.Count * sizeof(AString)));
		// m_count starts at zero and advances after each pair, so it serves as the write index and
		// ends as the number of pairs. For {a:1, b:2}, the first pair enumerated goes to index 0,
		// the second to index 1, and m_count ends at 2.
		nativeObj->m_count = 0;
		foreach (KeyValuePair<string, string> pair in managedObj)   {
			StringManagedToNative(pair.Key, &nativeObj->m_keys[nativeObj->m_count], null);
			StringManagedToNative(pair.Value, &nativeObj->m_values[nativeObj->m_count], null);
			nativeObj->m_count++;
		}
	}

	internal static unsafe void CloudHubArrayNativeToManaged(CloudHubListPointer* nativeObj, ref IList<CloudHubProxy> managedObj, _api_proxytype_tag_arr tag)
	{
		var list = new List<CloudHubProxy>(nativeObj->m_count);
		for (int i = 0; i < nativeObj->m_count; i++)
			list.Add(nativeObj->m_items[i] == null ? null : new CloudHubProxy(nativeObj->m_items[i]));
		managedObj = list;
	}

	internal static unsafe void CloudHubArrayManagedToNative(ref IList<CloudHubProxy> managedObj, CloudHubListPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr tag)
	{
		if (managedObj is null)   {
			NullAllowed(convParam, "APICloudHubArrayConverter::ManagedToNative");
			return;
		}
		// The array holds only pointers. Each slot is filled by CloudHubManagedToNative with a
		// null convParam, in list order.
		nativeObj->m_items = (CloudHub**)Module.new_((ulong)(managedObj.Count * sizeof(CloudHub*)));
		nativeObj->m_count = managedObj.Count;
		for (int i = 0; i < managedObj.Count; i++)
			CloudHubManagedToNative(managedObj[i], &nativeObj->m_items[i], null);
	}

	internal static unsafe void CloudProjectArrayNativeToManaged(CloudProjectListPointer* nativeObj, ref IList<CloudProjectProxy> managedObj, _api_proxytype_tag_arr tag)
	{
		var list = new List<CloudProjectProxy>(nativeObj->m_count);
		for (int i = 0; i < nativeObj->m_count; i++)
			list.Add(nativeObj->m_items[i] == null ? null : new CloudProjectProxy(nativeObj->m_items[i]));
		managedObj = list;
	}

	internal static unsafe void CloudProjectArrayManagedToNative(ref IList<CloudProjectProxy> managedObj, CloudProjectListPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr tag)
	{
		if (managedObj is null)   {
			NullAllowed(convParam, "APICloudProjectArrayConverter::ManagedToNative");
			return;
		}
		// Same layout as the CloudHub array: one pointer per element, converted with a null
		// convParam.
		nativeObj->m_items = (CloudProject**)Module.new_((ulong)(managedObj.Count * sizeof(CloudProject*)));
		nativeObj->m_count = managedObj.Count;
		for (int i = 0; i < managedObj.Count; i++)
			CloudProjectManagedToNative(managedObj[i], &nativeObj->m_items[i], null);
	}

	internal static unsafe void ForgeSchemaClosureArrayManagedToNative(ref IList<ForgeSchemaClosureProxy> managedObj, ForgeSchemaClosureListPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr tag)
	{
		if (managedObj is null)   {
			NullAllowed(convParam, "APIForgeSchemaClosureArrayConverter::ManagedToNative");
			return;
		}
		// m_count is set to the full list count before the elements are converted.
		nativeObj->m_items = (ForgeSchemaClosure**)Module.new_((ulong)(managedObj.Count * sizeof(ForgeSchemaClosure*)));
		nativeObj->m_count = managedObj.Count;
		for (int i = 0; i < managedObj.Count; i++)
			ForgeSchemaClosureManagedToNative(managedObj[i], &nativeObj->m_items[i], null);
	}

	internal static unsafe void ForgeTypeIdArrayNativeToManaged(ForgeTypeIdListPointer* nativeObj, ref IList<ForgeTypeIdProxy> managedObj, _api_proxytype_tag_arr tag)
	{
		var list = new List<ForgeTypeIdProxy>(nativeObj->m_count);
		for (int i = 0; i < nativeObj->m_count; i++)
			list.Add(nativeObj->m_items[i] == null ? null : new ForgeTypeIdProxy(nativeObj->m_items[i]));
		managedObj = list;
	}

	internal static unsafe void ForgeTypeIdArrayManagedToNative(ref IList<ForgeTypeIdProxy> managedObj, ForgeTypeIdListPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_arr tag)
	{
		if (managedObj is null)   {
			NullAllowed(convParam, "APIForgeTypeIdArrayConverter::ManagedToNative");
			return;
		}
		nativeObj->m_items = (ForgeTypeId**)Module.new_((ulong)(managedObj.Count * sizeof(ForgeTypeId*)));
		nativeObj->m_count = managedObj.Count;
		for (int i = 0; i < managedObj.Count; i++)
			ForgeTypeIdManagedToNative(managedObj[i], &nativeObj->m_items[i], null);
	}

	internal static unsafe void WorksetIdSetNativeToManaged(WorksetIdCollectionPointer* nativeObj, ref ICollection<WorksetIdProxy> managedObj, _api_proxytype_tag_set tag)
	{
		var ids = new List<WorksetIdProxy>(nativeObj->m_count);
		// The ids are stored inline as PartitionId values, not pointers, so there is no null
		// check. A List is returned, so duplicate ids are kept.
		for (int i = 0; i < nativeObj->m_count; i++)
			ids.Add(new WorksetIdProxy(GetPartitionIdValue(&nativeObj->m_items[i])));
		managedObj = ids;
	}

	internal static unsafe void WorksetArrayNativeToManaged(WorksetListNative* nativeObj, ref IList<WorksetProxy> managedObj, _api_proxytype_tag_arr tag)
	{
		var list = new List<WorksetProxy>(nativeObj->m_count);
		for (int i = 0; i < nativeObj->m_count; i++)
			list.Add(nativeObj->m_items[i] == null ? null : new WorksetProxy(nativeObj->m_items[i]));
		managedObj = list;
	}

	#endregion

	#region external servers

	internal static unsafe void EntitlementServerNativeToManaged(IEntitlementExternalServer* nativeObj, ref IEntitlementExternalServerBase managedObj)
	{
		// The wrapper only records the pointer, and its Dispose merely forgets it, so the native
		// server is not freed through the wrapper. A new wrapper is made on every call.
		managedObj = nativeObj == null ? null : new IEntitlementExternalServerNativeWrapper { m_pNativeServer = nativeObj };
	}

	internal static unsafe void CloudModelUIServerNativeToManaged(ICloudModelUIServer* nativeObj, ref ICloudModelUIServerBase managedObj)
	{
		managedObj = nativeObj == null ? null : new ICloudModelUIServerNativeWrapper { m_pNativeServer = nativeObj };
	}

	/// <summary>
	/// Hands the native owner a wrapper's own native server, or a native bridge to any other managed server.
	/// </summary>
	internal static unsafe void EntitlementServerOwnerManagedToNative(ref IEntitlementExternalServerBase managedObj, OwnerTagPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_owner tag)
	{
		if (managedObj is null)   {
			if (NullAllowed(convParam, "APIEntitlementServerConverter::ManagedToNative"))
				nativeObj->m_server = null;
		}  else if (managedObj is IExternalServerNativeWrapper wrapper)   {
			// A wrapper passed back hands over the native server it already holds, so a server
			// that came from native code returns as itself and no new bridge is built.
			nativeObj->m_server = (IEntitlementExternalServer*)wrapper.m_pNativeServer;
		}  else   {
			// The creator is looked up before any memory is allocated. When no creator is
			// registered for this interface, getCreator throws InvalidOperationException and
			// nothing is left half built.
			InterfaceBridgeCreator creator = MapOfBridgeCreators.getCreator(typeof(IEntitlementExternalServerBase));
			nativeObj->m_server = (IEntitlementExternalServer*)Module.new_((ulong)sizeof(IEntitlementExternalServer));
			// createBridge allocates a normal GCHandle, which keeps the managed server alive until
			// the handle is freed, even after managed code drops every other reference.
			nativeObj->m_server->m_bridgedServer = creator.createBridge(managedObj);
		}
	}

	/// <summary>
	/// Hands the native owner a wrapper's own native server, or a native bridge to any other managed server.
	/// </summary>
	internal static unsafe void CloudModelUIServerOwnerManagedToNative(ref ICloudModelUIServerBase managedObj, ServiceOwnerTagPointer* nativeObj, ManagedProxyToNativeParameter convParam, _api_proxytype_tag_owner tag)
	{
		if (managedObj is null)   {
			if (NullAllowed(convParam, "APICloudModelUIServerConverter::ManagedToNative"))
				nativeObj->m_server = null;
		}  else if (managedObj is IExternalServerNativeWrapper wrapper)   {
			nativeObj->m_server = (ICloudModelUIServer*)wrapper.m_pNativeServer;
		}  else   {
			// The lookup key must be the exact interface passed to MapOfBridgeCreators.add; a
			// creator registered under any other type is not found here.
			InterfaceBridgeCreator creator = MapOfBridgeCreators.getCreator(typeof(ICloudModelUIServerBase));
			nativeObj->m_server = (ICloudModelUIServer*)Module.new_((ulong)sizeof(ICloudModelUIServer));
			nativeObj->m_server->m_bridgedServer = creator.createBridge(managedObj);
		}
	}

	#endregion
}
