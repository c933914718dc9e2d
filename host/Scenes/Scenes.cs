using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>Registers every scene the code loads by name; the boot scene first (build index 0).</summary>
    public static class Scenes
    {
        public static void RegisterAll()
        {
            SceneManager.RegisterScene(GameData.BootScene, BuildBoot);
            SceneManager.RegisterScene(GameData.GcScene, BuildGcCollector);
            SceneManager.RegisterScene(GameData.MenuScene, MenuScene.Create);
            StageScene.Register();
            SceneManager.RegisterScene(GameData.GauntletScene, GauntletScene.Create);
        }

        /// <summary>
        /// The boot scene: FirstBootDetector with the intro comics (two pages; the last page's button
        /// loads the first-boot scene).
        /// </summary>
        public static void BuildBoot()
        {
            FirstBootDetector detector = Build.Make<FirstBootDetector>("First Boot Detector");
            detector.FirstBootSceneName = GameData.FirstBootScene;
            detector.DefaultSceneName = GameData.MenuScene;
            detector.IntroComics = Build.Go("Intro Comics", null, false);
            GameObject page1 = Build.Go("Comic Page 1", detector.IntroComics);
            GameObject page2 = Build.Go("Comic Page 2", detector.IntroComics, false);
            Build.Text("Comic Text 1", page1, "The night the zombies came to the show...");
            Build.Text("Comic Text 2", page2, "...the band picked up their instruments and fought back.");
            Button next = Build.Toggle("Comic Next", page1, page2, true);
            next.onClick.AddPersistentListener(() => page1.SetActive(false));
            Build.Button("Comic Start", page2, detector.LoadFirstBootScene);
        }

        /// <summary>The hop scene every load passes through: a tip, then the next scene.</summary>
        public static void BuildGcCollector()
        {
            GCCollector collector = Build.Make<GCCollector>("GC Collector");
            collector.TipsValueLabel = Build.Text("Tip", collector.gameObject);
            collector.StringCollections = GameData.Tips();
        }
    }
}
