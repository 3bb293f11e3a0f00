// Stand-in for the native Revit core, the host that loads this proxy layer; it is not part of the product.
// The core's functions that the proxies call: native memory, weak links, the hospice of discarded objects,
// and the constructors and destructors of the native objects that the proxies own.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Revit.Proxy.DB;

internal static unsafe partial class Module
{
	#region memory

	/// <summary>Every block that new_ gave and delete_ has not freed yet.</summary>
	private static readonly HashSet<IntPtr> s_liveBlocks = new HashSet<IntPtr>();

	/// <summary>Allocates a zeroed block of native memory.</summary>
	internal static void* new_(ulong size)
	{
		void* block = NativeMemory.AllocZeroed((nuint)size);
		lock (s_liveBlocks)
			s_liveBlocks.Add((IntPtr)block);
		return block;
	}

	internal static void delete_(void* block, ulong size)
	{
		if (block == null)
			return;
		validateNativeInstance(block);
		lock (s_liveBlocks)
			s_liveBlocks.Remove((IntPtr)block);
		NativeMemory.Free(block);
	}

	/// <summary>Lets null through; refuses a block that has already been freed.</summary>
	internal static void validateNativeInstance(void* instance)
	{
		lock (s_liveBlocks)
			if (instance != null && !s_liveBlocks.Contains((IntPtr)instance))
				throw new InvalidOperationException($"The native object at 0x{(ulong)instance:x} has been freed.");
	}

	internal static void validateManagedInstance(void* instance)
	{
		validateNativeInstance(instance);
	}

	#endregion

	#region weak links

	internal static ReferenceableClass* toReferenceable(ReferenceableClass* pObject)
	{
		return pObject;
	}

	/// <summary>Makes the link point at the client, which may be null.</summary>
	internal static void constructProxyLink(ProxyLink* link, ReferenceableClass* client)
	{
		lock (s_liveBlocks)
		{
			link->m_block = null;
			if (client == null)
				return;
			if (client->m_links == null)
			{
				client->m_links = (WeakLinkBlock*)new_((ulong)sizeof(WeakLinkBlock));
				client->m_links->m_client = client;
			}
			link->m_block = client->m_links;
			link->m_block->m_linkCount++;
		}
	}

	/// <returns>The linked object, or null once it has been destroyed.</returns>
	internal static ReferenceableClass* getProxyLinkClient(ProxyLink* link)
	{
		lock (s_liveBlocks)
			return link == null || link->m_block == null ? null : link->m_block->m_client;
	}

	/// <summary>Destroys a link; with flag 1 it also frees the link's memory.</summary>
	internal static void* deleteWeakPointer(void* link, uint flags)
	{
		lock (s_liveBlocks)
		{
			WeakLinkBlock* block = ((ProxyLink*)link)->m_block;
			if (block != null && --block->m_linkCount == 0 && block->m_client == null)
				delete_(block, (ulong)sizeof(WeakLinkBlock));
			if ((flags & 1) != 0)
				delete_(link, 8);
		}
		return link;
	}

	/// <summary>Called by the destructor of a referenceable object: its links now give null.</summary>
	private static void cutWeakLinks(ReferenceableClass* pObject)
	{
		lock (s_liveBlocks)
		{
			WeakLinkBlock* block = pObject->m_links;
			if (block == null)
				return;
			pObject->m_links = null;
			block->m_client = null;
			if (block->m_linkCount == 0)
				delete_(block, (ulong)sizeof(WeakLinkBlock));
		}
	}

	#endregion

	#region the hospice of discarded objects

	/// <summary>Set by the host; while it is null, finalized proxies do not park their objects.</summary>
	internal static DiscardedObjectsHospice* g_hospiceOfDiscardedObjects;

	/// <summary>Set by the host when it shuts down; finalized proxies then delete their objects.</summary>
	internal static bool g_isApplicationTerminating;

	internal static DiscardedObjectsHospice* get_g_hospiceOfDiscardedObjects() => g_hospiceOfDiscardedObjects;

	internal static DiscardedObjectsHospice* GetHospiceOfDiscardedObjects(DiscardedObjectsHospice* hospice) => hospice;

	internal static bool get_g_isApplicationTerminating() => g_isApplicationTerminating;

