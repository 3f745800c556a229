// Namespaces that the project's files import without using a type from them. A namespace of a
// referenced assembly exists for the compiler only when it holds a type, so each holds a marker.
namespace Torvevik.Core.Mobile.Common.Commands { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Mobile.Common.CommonServices { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Mobile.Common.Exceptions { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Mobile.Common.Extensions { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Mobile.Common.Logging { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Mobile.Common.Messaging { internal static class NamespaceMarker { } }
