using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MusicalFireworks;
using UnityEngine;
using UnityEngine.EventSystems;
using ZenviNo;

namespace Example
{
    /// <summary>
    /// Plays the engine's part: registers the scenes, loads Preload, then reads one command a line, runs
    /// frames and hands the player's input on.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(args.Contains("--streamer"));
            Console.WriteLine("Scene " + Application.loadedLevelName + " is running. Type help for the commands.");
            string line;
            while ((line = Console.ReadLine()) != null) Execute(line);
        }

        public static void Start(bool streamerGame)
        {
            EngineHost.Scenes["Preload"] = ActionScene.BuildPreload;
            EngineHost.Scenes["Action"] = () => ActionScene.BuildAction(streamerGame);
            EngineHost.Scenes["City"] = CityScene.BuildCity;
            EngineHost.Scenes["Controls"] = ControlsScene.BuildControls;
            Application.LoadLevel("Preload");
            Frames(2);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) EngineHost.RunFrame();
        }

        /// <summary>Splits a command line into words; quotes keep spaces inside a word.</summary>
        private static List<string> Words(string line)
        {
            var words = new List<string>();
            foreach (var part in line.Split('"').Select((text, i) => new { text, quoted = i % 2 == 1 }))
                if (part.quoted) words.Add(part.text);
                else words.AddRange(part.text.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            return words;
        }

        public static void Execute(string line)
        {
            List<string> w = Words(line);
            if (w.Count == 0) return;
            try
            {
                Run(w[0], w.Skip(1).ToArray());
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("Bad arguments for " + w[0] + ". Type help for the commands.");
            }
        }

        private static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

        private static void Run(string command, string[] a)
        {
            switch (command)
            {
                case "frames": Frames(int.Parse(a[0])); break;
                case "tap": Tap(F(a[0]), F(a[1])); break;
                case "drag": Drag(new Vector2(F(a[0]), F(a[1])), new Vector2(F(a[2]), F(a[3]))); break;
                case "press":
                case "down":
                case "up":
                    UIAction action = GameObject.Find(a[0])?.GetComponent<UIAction>();
                    if (action == null) { Console.WriteLine("No active button, toggle or slider named " + a[0] + "."); return; }
                    if (command == "up") action.Release(); else action.Press(a.Length > 1 ? a[1] : null);
                    Frames(1);
                    break;
                case "click":
                    if (a.Length == 1)
                    {
                        Control control = GameObject.Find(a[0])?.GetComponent<Control>();
                        if (control == null) { Console.WriteLine("No active control named " + a[0] + "."); return; }
                        Input.mousePosition = control.ControlCamera.GetComponent<Camera>().WorldToScreenPoint(control.transform.position);
                    }
                    else Input.mousePosition = new Vector3(F(a[0]), F(a[1]), 0);
                    Mouse(true);
                    Mouse(false);
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(F(a[1]), F(a[2]), 0);
                    if (a[0] == "move") Frames(1); else Mouse(a[0] == "down");
                    break;
                case "scroll":
                    Input.mouseScrollDelta = new Vector2(0, F(a[0]));
                    Frames(1);
                    break;
                case "key":
                    var key = (KeyCode)Enum.Parse(typeof(KeyCode), a[0], true);
                    Input.SetKey(key, true);
                    Frames(1);
                    Input.SetKey(key, false);
                    Frames(1);
                    break;
                case "load":
                    if (a[0] == "Controls") SceneController.SetSceneControllerOptions("loaded by the example", DateTime.Now.ToShortTimeString());
                    Application.LoadLevel(a[0]);
                    Frames(2);
                    break;
                case "show":
                    foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                        if (go.transform.parent == null) Show(go.transform, "");
                    break;
                case "prefs":
                    foreach (PropertyInfo p in typeof(Prefs).GetProperties(BindingFlags.Public | BindingFlags.Static))
                        Console.WriteLine(p.Name + " = " + p.GetValue(null));
                    break;
                default:
                    Console.WriteLine("Commands: frames N | tap X Y | drag X1 Y1 X2 Y2 | press NAME [on|off|VALUE] | down NAME | up NAME |"
                        + " click X Y | click NAME | mouse down|move|up X Y | scroll D | key NAME | load SCENE | show | prefs");
                    break;
            }
        }

        private static void Mouse(bool held)
        {
            Input.SetMouseButton(0, held);
            Frames(1);
        }

        private static GameObject Pad()
        {
            GameObject pad = GameObject.Find("Firework TouchPad");
            if (pad == null) Console.WriteLine("The firework pad is not showing.");
            return pad;
        }

        private static PointerEventData Pointer(Vector2 position)
        {
            return new PointerEventData(EventSystem.current) { position = position, pointerId = 0 };
        }

        /// <summary>A finger taps the pad: Action's click handler, or City's FireworkPad message with the world point.</summary>
        public static void Tap(float x, float y)
        {
            if (Pad() == null) return;
            var controller = UnityEngine.Object.FindObjectOfType<FireworkSceneController>();
            if (controller is ActionSceneController action)
                action.FireworkPad(Pointer(new Vector2(x, y)));
            else
                controller.SendMessage("FireworkPad", Camera.main.ScreenToWorldPoint(new Vector3(x, y, 50)));
            Frames(1);
        }

        /// <summary>A finger drags on the pad over a few frames and lifts.</summary>
        public static void Drag(Vector2 from, Vector2 to)
        {
            var action = UnityEngine.Object.FindObjectOfType<ActionSceneController>();
            if (Pad() == null || action == null) return;
            action.FireworkPadDragBegan(Pointer(from), false);
            Frames(1);
            for (int i = 1; i <= 4; i++)
            {
                action.FireworkPadDrag(Pointer(from + (to - from) * (i / 4f)), false);
                Frames(1);
            }
            action.FireworkPadRelease(Pointer(to), true);
            Frames(1);
        }

        private static void Show(Transform t, string indent)
        {
            if (!t.gameObject.activeSelf) return;
            var parts = t.gameObject.GetComponents<Component>().Where(c => !(c is Transform))
                .Select(c => c is Behaviour b && !b.enabled ? c + " (disabled)" : c.ToString());
            Console.WriteLine(indent + t.name + " " + t.position + ": " + string.Join("; ", parts));
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
        }
    }
}
