// Stand-in for the Boomlagoon JSON library (an outside asset): a file imports its namespace and uses nothing in it.
namespace Boomlagoon.JSON
{
    static class Namespace
    {
    }
}
