// Stand-in for MoPub's bundled MiniJSON namespace (MoPubInternal.ThirdParty.MiniJSON): the game's
// files only import it and use none of its types, so it holds one empty placeholder that lets the
// `using` line compile.
namespace MoPubInternal.ThirdParty.MiniJSON
{
    internal static class MiniJSONPlaceholder
    {
    }
}
