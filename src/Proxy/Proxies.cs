/*
 * Wraps native values and pointers for the managed layer. The two enums repeat native numeric
 * values, ElementIdProxy and WorksetIdProxy hold plain values, and each other class stores one
 * native pointer from its constructor and returns it unchanged from its getNativeObjectAs
 * accessor. None of these wrappers allocates, frees or checks its pointer, so the pointer's
 * lifetime stays with whoever passed it in.
 */
using System;

namespace Autodesk.Revit.Proxy.DB
{
#region values

/// <summary>
/// The kind of a workset; the values are those of the native WorksetKind::Enum.
/// </summary>
internal enum WorksetKindProxy
{
	/// <summary>
	/// The numbers must match the native enum, because only the number crosses to native;
	/// Enum.Parse in Program also accepts them, so "--kind 3" gives ViewWorkset.
	/// </summary>
	UserWorkset = 0,
	FamilyWorkset = 1,
	StandardWorkset = 2,
	ViewWorkset = 3,
	OtherWorkset = 4
}

/// <summary>
/// The status of a parameter download; the values are those of the native ParameterDownloadStatus.
/// </summary>
internal enum ParameterDownloadStatusProxy
{
	/// <summary>
	/// The numbers must match the native status values; Program builds a Failure result and prints
	/// the status as it reads on the native side.
	/// </summary>
	Success = 0,
	Failure = 1,
	Cancelled = 2
}

internal class ElementIdProxy
{
	/// <summary>
	/// ElementId is an unmanaged struct, so it is held by value and the getter returns a copy; the
	/// class does not override Equals, so two proxies holding the same id are still unequal in a
	/// HashSet.
	/// </summary>
	private readonly ElementId m_id;

	internal ElementIdProxy(   ElementId id)
	{
		m_id = id;
	}

	internal ElementId getNativeObjectAsElementId()
	{
		return m_id;
	}
}

internal class WorksetIdProxy
{
	/// <summary>
	/// Set once in the constructor; no range check is made.
	/// </summary>
	internal int IntegerValue { get; }

	internal WorksetIdProxy(   int id)
	{
		IntegerValue = id;
	}
}

#endregion

#region references to native objects owned by the core

internal class ModelPathProxy
{
	/// <summary>
	/// Stored as given, which may be null; no accessor dereferences it, so a null pointer only
	/// fails in the code that uses the result.
	/// </summary>
	unsafe private readonly ModelPath* m_pObject;

	unsafe internal ModelPathProxy(   ModelPath* @object)
	{
		m_pObject = @object;
	}

	unsafe internal ModelPath* getNativeObjectAsModelPath()
	{
		return m_pObject;
	}
}

internal class ForgeTypeIdProxy
{
	unsafe private readonly ForgeTypeId* m_pObject;

	unsafe internal ForgeTypeIdProxy(   ForgeTypeId* @object)
	{
		m_pObject = @object;
	}

	unsafe internal ForgeTypeId* getNativeObjectAsForgeTypeId()
	{
		return m_pObject;
	}
}

internal class SchemaDownloadResultProxy
{
	unsafe private readonly SchemaDownloadResult* m_pObject;

	unsafe internal SchemaDownloadResultProxy(   SchemaDownloadResult* @object)
	{
		m_pObject = @object;
	}

	unsafe internal SchemaDownloadResult* getNativeObjectAsSchemaDownloadResult()
	{
		return m_pObject;
	}
}

internal class InternalDefinitionProxy
{
	unsafe private readonly ParamDef* m_pObject;

	unsafe internal InternalDefinitionProxy(   ParamDef* @object)
	{
		m_pObject = @object;
	}

	unsafe internal ParamDef* getNativeObjectAsParamDef()
	{
		return m_pObject;
	}
}

internal class DocumentProxy
{
	unsafe private readonly ADocument* m_pObject;

	unsafe internal DocumentProxy(   ADocument* @object)
	{
		m_pObject = @object;
	}

	unsafe internal ADocument* getNativeObjectAsADocument()
	{
		return m_pObject;
	}
}

internal class WorksetProxy
{
	unsafe private readonly PartitionInterface* m_pObject;

	unsafe internal WorksetProxy(   PartitionInterface* @object)
	{
		m_pObject = @object;
	}

	unsafe internal PartitionInterface* getNativeObjectAsPartitionInterface()
	{
		return m_pObject;
	}
}

#endregion
}

namespace Autodesk.Revit.Proxy.DB.ForgeDM
{
internal class CloudHubProxy
{
	unsafe private readonly CloudHub* m_pObject;

	unsafe internal CloudHubProxy(   CloudHub* @object)
	{
		m_pObject = @object;
	}

	unsafe internal CloudHub* getNativeObjectAsCloudHub()
	{
		return m_pObject;
	}
}

internal class CloudProjectProxy
{
	unsafe private readonly CloudProject* m_pObject;

	unsafe internal CloudProjectProxy(   CloudProject* @object)
	{
		m_pObject = @object;
	}

	unsafe internal CloudProject* getNativeObjectAsCloudProject()
	{
		return m_pObject;
	}
}
}
