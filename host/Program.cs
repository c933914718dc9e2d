using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// Does the engine's part: registers the scenes, loads the boot scene, runs frames on the
    /// stand-in's clock and takes typed commands from standard input (see Player.Help). PlayerPrefs
    /// live in the file named by GAME_PLAYERPREFS (default playerprefs.json here).
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.RegisterAll();
            SceneManager.LoadScene(GameData.BootScene);
            Player.Wait(1f);
            Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name + ". Type help for the commands.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string scene = SceneManager.GetActiveScene().name;
                try
                {
                    if (!Player.Command(line, Console.WriteLine))
                        break;
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                }
                if (SceneManager.GetActiveScene().name != scene)
                    Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
            }
            PlayerPrefs.Save();
            return 0;
        }
    }
}
