// The start: plays the Unity player's part. It loads a scene, then reads commands, one a line,
// until the end of input or Application.Quit; each command runs at least one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SA.UIMasks.SoftMask;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : "Home");
            string line;
            while (!UnityPlayer.HasQuit && (line = Console.ReadLine()) != null) Run(line);
            PlayerPrefs.Save();
        }

        /// <summary>Boots the player with the game's scenes and loads the first.</summary>
        public static void Start(string scene)
        {
            UnityPlayer.Boot();
            Scenes.Register();
            UnityPlayer.Load(scene);
            UnityPlayer.Frame();
        }

        /// <summary>What a pointer going up on a button does, where it does anything (the run buttons).</summary>
        internal static readonly Dictionary<GameObject, UnityAction> PointerUp = new Dictionary<GameObject, UnityAction>();

        public static void Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            int frames = 1;
            switch (words[0])
            {
                case "": return;
                case "scene": SceneManager.LoadScene(arg); break;
                case "click": Click(arg); break;
                case "press":
                case "release":
                    bool down = words[0] == "press";
                    if (Enum.TryParse(arg, true, out KeyCode key)) { if (down) UnityPlayer.KeyDown(key); else UnityPlayer.KeyUp(key); }
                    else if (down) Click(arg);
                    else if (FindButton(arg) is Button b && PointerUp.TryGetValue(b.gameObject, out UnityAction up)) up();
                    else Say("no key or button " + arg);
                    break;
                case "slide":
                    int cut = arg.LastIndexOf(' ');
                    Slider slider = cut < 0 ? null : Active<Slider>().FirstOrDefault(s => s.name == arg.Substring(0, cut));
                    if (slider == null || !float.TryParse(arg.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float v))
                        Say("no slider " + arg);
                    else slider.value = v;
                    break;
                case "wait":
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        frames = Math.Max(1, (int)Math.Round(seconds / UnityPlayer.FrameTime));
                    else Say("wait takes seconds: " + arg);
                    break;
                case "show":
                case "prefs": break;
                default: Say("unknown command " + words[0] + ": scene, click, press, release, slide, wait, show, prefs"); return;
            }
            for (int i = 0; i < frames && !UnityPlayer.HasQuit; i++) UnityPlayer.Frame();
            // What is shown is what the frame just run left on the screen.
            if (words[0] == "show") Show(arg);
            if (words[0] == "prefs")
                foreach (var p in UnityPlayer.Prefs) Say(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
        }

        static void Click(string label)
        {
            Button button = FindButton(label);
            if (button == null) Say("no active button " + label);
            else button.onClick.Invoke();
        }

        /// <summary>The active, enabled button named label or showing a Text that reads label.</summary>
        public static Button FindButton(string label)
        {
            return Active<Button>().FirstOrDefault(b => b.enabled && (b.name == label
                || Subtree(b.gameObject).Any(g => g.GetComponent<Text>()?.text == label)));
        }

        static IEnumerable<T> Active<T>() where T : Component
        {
            return Roots().SelectMany(Subtree).Select(g => g.GetComponent<T>()).Where(c => c != null);
        }

        static IEnumerable<GameObject> Roots() { return SceneManager.GetActiveScene().GetRootGameObjects(); }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            if (!go.activeSelf) yield break;
            yield return go;
            for (int i = 0; i < go.transform.childCount; i++)
                foreach (GameObject child in Subtree(go.transform.GetChild(i).gameObject)) yield return child;
        }

        static void Show(string name)
        {
            IEnumerable<GameObject> from = name == "" ? Roots() : Roots().SelectMany(Subtree).Where(g => g.name == name).Take(1);
            if (!from.Any()) Say("no active object " + name);
            foreach (GameObject root in from) Print(root, 0);
        }

        static void Print(GameObject go, int depth)
        {
            if (!go.activeSelf) return;
            Vector3 p = go.transform.position;
            string line = new string(' ', depth * 2) + go.name + " (" + p.x.ToString("0.##", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0.##", CultureInfo.InvariantCulture) + ")";
            if (go.GetComponent<Text>() is Text t) line += " text \"" + t.text + "\"";
            if (go.GetComponent<Image>() is Image i && i.fillAmount < 1f) line += " fill " + i.fillAmount.ToString("0.###", CultureInfo.InvariantCulture);
            Sprite sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
            if (sprite != null) line += " sprite " + sprite.name;
            if (go.GetComponent<AudioSource>() is AudioSource au && au.isPlaying)
                line += " plays " + au.clip?.name + " volume " + au.volume.ToString("0.##", CultureInfo.InvariantCulture);
            if (go.GetComponent<Graphic>() is Graphic g && g.color.ToString() != Color.white.ToString()) line += " color " + g.color;
            if (go.GetComponent<Slider>() is Slider s) line += " value " + s.value.ToString("0.##", CultureInfo.InvariantCulture);
            if (go.GetComponent<Animator>() is Animator a && a.GetCurrentAnimatorClipInfo(0).FirstOrDefault().clip is AnimationClip clip)
            {
                float at = a.GetCurrentAnimatorStateInfo(0).normalizedTime;
                line += " anim " + clip.name + (at > 0f && at < 1f ? "@" + at.ToString("0.##", CultureInfo.InvariantCulture) : "");
            }
            if (go.GetComponent<Button>() is Button b) line += " button " + (b.enabled ? "on" : "off");
            if (go.GetComponent<SoftMaskScript>() is SoftMaskScript m) line += " cutoff " + m.CutOff.ToString("0.##", CultureInfo.InvariantCulture);
            Say(line);
            for (int c = 0; c < go.transform.childCount; c++) Print(go.transform.GetChild(c).gameObject, depth + 1);
        }

        static void Say(string line) { UnityPlayer.Out.WriteLine(line); }
    }
}
