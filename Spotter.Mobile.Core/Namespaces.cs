// Namespaces that the project's files import without using a type from them. A namespace of a
// referenced assembly exists for the compiler only when it holds a type, so each holds a marker.
namespace Spotter.Mobile.Core.Features.Account { internal static class NamespaceMarker { } }
namespace Spotter.Mobile.Core.Features.Cameras { internal static class NamespaceMarker { } }
namespace Spotter.Mobile.Core.Features.TextResponses { internal static class NamespaceMarker { } }
