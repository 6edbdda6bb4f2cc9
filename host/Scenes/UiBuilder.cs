using UnityEngine;

namespace PririLix.Host
{
    public static class UiBuilder
    {
        public static GameObject Build() { return new GameObject("UIRoot"); }
    }
}
