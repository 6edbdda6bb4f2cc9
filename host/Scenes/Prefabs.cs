using PririLix.Core.Modules;

namespace PririLix.Host
{
    public static class Prefabs
    {
        public static void Fill(ResourcesModule resources) { }
    }
}
