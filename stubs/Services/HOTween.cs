// Stand-in for the HOTween tweening library (Holoville.HOTween): the game's scripts only import its
// namespaces, so they are all there is.
namespace Holoville.HOTween
{
    internal static class Namespace
    {
    }
}

namespace Holoville.HOTween.Core
{
    internal static class Namespace
    {
    }
}
