// Stand-in for the QFramework and ObdeRia.Singleton libraries: the scripts import them but use nothing from them.

// A namespace is only visible from another assembly through a type declared in it, so each holds
// one tiny internal placeholder class (never used) to let the scripts' `using` lines resolve.
namespace QFramework
{
    internal static class QFrameworkPlaceholder
    {
    }
}

namespace ObdeRia.Singleton
{
    internal static class ObdeRiaSingletonPlaceholder
    {
    }
}
