// Plays the native core's (the host's) part: hands the layer's objects, built from the command line, to native.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ForgeDM;
using static System.Console;

/// <summary>A managed external server that the core only knows through a native bridge.</summary>
internal class ManagedServer : IEntitlementExternalServerBase { }

internal static unsafe class Program
{
	/// <summary>
	/// Printed after any parse error; the items in brackets are optional, and those followed by
	/// "..." may be given more than once.
	/// </summary>
	const string Usage = "usage: Example --kind <WorksetKindProxy> --inverted <true|false> --type-id <s> --schema <s> --group <s> [--dependency <key=value>]... [--binding <s>]... [--category <long>]...";

	/// <summary>
	/// Asks Module.new_ for sizeof(T) bytes and casts the returned address to T*; the unmanaged
	/// constraint is what makes sizeof(T) legal here.
	/// </summary>
	static T* New<T>() where T : unmanaged => (T*)Module.new_((ulong)sizeof(T));

	static void Section(string title) => WriteLine("\n== " + title);

	/// <summary>
	/// StringToManaged writes the converted text into s through the ref argument, so the initial
	/// null is only a placeholder.
	/// </summary>
	static string Str(AString* a)
	{
		string s = null;
		Module1.StringToManaged(a, ref s);
		return s;
	}

	/// <summary>
	/// Catching every exception lets the demo report each refusal and carry on; p only receives the
	/// output and is never read.
	/// </summary>
	static void HandOver(string what, ForgeSchemaClosureProxy closure, ManagedProxyToNativeParameter convParam)
	{
		ForgeSchemaClosure* p = null;
		try
		{
			Module1.ForgeSchemaClosureManagedToNative(closure, &p, convParam);
			WriteLine(what + ": accepted");
		}
		catch (Exception e)
		{
			WriteLine($"{what}: {e.GetType().Name}: {e.Message}");
		}
	}

	/// <summary>
	/// NoInlining keeps the new object in Drop's own frame, so no reference to it survives in Main
	/// and the later GC.Collect can finalize it.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	static void Drop(Func<object> create) => create();

