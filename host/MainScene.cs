namespace BlockyHockey.Host
{
    // The "MainScene": the game world first (its managers wake in this order), then the UI.
    static partial class MainScene
    {
        public static void Build()
        {
            BuildWorld();
            BuildUi();
            BuildProgress();
        }
    }
}
