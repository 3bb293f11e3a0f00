/*
 * Converts values in both directions between managed proxy objects and native pointers, with one
 * small static method per type and direction. The managed-to-native converters write the proxy's
 * native pointer into a slot the caller supplies. When the proxy is null, they leave the slot
 * alone, write null, or throw, depending on the conversion parameter. The native-to-managed
 * converters fill a ref argument in one of three ways: they wrap the pointer in a non-owning
 * proxy, copy a plain value, or hand off to a companion NativeToManaged routine. Collection and
 * owner conversions pass a default tag value whose type selects the overload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// Conversion helpers between managed proxies and native objects
/// </summary>
internal partial class Module1
{
	#region managed to native converters

	/// <summary>
	/// Writes the native WorksetFilter behind the proxy into *nativeObj. A null proxy goes through
	/// three outcomes in order: with no convParam, the method returns and *nativeObj keeps whatever
	/// it held before. With AllowNull, *nativeObj becomes null. Any other option raises an
	/// argument-null exception. The caller must therefore pre-initialise *nativeObj if it may pass
	/// a null convParam.
	/// </summary>
	internal static unsafe void WorksetFilterManagedToNative(Autodesk.Revit.Proxy.DB.WorksetFilterProxy managedObj, WorksetFilter** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		// A non-null proxy takes priority, so convParam is never consulted for it and a non-null
		// proxy can never cause a throw.
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsWorksetFilter();
			// The early return keeps the null-handling steps below from overwriting the pointer
			// just written.
			return;
		}
		// With no conversion parameter there is no option to check and no argument name for an
		// exception, so the method gives up silently without touching *nativeObj.
		if (convParam is null)
			return;
		// Only the AllowNull option accepts a missing proxy. Every other option value counts as a
		// null-argument error.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APIWorksetFilterProxyTypeConverter::ManagedToNative";
			// The exception carries a function id, made from a source location and the converter
			// name above, along with the argument name and the text form of convParam, so the
			// failure can be traced to the parameter the caller supplied.
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\inc\\APIWorksetFilterProxyTypeConverter.h", 79, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Same null-handling order as the workset filter converter, applied to ForgeSchemaClosure. For
	/// example, a null proxy with convParam.Option equal to AllowNull results in *nativeObj ==
	/// null, and no exception is thrown.
	/// </summary>
	internal static unsafe void ForgeSchemaClosureManagedToNative(Autodesk.Revit.Proxy.DB.ForgeSchemaClosureProxy managedObj, ForgeSchemaClosure** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsForgeSchemaClosure();
			// Returning here also skips the final null write, so a valid native pointer is never
			// cleared afterwards.
			return;
		}
		// A null convParam ends the call with the output slot unchanged, not set to null.
		if (convParam is null)
			return;
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			// The converter name only identifies this routine inside the exception. It does not
			// affect how the conversion itself behaves.
			string functionName = "APIForgeSchemaClosureProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\inc\\APIForgeSchemaClosureProxyTypeConverter.h", 69, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Converts a cloud hub proxy to its native pointer. `!(managedObj is null)` tests for a real
	/// null reference and bypasses any user-defined equality operator, unlike the `!=` test used by
	/// some sibling converters.
	/// </summary>
	internal static unsafe void CloudHubManagedToNative(Autodesk.Revit.Proxy.DB.ForgeDM.CloudHubProxy managedObj, CloudHub** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		// With a live proxy, the native pointer comes straight from getNativeObjectAsCloudHub, and
		// convParam plays no part.
		if (!(managedObj is null))
		{
			*nativeObj = managedObj.getNativeObjectAsCloudHub();
			return;
		}
		// The output stays unchanged when both the proxy and convParam are null.
		if (convParam is null)
			return;
		// Any option other than AllowNull, with a null proxy, leads to the throw below instead of
		// a null write.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APICloudHubProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\RevitDBAPI\\inc\\APICloudHubProxyTypeConverter.h", 82, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Cloud project counterpart of the hub converter, with the same three outcomes for a null
	/// proxy: unchanged output, a thrown exception, or a null write.
	/// </summary>
	internal static unsafe void CloudProjectManagedToNative(Autodesk.Revit.Proxy.DB.ForgeDM.CloudProjectProxy managedObj, CloudProject** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (!(managedObj is null))
		{
			*nativeObj = managedObj.getNativeObjectAsCloudProject();
			return;
		}
		if (convParam is null)
			return;
		// The null pointer is written only when AllowNull is set. That leaves this last branch as
		// the one place where this converter produces a null native pointer.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APICloudProjectProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\RevitDBAPI\\inc\\APICloudProjectProxyTypeConverter.h", 82, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Produces the native ModelPath for a proxy. ModelPathToNative further down forwards here, so
	/// both entry points share one set of null rules.
	/// </summary>
	internal static unsafe void ModelPathManagedToNative(Autodesk.Revit.Proxy.DB.ModelPathProxy managedObj, ModelPath** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (!(managedObj is null))
		{
			*nativeObj = managedObj.getNativeObjectAsModelPath();
			return;
		}
		// Reached only for a null proxy. From this point the outcome depends entirely on
		// convParam.
		if (convParam is null)
			return;
		// For example, a null proxy with any option other than AllowNull throws, and *nativeObj is
		// left as it was before the call.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APIModelPathProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIModelPathProxyTypeConverter.h", 79, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Native ForgeTypeId lookup for a proxy. ForgeTypeIdToNative forwards here too, so changing
	/// the null handling here changes both paths.
	/// </summary>
	internal static unsafe void ForgeTypeIdManagedToNative(Autodesk.Revit.Proxy.DB.ForgeTypeIdProxy managedObj, ForgeTypeId** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (!(managedObj is null))
		{
			*nativeObj = managedObj.getNativeObjectAsForgeTypeId();
			return;
		}
		// As in the other converters, a missing convParam means no exception and no write.
		if (convParam is null)
			return;
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APIForgeTypeIdProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Foundation\\UtilityAPI\\inc\\APIForgeTypeIdProxyTypeConverter.h", 69, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Converts a parameter selection result proxy. ParameterSelectionResultToNative forwards here,
	/// and the null checks are identical to the workset filter converter's.
	/// </summary>
	internal static unsafe void ParameterSelectionResultManagedToNative(Autodesk.Revit.Proxy.DB.ParameterSelectionResultProxy managedObj, ParameterSelectionResult** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsParameterSelectionResult();
			return;
		}
		if (convParam is null)
			return;
		// AllowNull is the only option that lets a null proxy through as a null native pointer.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APIParameterSelectionResultProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\inc\\APIParameterSelectionResultProxyTypeConverter.h", 69, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Native pointer for project parameter access. ProjectParameterAccessToNative forwards here.
	/// The reverse direction is handled by two separate methods further down, which build
	/// non-owning proxies.
	/// </summary>
	internal static unsafe void ProjectParameterAccessManagedToNative(Autodesk.Revit.Proxy.DB.ProjectParameterAccessProxy managedObj, ProjectParameterAccess** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsProjectParameterAccess();
			return;
		}
		if (convParam is null)
			return;
		// The throw path reports convParam.ArgName, so callers that pass a conversion parameter
		// are expected to set it to the name of the parameter being converted.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APIProjectParameterAccessProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\inc\\APIProjectParameterAccessProxyTypeConverter.h", 75, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Converts download options. A non-null proxy returns early, and a null one is resolved by
	/// convParam as described for the other converters.
	/// </summary>
	internal static unsafe void ParameterDownloadOptionsManagedToNative(Autodesk.Revit.Proxy.DB.ParameterDownloadOptionsProxy managedObj, ParameterDownloadOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsParameterDownloadOptions();
			return;
		}
		// The slot is left untouched when convParam is null, so callers must not read it as a
		// valid pointer afterwards unless they set it first.
		if (convParam is null)
			return;
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APIParameterDownloadOptionsProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\inc\\APIParameterDownloadOptionsProxyTypeConverter.h", 69, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// Schema download result converter. It behaves the same way as the download options converter.
	/// </summary>
	internal static unsafe void SchemaDownloadResultManagedToNative(Autodesk.Revit.Proxy.DB.SchemaDownloadResultProxy managedObj, SchemaDownloadResult** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (managedObj != null)
		{
			*nativeObj = managedObj.getNativeObjectAsSchemaDownloadResult();
			return;
		}
		if (convParam is null)
			return;
		// Throwing here stops the null native pointer from being stored whenever the option does
		// not allow null.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APISchemaDownloadResultProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\PersistenceDBAPI\\inc\\APISchemaDownloadResultProxyTypeConverter.h", 69, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	/// <summary>
	/// The proxy named InternalDefinition maps to a native ParamDef, which is taken from
	/// getNativeObjectAsParamDef. The converter name in the exception uses the native type name,
	/// not the proxy name.
	/// </summary>
	internal static unsafe void InternalDefinitionManagedToNative(Autodesk.Revit.Proxy.DB.InternalDefinitionProxy managedObj, ParamDef** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		if (!(managedObj is null))
		{
			*nativeObj = managedObj.getNativeObjectAsParamDef();
			return;
		}
		if (convParam is null)
			return;
		// A null proxy throws unless convParam allows null.
		if (convParam.Option != ManagedProxyToNativeOption.AllowNull)
		{
			string functionName = "APIParamDefProxyTypeConverter::ManagedToNative";
			throw new Autodesk.Revit.Proxy.Exceptions.ArgumentNullExceptionProxy(new Autodesk.Revit.Proxy.Exceptions.FunctionIdProxy("F:\\Ship_0_1\\2027_px64\\Source\\Revit\\RevitDBAPI\\inc\\APIParamDefProxyTypeConverter.h", 79, functionName), convParam.ArgName, convParam.ToString());
		}
		*nativeObj = null;
	}

	#endregion

	#region bridge creators

	/// <summary>
	/// Calls create on the cloud external server bridge creator and does nothing else. Its result
	/// is discarded.
	/// </summary>
	internal static void RegisterCloudExternalServerBridge()
	{
		Autodesk.Revit.Proxy.DB.ICloudExternalServerBridgeCreator.create();
	}

	/// <summary>
	/// Performs the same create call as the register method, then returns the handle h unchanged.
	/// The pointer is passed through without being read or written.
	/// </summary>
	internal static unsafe BridgeCreators.ICloudExternalServerBridgeCreatorConstructor* ConstructCloudExternalServerBridgeCreator(BridgeCreators.ICloudExternalServerBridgeCreatorConstructor* h)
	{
		Autodesk.Revit.Proxy.DB.ICloudExternalServerBridgeCreator.create();
		return h;
	}

	/// <summary>
	/// Calls create on the cloud model UI server bridge creator.
	/// </summary>
	internal static void RegisterCloudModelUIServerBridge()
	{
		Autodesk.Revit.Proxy.DB.ICloudModelUIServerBridgeCreator.create();
	}

	/// <summary>
	/// Runs the same creator call, then hands back the constructor handle it received, unchanged.
	/// </summary>
	internal static unsafe BridgeCreators.ICloudModelUIServerBridgeCreatorConstructor* ConstructCloudModelUIServerBridgeCreator(BridgeCreators.ICloudModelUIServerBridgeCreatorConstructor* h)
	{
		Autodesk.Revit.Proxy.DB.ICloudModelUIServerBridgeCreator.create();
		return h;
	}

	/// <summary>
	/// Calls create on the entitlement server bridge creator.
	/// </summary>
	internal static void RegisterEntitlementExternalServerBridge()
	{
		Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBridgeCreator.create();
	}

	/// <summary>
	/// Calls the entitlement creator, then returns h exactly as it was passed in.
	/// </summary>
	internal static unsafe BridgeCreators.IEntitlementExternalServerBridgeCreatorConstructor* ConstructEntitlementExternalServerBridgeCreator(BridgeCreators.IEntitlementExternalServerBridgeCreatorConstructor* h)
	{
		Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBridgeCreator.create();
		return h;
	}

	/// <summary>
	/// Calls create on the external parameter server bridge creator.
	/// </summary>
	internal static void RegisterExternalParameterServerBridge()
	{
		Autodesk.Revit.Proxy.DB.IExternalParameterServerBridgeCreator.create();
	}

	/// <summary>
	/// Calls the external parameter creator and returns the handle as received.
	/// </summary>
	internal static unsafe BridgeCreators.IExternalParameterServerBridgeCreatorConstructor* ConstructExternalParameterServerBridgeCreator(BridgeCreators.IExternalParameterServerBridgeCreatorConstructor* h)
	{
		Autodesk.Revit.Proxy.DB.IExternalParameterServerBridgeCreator.create();
		return h;
	}

	/// <summary>
	/// Calls create on the schema server bridge creator.
	/// </summary>
	internal static void RegisterForgeSchemaServerBridge()
	{
		Autodesk.Revit.Proxy.DB.IForgeSchemaServerBridgeCreator.create();
	}

	/// <summary>
	/// Calls the schema creator and passes h back.
	/// </summary>
	internal static unsafe BridgeCreators.IForgeSchemaServerBridgeCreatorConstructor* ConstructForgeSchemaServerBridgeCreator(BridgeCreators.IForgeSchemaServerBridgeCreatorConstructor* h)
	{
		Autodesk.Revit.Proxy.DB.IForgeSchemaServerBridgeCreator.create();
		return h;
	}

	/// <summary>
	/// Calls create on the model access validation bridge creator.
	/// </summary>
	internal static void RegisterModelAccessValidationServerBridge()
	{
		Autodesk.Revit.Proxy.DB.IModelAccessValidationServerBridgeCreator.create();
	}

	/// <summary>
	/// Calls the model access validation creator and returns h unchanged.
	/// </summary>
	internal static unsafe BridgeCreators.IModelAccessValidationServerBridgeCreatorConstructor* ConstructModelAccessValidationServerBridgeCreator(BridgeCreators.IModelAccessValidationServerBridgeCreatorConstructor* h)
	{
		Autodesk.Revit.Proxy.DB.IModelAccessValidationServerBridgeCreator.create();
		return h;
	}

	#endregion

	#region creators

	/// <summary>
	/// Creator function for WorksetFilter
	/// </summary>
	/// <param name="pNativeObj">WorksetFilter*</param>
	/// <param name="owned">whether or not this object has unique ownership</param>
	internal static unsafe object WorksetFilterProxy_WorksetFilter_Creator(WorksetFilter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		// The owned flag is marshalled as a single byte (U1) and passed straight to the proxy
		// constructor, which takes the pointer and the ownership flag as given.
		return new Autodesk.Revit.Proxy.DB.WorksetFilterProxy(pNativeObj, owned);
	}

	/// <summary>
	/// Creator function for WorksetKindFilter
	/// </summary>
	/// <param name="pNativeObj">WorksetKindFilter*</param>
	/// <param name="owned">whether or not this object has unique ownership</param>
	internal static unsafe object WorksetKindFilterProxy_WorksetKindFilter_Creator(WorksetKindFilter* pNativeObj, [MarshalAs(UnmanagedType.U1)] bool owned)
	{
		// Same wrapping for a workset kind filter pointer, also with a one-byte ownership flag.
		return new Autodesk.Revit.Proxy.DB.WorksetKindFilterProxy(pNativeObj, owned);
	}

	#endregion

	#region forwarding converters

	/// <summary>
	/// Forwards to CloudHubNativeToManaged, which fills managedObj through the ref.
	/// </summary>
	internal static unsafe void ConvertCloudHubToManaged(CloudHub* nativeObj, ref Autodesk.Revit.Proxy.DB.ForgeDM.CloudHubProxy managedObj)
	{
		CloudHubNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Forwards to CloudProjectNativeToManaged.
	/// </summary>
	internal static unsafe void ConvertCloudProjectToManaged(CloudProject* nativeObj, ref Autodesk.Revit.Proxy.DB.ForgeDM.CloudProjectProxy managedObj)
	{
		CloudProjectNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Forwards to ForgeTypeIdNativeToManaged. ForgeTypeIdToManaged further down does the same.
	/// </summary>
	internal static unsafe void ConvertForgeTypeIdToManaged(ForgeTypeId* nativeObj, ref Autodesk.Revit.Proxy.DB.ForgeTypeIdProxy managedObj)
	{
		ForgeTypeIdNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// A null native pointer yields a null proxy. Otherwise the proxy wraps the pointer with owned
	/// set to false, so this proxy is created without unique ownership of the native object.
	/// </summary>
	internal static unsafe void ProjectParameterAccessToManaged(ProjectParameterAccess* nativeObj, ref Autodesk.Revit.Proxy.DB.ProjectParameterAccessProxy managedObj)
	{
		if (nativeObj == null)
			managedObj = null;
		else
			managedObj = new Autodesk.Revit.Proxy.DB.ProjectParameterAccessProxy(nativeObj, false);
	}

	/// <summary>
	/// Dereferences nativeObj and passes the ElementId value to the proxy constructor. There is no
	/// null branch, so the pointer must be valid.
	/// </summary>
	internal static unsafe void ElementIdNativeToManaged(ElementId* nativeObj, ref Autodesk.Revit.Proxy.DB.ElementIdProxy managedObj)
	{
		managedObj = new Autodesk.Revit.Proxy.DB.ElementIdProxy(*nativeObj);
	}

	/// <summary>
	/// Builds a managed string from the characters GetStringChars returns for the native string.
	/// </summary>
	internal static unsafe void StringToManaged(AString* nativeObj, ref string managedObj)
	{
		managedObj = new string(GetStringChars(nativeObj));
	}

	/// <summary>
	/// Forwards to StringManagedToNative. The ref lets this match the signature of the other
	/// ToNative converters.
	/// </summary>
	internal static unsafe void StringToNative(ref string managedObj, AString* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		StringManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Converts a native GUID value into the managed Guid through GuidNativeToManaged.
	/// </summary>
	internal static unsafe void GuidToManaged(GUIDvalue* nativeObj, ref Guid managedObj)
	{
		GuidNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Forwards to GuidManagedToNative with the same conversion parameter.
	/// </summary>
	internal static unsafe void GuidToNative(ref Guid managedObj, GUIDvalue* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		GuidManagedToNative(ref managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Copies the int through the pointer. nativeObj must be valid, since no null check is made.
	/// </summary>
	internal static unsafe void IntToManaged(int* nativeObj, ref int managedObj)
	{
		managedObj = *nativeObj;
	}

	/// <summary>
	/// Stores the int directly. convParam is accepted but not used, because a plain value has no
	/// null case to handle.
	/// </summary>
	internal static unsafe void IntToNative(ref int managedObj, int* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// Forwards to DocumentManagedToNative, which decides how a null document proxy is treated.
	/// </summary>
	internal static unsafe void DocumentToNative(ref Autodesk.Revit.Proxy.DB.DocumentProxy managedObj, ADocument** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		DocumentManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Writes the bool through the pointer and ignores convParam, as the int converter does.
	/// </summary>
	internal static unsafe void BoolToNative(ref bool managedObj, bool* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*nativeObj = managedObj;
	}

	/// <summary>
	/// Reads the native bool as a raw byte and treats any non-zero value as true. For example, a
	/// stored 0x02 becomes true and 0x00 becomes false.
	/// </summary>
	internal static unsafe void BoolToManaged(bool* nativeObj, ref bool managedObj)
	{
		managedObj = *(byte*)nativeObj != 0;
	}

	/// <summary>
	/// Forwards to EntitlementServerNativeToManaged, which fills the base interface reference.
	/// </summary>
	internal static unsafe void EntitlementServerToManaged(IEntitlementExternalServer* nativeObj, ref Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBase managedObj)
	{
		EntitlementServerNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Forwards to CloudModelUIServerNativeToManaged.
	/// </summary>
	internal static unsafe void CloudModelUIServerToManaged(ICloudModelUIServer* nativeObj, ref Autodesk.Revit.Proxy.DB.ICloudModelUIServerBase managedObj)
	{
		CloudModelUIServerNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Passes the default value of the owner tag type so the owner-pointer overload of the
	/// entitlement conversion is selected.
	/// </summary>
	internal static unsafe void EntitlementServerToNative(ref Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBase managedObj, OwnerTagPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_owner);
		EntitlementServerOwnerManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Uses the same owner tag to select the owner overload for the cloud model UI server, whose
	/// target is a service owner tag pointer.
	/// </summary>
	internal static unsafe void CloudModelUIServerToNative(ref Autodesk.Revit.Proxy.DB.ICloudModelUIServerBase managedObj, ServiceOwnerTagPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_owner);
		CloudModelUIServerOwnerManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// The proxy is built from GetPartitionIdValue(nativeObj) instead of from the pointer, so the
	/// id value is taken out of the native object before the proxy is created.
	/// </summary>
	internal static unsafe void WorksetIdToManaged(PartitionId* nativeObj, ref Autodesk.Revit.Proxy.DB.WorksetIdProxy managedObj)
	{
		managedObj = new Autodesk.Revit.Proxy.DB.WorksetIdProxy(GetPartitionIdValue(nativeObj));
	}

	/// <summary>
	/// Forwards to WorksetNativeToManaged.
	/// </summary>
	internal static unsafe void WorksetToManaged(PartitionInterface* nativeObj, ref Autodesk.Revit.Proxy.DB.WorksetProxy managedObj)
	{
		WorksetNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Forwards to the workset filter converter above, which handles a null proxy according to
	/// convParam.
	/// </summary>
	internal static unsafe void WorksetFilterToNative(ref Autodesk.Revit.Proxy.DB.WorksetFilterProxy managedObj, WorksetFilter** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		WorksetFilterManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// A null collector pointer becomes a null proxy. Otherwise the proxy is created with owned set
	/// to false.
	/// </summary>
	internal static unsafe void FilteredWorksetCollectorToManaged(FilteredWorksetCollector* nativeObj, ref Autodesk.Revit.Proxy.DB.FilteredWorksetCollectorProxy managedObj)
	{
		if (nativeObj == null)
			managedObj = null;
		else
			managedObj = new Autodesk.Revit.Proxy.DB.FilteredWorksetCollectorProxy(nativeObj, false);
	}

	/// <summary>
	/// Writes the enum's integer value into the first four bytes at nativeObj, which assumes the
	/// native enum is int-sized. For example, a managed value of 2 stores the integer 2.
	/// </summary>
	internal static unsafe void WorksetKindToNative(ref Autodesk.Revit.Proxy.DB.WorksetKindProxy managedObj, WorksetKind.Enum* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// The default set-tag value selects the set overload, which produces an ICollection of workset
	/// ids.
	/// </summary>
	internal static unsafe void WorksetIdCollectionToManaged(WorksetIdCollectionPointer* nativeObj, ref ICollection<Autodesk.Revit.Proxy.DB.WorksetIdProxy> managedObj)
	{
		var tag = default(_api_proxytype_tag_set);
		WorksetIdSetNativeToManaged(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// The array tag selects the list overload for worksets.
	/// </summary>
	internal static unsafe void WorksetListToManaged(WorksetListNative* nativeObj, ref IList<Autodesk.Revit.Proxy.DB.WorksetProxy> managedObj)
	{
		var tag = default(_api_proxytype_tag_arr);
		WorksetArrayNativeToManaged(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Forwards to FilteredWorksetIdIteratorNativeToManaged.
	/// </summary>
	internal static unsafe void FilteredWorksetIdIteratorToManaged(FilteredWorksetIdIterator* nativeObj, ref Autodesk.Revit.Proxy.DB.FilteredWorksetIdIteratorProxy managedObj)
	{
		FilteredWorksetIdIteratorNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Forwards to FilteredWorksetIteratorNativeToManaged.
	/// </summary>
	internal static unsafe void FilteredWorksetIteratorToManaged(FilteredWorksetIterator* nativeObj, ref Autodesk.Revit.Proxy.DB.FilteredWorksetIteratorProxy managedObj)
	{
		FilteredWorksetIteratorNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Reads four bytes as an int and casts them to the proxy enum. C# does not check the range, so
	/// an integer with no matching named member still comes through as a value.
	/// </summary>
	internal static unsafe void WorksetKindToManaged(WorksetKind.Enum* nativeObj, ref Autodesk.Revit.Proxy.DB.WorksetKindProxy managedObj)
	{
		managedObj = (Autodesk.Revit.Proxy.DB.WorksetKindProxy)(*(int*)nativeObj);
	}

	/// <summary>
	/// The map tag selects the dictionary overload when converting the string-to-string map to
	/// native.
	/// </summary>
	internal static unsafe void StringMapToNative(ref IDictionary<string, string> managedObj, crs.StringMapPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_map);
		StringMapManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// The array tag routes the string list to StringArrayManagedToNative.
	/// </summary>
	internal static unsafe void StringListToNative(ref IList<string> managedObj, StringPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_arr);
		StringArrayManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Identity overload for the map pointer type, which returns the pointer it receives.
	/// </summary>
	internal static unsafe crs.StringMapPointer* Forward(crs.StringMapPointer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Identity overload for the string pointer type.
	/// </summary>
	internal static unsafe StringPointer* Forward(StringPointer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The map tag selects the native-to-managed dictionary conversion.
	/// </summary>
	internal static unsafe void StringMapToManaged(crs.StringMapPointer* nativeObj, ref IDictionary<string, string> managedObj)
	{
		var tag = default(_api_proxytype_tag_map);
		StringMapNativeToManaged(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// The array tag selects the native-to-managed string list conversion.
	/// </summary>
	internal static unsafe void StringListToManaged(StringPointer* nativeObj, ref IList<string> managedObj)
	{
		var tag = default(_api_proxytype_tag_arr);
		StringArrayNativeToManaged(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// A null pointer yields a null proxy. Otherwise the proxy wraps the pointer without unique
	/// ownership (owned is false).
	/// </summary>
	internal static unsafe void CloudProjectInfoToManaged(Autodesk.Revit.CloudProjectInfo* nativeObj, ref Autodesk.Revit.Proxy.CloudProjectInfoProxy managedObj)
	{
		if (nativeObj == null)
			managedObj = null;
		else
			managedObj = new Autodesk.Revit.Proxy.CloudProjectInfoProxy(nativeObj, false);
	}

	/// <summary>
	/// Forwards to DocumentNativeToManaged.
	/// </summary>
	internal static unsafe void DocumentToManaged(ADocument* nativeObj, ref Autodesk.Revit.Proxy.DB.DocumentProxy managedObj)
	{
		DocumentNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Forwards to ModelPathNativeToManaged.
	/// </summary>
	internal static unsafe void ModelPathToManaged(ModelPath* nativeObj, ref Autodesk.Revit.Proxy.DB.ModelPathProxy managedObj)
	{
		ModelPathNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Takes the same steps as StringToManaged: it copies the characters from GetStringChars into a
	/// new managed string.
	/// </summary>
	internal static unsafe void AStringToManaged(AString* nativeObj, ref string managedObj)
	{
		managedObj = new string(GetStringChars(nativeObj));
	}

	/// <summary>
	/// Forwards to GuidNativeToManaged, as GuidToManaged does.
	/// </summary>
	internal static unsafe void GuidValueToManaged(GUIDvalue* nativeObj, ref Guid managedObj)
	{
		GuidNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// The array tag selects the list overload for cloud hubs going to native.
	/// </summary>
	internal static unsafe void CloudHubListToNative(ref IList<Autodesk.Revit.Proxy.DB.ForgeDM.CloudHubProxy> managedObj, CloudHubListPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_arr);
		CloudHubArrayManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// The array tag selects the list overload for cloud projects going to native.
	/// </summary>
	internal static unsafe void CloudProjectListToNative(ref IList<Autodesk.Revit.Proxy.DB.ForgeDM.CloudProjectProxy> managedObj, CloudProjectListPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_arr);
		CloudProjectArrayManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Forwards to ExternalServiceIdManagedToNative, passing the proxy by value.
	/// </summary>
	internal static unsafe void ExternalServiceIdToNative(ref Autodesk.Revit.Proxy.DB.ExternalService.ExternalServiceIdProxy managedObj, ExternalServiceId* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ExternalServiceIdManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Forwards to CloudProjectInfoManagedToNative, which writes into the double pointer.
	/// </summary>
	internal static unsafe void CloudProjectInfoToNative(ref Autodesk.Revit.Proxy.CloudProjectInfoProxy managedObj, Autodesk.Revit.CloudProjectInfo** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		CloudProjectInfoManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Routes through ModelPathManagedToNative, so its null rules apply here as well.
	/// </summary>
	internal static unsafe void ModelPathToNative(ref Autodesk.Revit.Proxy.DB.ModelPathProxy managedObj, ModelPath** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ModelPathManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The array tag selects the native-to-managed cloud hub list conversion.
	/// </summary>
	internal static unsafe void CloudHubListToManaged(CloudHubListPointer* nativeObj, ref IList<Autodesk.Revit.Proxy.DB.ForgeDM.CloudHubProxy> managedObj)
	{
		var tag = default(_api_proxytype_tag_arr);
		CloudHubArrayNativeToManaged(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// The array tag selects the native-to-managed cloud project list conversion.
	/// </summary>
	internal static unsafe void CloudProjectListToManaged(CloudProjectListPointer* nativeObj, ref IList<Autodesk.Revit.Proxy.DB.ForgeDM.CloudProjectProxy> managedObj)
	{
		var tag = default(_api_proxytype_tag_arr);
		CloudProjectArrayNativeToManaged(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// The array tag selects the list overload for schema closures going to native.
	/// </summary>
	internal static unsafe void ForgeSchemaClosureListToNative(ref IList<Autodesk.Revit.Proxy.DB.ForgeSchemaClosureProxy> managedObj, ForgeSchemaClosureListPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_arr);
		ForgeSchemaClosureArrayManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Forwards to ForgeTypeIdNativeToManaged, like ConvertForgeTypeIdToManaged.
	/// </summary>
	internal static unsafe void ForgeTypeIdToManaged(ForgeTypeId* nativeObj, ref Autodesk.Revit.Proxy.DB.ForgeTypeIdProxy managedObj)
	{
		ForgeTypeIdNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// Same logic as ProjectParameterAccessToManaged: null becomes null, and anything else becomes
	/// a non-owning proxy.
	/// </summary>
	internal static unsafe void ProjectParameterAccessPointerToManaged(ProjectParameterAccess* nativeObj, ref Autodesk.Revit.Proxy.DB.ProjectParameterAccessProxy managedObj)
	{
		if (nativeObj == null)
			managedObj = null;
		else
			managedObj = new Autodesk.Revit.Proxy.DB.ProjectParameterAccessProxy(nativeObj, false);
	}

	/// <summary>
	/// Forwards to ParameterSelectionResultManagedToNative.
	/// </summary>
	internal static unsafe void ParameterSelectionResultToNative(ref Autodesk.Revit.Proxy.DB.ParameterSelectionResultProxy managedObj, ParameterSelectionResult** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ParameterSelectionResultManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// The array tag selects the native-to-managed type id list conversion.
	/// </summary>
	internal static unsafe void ForgeTypeIdListToManaged(ForgeTypeIdListPointer* nativeObj, ref IList<Autodesk.Revit.Proxy.DB.ForgeTypeIdProxy> managedObj)
	{
		var tag = default(_api_proxytype_tag_arr);
		ForgeTypeIdArrayNativeToManaged(nativeObj, ref managedObj, tag);
	}

	/// <summary>
	/// Forwards to the ForgeTypeId managed-to-native converter.
	/// </summary>
	internal static unsafe void ForgeTypeIdToNative(ref Autodesk.Revit.Proxy.DB.ForgeTypeIdProxy managedObj, ForgeTypeId** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ForgeTypeIdManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Forwards to the project parameter access converter, which handles a null proxy according to
	/// convParam.
	/// </summary>
	internal static unsafe void ProjectParameterAccessToNative(ref Autodesk.Revit.Proxy.DB.ProjectParameterAccessProxy managedObj, ProjectParameterAccess** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ProjectParameterAccessManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Forwards to ParameterSelectionResultNativeToManaged.
	/// </summary>
	internal static unsafe void ParameterSelectionResultToManaged(ParameterSelectionResult* nativeObj, ref Autodesk.Revit.Proxy.DB.ParameterSelectionResultProxy managedObj)
	{
		ParameterSelectionResultNativeToManaged(nativeObj, ref managedObj);
	}

	/// <summary>
	/// The array tag selects the managed-to-native type id list conversion.
	/// </summary>
	internal static unsafe void ForgeTypeIdListToNative(ref IList<Autodesk.Revit.Proxy.DB.ForgeTypeIdProxy> managedObj, ForgeTypeIdListPointer* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		var tag = default(_api_proxytype_tag_arr);
		ForgeTypeIdArrayManagedToNative(ref managedObj, nativeObj, convParam, tag);
	}

	/// <summary>
	/// Identity overload for the type id list pointer.
	/// </summary>
	internal static unsafe ForgeTypeIdListPointer* Forward(ForgeTypeIdListPointer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores the status enum as a four-byte int at nativeObj. For example, a managed value of 1
	/// becomes integer 1, and convParam is ignored.
	/// </summary>
	internal static unsafe void ParameterDownloadStatusToNative(ref Autodesk.Revit.Proxy.DB.ParameterDownloadStatusProxy managedObj, ParameterDownloadStatus* nativeObj, ManagedProxyToNativeParameter convParam)
	{
		*(int*)nativeObj = (int)managedObj;
	}

	/// <summary>
	/// Forwards to the download options converter above.
	/// </summary>
	internal static unsafe void ParameterDownloadOptionsToNative(ref Autodesk.Revit.Proxy.DB.ParameterDownloadOptionsProxy managedObj, ParameterDownloadOptions** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		ParameterDownloadOptionsManagedToNative(managedObj, nativeObj, convParam);
	}

	/// <summary>
	/// Forwards to the schema download result converter above.
	/// </summary>
	internal static unsafe void SchemaDownloadResultToNative(ref Autodesk.Revit.Proxy.DB.SchemaDownloadResultProxy managedObj, SchemaDownloadResult** nativeObj, ManagedProxyToNativeParameter convParam)
	{
		SchemaDownloadResultManagedToNative(managedObj, nativeObj, convParam);
	}

	#endregion
}
