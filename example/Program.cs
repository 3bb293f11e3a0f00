// Plays the native core's (the host's) part: builds native objects with the stand-in and drives the proxy layer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Revit.Proxy;
using Autodesk.Revit.Proxy.DB;
using Autodesk.Revit.Proxy.DB.ForgeDM;
using Autodesk.Revit.Proxy.Exceptions;

/// <summary>A managed external server that the core only knows through a native bridge.</summary>
internal class ManagedServer : IEntitlementExternalServerBase, ICloudModelUIServerBase { }

internal static unsafe class Program
{
	static T* New<T>() where T : unmanaged => (T*)Module.new_((ulong)sizeof(T));
	static void Section(string title) => Console.WriteLine("\n== " + title);
	static string Q(IEnumerable<string> items) => string.Join(", ", items.Select(s => "\"" + s + "\""));
	static string Str(AString* a) { string s = null; Module1.StringToManaged(a, ref s); return s; }

	static string Freed(void* p)
	{
		try { Module.validateNativeInstance(p); return "native object still alive"; }
		catch (InvalidOperationException e) { return "InvalidOperationException: " + e.Message; }
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static void DropOwnedProxy(string typeId, string schema, IDictionary<string, string> deps, IList<string> bindings, string group)
		=> _ = new ForgeSchemaClosureProxy(typeId, schema, deps, bindings, group, false, true);

	static int Main(string[] args)
	{
		WorksetKindProxy? kind = null; bool? inv = null; string typeId = null, schema = null, group = null;
		var deps = new Dictionary<string, string>(); var bindings = new List<string>(); var cats = new List<long>(); var strs = new List<string>();
		try
		{
			for (int i = 1; i < args.Length; i += 2)
				switch (args[i - 1])
				{
					case "--kind": kind = Enum.Parse<WorksetKindProxy>(args[i]); break;
					case "--inverted": inv = bool.Parse(args[i]); break;
					case "--type-id": typeId = args[i]; break;
					case "--schema": schema = args[i]; break;
					case "--group": group = args[i]; break;
					case "--dependency": string[] kv = args[i].Split('=', 2); deps[kv[0]] = kv.Length > 1 ? kv[1] : ""; break;
					case "--binding": bindings.Add(args[i]); break;
					case "--category": cats.Add(long.Parse(args[i])); break;
					case "--string": strs.Add(args[i]); break;
					default: throw new ArgumentException("unknown option " + args[i - 1]);
				}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException) { Console.Error.WriteLine(e.Message); kind = null; }
		if (kind == null || inv == null || typeId == null || schema == null || group == null || strs.Count == 0 || args.Length % 2 != 0)
			{ Console.Error.WriteLine("usage: Example --kind <WorksetKindProxy> --inverted <true|false> --type-id <s> --schema <s> --group <s> [--dependency <key=value>]... [--binding <s>]... [--category <long>]... --string <s> [--string <s>]..."); return 1; }
		WorksetKindProxy k = kind.Value; bool inverted = inv.Value;

		Section("0. Setup: the hospice of discarded objects");
		DiscardedObjectsHospice* hospice = (DiscardedObjectsHospice*)Module.new_((ulong)sizeof(DiscardedObjectsHospice)); Module.g_hospiceOfDiscardedObjects = hospice;
		Console.WriteLine($"hospice set: {Module.get_g_hospiceOfDiscardedObjects() == hospice}, m_count {hospice->m_count}");

		Section("1. Bridge creators");
		Module1.RegisterCloudExternalServerBridge(); Module1.RegisterCloudModelUIServerBridge(); Module1.RegisterEntitlementExternalServerBridge();
		Module1.RegisterExternalParameterServerBridge(); Module1.RegisterForgeSchemaServerBridge(); Module1.RegisterModelAccessValidationServerBridge();
		var h1 = New<BridgeCreators.ICloudExternalServerBridgeCreatorConstructor>(); var h2 = New<BridgeCreators.ICloudModelUIServerBridgeCreatorConstructor>();
		var h3 = New<BridgeCreators.IEntitlementExternalServerBridgeCreatorConstructor>(); var h4 = New<BridgeCreators.IExternalParameterServerBridgeCreatorConstructor>();
		var h5 = New<BridgeCreators.IForgeSchemaServerBridgeCreatorConstructor>(); var h6 = New<BridgeCreators.IModelAccessValidationServerBridgeCreatorConstructor>();
		Console.WriteLine($"Construct* return h: CloudExternal {Module1.ConstructCloudExternalServerBridgeCreator(h1) == h1}, CloudModelUI {Module1.ConstructCloudModelUIServerBridgeCreator(h2) == h2}, "
			+ $"Entitlement {Module1.ConstructEntitlementExternalServerBridgeCreator(h3) == h3}, ExternalParameter {Module1.ConstructExternalParameterServerBridgeCreator(h4) == h4}, "
			+ $"ForgeSchema {Module1.ConstructForgeSchemaServerBridgeCreator(h5) == h5}, ModelAccessValidation {Module1.ConstructModelAccessValidationServerBridgeCreator(h6) == h6}");
		foreach (Type t in new[] { typeof(ICloudExternalServerBase), typeof(ICloudModelUIServerBase), typeof(IEntitlementExternalServerBase),
			typeof(IExternalParameterServerBase), typeof(IForgeSchemaServerBase), typeof(IModelAccessValidationServerBase) })
			Console.WriteLine($"{t.Name} -> {MapOfBridgeCreators.getCreator(t).GetType().Name}");

		Section("2. Creator functions");
		WorksetKindFilter* pk = Module.createOwnedWorksetKindFilter(k, inverted);
		var kf = (WorksetKindFilterProxy)Module1.WorksetKindFilterProxy_WorksetKindFilter_Creator(pk, false);
		Console.WriteLine($"referenced {kf.GetType().Name}: IsValidObject {kf.IsValidObject}");
		Module.DeleteObjectAsWorksetFilter((WorksetFilter*)pk); Module.delete_(pk, 0);
		Console.WriteLine($"after the core destroys its native object: IsValidObject {kf.IsValidObject}"); kf.Dispose();
		WorksetKindFilter* pk2 = Module.createOwnedWorksetKindFilter(k, inverted);
		var of = (WorksetFilterProxy)Module1.WorksetFilterProxy_WorksetFilter_Creator((WorksetFilter*)pk2, true);
		Console.WriteLine($"owned {of.GetType().Name}: IsValidObject {of.IsValidObject}, same native {of.getNativeObjectAsWorksetFilter() == (WorksetFilter*)pk2}"); of.Dispose();
		Console.WriteLine($"disposed: IsValidObject {of.IsValidObject}; {Freed(pk2)}");

		Section("3. WorksetKindFilterProxy to native");
		WorksetFilterProxy wf = new WorksetKindFilterProxy(k, inverted);
		WorksetFilter* pwf = null; Module1.WorksetFilterToNative(ref wf, &pwf, null); WorksetKindProxy k3 = default; bool b3 = false;
		Module1.WorksetKindToManaged(&((WorksetKindFilter*)pwf)->m_kind, ref k3); Module1.BoolToManaged(&((WorksetKindFilter*)pwf)->m_inverted, ref b3);
		Console.WriteLine($"native WorksetKindFilter: kind {k3}, inverted {b3}"); wf.Dispose();

		Section("4. ForgeSchemaClosure and ParameterSelectionResult");
		var closure = new ForgeSchemaClosureProxy(typeId, schema, deps, bindings, group, true, false);
		var psrProxy = new ParameterSelectionResultProxy(new List<ForgeSchemaClosureProxy> { closure });
		ParameterSelectionResult* psr = null; Module1.ParameterSelectionResultToNative(ref psrProxy, &psr, null);
		ForgeSchemaClosure* fc = psr->m_closures.m_items[0];
		Console.WriteLine($"closures {psr->m_closures.m_count}, first is the closure's native object: {fc == closure.getNativeObjectAsForgeSchemaClosure()}");
		IDictionary<string, string> map = null; IList<string> list = null; bool isInstance = false, isHidden = false;
		Module1.StringMapToManaged(&fc->m_dependencies, ref map); Module1.StringListToManaged(&fc->m_bindings, ref list);
		Module1.BoolToManaged(&fc->m_isInstance, ref isInstance); Module1.BoolToManaged(&fc->m_isHidden, ref isHidden);
		Console.WriteLine($"typeId \"{Str(&fc->m_typeId)}\", schema \"{Str(&fc->m_schema)}\", group \"{Str(&fc->m_groupTypeId)}\", isInstance {isInstance}, isHidden {isHidden}");
		Console.WriteLine($"dependencies {Q(map.Select(p => p.Key + "=" + p.Value))}; bindings {Q(list)}");
		IList<ForgeSchemaClosureProxy> closures = new List<ForgeSchemaClosureProxy> { closure, closure };
		ForgeSchemaClosureListPointer cl = default; Module1.ForgeSchemaClosureListToNative(ref closures, &cl, null);
		Console.WriteLine($"ForgeSchemaClosureListToNative: count {cl.m_count}, items are the closure's native object: {cl.m_items[0] == fc && cl.m_items[1] == fc}");
		Module.delete_(cl.m_items, 0); psrProxy.Dispose();

		Section("5. Download options and results");
		ForgeTypeId* ftNative = New<ForgeTypeId>(); ForgeTypeIdProxy ft = null; Module1.ConvertForgeTypeIdToManaged(ftNative, ref ft);
		var options = new ParameterDownloadOptionsProxy(new HashSet<ElementIdProxy>(cats.Select(c => new ElementIdProxy(new ElementId { m_value = c }))), true, false, ft);
		ParameterDownloadOptions* po = null; Module1.ParameterDownloadOptionsToNative(ref options, &po, null);
		var nativeCats = new List<long>(); for (int i = 0; i < po->m_categoryCount; i++) nativeCats.Add(po->m_categories[i].m_value);
		Console.WriteLine($"native options: categories [{string.Join(", ", nativeCats)}], isInstance {po->m_isInstance}, visible {po->m_visible}, group is the ForgeTypeId: {po->m_groupTypeId == ftNative}");
		var acc = new AccountDownloadResultProxy(strs[0]); var accF = new AccountDownloadResultProxy(ParameterDownloadStatusProxy.Failure, "cannot download " + typeId);
		foreach (AccountDownloadResult* a in new[] { acc.getNativeObjectAsAccountDownloadResult(), accF.getNativeObjectAsAccountDownloadResult() })
			Console.WriteLine($"AccountDownloadResult: status {a->m_status}, message \"{Str(&a->m_message)}\", name \"{Str(&a->m_name)}\"");
		var bd = new BindingsDownloadResultProxy(options); var bdF = new BindingsDownloadResultProxy(ParameterDownloadStatusProxy.Cancelled, "bindings of " + group);
		foreach (BindingsDownloadResult* b in new[] { bd.getNativeObjectAsBindingsDownloadResult(), bdF.getNativeObjectAsBindingsDownloadResult() })
			Console.WriteLine($"BindingsDownloadResult: status {b->m_status}, message \"{Str(&b->m_message)}\", options are the options' native object: {b->m_options == po}");
		var st = ParameterDownloadStatusProxy.Success; Module1.ParameterDownloadStatusToNative(ref st, &accF.getNativeObjectAsAccountDownloadResult()->m_status, null);
		Console.WriteLine($"ParameterDownloadStatusToNative({st}) into the failed account result: status now {accF.getNativeObjectAsAccountDownloadResult()->m_status}");
		acc.Dispose(); accF.Dispose(); bd.Dispose(); bdF.Dispose(); options.Dispose();

		Section("6. The null rule");
		ModelPath* mpNative = New<ModelPath>(); ModelPath* mpOut = null;
		Module1.ModelPathManagedToNative(new ModelPathProxy(mpNative), &mpOut, new ManagedProxyToNativeParameter("path"));
		Console.WriteLine($"proxy: native pointer is the ModelPath: {mpOut == mpNative}");
		Module1.ModelPathManagedToNative(null, &mpOut, new ManagedProxyToNativeParameter("path", ManagedProxyToNativeOption.AllowNull));
		Console.WriteLine($"null with AllowNull: null written: {mpOut == null}");
		try { Module1.ModelPathManagedToNative(null, &mpOut, new ManagedProxyToNativeParameter("path")); Console.WriteLine("null without AllowNull: no exception"); }
		catch (ArgumentNullExceptionProxy e) { Console.WriteLine($"null without AllowNull: {e.GetType().Name}: {e.Message} [{e.FunctionId.Function}]"); }

		Section("7. Scalars both ways");
		foreach (string str in strs)
		{
			AString an = default; string back = null; string v = str;
			Module1.StringToNative(ref v, &an, null); Module1.StringToManaged(&an, ref back); Module.DeleteObjectAsAString(&an);
			Console.WriteLine($"string \"{str}\" -> native -> \"{back}\" (equal {back == str})");
		}
		Guid g = new Guid(MD5.HashData(Encoding.UTF8.GetBytes(typeId))), gb = default; GUIDvalue gv = default;
		Module1.GuidToNative(ref g, &gv, null); Module1.GuidToManaged(&gv, ref gb);
		Console.WriteLine($"Guid (MD5 of type id) {g} -> native -> {gb}");
		int n = cats.Count, nn = 0, nb = 0; Module1.IntToNative(ref n, &nn, null); Module1.IntToManaged(&nn, ref nb);
		Console.WriteLine($"int (category count) {n} -> native {nn} -> {nb}");
		bool bn = false, bb = false; Module1.BoolToNative(ref inverted, &bn, null); Module1.BoolToManaged(&bn, ref bb);
		Console.WriteLine($"bool {inverted} -> native {bn} -> {bb}");
		foreach (long c in cats)
		{
			ElementId e = new ElementId { m_value = c }; ElementIdProxy ep = null; Module1.ElementIdNativeToManaged(&e, ref ep);
			PartitionId pid = new PartitionId { m_id = (int)c }; WorksetIdProxy wid = null; Module1.WorksetIdToManaged(&pid, ref wid);
			Console.WriteLine($"ElementId {c} -> {ep.getNativeObjectAsElementId().m_value}; WorksetId {pid.m_id} -> IntegerValue {wid.IntegerValue}");
		}
		WorksetKind.Enum nk = default; WorksetKindProxy kb = default; Module1.WorksetKindToNative(ref k, &nk, null); Module1.WorksetKindToManaged(&nk, ref kb);
		Console.WriteLine($"WorksetKind {k} -> native {nk} ({(int)nk}) -> {kb}");
		var ds = ParameterDownloadStatusProxy.Failure; ParameterDownloadStatus nds = default; Module1.ParameterDownloadStatusToNative(ref ds, &nds, null);
		Console.WriteLine($"ParameterDownloadStatus {ds} -> native {nds} ({(int)nds})");

		Section("8. Collections both ways");
		IList<string> sl = strs, slb = null; StringPointer spn = default; Module1.StringListToNative(ref sl, &spn, null); Module1.StringListToManaged(&spn, ref slb);
		Console.WriteLine($"strings -> native count {spn.m_count} -> {Q(slb)}");
		IDictionary<string, string> dm = deps, dmb = null; crs.StringMapPointer smp = default; Module1.StringMapToNative(ref dm, &smp, null); Module1.StringMapToManaged(&smp, ref dmb);
		Console.WriteLine($"dependencies -> native count {smp.m_count} -> {Q(dmb.Select(p => p.Key + "=" + p.Value))}");
		int m = strs.Count;
		CloudHubListPointer hl = new CloudHubListPointer { m_count = m, m_items = (CloudHub**)Module.new_((ulong)(m * sizeof(CloudHub*))) }, hlb = default;
		CloudProjectListPointer pl = new CloudProjectListPointer { m_count = m, m_items = (CloudProject**)Module.new_((ulong)(m * sizeof(CloudProject*))) }, plb = default;
		ForgeTypeIdListPointer fl = new ForgeTypeIdListPointer { m_count = m, m_items = (ForgeTypeId**)Module.new_((ulong)(m * sizeof(ForgeTypeId*))) }, flb = default;
		for (int i = 0; i < m; i++) { hl.m_items[i] = New<CloudHub>(); pl.m_items[i] = New<CloudProject>(); fl.m_items[i] = New<ForgeTypeId>(); }
		IList<CloudHubProxy> hubs = null; Module1.CloudHubListToManaged(&hl, ref hubs); Module1.CloudHubListToNative(ref hubs, &hlb, null);
		IList<CloudProjectProxy> projects = null; Module1.CloudProjectListToManaged(&pl, ref projects); Module1.CloudProjectListToNative(ref projects, &plb, null);
		IList<ForgeTypeIdProxy> fts = null; Module1.ForgeTypeIdListToManaged(&fl, ref fts); Module1.ForgeTypeIdListToNative(ref fts, &flb, null);
		for (int i = 0; i < m; i++)
			Console.WriteLine($"item {i}: hub same native {hubs[i].getNativeObjectAsCloudHub() == hl.m_items[i]}/{hlb.m_items[i] == hl.m_items[i]}, "
				+ $"project {projects[i].getNativeObjectAsCloudProject() == pl.m_items[i]}/{plb.m_items[i] == pl.m_items[i]}, "
				+ $"ForgeTypeId {fts[i].getNativeObjectAsForgeTypeId() == fl.m_items[i]}/{flb.m_items[i] == fl.m_items[i]}");
		Console.WriteLine($"counts: hubs {hubs.Count} -> {hlb.m_count}, projects {projects.Count} -> {plb.m_count}, ForgeTypeIds {fts.Count} -> {flb.m_count}");
		WorksetIdCollectionPointer wic = new WorksetIdCollectionPointer { m_count = cats.Count, m_items = (PartitionId*)Module.new_((ulong)(cats.Count * sizeof(PartitionId))) };
		WorksetListNative wl = new WorksetListNative { m_count = cats.Count, m_items = (PartitionInterface**)Module.new_((ulong)(cats.Count * sizeof(PartitionInterface*))) };
		for (int i = 0; i < cats.Count; i++) { wic.m_items[i].m_id = (int)cats[i]; wl.m_items[i] = New<PartitionInterface>(); }
		ICollection<WorksetIdProxy> wids = null; Module1.WorksetIdCollectionToManaged(&wic, ref wids);
		Console.WriteLine($"WorksetIdCollection -> {wids.Count} ids [{string.Join(", ", wids.Select(w => w.IntegerValue))}]");
		IList<WorksetProxy> wsets = null; Module1.WorksetListToManaged(&wl, ref wsets);
		bool sameWs = wsets.Count == wl.m_count; for (int i = 0; i < wsets.Count; i++) sameWs &= wsets[i].getNativeObjectAsPartitionInterface() == wl.m_items[i];
		Console.WriteLine($"WorksetList -> {wsets.Count} worksets, same natives {sameWs}");

		Section("9. Native objects referenced by the core");
		var ppa = New<ProjectParameterAccess>(); ProjectParameterAccessProxy ppaP = null; ProjectParameterAccess* ppaB = null;
		Module1.ProjectParameterAccessToManaged(ppa, ref ppaP); Module1.ProjectParameterAccessToNative(ref ppaP, &ppaB, null);
		Console.WriteLine($"ProjectParameterAccess: same native {ppaB == ppa}, IsValidObject {ppaP.IsValidObject}");
		var fwc = New<FilteredWorksetCollector>(); FilteredWorksetCollectorProxy fwcP = null; Module1.FilteredWorksetCollectorToManaged(fwc, ref fwcP);
		Console.WriteLine($"FilteredWorksetCollector: same native {fwcP.getNativeObjectAsFilteredWorksetCollector() == fwc}, IsValidObject {fwcP.IsValidObject}");
		var cpi = New<Autodesk.Revit.CloudProjectInfo>(); CloudProjectInfoProxy cpiP = null; Autodesk.Revit.CloudProjectInfo* cpiB = null;
		Module1.CloudProjectInfoToManaged(cpi, ref cpiP); Module1.CloudProjectInfoToNative(ref cpiP, &cpiB, null);
		Console.WriteLine($"CloudProjectInfo: same native {cpiB == cpi}, IsValidObject {cpiP.IsValidObject}");
		var doc = New<ADocument>(); DocumentProxy docP = null; ADocument* docB = null; Module1.DocumentToManaged(doc, ref docP); Module1.DocumentToNative(ref docP, &docB, null);
		ModelPathProxy mpP = null; ModelPath* mpB = null; Module1.ModelPathToManaged(mpNative, ref mpP); Module1.ModelPathToNative(ref mpP, &mpB, null);
		CloudHubProxy hubP = null; CloudHub* hubB = null; Module1.ConvertCloudHubToManaged(hl.m_items[0], ref hubP); Module1.CloudHubManagedToNative(hubP, &hubB, null);
		CloudProjectProxy prjP = null; CloudProject* prjB = null; Module1.ConvertCloudProjectToManaged(pl.m_items[0], ref prjP); Module1.CloudProjectManagedToNative(prjP, &prjB, null);
		ForgeTypeIdProxy ftP = null; ForgeTypeId* ftB = null; Module1.ForgeTypeIdToManaged(ftNative, ref ftP); Module1.ForgeTypeIdToNative(ref ftP, &ftB, null);
		Console.WriteLine($"Document same native {docB == doc}, ModelPath {mpB == mpNative}, CloudHub {hubB == hl.m_items[0]}, CloudProject {prjB == pl.m_items[0]}, ForgeTypeId {ftB == ftNative}");
		var idIt = New<FilteredWorksetIdIterator>(); FilteredWorksetIdIteratorProxy idItP = null; Module1.FilteredWorksetIdIteratorToManaged(idIt, ref idItP);
		bool same = idItP.getNativeObjectAsFilteredWorksetIdIterator() == idIt; idItP.Dispose();
		Console.WriteLine($"FilteredWorksetIdIterator: same native {same}; disposed (owned): {Freed(idIt)}");
		var it = New<FilteredWorksetIterator>(); FilteredWorksetIteratorProxy itP = null; Module1.FilteredWorksetIteratorToManaged(it, ref itP);
		same = itP.getNativeObjectAsFilteredWorksetIterator() == it; itP.Dispose();
		Console.WriteLine($"FilteredWorksetIterator: same native {same}; disposed (owned): {Freed(it)}");
		WorksetProxy wsP = null; Module1.WorksetToManaged(wl.m_items[0], ref wsP);
		Console.WriteLine($"Workset: same native {wsP != null && wsP.getNativeObjectAsPartitionInterface() == wl.m_items[0]}");

		Section("10. External servers");
		var ens = New<IEntitlementExternalServer>(); IEntitlementExternalServerBase em = null; OwnerTagPointer ot = default, ot2 = default;
		Module1.EntitlementServerToManaged(ens, ref em); Module1.EntitlementServerToNative(ref em, &ot, null);
		Console.WriteLine($"native entitlement server -> {em.GetType().Name} -> owner gets the same native server: {ot.m_server == ens}");
		var server = new ManagedServer(); IEntitlementExternalServerBase emine = server; Module1.EntitlementServerToNative(ref emine, &ot2, null);
		Console.WriteLine($"managed {server.GetType().Name} -> owner gets a new bridge {ot2.m_server != null && ot2.m_server != ens}, m_bridgedServer.Target is it: {ReferenceEquals(ot2.m_server->m_bridgedServer.Target, server)}");
		ot2.m_server->m_bridgedServer.Free(); Module.delete_(ot2.m_server, 0);
		var uis = New<ICloudModelUIServer>(); ICloudModelUIServerBase um = null; ServiceOwnerTagPointer so = default, so2 = default;
		Module1.CloudModelUIServerToManaged(uis, ref um); Module1.CloudModelUIServerToNative(ref um, &so, null);
		Console.WriteLine($"native cloud model UI server -> {um.GetType().Name} -> owner gets the same native server: {so.m_server == uis}");
		ICloudModelUIServerBase umine = server; Module1.CloudModelUIServerToNative(ref umine, &so2, null);
		Console.WriteLine($"managed {server.GetType().Name} -> owner gets a new bridge {so2.m_server != null && so2.m_server != uis}, m_bridgedServer.Target is it: {ReferenceEquals(so2.m_server->m_bridgedServer.Target, server)}");
		so2.m_server->m_bridgedServer.Free(); Module.delete_(so2.m_server, 0);

		Section("11. Lifetime");
		ForgeSchemaClosure* fcp = closure.getNativeObjectAsForgeSchemaClosure(); closure.Dispose();
		Console.WriteLine($"owned ForgeSchemaClosureProxy disposed: {Freed(fcp)}");
		try { ForgeSchemaClosure* x = null; Module1.ForgeSchemaClosureManagedToNative(closure, &x, null); Console.WriteLine("disposed proxy used: no exception"); }
		catch (InvalidObjectExceptionProxy e) { Console.WriteLine($"disposed proxy used: {e.GetType().Name}: {e.Message}"); }
		Module.DeleteObjectAsFilteredWorksetCollector(fwc); Module.delete_(fwc, 0);
		Console.WriteLine($"referenced FilteredWorksetCollectorProxy after the core destroys its collector: IsValidObject {fwcP.IsValidObject}");
		try { fwcP.getNativeObjectAsFilteredWorksetCollector(); Console.WriteLine("used: no exception"); }
		catch (InvalidObjectExceptionProxy e) { Console.WriteLine($"used: {e.GetType().Name}: {e.Message}"); }
		DropOwnedProxy(typeId, schema, deps, bindings, group); GC.Collect(); GC.WaitForPendingFinalizers();
		Console.WriteLine($"undisposed owned proxy dropped and finalized: hospice m_count {hospice->m_count}");
		Module.DeleteDiscardedObjects(hospice); Console.WriteLine($"after Module.DeleteDiscardedObjects: hospice m_count {hospice->m_count}");
		return 0;
	}
}
