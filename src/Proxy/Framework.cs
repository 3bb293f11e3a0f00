using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>
/// How a managed to native converter treats a null proxy.
/// </summary>
internal enum ManagedProxyToNativeOption
{
	/// <summary>A null proxy is refused with ArgumentNullExceptionProxy.</summary>
	None = 0,
	/// <summary>A null proxy is written to native as null.</summary>
	AllowNull = 1
}

/// <summary>
/// Describes the argument that a managed to native converter fills.
/// </summary>
internal class ManagedProxyToNativeParameter
{
	internal string ArgName { get; }
	internal ManagedProxyToNativeOption Option { get; }

	/// <summary>
	/// Option defaults to None, so a null argument is refused unless AllowNull is passed.
	/// </summary>
	internal ManagedProxyToNativeParameter(   string argName, ManagedProxyToNativeOption option = ManagedProxyToNativeOption.None)
	{
		ArgName = argName;
		Option = option;
	}

	/// <summary>
	/// The message of the ArgumentNullExceptionProxy thrown when the argument is null.
	/// </summary>
	public override string ToString()
	{
		// For argName "bindings" this gives: The input argument "bindings" is null.
		return "The input argument \"" + ArgName + "\" is null.";
	}
}

/// <summary>
/// Base of the creators that bridge a managed external server to the native external service.
/// </summary>
internal abstract class InterfaceBridgeCreator
{
	/// <summary>
	/// Roots the managed server for the native bridge that forwards to it.
	/// </summary>
	internal GCHandle createBridge(   object managedServer)
	{
		// A normal handle keeps the server from being collected until the handle is freed. The
		// caller owns the handle and must free it.
		return GCHandle.Alloc(managedServer);
	}
}

/// <summary>
/// The bridge creators, by the managed server interface that each one bridges.
/// </summary>
internal static class MapOfBridgeCreators
{
	private static readonly Dictionary<Type, InterfaceBridgeCreator> s_creators = new Dictionary<Type, InterfaceBridgeCreator>();

	internal static void add(   Type serverInterface, InterfaceBridgeCreator creator)
	{
		// Locked because creators can register from any thread. The indexer lets a later creator
		// replace an earlier one instead of throwing on a duplicate key.
		lock (s_creators)
			s_creators[serverInterface] = creator;
	}

	/// <returns>The creator registered for the interface; throws if there is none.</returns>
	internal static InterfaceBridgeCreator getCreator(   Type serverInterface)
	{
		lock (s_creators)
			if (s_creators.TryGetValue(serverInterface, out InterfaceBridgeCreator creator))
				return creator;
		// Reached when create() of the matching creator has not run yet.
		throw new InvalidOperationException("No bridge creator is registered for " + serverInterface.Name + ".");
	}
}

namespace Autodesk.Revit.Proxy.Exceptions
{
/// <summary>
/// Identifies the native function that raised an exception.
/// </summary>
internal class FunctionIdProxy
{
	internal string File { get; }
	internal uint Line { get; }
	internal string Function { get; }

	internal FunctionIdProxy(   string file, uint line, string function)
	{
		File = file;
		Line = line;
		Function = function;
	}
}

internal class ArgumentNullExceptionProxy : ArgumentNullException
{
	internal FunctionIdProxy FunctionId { get; }

	/// <summary>
	/// The single string argument becomes ParamName, not Message.
	/// </summary>
	internal ArgumentNullExceptionProxy(   FunctionIdProxy functionId, string argName)
		: base(   argName  )
	{
		FunctionId = functionId;
	}

	internal ArgumentNullExceptionProxy(   FunctionIdProxy functionId, string argName, string message)
		: base(   argName, message  )
	{
		FunctionId = functionId;
	}
}

/// <summary>
/// Derives from InvalidOperationException, so handlers for that type also catch it.
/// </summary>
internal class InvalidObjectExceptionProxy : InvalidOperationException
{
	internal FunctionIdProxy FunctionId { get; }

	internal InvalidObjectExceptionProxy(   FunctionIdProxy functionId, string message)
		: base(   message  )
	{
		FunctionId = functionId;
	}
}
}

namespace Autodesk.Revit.Proxy.DB.ExternalService
{
/// <summary>
/// Data handed to an external server.
/// </summary>
internal interface IExternalDataBase
{
}

/// <summary>
/// Base of the managed wrappers of external servers implemented in native code.
/// </summary>
internal class IExternalServerNativeWrapper : IDisposable
{
	/// <summary>The native server this wrapper stands for; not owned.</summary>
	unsafe internal void* m_pNativeServer;

	protected    virtual unsafe void Dispose(   [MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		// Only forgets the pointer. The native server is not owned, so nothing is deleted.
		m_pNativeServer = null;
	}

	public void Dispose()
	{
		Dispose(true);
		System.GC.SuppressFinalize(this);
	}
}

/// <summary>
/// Identifies an external service.
/// </summary>
internal class ExternalServiceIdProxy
{
	internal Guid Guid { get; }

	internal ExternalServiceIdProxy(   Guid guid)
	{
		Guid = guid;
	}
}
}

namespace Autodesk.Revit.Proxy.DB
{
#region external server interfaces
internal interface ICloudExternalServerBase { }
internal interface ICloudModelUIServerBase { }
internal interface IEntitlementExternalServerBase { }
internal interface IExternalParameterServerBase { }
internal interface IForgeSchemaServerBase { }
internal interface IModelAccessValidationServerBase { }
#endregion
}
