using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// What a player does to the running game: look at the buttons and labels, click, drag, wait.
    /// The console program and the tests both go through these.
    /// </summary>
    public static class Player
    {
        /// <summary>Frames run after a click, so its effects (and short transitions) show.</summary>
        public const float SecondsAfterClick = 1f;

        /// <summary>Names of the buttons a player can press now: active, enabled and interactable.</summary>
        public static List<string> Buttons()
        {
            return Object.FindObjectsOfType<Button>()
                .Where(b => b.gameObject.activeInHierarchy && b.enabled && b.interactable)
                .Select(b => b.gameObject.name).ToList();
        }

        /// <summary>
        /// "parent/name: text" for every active label that shows something (a button's label only
        /// when it says something other than the button's name).
        /// </summary>
        public static List<string> Texts()
        {
            return Object.FindObjectsOfType<Text>()
                .Where(t => t.gameObject.activeInHierarchy && t.enabled && !string.IsNullOrEmpty(t.text))
                .Where(t => t.transform.parent == null || t.text != t.transform.parent.gameObject.name)
                .Select(t => LabelName(t) + ": " + t.text.Replace("\n", " | ")).ToList();
        }

        /// <summary>The text of the active label named "name" or "parent/name", or null.</summary>
        public static string Text(string name)
        {
            Text label = Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.gameObject.activeInHierarchy && (t.gameObject.name == name || LabelName(t) == name));
            return label == null ? null : label.text;
        }

        static string LabelName(Text label)
        {
            Transform parent = label.transform.parent;
            return (parent == null ? "" : parent.gameObject.name + "/") + label.gameObject.name;
        }

        /// <summary>
        /// Clicks the active button with this object name and runs the frames after it. Returns an
        /// error message, or null when clicked.
        /// </summary>
        public static string Click(string name, float secondsAfter = SecondsAfterClick)
        {
            Button[] found = Object.FindObjectsOfType<Button>().Where(b => b.gameObject.activeInHierarchy && b.gameObject.name == name).ToArray();
            if (found.Length == 0)
                return "no button named \"" + name + "\" on screen";
            Button button = found.FirstOrDefault(b => b.enabled && b.interactable);
            if (button == null)
                return "\"" + name + "\" can't be pressed now";
            button.onClick.Invoke();
            Wait(secondsAfter);
            return null;
        }

        /// <summary>Moves the slider with this object name (a player dragging its handle).</summary>
        public static string Slide(string name, float value)
        {
            Slider slider = Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.gameObject.activeInHierarchy && s.gameObject.name == name);
            if (slider == null)
                return "no slider named \"" + name + "\" on screen";
            slider.value = value;
            Wait(SecondsAfterClick);
            return null;
        }

        /// <summary>
        /// Mouse down at one world point, a move in steps with frames between, mouse up at the other.
        /// </summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            const int steps = 6;
            Input.SetMousePosition(ToScreen(from));
            Input.SetMouseButton(0, true);
            Engine.Step();
            for (int i = 1; i <= steps; i++)
            {
                Input.SetMousePosition(ToScreen(Vector2.Lerp(from, to, (float)i / steps)));
                Engine.Step();
            }
            Input.SetMouseButton(0, false);
            Wait(SecondsAfterClick);
        }

        static Vector3 ToScreen(Vector2 world)
        {
            Camera camera = Camera.main;
            if (camera == null)
                return world;
            Vector3 viewport = camera.WorldToViewportPoint(world);
            return new Vector3(camera.rect.x * Screen.width + viewport.x * camera.pixelWidth,
                camera.rect.y * Screen.height + viewport.y * camera.pixelHeight, 0f);
        }

        /// <summary>Runs the game for this many seconds, 30 frames a second.</summary>
        public static void Wait(float seconds)
        {
            Engine.RunFrames(Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime)));
        }

        /// <summary>Runs one typed command; returns false for quit.</summary>
        public static bool Command(string line, Action<string> print)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            string rest = line.Trim().Substring(words[0].Length).Trim();
            string error = null;
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                case "exit":
                    return false;
                case "help":
                    print(Help);
                    break;
                case "buttons":
                    Buttons().ForEach(print);
                    break;
                case "texts":
                    Texts().ForEach(print);
                    break;
                case "click":
                    error = rest.Length == 0 ? "usage: click <button name>" : Click(rest);
                    break;
                case "slide":
                    int space = rest.LastIndexOf(' ');
                    error = space > 0 && float.TryParse(rest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value)
                        ? Slide(rest.Substring(0, space), value) : "usage: slide <slider name> <value 0..1>";
                    break;
                case "drag":
                    float[] p = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
                    if (p.Length != 4 || p.Any(float.IsNaN))
                        error = "usage: drag <x1> <y1> <x2> <y2> (world units)";
                    else
                        Drag(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]));
                    break;
                case "wait":
                    if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
                        Wait(seconds);
                    else
                        error = "usage: wait <seconds>";
                    break;
                default:
                    error = "unknown command \"" + words[0] + "\" (type help)";
                    break;
            }
            if (error != null)
                print("error: " + error);
            return true;
        }

        public const string Help =
            "buttons                  list the buttons you can press now\n" +
            "click <name>             press the button with that name (names may hold spaces)\n" +
            "texts                    show the labels on screen\n" +
            "slide <name> <0..1>      move a slider (the volume settings)\n" +
            "drag <x1> <y1> <x2> <y2> drag from one world point to another (battle)\n" +
            "wait <seconds>           let the game run\n" +
            "help                     this list\n" +
            "quit                     leave";
    }
}
