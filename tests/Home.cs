/*
 * Tests for the Home scene: level buttons follow the saved lv value, settings volumes are kept
 * only when confirmed with the tick, and exit asks, shows an ad, then quits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Home : Play
    {
        [Fact]
        public void UnlockedLevelsShowAndFightingOneLoadsPlay()
        {
            Start("Home", ("lv", 2));
            Assert.NotNull(Find("text 2"));
            Assert.Null(Find("text 3"));

            // Level 3 is beyond lv 2, so its click leaves the scene on Home. Level 2 loads Play
            // and records it as cur_level.
            Do("click level 3");
            Assert.Equal("Home", Scene);

            Do("click level 2");
            Assert.Equal("Play", Scene);
            Assert.Equal(2, Pref("cur_level"));
            Assert.NotNull(Find("GM_Map_2(Clone)"));

            // With lv 4 the level 3 text shows, and no "error:" line may have been printed since
            // this Start.
            Start("Home", ("lv", 4));
            Assert.NotNull(Find("text 3"));
            Assert.False(Printed("error:"));
        }

        [Fact]
        public void VolumesSavedByTheTickComeBackOnTheNextStart()
        {
            Start("Home");
            Assert.Equal(1f, Find<GM_Setting>("GM_Setting").volumeSliderSound.value);
            Do("click settings", "slide music 0.2", "slide sound 0.3", "click tick");
            Assert.Null(Find("settings panel"));
            Assert.Equal(1f, Time.timeScale);

            // Restart saves PlayerPrefs before reloading, so the values read next come back from
            // the prefs file.
            Restart("Home");
            Assert.Equal(0.2f, Find<GM_Setting>("GM_Setting").volumeSliderMusic.value);
            Assert.Equal(0.2f, Find<AudioSource>("GM_Sound").volume);
            Assert.Equal(0.3f, Find<AudioSource>("sound_1").volume);
        }

        [Fact]
        public void ClosingTheSettingsWithoutTheTickSavesNothing()
        {
            Start("Home");
            Do("click settings", "slide music 0.2", "click close");
            Restart("Home");
            // Closing without the tick leaves the music slider at 0.5, not the 0.2 it was slid to.
            Assert.Equal(0.5f, Find<GM_Setting>("GM_Setting").volumeSliderMusic.value);
        }

        [Fact]
        public void ExitAsksThenShowsAnAdAndQuitsThreeSecondsLater()
        {
            Start("Home");
            Do("press Escape");
            Assert.NotNull(Find("exit dialog"));
            Do("click no");
            Assert.Null(Find("exit dialog"));

            Do("click exit", "click yes", "wait 0.3");
            Assert.True(Printed("sound: sound_1 plays effect_0"));
            Assert.True(Printed("ad: interstitial"));
            Assert.Equal("ExitGame", Scene);
            // The quit flag is still false 3.1 s after the yes click and true by 3.4 s.
            Do("wait 2.8");
            Assert.False(UnityPlayer.HasQuit);
            Do("wait 0.3");
            Assert.True(UnityPlayer.HasQuit);
        }
    }
}