	static int Main(string[] args)
	{
		var options = new Dictionary<string, string>();
		var deps = new Dictionary<string, string>();
		var bindings = new List<string>();
		var categories = new HashSet<ElementIdProxy>();
		WorksetKindProxy kind;
		bool inverted;
		string typeId, schema, group;
		try
		{
			// Options come in name/value pairs, so an odd count means the last name has no value,
			// as with "--kind UserWorkset --inverted".
			if (args.Length % 2 != 0)
				throw new ArgumentException("option " + args[^1] + " has no value");
			for (int i = 0; i < args.Length; i += 2)
			{
				// Splits at the first '=' only: "a=b=c" gives key "a" and value "b=c", and "a"
				// alone gives one element, which becomes an empty value.
				string[] kv = args[i + 1].Split('=', 2);
				switch (args[i])
				{
					case "--dependency":
						// A repeated dependency key replaces the earlier value.
						deps[kv[0]] = kv.Length > 1 ? kv[1] : "";
						break;
					case "--binding":
						bindings.Add(args[i + 1]);
						break;
					case "--category":
						// long.Parse throws FormatException or OverflowException for bad text,
						// both handled below; each option adds a new proxy, so a repeated id is
						// stored twice.
						categories.Add(new ElementIdProxy(new ElementId { m_value = long.Parse(args[i + 1]) }));
						break;
					case "--kind": case "--inverted": case "--type-id": case "--schema": case "--group":
						// These options take one value each; if one is repeated, the last value
						// wins.
						options[args[i]] = args[i + 1];
						break;
					default:
						throw new ArgumentException("unknown option " + args[i]);
				}
			}
			// A missing required option throws KeyNotFoundException and bad text throws
			// ArgumentException or FormatException; the filter below prints the message and usage
			// and returns 1.
			kind = Enum.Parse<WorksetKindProxy>(options["--kind"]);
			inverted = bool.Parse(options["--inverted"]);
			typeId = options["--type-id"];
			schema = options["--schema"];
			group = options["--group"];
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException || e is KeyNotFoundException)
		{
			Error.WriteLine(e.Message);
			Error.WriteLine(Usage);
			return 1;
		}

		// The hospice is installed globally before any proxy exists, so the undropped proxy
		// finalized in the last section has somewhere to be placed; its m_count is read at the
		// end.
		var hospice = New<DiscardedObjectsHospice>();
		Module.g_hospiceOfDiscardedObjects = hospice;

		Section("Bridge creators");
		Module1.RegisterCloudExternalServerBridge();
		Module1.RegisterCloudModelUIServerBridge();
		Module1.RegisterEntitlementExternalServerBridge();
		Module1.RegisterExternalParameterServerBridge();
		Module1.RegisterForgeSchemaServerBridge();
		Module1.RegisterModelAccessValidationServerBridge();
		// After each bridge is registered, its creator is constructed in native memory; the loop
		// then asks MapOfBridgeCreators for the creator of each server interface and prints its
		// type.
		Module1.ConstructCloudExternalServerBridgeCreator(New<BridgeCreators.ICloudExternalServerBridgeCreatorConstructor>());
		Module1.ConstructCloudModelUIServerBridgeCreator(New<BridgeCreators.ICloudModelUIServerBridgeCreatorConstructor>());
		Module1.ConstructEntitlementExternalServerBridgeCreator(New<BridgeCreators.IEntitlementExternalServerBridgeCreatorConstructor>());
		Module1.ConstructExternalParameterServerBridgeCreator(New<BridgeCreators.IExternalParameterServerBridgeCreatorConstructor>());
		Module1.ConstructForgeSchemaServerBridgeCreator(New<BridgeCreators.IForgeSchemaServerBridgeCreatorConstructor>());
		Module1.ConstructModelAccessValidationServerBridgeCreator(New<BridgeCreators.IModelAccessValidationServerBridgeCreatorConstructor>());
		foreach (Type t in new[] { typeof(ICloudExternalServerBase), typeof(ICloudModelUIServerBase), typeof(IEntitlementExternalServerBase), typeof(IExternalParameterServerBase), typeof(IForgeSchemaServerBase), typeof(IModelAccessValidationServerBase) })
			WriteLine($"{t.Name} -> {MapOfBridgeCreators.getCreator(t).GetType().Name}");

		Section("A workset-kind filter");
		WorksetFilterProxy filter = new WorksetKindFilterProxy(kind, inverted);
		WorksetFilter* nativeFilter = null;
		Module1.WorksetFilterToNative(ref filter, &nativeFilter, null);
		// The cast is valid because the proxy converted above is a WorksetKindFilterProxy.
		var kf = (WorksetKindFilter*)nativeFilter;
		WriteLine($"native filter: kind {kf->m_kind}, inverted {kf->m_inverted}");
		filter.Dispose();

		Section("A schema closure in a parameter-selection result");
		var closure = new ForgeSchemaClosureProxy(typeId, schema, deps, bindings, group, true, false);
		var result = new ParameterSelectionResultProxy(new List<ForgeSchemaClosureProxy> { closure });
		ParameterSelectionResult* nativeResult = null;
		Module1.ParameterSelectionResultToNative(ref result, &nativeResult, null);
		// The result holds exactly one closure, so index 0 is the one built above.
		ForgeSchemaClosure* fc = nativeResult->m_closures.m_items[0];
		IDictionary<string, string> nativeDeps = null;
		IList<string> nativeBindings = null;
		// Converting the native map and list back to managed shows that dependencies and bindings
		// crossed intact.
		Module1.StringMapToManaged(&fc->m_dependencies, ref nativeDeps);
		Module1.StringListToManaged(&fc->m_bindings, ref nativeBindings);
		WriteLine($"closures {nativeResult->m_closures.m_count}, the first: typeId \"{Str(&fc->m_typeId)}\", schema \"{Str(&fc->m_schema)}\", group \"{Str(&fc->m_groupTypeId)}\", isInstance {fc->m_isInstance}, isHidden {fc->m_isHidden}");
		WriteLine($"dependencies [{string.Join(", ", nativeDeps.Select(p => p.Key + "=" + p.Value))}], bindings [{string.Join(", ", nativeBindings)}]");
		// Only the result is disposed here; the closure is still used for the refusal tests and
		// disposed there.
		result.Dispose();

		Section("Download options and results");
		var downloadOptions = new ParameterDownloadOptionsProxy(categories, true, false, null);
		ParameterDownloadOptions* po = null;
		Module1.ParameterDownloadOptionsToNative(ref downloadOptions, &po, null);
		ElementId* nativeCategories = po->m_categories;
		// m_categoryCount gives how many ElementId entries the native m_categories array holds; a
		// duplicated --category id shows up twice.
		WriteLine($"native categories [{string.Join(", ", Enumerable.Range(0, po->m_categoryCount).Select(i => nativeCategories[i].m_value))}]");
		var account = new AccountDownloadResultProxy(ParameterDownloadStatusProxy.Failure, "cannot download " + typeId);
		AccountDownloadResult* a = account.getNativeObjectAsAccountDownloadResult();
		WriteLine($"native account result: status {a->m_status}, message \"{Str(&a->m_message)}\"");
		var bindingsResult = new BindingsDownloadResultProxy(downloadOptions);
		BindingsDownloadResult* b = bindingsResult.getNativeObjectAsBindingsDownloadResult();
		// Compares pointers, showing whether the native bindings result refers to the same native
		// options object as po.
		WriteLine($"native bindings result: status {b->m_status}, message \"{Str(&b->m_message)}\", holds the options: {b->m_options == po}");
		// The results are disposed before the options that the bindings result was built from.
		account.Dispose();
		bindingsResult.Dispose();
		downloadOptions.Dispose();

		Section("A managed server handed to native");
		IEntitlementExternalServerBase server = new ManagedServer();
		OwnerTagPointer owner = default;
		Module1.EntitlementServerToNative(ref server, &owner, null);
		// Compares the managed object held by the native bridge's handle with the original server
		// by reference.
		WriteLine($"native bridge holds the {server.GetType().Name}: {ReferenceEquals(owner.m_server->m_bridgedServer.Target, server)}");

		Section("Mistakes the layer refuses");
		// A null closure with a named conversion parameter, then a disposed closure with none;
		// HandOver prints how the layer responds to each.
		HandOver("a null closure", null, new ManagedProxyToNativeParameter("closure"));
		closure.Dispose();
		HandOver("a disposed closure", closure, null);

		Section("An undisposed owned proxy dropped");
		Drop(() => new ForgeSchemaClosureProxy(typeId, schema, deps, bindings, group, false, true));
		// The collection makes the dropped proxy unreachable and waiting for finalizers runs its
		// finalizer before m_count is read; DeleteDiscardedObjects then processes what the hospice
		// holds.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		WriteLine($"finalized and parked in the hospice: m_count {hospice->m_count}");
		Module.DeleteDiscardedObjects(hospice);
		WriteLine($"after Module.DeleteDiscardedObjects: m_count {hospice->m_count}");
		return 0;
	}
}
