// Stand-in for engine namespaces that the game's files only import (UnityEngine.SceneManagement,
// UnityEngine.Profiling, UnityEngine.Serialization, UnityEngine.UI.Extensions): none of their
// types is used, so each holds one empty placeholder that lets its `using` line compile.
namespace UnityEngine.SceneManagement
{
    internal static class SceneManagementPlaceholder
    {
    }
}

namespace UnityEngine.Profiling
{
    internal static class ProfilingPlaceholder
    {
    }
}

namespace UnityEngine.Serialization
{
    internal static class SerializationPlaceholder
    {
    }
}

namespace UnityEngine.UI.Extensions
{
    internal static class UIExtensionsPlaceholder
    {
    }
}
