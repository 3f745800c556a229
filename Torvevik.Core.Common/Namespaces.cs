// Namespaces that the project's files import without using a type from them. A namespace of a
// referenced assembly exists for the compiler only when it holds a type, so each holds a marker.
namespace Torvevik.Core.Common.Authentication { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Data.Logging { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Dto { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Dto.Filters { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Exceptions { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.IoC { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Logging { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Network { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Storage { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.Tracking { internal static class NamespaceMarker { } }
namespace Torvevik.Core.Common.ValueObjects { internal static class NamespaceMarker { } }
