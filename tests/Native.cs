using System;
using Xunit;

// The tests share the host's globals (the hospice, the terminating flag, the bridge creators).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PersistenceDBAPI.Tests
{
/// <summary>What the tests do as the native core: allocate native objects and look at them.</summary>
internal static unsafe class Native
{
	internal static T* New<T>() where T : unmanaged => (T*)Module.new_((ulong)sizeof(T));

	/// <summary>
	/// Allocates count pointer slots: for example, 3 pointers of 8 bytes each come to 24 bytes.
	/// </summary>
	internal static T** NewArray<T>(int count) where T : unmanaged => (T**)Module.new_((ulong)(count * sizeof(T*)));

	/// <summary>
	/// validateNativeInstance throws InvalidOperationException for a pointer the host no longer
	/// tracks.
	/// </summary>
	internal static bool IsFreed(void* p)
	{
		try { Module.validateNativeInstance(p); return false; }
		catch (InvalidOperationException) { return true; }
	}

	internal static string Read(AString* s)
	{
		string value = null;
		Module1.StringToManaged(s, ref value);
		return value;
	}

	internal static void CollectGarbage()
	{
		GC.Collect();
		// The second collection reclaims what the finalizers released during the first pass.
		GC.WaitForPendingFinalizers();
		GC.Collect();
	}
}
}
