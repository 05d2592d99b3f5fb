// Stand-in for the Koreographer music-sync plug-in (an outside asset, not to be had here): files import its
// namespaces and use nothing in them, so each holds only a marker.
namespace SonicBloom.Koreo
{
    static class Namespace
    {
    }
}

namespace SonicBloom.Koreo.Players
{
    static class Namespace
    {
    }
}
