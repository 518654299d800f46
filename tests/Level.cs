/*
 * Tests for a level in Play. They cover the 89-second clock, enemy waves ending with a boss,
 * victory saving coins and unlocking the next level, defeat when the clock runs out, and pause,
 * settings and the video offer from the defeat screen. They also check the sound lines printed to
 * the captured output. Fight from Play runs the battles, and each test reads text, prefs and
 * printed lines to check the result.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Level : Play
    {
        [Fact]
        public void WavesThenBossesComeAndBeatingAllGivesVictory()
        {
            Start("Play");
            Assert.NotNull(Find("GM_Map_1(Clone)"));
            Text clock = Find<Text>("time");
            Assert.Equal("89", clock.text);
            Do("wait 1");
            Assert.Equal("88", clock.text);

            var seen = new List<string>();
            // seen records every live enemy name once, in the order it first appears, so its first
            // and last entries give the first and last enemy met.
            Fight(watch: () => seen.AddRange(Enemies().Select(e => e.name).Where(n => !seen.Contains(n))));
            Assert.Equal("Boss(Clone)", seen.First());
            Assert.Contains(seen.Last(), new[] { "Radizt(Clone)", "Nappa(Clone)" });

            Do("wait 3");
            Assert.NotNull(Find("victory"));
            int coins = Find<GM_Coin>("GM_Coin").getCoin();
            Assert.True(coins > 0);
            // Victory must store the same coin count as GM_Coin holds and raise lv from the empty
            // default to 2.
            Assert.Equal(coins, Pref("coin"));
            Assert.Equal(2, Pref("lv"));

            // After victory the clock must stay frozen for 90 s without a later defeat appearing.
            string stopped = clock.text;
            Do("wait 90");
            Assert.Equal(stopped, clock.text);
            Assert.Null(Find("defeat"));

            Do("click next");
            Assert.Equal(2, Pref("cur_level"));
            Assert.NotNull(Find("GM_Map_2(Clone)"));
        }

        [Fact]
        public void TheClockRunningOutGivesDefeatAndUnlocksNothing()
        {
            // Life still above zero at the end shows the defeat came from the clock. The missing
            // lv key shows a lost level unlocks nothing.
            Start("Play", ("health", 4));
            Text clock = Find<Text>("time");
            // After 89 s there is no defeat yet. It appears by 90.1 s, when the clock reads 0.
            Do("wait 89");
            Assert.Null(Find("defeat"));
            Do("wait 1.1");
            Assert.Equal("0", clock.text);
            Assert.NotNull(Find("defeat"));
            Assert.True(Hero.GetComponent<Player>().life > 0);
            Assert.False(UnityEngine.PlayerPrefs.HasKey("lv"));
        }

        [Fact]
        public void WinningAnEarlierLevelLeavesTheUnlockedLevels()
        {
            // A win on level 1 while lv is already 3 must not lower lv.
            Start("Play", ("lv", 3), ("cur_level", 1));
            Fight();
            Assert.NotNull(Find("victory"));
            Assert.Equal(3, Pref("lv"));
        }

        [Fact]
        public void PauseFreezesTheFightAndTheDefeatOffersAVideo()
        {
            Start("Play");
            Text clock = Find<Text>("time");
            // Two seconds paused leave the clock at 89, and one second after resume it reads 88.
            Do("click pause", "wait 2");
            Assert.Equal("89", clock.text);
            Do("click resume", "wait 1");
            Assert.Equal("88", clock.text);

            // Settings opened from the pause menu save the music volume to PlayerPrefs at once.
            // After the tick, time runs again and the HUD is back.
            Do("click pause", "click settings", "slide music 0.3", "click tick");
            Assert.Equal(0.3f, UnityEngine.PlayerPrefs.GetFloat("volume_music", 0f));
            Assert.Equal(0.3f, Find<UnityEngine.AudioSource>("GM_Sound").volume);
            Assert.Equal(1f, UnityEngine.Time.timeScale);
            Assert.NotNull(Find("hud"));

            // 90 s lets the clock run out. The video button on the defeat screen then opens the
            // offer.
            Do("wait 90", "click video");
            Assert.NotNull(Find("video offer"));
            Do("click close video");
            Assert.Null(Find("video offer"));

            // Offline, the video click shows the no-internet notice, which is gone after 3.1 s
            // while the defeat stays.
            UnityEngine.UnityPlayer.Offline = true;
            Do("click video");
            Assert.NotNull(Find("no internet"));
            Do("wait 3.1");
            Assert.Null(Find("no internet"));
            Assert.NotNull(Find("defeat"));
        }

        [Fact]
        public void SoundsPlayByTypeAndIndexLoopWithTheirObjectAndMute()
        {
            Start("Play", ("skill_0", 1), ("skill_1", 1));
            Do("click shoot", "wait 0.3");
            Assert.True(Printed("sound: sound_1 plays player_3"));
            Do("wait 0.5", "click beam", "wait 0.6");
            // The beam sound loops with the beam and is logged as stopped only after about 1.6 s.
            Assert.True(Printed("sound: sound_3 plays kame_beam, looping"));
            Assert.False(Printed("stops kame_beam"));
            Do("wait 1");
            Assert.True(Printed("sound: sound_3 stops kame_beam"));

            // A second Start resets prefs and output. With the sound pref at 0, the beam prints no
            // play line.
            Start("Play", ("skill_1", 1), ("sound", 0));
            Do("click beam", "wait 1");
            Assert.False(Printed("sound: sound_3 plays kame_beam, looping"));
        }
    }
}
