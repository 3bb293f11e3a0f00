/*
 * When create runs, this creator is registered in MapOfBridgeCreators under
 * IForgeSchemaServerBase, and the instance is held in s_bridgeCreator.
 */
namespace Autodesk.Revit.Proxy.DB
{
  internal class IForgeSchemaServerBridgeCreator : global::InterfaceBridgeCreator
  {
    private static global::Autodesk.Revit.Proxy.DB.IForgeSchemaServerBridgeCreator s_bridgeCreator;

    public static void create() => global::Autodesk.Revit.Proxy.DB.IForgeSchemaServerBridgeCreator.s_bridgeCreator = new global::Autodesk.Revit.Proxy.DB.IForgeSchemaServerBridgeCreator();

    private IForgeSchemaServerBridgeCreator() => global::MapOfBridgeCreators.add(typeof (global::Autodesk.Revit.Proxy.DB.IForgeSchemaServerBase), this);
  }
}
