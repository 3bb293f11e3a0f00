// Stand-in for the native Revit core, the host that loads this proxy layer; it is not part of the product.
// These are the native types that the proxies and converters handle, as plain unmanaged structs. A type has
// fields only where some code reads or writes them. Objects that the core owns and hands over by pointer
// (hubs, projects, documents, ...) hold nothing here; containers hold a count and their items.
using System.Runtime.InteropServices;

#region values

/// <summary>A native string: UTF-16 characters, null-terminated; null chars read as the empty string.</summary>
internal unsafe struct AString { internal char* m_chars; }

internal unsafe struct GUIDvalue { internal fixed byte m_bytes[16]; }

internal struct ElementId { internal long m_value; }

/// <summary>The id of a workset.</summary>
internal struct PartitionId { internal int m_id; }

internal struct ExternalServiceId { internal GUIDvalue m_guid; }

internal static class WorksetKind
{
	internal enum Enum { UserWorkset = 0, FamilyWorkset = 1, StandardWorkset = 2, ViewWorkset = 3, OtherWorkset = 4 }
}

internal enum ParameterDownloadStatus { Success = 0, Failure = 1, Cancelled = 2 }

#endregion

#region weak links

/// <summary>The weak-link header at the start of every object that a proxy can reference weakly.</summary>
internal unsafe struct ReferenceableClass { internal WeakLinkBlock* m_links; }

/// <summary>Shared by an object and the links to it; it outlives the object while links remain.</summary>
internal unsafe struct WeakLinkBlock
{
	internal ReferenceableClass* m_client;
	internal int m_linkCount;
}

/// <summary>The 8 bytes of every weak link below.</summary>
internal unsafe struct ProxyLink { internal WeakLinkBlock* m_block; }

internal struct WeakPointerLink { }
internal struct WorksetFilterLink { }
internal struct ProjectParameterLink { }

namespace Autodesk.Revit
{
internal struct CloudProjectInfoHandle { }
internal struct EntitlementUtilsHandle { }
internal struct TranslationUtilityHandle { }
internal struct CloudProjectInfo { internal ReferenceableClass m_referenceable; }
}

internal struct WorksetFilter { internal ReferenceableClass m_referenceable; }
internal struct FilteredWorksetCollector { internal ReferenceableClass m_referenceable; }
internal struct ProjectParameterAccess { internal ReferenceableClass m_referenceable; }
internal struct EntitlementExternalServiceUtils { internal ReferenceableClass m_referenceable; }
internal struct TranslationUtility { internal ReferenceableClass m_referenceable; }

#endregion

#region objects

internal struct WorksetKindFilter
{
	internal WorksetFilter m_base;
	internal WorksetKind.Enum m_kind;
	internal bool m_inverted;
}

internal struct ForgeSchemaClosure
{
	internal AString m_typeId;
	internal AString m_schema;
	internal crs.StringMapPointer m_dependencies;
	internal StringPointer m_bindings;
	internal AString m_groupTypeId;
	internal bool m_isInstance;
	internal bool m_isHidden;
}

/// <summary>Holds the closures it was built from; they stay owned by their proxies.</summary>
internal struct ParameterSelectionResult { internal ForgeSchemaClosureListPointer m_closures; }

internal unsafe struct ParameterDownloadOptions
{
	internal int m_categoryCount;
	internal ElementId* m_categories;
	internal bool m_isInstance;
	internal bool m_visible;
	internal ForgeTypeId* m_groupTypeId;
}

internal struct AccountDownloadResult
{
	internal ParameterDownloadStatus m_status;
	internal AString m_message;
	internal AString m_name;
}

internal unsafe struct BindingsDownloadResult
{
	internal ParameterDownloadStatus m_status;
	internal AString m_message;
	internal ParameterDownloadOptions* m_options;
}

internal struct CloudHub { }
internal struct CloudProject { }
internal struct ModelPath { }
internal struct ForgeTypeId { }
internal struct ADocument { }
internal struct ParamDef { }
internal struct SchemaDownloadResult { }
/// <summary>A workset.</summary>
internal struct PartitionInterface { }
internal struct FilteredWorksetIterator { }
internal struct FilteredWorksetIdIterator { }

#endregion

#region containers

internal unsafe struct StringPointer
{
	internal int m_count;
	internal AString* m_items;
}

namespace crs
{
internal unsafe struct StringMapPointer
{
	internal int m_count;
	internal AString* m_keys;
	internal AString* m_values;
}
}

internal unsafe struct CloudHubListPointer
{
	internal int m_count;
	internal CloudHub** m_items;
}

internal unsafe struct CloudProjectListPointer
{
	internal int m_count;
	internal CloudProject** m_items;
}

internal unsafe struct ForgeSchemaClosureListPointer
{
	internal int m_count;
	internal ForgeSchemaClosure** m_items;
}

internal unsafe struct ForgeTypeIdListPointer
{
	internal int m_count;
	internal ForgeTypeId** m_items;
}

internal unsafe struct WorksetIdCollectionPointer
{
	internal int m_count;
	internal PartitionId* m_items;
}

internal unsafe struct WorksetListNative
{
	internal int m_count;
	internal PartitionInterface** m_items;
}

#endregion

#region external servers

/// <summary>A native entitlement server; a bridge to a managed server roots it in m_bridgedServer.</summary>
internal struct IEntitlementExternalServer { internal GCHandle m_bridgedServer; }

/// <summary>A native cloud model UI server; a bridge to a managed server roots it in m_bridgedServer.</summary>
internal struct ICloudModelUIServer { internal GCHandle m_bridgedServer; }

/// <summary>Takes ownership of the entitlement server it is given.</summary>
internal unsafe struct OwnerTagPointer { internal IEntitlementExternalServer* m_server; }

/// <summary>Takes ownership of the cloud model UI server it is given.</summary>
internal unsafe struct ServiceOwnerTagPointer { internal ICloudModelUIServer* m_server; }

namespace BridgeCreators
{
internal struct ICloudExternalServerBridgeCreatorConstructor { }
internal struct ICloudModelUIServerBridgeCreatorConstructor { }
internal struct IEntitlementExternalServerBridgeCreatorConstructor { }
internal struct IExternalParameterServerBridgeCreatorConstructor { }
internal struct IForgeSchemaServerBridgeCreatorConstructor { }
internal struct IModelAccessValidationServerBridgeCreatorConstructor { }
}

#endregion

#region converter tags and the hospice

internal struct _api_proxytype_tag_owner { }
internal struct _api_proxytype_tag_set { }
internal struct _api_proxytype_tag_arr { }
internal struct _api_proxytype_tag_map { }

/// <summary>Keeps the objects of finalized proxies until the core deletes them on its own thread.</summary>
internal unsafe struct DiscardedObjectsHospice
{
	internal HospiceEntry* m_first;
	internal int m_count;
}

internal unsafe struct HospiceEntry
{
	internal void* m_object;
	internal delegate*<void*, void> m_destructor;
	internal HospiceEntry* m_next;
}

#endregion
