using System;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// A fresh game for each test: engine reset, PlayerPrefs in a temp file and cleared, the host's
    /// scenes registered. Tests then play through Host.Player as a person would.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        static GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
            // A device locale that writes dates and times with dots, so saved dates must not follow it.
            System.Globalization.CultureInfo locale = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            locale.DateTimeFormat.DateSeparator = ".";
            locale.DateTimeFormat.TimeSeparator = ".";
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = locale;
        }

        protected GameTest()
        {
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            UnityEngine.Purchasing.StandardPurchasingModule.TestPaysPurchases = false;
            Debug.LogLines.Clear();
            Scenes.RegisterAll();
        }

        /// <summary>The engine logs a script's exception and goes on, as Unity does: none may occur.</summary>
        public virtual void Dispose()
        {
            Engine.Reset();
            string error = Debug.LogLines.Find(line => line.Contains("Exception: "));
            Assert.True(error == null, error);
        }

        protected static string Scene => SceneManager.GetActiveScene().name;

        protected static void Load(string scene = GameData.MenuScene)
        {
            SceneManager.LoadScene(scene);
            Player.Wait(0.5f);
        }

        /// <summary>Clicks each named button in turn; each must be on screen and pressable.</summary>
        protected static void Click(params string[] names)
        {
            foreach (string name in names)
                Assert.Null(Player.Click(name));
        }

        /// <summary>Clicks a button that starts a scene change and runs until the GC hop scene is loaded.</summary>
        protected static void ClickToGcScene(string name)
        {
            Assert.Null(Player.Click(name, 0f));
            Assert.True(Engine.RunUntil(() => Scene == GameData.GcScene, 3f));
        }

        protected static void Wait(float seconds) => Player.Wait(seconds);

        /// <summary>The text of the active label with this object name (null when not shown).</summary>
        protected static string Label(string name) => Player.Text(name);

        protected static bool Shown(string name) => GameObject.Find(name) != null;

        protected static int Int(string key, int fallback = 0) => PlayerPrefs.GetInt(key, fallback);

        protected static string Str(string key) => PlayerPrefs.GetString(key, "");

        protected static void Set(string key, int value) => PlayerPrefs.SetInt(key, value);

        protected static void Set(string key, string value) => PlayerPrefs.SetString(key, value);

        protected static string Date(DateTime time) => time.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>Puts an item in a member's saved inventory, as a purchase or reward would.</summary>
        protected static Item Give(int member, int type = 0, int rank = 0, int level = 0)
        {
            Item item = GameData.Items().GetItem(member, type, rank);
            item.Level = level;
            Item.AddItem(item);
            return item;
        }

        protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    }
}
