using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace BlockyHockey.Host
{
    // Unity's part at start-up: a fresh engine, the two scenes registered, LoadingScene loaded.
    public static class Game
    {
        public const float FrameTime = 1f / 30f;

        // Settings: the save folder and the random seed (command line --data/--seed, or BLOCKY_DATA/BLOCKY_SEED).
        public static void Boot(string dataFolder, int seed)
        {
            Directory.CreateDirectory(dataFolder);
            Engine.Reset(dataFolder, seed, FrameTime);
            SceneManager.ClearRegisteredScenes();
            SceneManager.RegisterScene("LoadingScene", LoadingScene.Build);
            SceneManager.RegisterScene("MainScene", MainScene.Build);
            SceneManager.LoadScene("LoadingScene");
        }

        public static void Quit()
        {
            Engine.Shutdown();
        }
    }
}