	private static void keep<T>(DiscardedObjectsHospice* hospice, T* pObject, delegate*<T*, void> destructor) where T : unmanaged
	{
		lock (s_liveBlocks)
		{
			HospiceEntry* entry = (HospiceEntry*)new_((ulong)sizeof(HospiceEntry));
			entry->m_object = pObject;
			entry->m_destructor = (delegate*<void*, void>)destructor;
			entry->m_next = hospice->m_first;
			hospice->m_first = entry;
			hospice->m_count++;
		}
	}

	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, ForgeSchemaClosure* p) => keep(h, p, &DeleteObjectAsForgeSchemaClosure);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, ParameterSelectionResult* p) => keep(h, p, &DeleteObjectAsParameterSelectionResult);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, ProjectParameterAccess* p) => keep(h, p, &DeleteObjectAsProjectParameterAccess);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, ParameterDownloadOptions* p) => keep(h, p, &DeleteObjectAsParameterDownloadOptions);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, FilteredWorksetIterator* p) => keep(h, p, &DeleteObjectAsFilteredWorksetIterator);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, FilteredWorksetIdIterator* p) => keep(h, p, &DeleteObjectAsFilteredWorksetIdIterator);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, FilteredWorksetCollector* p) => keep(h, p, &DeleteObjectAsFilteredWorksetCollector);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, WorksetFilter* p) => keep(h, p, &DeleteObjectAsWorksetFilter);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, TranslationUtility* p) => keep(h, p, &DeleteObjectAsTranslationUtility_OptionalSingle);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, EntitlementExternalServiceUtils* p) => keep(h, p, &DeleteObjectAsEntitlementExternalServiceUtils_OptionalSingle);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, AccountDownloadResult* p) => keep(h, p, &DeleteObjectAsAccountDownloadResult);
	internal static void AddDiscardedObject(DiscardedObjectsHospice* h, BindingsDownloadResult* p) => keep(h, p, &DeleteObjectAsBindingsDownloadResult);
	internal static void AddCloudProjectInfoOptionalSingleDiscardedObject(DiscardedObjectsHospice* h, Autodesk.Revit.CloudProjectInfo* p) => keep(h, p, &DeleteObjectAsCloudProjectInfo_OptionalSingle);

	/// <summary>Destroys and frees every object in the hospice; the host calls it on its own thread.</summary>
	internal static void DeleteDiscardedObjects(DiscardedObjectsHospice* hospice)
	{
		lock (s_liveBlocks)
		{
			while (hospice->m_first != null)
			{
				HospiceEntry* entry = hospice->m_first;
				hospice->m_first = entry->m_next;
				hospice->m_count--;
				entry->m_destructor(entry->m_object);
				delete_(entry->m_object, 0);
				delete_(entry, (ulong)sizeof(HospiceEntry));
			}
		}
	}

	#endregion

	#region destructors: each frees what its object holds and cuts the object's weak links

	internal static void DeleteObjectAsAString(AString* s)
	{
		delete_(s->m_chars, 0);
		s->m_chars = null;
	}

	private static void deleteStrings(AString* items, int count)
	{
		for (int i = 0; i < count; i++)
			DeleteObjectAsAString(&items[i]);
		delete_(items, 0);
	}

	internal static void DeleteObjectAsForgeSchemaClosure(ForgeSchemaClosure* p)
	{
		DeleteObjectAsAString(&p->m_typeId);
		DeleteObjectAsAString(&p->m_schema);
		DeleteObjectAsAString(&p->m_groupTypeId);
		deleteStrings(p->m_dependencies.m_keys, p->m_dependencies.m_count);
		deleteStrings(p->m_dependencies.m_values, p->m_dependencies.m_count);
		deleteStrings(p->m_bindings.m_items, p->m_bindings.m_count);
	}

	internal static void DeleteObjectAsParameterSelectionResult(ParameterSelectionResult* p) => delete_(p->m_closures.m_items, 0);

	internal static void DeleteObjectAsParameterDownloadOptions(ParameterDownloadOptions* p) => delete_(p->m_categories, 0);

	internal static void DeleteObjectAsAccountDownloadResult(AccountDownloadResult* p)
	{
		DeleteObjectAsAString(&p->m_message);
		DeleteObjectAsAString(&p->m_name);
	}

	internal static void DeleteObjectAsBindingsDownloadResult(BindingsDownloadResult* p) => DeleteObjectAsAString(&p->m_message);

	internal static void DeleteObjectAsProjectParameterAccess(ProjectParameterAccess* p) => cutWeakLinks(&p->m_referenceable);
	internal static void DeleteObjectAsFilteredWorksetCollector(FilteredWorksetCollector* p) => cutWeakLinks(&p->m_referenceable);
	internal static void DeleteObjectAsWorksetFilter(WorksetFilter* p) => cutWeakLinks(&p->m_referenceable);
	internal static void DeleteObjectAsTranslationUtility_OptionalSingle(TranslationUtility* p) => cutWeakLinks(&p->m_referenceable);
	internal static void DeleteObjectAsEntitlementExternalServiceUtils_OptionalSingle(EntitlementExternalServiceUtils* p) => cutWeakLinks(&p->m_referenceable);
	internal static void DeleteObjectAsCloudProjectInfo_OptionalSingle(Autodesk.Revit.CloudProjectInfo* p) => cutWeakLinks(&p->m_referenceable);

	// The iterators hold nothing of their own.
	internal static void DeleteObjectAsFilteredWorksetIterator(FilteredWorksetIterator* p) { }
	internal static void DeleteObjectAsFilteredWorksetIdIterator(FilteredWorksetIdIterator* p) { }

	#endregion

	#region constructors: each builds the object from the managed arguments and hands it to the caller

	private static T* construct<T>() where T : unmanaged => (T*)new_((ulong)sizeof(T));

	internal static WorksetKindFilter* createOwnedWorksetKindFilter(WorksetKindProxy worksetKind, bool inverted = false)
	{
		WorksetKindFilter* p = construct<WorksetKindFilter>();
		Module1.WorksetKindToNative(ref worksetKind, &p->m_kind, null);
		Module1.BoolToNative(ref inverted, &p->m_inverted, null);
		return p;
	}

	internal static ForgeSchemaClosure* createOwnedForgeSchemaClosure(string typeId, string schema, IDictionary<string, string> dependencies, IList<string> bindings, string groupTypeId, bool isInstance, bool isHidden)
	{
		ForgeSchemaClosure* p = construct<ForgeSchemaClosure>();
		Module1.StringToNative(ref typeId, &p->m_typeId, null);
		Module1.StringToNative(ref schema, &p->m_schema, null);
		Module1.StringMapToNative(ref dependencies, &p->m_dependencies, null);
		Module1.StringListToNative(ref bindings, &p->m_bindings, null);
		Module1.StringToNative(ref groupTypeId, &p->m_groupTypeId, null);
		Module1.BoolToNative(ref isInstance, &p->m_isInstance, null);
		Module1.BoolToNative(ref isHidden, &p->m_isHidden, null);
		return p;
	}

	internal static ParameterSelectionResult* createOwnedParameterSelectionResult(IList<ForgeSchemaClosureProxy> closures)
	{
		ParameterSelectionResult* p = construct<ParameterSelectionResult>();
		Module1.ForgeSchemaClosureListToNative(ref closures, &p->m_closures, null);
		return p;
	}

	internal static ParameterSelectionResult* createOwnedParameterSelectionResult() => construct<ParameterSelectionResult>();

	internal static ParameterDownloadOptions* createOwnedParameterDownloadOptions(ISet<ElementIdProxy> categories, bool isInstance, bool visible, ForgeTypeIdProxy groupTypeId)
	{
		ParameterDownloadOptions* p = construct<ParameterDownloadOptions>();
		p->m_categories = (ElementId*)new_((ulong)(categories.Count * sizeof(ElementId)));
		foreach (ElementIdProxy category in categories)
			p->m_categories[p->m_categoryCount++] = category.getNativeObjectAsElementId();
		Module1.BoolToNative(ref isInstance, &p->m_isInstance, null);
		Module1.BoolToNative(ref visible, &p->m_visible, null);
		Module1.ForgeTypeIdToNative(ref groupTypeId, &p->m_groupTypeId, null);
		return p;
	}

	internal static ParameterDownloadOptions* createOwnedParameterDownloadOptions() => construct<ParameterDownloadOptions>();

	internal static AccountDownloadResult* createOwnedAccountDownloadResult(string name)
	{
		AccountDownloadResult* p = construct<AccountDownloadResult>();
		Module1.StringToNative(ref name, &p->m_name, null);
		return p;
	}

	internal static AccountDownloadResult* createOwnedAccountDownloadResult(ParameterDownloadStatusProxy status, string message)
	{
		AccountDownloadResult* p = construct<AccountDownloadResult>();
		Module1.ParameterDownloadStatusToNative(ref status, &p->m_status, null);
		Module1.StringToNative(ref message, &p->m_message, null);
		return p;
	}

	internal static BindingsDownloadResult* createOwnedBindingsDownloadResult(ParameterDownloadOptionsProxy bindings)
	{
		BindingsDownloadResult* p = construct<BindingsDownloadResult>();
		Module1.ParameterDownloadOptionsToNative(ref bindings, &p->m_options, null);
		return p;
	}

	internal static BindingsDownloadResult* createOwnedBindingsDownloadResult(ParameterDownloadStatusProxy status, string message)
	{
		BindingsDownloadResult* p = construct<BindingsDownloadResult>();
		Module1.ParameterDownloadStatusToNative(ref status, &p->m_status, null);
		Module1.StringToNative(ref message, &p->m_message, null);
		return p;
	}

	#endregion
}
