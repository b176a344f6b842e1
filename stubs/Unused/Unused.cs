// Stand-in for library namespaces that the game's files only import (PureMVC.Interfaces,
// PureMVC.Patterns, DragonBones, CnControls): none of their types is used, so each holds one
// empty placeholder that lets its `using` line compile.
namespace PureMVC.Interfaces
{
    internal static class PureMVCInterfacesPlaceholder
    {
    }
}

namespace PureMVC.Patterns
{
    internal static class PureMVCPatternsPlaceholder
    {
    }
}

namespace DragonBones
{
    internal static class DragonBonesPlaceholder
    {
    }
}

namespace CnControls
{
    internal static class CnControlsPlaceholder
    {
    }
}
