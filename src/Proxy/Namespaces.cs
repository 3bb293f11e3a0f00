// Namespaces that the proxy files only name in a using directive.
namespace Autodesk.Revit.Exceptions { }
namespace Autodesk.Revit.Proxy.Base { }
namespace Autodesk.Revit.Proxy.ExceptionsBridging { }
namespace Autodesk.Revit.Proxy.SafeCallBridging { }
namespace Autodesk.Revit.Proxy.Attributes { }
namespace Autodesk.Revit.Proxy.DB.Common { }
namespace Autodesk.Revit.Proxy.DB.ExtensibleStorage { }
namespace Autodesk.Revit.Proxy.DB.SplitFileIO { }
namespace Autodesk.Revit.Proxy.Services.HttpService { }
