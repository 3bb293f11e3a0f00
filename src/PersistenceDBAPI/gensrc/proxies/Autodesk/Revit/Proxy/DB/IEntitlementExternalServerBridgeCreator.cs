/*
 * create builds an instance and keeps it in s_bridgeCreator, and through the private constructor
 * registers it in MapOfBridgeCreators keyed by IEntitlementExternalServerBase.
 */
namespace Autodesk.Revit.Proxy.DB
{
  internal class IEntitlementExternalServerBridgeCreator : global::InterfaceBridgeCreator
  {
    private static global::Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBridgeCreator s_bridgeCreator;

    public static void create() => global::Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBridgeCreator.s_bridgeCreator = new global::Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBridgeCreator();

    private IEntitlementExternalServerBridgeCreator() => global::MapOfBridgeCreators.add(typeof (global::Autodesk.Revit.Proxy.DB.IEntitlementExternalServerBase), this);
  }
}
