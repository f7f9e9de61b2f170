// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
// These namespaces are only named in using directives; nothing in them is used.

namespace UnityEngine.SceneManagement { internal static class NamespaceMarker { } }
namespace UnityEngine.Assertions { internal static class NamespaceMarker { } }
namespace UnityEditor { internal static class NamespaceMarker { } }
namespace UnityEditor.Animations { internal static class NamespaceMarker { } }
