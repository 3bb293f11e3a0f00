/*
 * Registers a bridge creator for ICloudModelUIServerBase. create builds an instance and keeps it
 * in s_bridgeCreator, and the private constructor adds that instance to MapOfBridgeCreators under
 * the interface type. A lookup for that type in the map can find this creator only after create
 * has run.
 */
using global::Autodesk.Revit.Proxy.DB.Common;
using global::Autodesk.Revit.Proxy.DB.ExtensibleStorage;
using global::Autodesk.Revit.Proxy.DB.ExternalService;
using global::Autodesk.Revit.Proxy.DB.SplitFileIO;
using global::Autodesk.Revit.Proxy.Services.HttpService;

namespace Autodesk.Revit.Proxy.DB
{
  internal class ICloudModelUIServerBridgeCreator : global::InterfaceBridgeCreator
  {
    private static global::Autodesk.Revit.Proxy.DB.ICloudModelUIServerBridgeCreator s_bridgeCreator;

    public static void create() => global::Autodesk.Revit.Proxy.DB.ICloudModelUIServerBridgeCreator.s_bridgeCreator = new global::Autodesk.Revit.Proxy.DB.ICloudModelUIServerBridgeCreator();

    private ICloudModelUIServerBridgeCreator() => global::MapOfBridgeCreators.add(typeof (global::Autodesk.Revit.Proxy.DB.ICloudModelUIServerBase), this);
  }
}
