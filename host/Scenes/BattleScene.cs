namespace PririLix.Host
{
    public static class BattleScene
    {
        public static void Build(int sceneId) { }
    }
}
