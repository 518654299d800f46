/*
 * Tests for the Shop scene: buying upgrades and skills with saved coins, the saved levels carried
 * into Play, refusals when coins are short or a level is at its top, and the rewarded-video gift
 * with its daily allowance. Each test seeds coins, levels or advertisement prefs through Start,
 * then checks the prefs, the shown prices and texts, and the hero's components after play is
 * entered.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Shop : Play
    {
        [Fact]
        public void UpgradesAndSkillsArePaidSavedAndFeltInPlay()
        {
            Start("Shop", ("coin", 1000));
            Assert.Equal("1000", Text("coins"));
            Do("click UPGRADE");
            Assert.NotNull(Find("upgrades"));
            Assert.Null(Find("abilities"));
            Do("click ABILITIES");
            Assert.Null(Find("upgrades"));

            // The four upgrades cost 400 together, taking 1000 to 600. SPEED at level 1 then shows
            // a next price of 200.
            Do("click STRENGTH", "click HEALTH", "click ENERGY", "click SPEED");
            Assert.Equal(600, Pref("coin"));
            Assert.Equal("600", Text("coins"));
            Assert.Equal(1, Pref("speed"));
            Assert.Equal("200", Find<Shop_Attribute>("SPEED").txt_coin.text);
            // The shoot skill costs 300, sets skill_0 and removes its buy button.
            Do("click UPGRADE", "click buy shoot");
            Assert.Equal(300, Pref("coin"));
            Assert.Equal(1, Pref("skill_0"));
            Assert.Null(Find("buy shoot"));

            // One 0.02 s step after entering Play, the hero's components must already carry the
            // bought levels and the unlocked shoot button.
            Do("click play", "wait 0.02");
            Assert.Equal(60f, Hero.GetComponent<Player>().speed);
            Assert.Equal(12, Hero.GetComponent<Skill_Player>().damage_combo[0]);
            Assert.Equal(220, Hero.GetComponent<Attribute_Player>().health);
            Assert.Equal(120, Hero.GetComponent<Attribute_Player>().mana);
            Assert.True(Find<Button>("shoot").enabled);
        }

        [Fact]
        public void TooFewCoinsOrTheLastLevelBuyNothing()
        {
            // 50 coins buy neither an upgrade nor the skill, so every pref stays unchanged.
            Start("Shop", ("coin", 50));
            Do("click STRENGTH", "click UPGRADE", "click buy shoot");
            Assert.Equal(50, Pref("coin"));
            Assert.Equal(0, Pref("strength"));
            Assert.Equal(0, Pref("skill_0"));
            Assert.NotNull(Find("buy shoot"));

            // At strength 4 a click spends nothing, keeps the level and prints no error.
            Start("Shop", ("coin", 10000), ("strength", 4));
            Do("click STRENGTH");
            Assert.Equal(10000, Pref("coin"));
            Assert.Equal(4, Pref("strength"));
            Assert.False(Printed("error:"));
        }

        [Fact]
        public void AfterARestartThePriceShownIsTheSavedLevels()
        {
            Start("Shop", ("strength", 2));
            // The shown price follows the saved level: 200 at level 1 for SPEED, 400 at level 2
            // here.
            Assert.Equal("400", Find<Shop_Attribute>("STRENGTH").txt_coin.text);
        }

        [Fact]
        public void ARewardedVideoPaysAThousandCoinsOnTheDailyAllowance()
        {
            Start("Shop");
            Assert.NotNull(Find("gift glow"));
            // A rewarded video pays 1000 coins. Claiming it clears the glow, sets NumberQC to 0
            // and NumberQCDay to 2.
            Do("wait 1.1", "click back", "click shop", "click gift", "click yes");
            Assert.True(Printed("ad: rewarded video"));
            Assert.Equal(1000, Pref("coin"));
            Do("click claim");
            Assert.Null(Find("gift glow"));
            Assert.Equal(0, Pref("NumberQC"));
            Assert.Equal(2, Pref("NumberQCDay"));

            Do("wait 1.1");
            Restart("Shop");
            Do("click gift");
            // After the restart the gift only reports a wait of just under five minutes, and the
            // coins stay at 1000.
            Assert.Matches("You have 4 min 5\\d sec left", Text("popup(Clone)"));
            Assert.Equal("1000", Text("coins"));
            Do("wait 1.1");
            Assert.Null(Find("popup(Clone)"));
        }

        /// <summary>What the gift says: time left on the same day, none left today, a new day's
        /// allowance, and no video without the network.</summary>
        [Theory]
        [InlineData(true, 2, false, "You have 2 min (40|39) sec left")]
        [InlineData(true, 0, false, "You have run out of day advertisement.")]
        [InlineData(false, 0, false, "You have (5 min 0|4 min 59) sec left")]
        [InlineData(true, 2, true, "You need internet connection...")]
        public void TheGiftSays(bool sameDay, int leftToday, bool offline, string message)
        {
            DateTime now = DateTime.Now;
            // clock adds up seconds with 30-day months. It is seeded as TimeLastAdvertisement 40 s
            // before now with TimeAdvertisement 200, so 160 s remain, shown as 2 min 40, or 39 if
            // a second ticks over.
            int clock = now.Second + now.Minute * 60 + now.Hour * 3600 + now.Day * 86400 + now.Month * 2592000;
            UnityPlayer.Offline = offline;
            // A Day of 0 never equals today, so that case shows a full 5 min wait. Zero left on
            // the same day gives the out-of-ads text, and offline gives the internet message.
            Start("Shop", ("TimeAdvertisement", 200), ("TimeLastAdvertisement", clock - 40), ("Month", now.Month),
                ("Day", sameDay ? now.Day : 0), ("NumberQC", 0), ("NumberQCDay", leftToday));
            Do("click gift");
            Assert.Matches(message, Text("popup(Clone)"));
        }
    }
}
