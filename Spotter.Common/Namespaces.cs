// Namespaces that the project's files import without using a type from them. A namespace of a
// referenced assembly exists for the compiler only when it holds a type, so each holds a marker.
namespace Spotter.Common.Constants { internal static class NamespaceMarker { } }
namespace Spotter.Common.Data.FormData { internal static class NamespaceMarker { } }
namespace Spotter.Common.Filters { internal static class NamespaceMarker { } }
namespace Spotter.Common.Locations { internal static class NamespaceMarker { } }
namespace Spotter.Common.Permissions { internal static class NamespaceMarker { } }
