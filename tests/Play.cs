// Plays the host's own scenes as a user does, from an empty PlayerPrefs file of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public abstract class Play : IDisposable
    {
        readonly string prefsFile = Path.GetTempFileName();
        protected readonly StringWriter Output = new StringWriter();

        protected Play()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
            UnityPlayer.Out = Output;
            UnityPlayer.Offline = false;
        }

        public void Dispose() { File.Delete(prefsFile); }

        /// <summary>Starts the game in scene over a saved game of just prefs, such as ("lv", 2).</summary>
        protected void Start(string scene, params (string key, int value)[] prefs)
        {
            File.WriteAllLines(prefsFile, prefs.Select(p => p.key + "\tint\t" + p.value));
            Output.GetStringBuilder().Clear();
            Program.Start(scene);
            UnityEngine.Random.InitState(7);
        }

        /// <summary>Quits, which saves PlayerPrefs, and starts again in scene.</summary>
        protected void Restart(string scene)
        {
            PlayerPrefs.Save();
            Program.Start(scene);
        }

        protected void Do(params string[] commands) { foreach (string c in commands) Program.Run(c); }

        protected static string Scene => SceneManager.GetActiveScene().name;
        protected static GameObject Find(string name) => GameObject.Find(name);
        protected static T Find<T>(string name) where T : Component => Find(name)?.GetComponent<T>();
        protected static string Text(string name) => Find<Text>(name)?.text;
        protected static float Fill(string name) => Find<Image>(name).fillAmount;
        protected static int Pref(string key) => PlayerPrefs.GetInt(key);
        protected static string State(GameObject go) => go.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.name;
        protected static GameObject Hero => Find("player");
        protected bool Printed(string text) => Output.ToString().Contains(text);

        /// <summary>The enemies and bosses alive in the scene.</summary>
        protected static List<GameObject> Enemies()
        {
            return SceneManager.GetActiveScene().GetRootGameObjects()
                .Where(g => g.tag == "enemy" && g.activeInHierarchy && g.GetComponent<Collider2D>().enabled).ToList();
        }

        protected static GameObject Nearest() => Enemies().OrderBy(e => Math.Abs(e.transform.position.x - Hero.transform.position.x)).FirstOrDefault();

        /// <summary>Turns the hero toward x with a tap on A or D.</summary>
        protected void Face(float x)
        {
            bool right = x > Hero.transform.position.x;
            if (Hero.transform.localScale.x > 0 != right) Do(right ? "press D" : "press A", right ? "release D" : "release A");
        }

        /// <summary>Punches the nearest enemy whenever one is in reach, until the fight ends or
        /// seconds pass; watch sees every frame.</summary>
        protected void Fight(float seconds = 150f, Action watch = null)
        {
            for (float t = 0; t < seconds && Find("victory") == null && Find("defeat") == null; t += 0.1f)
            {
                GameObject enemy = Nearest();
                if (enemy != null && Math.Abs(enemy.transform.position.x - Hero.transform.position.x) < 1.2f)
                {
                    Face(enemy.transform.position.x);
                    Do("click punch");
                }
                for (int i = 0; i < 5; i++) { Do("wait 0.02"); watch?.Invoke(); }
            }
        }
    }
}
