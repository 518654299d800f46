/*
 * Tests for the hero and the enemies in the Play scene. Each test starts the scene over a few
 * saved prefs and drives it with the command strings that Do passes on. It then reads positions,
 * animator clip names, HUD fills and captured output to check movement, punching, skills and mana,
 * lives and enemy reactions. Play's Nearest, Enemies, Face and Fight choose targets, and the
 * helpers here turn an enemy's health bar and the hero's attributes into plain values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class Hero : Play
    {
        /// <summary>
        /// Looked up again on every access through Hero, so after a new Start it reads the newly
        /// loaded player.
        /// </summary>
        Attribute_Player Attribute => Hero.GetComponent<Player>()._Attribute_Player();

        /// <summary>
        /// An enemy's health is the x scale of its bar, so 1 means full. Tests compare it with 1 or
        /// with an earlier reading.
        /// </summary>
        static float HealthOf(GameObject enemy) => enemy.GetComponent<Attribute_Boss>().health_bar.transform.localScale.x;

        GameObject WaitForEnemyInReach()
        {
            // Polls at most 100 times, 0.1 s apart, until the nearest enemy is within 1 unit on x.
            // After about 10 s it gives up, and the returned Nearest() may then be out of reach,
            // or null when no enemy is left.
            for (int i = 0; i < 100 && !(Nearest() is GameObject e && System.Math.Abs(e.transform.position.x - Hero.transform.position.x) < 1f); i++)
                Do("wait 0.1");
            return Nearest();
        }

        [Fact]
        public void RunsPunchesEnemiesInReachAndTheCameraFollows()
        {
            Start("Play");
            Do("press D", "wait 1", "release D");
            Assert.InRange(Hero.transform.position.x, 0.9f, 1.3f);
            Do("press left", "wait 0.5", "release left");
            // A negative x scale means facing left, the same convention Face uses to decide
            // whether a tap is needed.
            Assert.True(Hero.transform.localScale.x < 0);
            Assert.InRange(Hero.transform.position.x, 0.3f, 0.8f);
            Assert.InRange(Find("Main Camera").transform.position.x, 0.2f, 0.9f);

            GameObject enemy = WaitForEnemyInReach();
            Face(enemy.transform.position.x);
            // The 0.3 s wait gives the punch time to land before the bar is read.
            Do("click punch", "wait 0.3");
            Assert.True(HealthOf(enemy) < 1f);
        }

        [Fact]
        public void APunchWhileRunningIsRefused()
        {
            Start("Play");
            // The punch is clicked while D is still held, so the hero is running and keeps the run
            // clip.
            Do("press D", "click punch");
            Assert.Equal("run", State(Hero));
            Do("release D", "click punch");
            Assert.Equal("combo_1", State(Hero));
        }

        [Fact]
        public void ALockedSkillButtonDoesNothing()
        {
            Start("Play");
            Do("click shoot");
            // Printed searches only the output captured since this test's Start, which cleared it.
            Assert.True(Printed("no active button shoot"));
            Assert.Equal("idle", State(Hero));
        }

        [Fact]
        public void SkillsArePaidWithManaAndThePowerUpRefillsItOnItsCooldown()
        {
            // With all four skill prefs at 1 the mana trace reads 1 → 0.9 after shoot, 0.9 → 0.6
            // after beam, 0.6 → 0.2 after combo. So the costs are 0.1, 0.3 and 0.4 of the bar,
            // checked to 3 decimals.
            Start("Play", ("skill_0", 1), ("skill_1", 1), ("skill_2", 1), ("skill_3", 1));
            Do("click shoot", "wait 0.3");
            Assert.NotNull(Find("bullet(Clone)"));
            Assert.Equal(0.9f, Fill("mana"), 3);
            Do("wait 0.5", "click beam", "wait 1.8");
            Assert.Equal(0.6f, Fill("mana"), 3);
            Do("click combo", "wait 1.6");
            Assert.Equal(0.2f, Fill("mana"), 3);

            // With 0.2 left the beam costs more than remains, so the hero stays idle and the mana
            // is untouched.
            Do("click beam", "wait 0.6");
            Assert.Equal("idle", State(Hero));
            Assert.Equal(0.2f, Fill("mana"), 3);

            // The first power-up click comes before the cooldown bar has emptied and changes
            // nothing. After 16 s the bar reads 0, the next click refills mana to full and the
            // cooldown starts again near 1.
            Do("click power-up");
            Assert.Equal(0.2f, Fill("mana"), 3);
            Do("wait 16");
            Assert.Equal(0f, Fill("cooldown"));
            Do("click power-up");
            Assert.Equal(1f, Fill("mana"));
            Assert.True(Fill("cooldown") > 0.99f);
        }

        [Fact]
        public void TheBeamHurtsEveryEnemyOnItAlike()
        {
            Start("Play", ("skill_1", 1));
            Do("wait 1.2");
            // The 1.2 s wait must leave at least two live enemies for Take(2). GM_Boss is disabled
            // on both before they are placed at the hero's x + 2 and x + 3.
            GameObject[] two = Enemies().Take(2).ToArray();
            for (int i = 0; i < 2; i++)
            {
                two[i].GetComponent<GM_Boss>().enabled = false;
                two[i].transform.position = new Vector3(Hero.transform.position.x + 2f + i, two[i].transform.position.y);
            }
            Do("click beam", "wait 1.5");
            Assert.True(HealthOf(two[0]) < 1f);
            // Exact equality: both enemies must lose the same amount from the one beam.
            Assert.Equal(HealthOf(two[0]), HealthOf(two[1]));
        }

        [Fact]
        public void AfterASpecialComboAPunchReachesAsFarAsBefore()
        {
            Start("Play", ("skill_3", 1));
            Do("click combo", "wait 1.6");
            GameObject enemy = Nearest();
            enemy.GetComponent<GM_Boss>().enabled = false;
            Face(enemy.transform.position.x);
            // side is +1 or −1, so both placements below stay on the side the hero was just turned
            // toward.
            float side = System.Math.Sign(enemy.transform.position.x - Hero.transform.position.x);
            enemy.transform.position = new Vector3(Hero.transform.position.x + side * 1.7f, enemy.transform.position.y);
            float health = HealthOf(enemy);
            // At 1.7 units the punch must leave the health unchanged, and at 1.4 units it must
            // lower it. This pins the reach after the combo.
            Do("click punch", "wait 0.5");
            Assert.Equal(health, HealthOf(enemy));

            enemy.transform.position = new Vector3(Hero.transform.position.x + side * 1.4f, enemy.transform.position.y);
            Do("click punch", "wait 0.5");
            Assert.True(HealthOf(enemy) < health);
        }

        [Fact]
        public void HitsLowerHealthAndALostLifeBringsHimBackFullAndShielded()
        {
            Start("Play");
            Text life = Find<Text>("life");
            Image health = Find<Image>("health");
            // Waits up to 20 s for an enemy to land a hit, then up to 60 s for the life counter to
            // drop from X3.
            for (int i = 0; i < 200 && health.fillAmount == 1f; i++) Do("wait 0.1");
            Assert.True(health.fillAmount < 1f);

            for (int i = 0; i < 600 && life.text == "X3"; i++) Do("wait 0.1");
            Assert.Equal("X2", life.text);
            Assert.Equal(1f, health.fillAmount);
            // 1.1 s after respawning, a _TruMau(50) call leaves the bar full. After 3 more seconds
            // the same call takes it to 0.75, so the protection ends in that window.
            Do("wait 1.1");
            Attribute._TruMau(50, Vector2.one);
            Assert.Equal(1f, health.fillAmount);
            Do("wait 3");
            Attribute._TruMau(50, Vector2.one);
            Assert.Equal(0.75f, health.fillAmount);
        }

        [Fact]
        public void TheLastLifeLostShowsDefeat()
        {
            Start("Play");
            // Each of the three rounds deals 1000 and waits 5.2 s, counting X2, X1, X0 with no
            // defeat shown. The fourth call shows defeat within 1.1 s.
            for (int lives = 3; lives > 0; lives--)
            {
                Attribute._TruMau(1000, Vector2.one);
                Do("wait 5.2");
                Assert.Equal("X" + (lives - 1), Text("life"));
                Assert.Null(Find("defeat"));
            }
            Attribute._TruMau(1000, Vector2.one);
            Do("wait 1.1");
            Assert.NotNull(Find("defeat"));
        }

        [Fact]
        public void EnemiesFightBackReactToHitsAndDropItemsAndCoinsWhenBeaten()
        {
            Start("Play");
            var states = new System.Collections.Generic.HashSet<string>();
            bool shot = false, number = false, particle = false;
            Image bar = Find<Image>("health");
            float health = 1f;
            // Fight calls watch after every 0.02 s step. The root objects are scanned by tag
            // alone, so enemies whose collider is off, which Enemies() drops, still report their
            // clip. Each flag only ever turns true, and health keeps the lowest fill seen.
            Fight(watch: () =>
            {
                foreach (GameObject e in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Where(g => g.tag == "enemy"))
                    states.Add(State(e));
                shot |= Find("bullet_enemy(Clone)") != null;
                // When no popup exists the text is null and TryParse returns false, so the flag
                // stays unset.
                number |= int.TryParse(Find<Text>("popup(Clone)")?.text, out _);
                particle |= new[] { "eff_hit_1(Clone)", "eff_hit_2(Clone)", "eff_hit_3(Clone)" }.Any(n => Find(n) != null);
                health = System.Math.Min(health, bar.fillAmount);
            });
            Assert.Contains("combo_1", states);
            Assert.Contains("hit", states);
            Assert.Contains("hit_2", states);
            Assert.True(shot && number && particle);
            Assert.True(health < 1f);
            Assert.True(int.Parse(Text("hits")) > 10);
            Assert.True(Find("item_coin(Clone)") != null || Find("item_health(Clone)") != null);
            // The coins counted in GM_Coin during the fight must reach at least 700.
            Assert.True(Find<GM_Coin>("GM_Coin").getCoin() >= 700);
        }

        [Fact]
        public void AnEnemyThatSeesTheHeroBehindItTurnsAndAimsAtHim()
        {
            Start("Play");
            Do("wait 3");
            // Picks an enemy with a positive x scale below x = 5 and puts the hero 1.5 units to
            // its right. ScanPlayer is then called directly instead of waiting for the enemy's own
            // timing.
            GM_Boss enemy = Enemies().Select(e => e.GetComponent<GM_Boss>()).First(b => b.transform.localScale.x > 0 && b.transform.position.x < 5f);
            Hero.transform.position = new Vector3(enemy.transform.position.x + 1.5f, Hero.transform.position.y);
            enemy.ScanPlayer();
            Do("wait 0.1");
            Assert.True(enemy.transform.localScale.x < 0);
            Assert.Equal(Vector2.right, enemy.vt_player);
        }

        [Fact]
        public void AThirdQuickHitStaggersAndPushesBackButASlowOneDoesNot()
        {
            Start("Play");
            Do("wait 1.2");
            // Enemies() is called twice. Both calls must list the live enemies in the same order.
            GameObject quick = Enemies()[0], slow = Enemies()[1];
            for (int i = 0; i < 3; i++)
            {
                float before = System.Math.Abs(quick.transform.position.x - Hero.transform.position.x);
                quick.GetComponent<IsHit>()._IsHit(1);
                Do("wait 0.02");
                // Each _IsHit(1) must push the enemy farther from the hero within 0.02 s. The 0.6
                // s gaps keep the three hits close enough to count as quick.
                Assert.True(System.Math.Abs(quick.transform.position.x - Hero.transform.position.x) > before);
                Do("wait 0.6");
            }
            Assert.Equal("hit_2", State(quick));
            // After the third quick hit the collider is off, which also removes this enemy from
            // Enemies() and Nearest().
            Assert.False(quick.GetComponent<Collider2D>().enabled);

            for (int i = 0; i < 3; i++)
            {
                // Hits 1.6 s apart each give only the hit clip, never hit_2.
                slow.GetComponent<IsHit>()._IsHit(1);
                Assert.Equal("hit", State(slow));
                Do("wait 1.6");
            }
        }
    }
}
