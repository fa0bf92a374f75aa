// Stand-in for the SimpleJSON and ExternalExtension plug-ins: the app only imports their namespaces.
namespace SimpleJSON { internal static class Placeholder { } }
namespace ExternalExtension { internal static class Placeholder { } }
