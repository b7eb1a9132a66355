// Stand-in for namespaces of the Renvaren control suite that the program imports but takes nothing from.
namespace Renvaren.DetailView { internal static class NamespaceMarker { } }
namespace Renvaren.Controls.DetailView { internal static class NamespaceMarker { } }
namespace Renvaren.Controls.AdvancedList.EventArguments { internal static class NamespaceMarker { } }
