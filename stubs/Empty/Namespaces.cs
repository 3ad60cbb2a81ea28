// Stand-in for plug-in namespaces that the scripts import but never use (Unity IAP, JsonFx, Facebook SDK, Stores).
namespace UnityEngine.Purchasing
{
    internal static class Placeholder
    {
    }
}

namespace JsonFx.Json
{
    internal static class Placeholder
    {
    }
}

namespace Facebook.Unity
{
    internal static class Placeholder
    {
    }
}

namespace Stores
{
    internal static class Placeholder
    {
    }
}
