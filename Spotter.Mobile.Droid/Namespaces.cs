// Namespaces that the project's files import without using a type from them. A namespace exists
// for the compiler only when it holds a type, so each holds a marker.
namespace Spotter.Mobile.Droid.Resources { internal static class NamespaceMarker { } }
namespace Spotter.Mobile.Droid.Messages { internal static class NamespaceMarker { } }
