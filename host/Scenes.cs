// The game's scenes, built in code with just the objects and wiring the scripts use, as the
// Unity editor would have saved them. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.UI.Extensions.Examples;
using SA.UIMasks.SoftMask;
using static Host.Build;

namespace Host
{
    public static class Scenes
    {
        public static void Register()
        {
            UnityPlayer.Layers = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "player", "enemy", "bullet", "bullet_enemy" };
            UnityPlayer.Scene("Home", Home);
            UnityPlayer.Scene("Shop", Shop);
            UnityPlayer.Scene("Play", Play);
            UnityPlayer.Scene("ExitGame", () => Obj("GM_ExitGame").Add<GM_ExitGame>());
            UnityPlayer.Scene("Example01", () => Example(typeof(Example01Scene), typeof(Example01ScrollView), typeof(Example01ScrollViewCell)));
            UnityPlayer.Scene("Example02", () => Example(typeof(Example02Scene), typeof(Example02ScrollView), typeof(Example02ScrollViewCell)));
            UnityPlayer.Scene("Example03", () => Example(typeof(Example03Scene), typeof(Example03ScrollView), typeof(Example03ScrollViewCell)));
            UnityPlayer.Scene("Cooldown", Cooldown);
        }

        static void Home()
        {
            AudioSource music = SoundManager();
            GameObject canvas = Obj("Canvas");
            var select = Obj("Gm_Select").Add<Gm_Select>();
            select.sp_bg_unblock = Art("bg_unlocked");
            select.text = new GameObject[3];
            select.img_bg = new Image[3];
            for (int i = 0; i < 3; i++)
            {
                int level = i + 1;
                GameObject slot = Obj("slot " + level, canvas, 4f * i - 4f);
                select.img_bg[i] = Img("background " + level, slot, "bg_locked");
                select.text[i] = Label("text " + level, slot, "Level " + level, false).gameObject;
                Btn("level " + level, slot, () => select.btFight(level));
            }
            Btn("shop", canvas, () => select.btBack("Shop"));
            Btn("settings", canvas, select.Bt_Setting);
            select.settingObj = Obj("settings panel", canvas, active: false);
            GM_Setting setting = Settings(select.settingObj, music);
            Btn("tick", select.settingObj, setting.btTick);
            Btn("close", select.settingObj, select.Bt_SettingToPlay);
            var box = Obj("GM_Box_Exit").Add<GM_Box_Exit>();
            box.objExit = Obj("exit dialog", canvas, active: false);
            Label("question", box.objExit, "Quit the game?");
            Btn("yes", box.objExit, box.BtYes);
            Btn("no", box.objExit, box.BtNo);
            Btn("exit", canvas, box.ShowHide);
        }

        static void Shop()
        {
            SoundManager();
            GameObject canvas = Obj("Canvas");
            Particles();
            var shop = Obj("GM_Shop").Add<GM_Shop>();
            shop.txt_coin = Label("coins", canvas);
            shop.sp_btUpSkill = Arts("tab_upgrade", 2);
            shop.sp_btAttribute = Arts("tab_abilities", 2);
            shop.coin_UpAttribute = new[] { 100, 200, 400, 800, 1600 };
            shop.coin_BuySkill = new[] { 300, 500, 800, 1000 };
            shop.bt_Skill = Tab("UPGRADE", canvas, Bt_Type.UPGRADE);
            shop.bt_Attribute = Tab("ABILITIES", canvas, Bt_Type.ABILITIES);
            shop.panel_Attribute = Obj("abilities", canvas);
            shop.panel_Skill = Obj("upgrades", canvas, active: false);
            Btn("play", canvas, shop.btPlay);
            Btn("back", canvas, shop.btBack);

            foreach (ATTRIBUTE type in Enum.GetValues(typeof(ATTRIBUTE)))
            {
                Button row = Btn(type.ToString(), shop.panel_Attribute, null);
                var attribute = row.gameObject.Add<Shop_Attribute>();
                attribute.att_type = type;
                attribute.sp_ablities = Art("mark_full");
                attribute.txt_coin = Label("price", row.gameObject);
                attribute.noteAttribute = Enumerable.Range(0, 5).Select(i => Img("mark " + i, row.gameObject, "mark_empty")).ToArray();
                row.onClick.AddListener(attribute.UpdateAbilities);
            }

            string[] skills = { "shoot", "beam", "power-up", "combo" };
            var upSkill = Obj("Shop_UpSkill", shop.panel_Skill).Add<Shop_UpSkill>();
            upSkill.panel_NoteSkill = Obj("note", shop.panel_Skill, active: false);
            upSkill.img_noteSkill = Img("note image", upSkill.panel_NoteSkill);
            Btn("close note", upSkill.panel_NoteSkill, upSkill.btCloseNoteSkill);
            upSkill.sp_noteSkill = Arts("note", 4);
            upSkill.sp_skill = Arts("skill", 4);
            upSkill.txt_skill = new Text[4];
            upSkill.lockObj = new GameObject[4];
            upSkill.bt_buy_skill = new GameObject[4];
            upSkill.bt_skill = new GameObject[4];
            upSkill.img_skill = new Image[4];
            for (int i = 0; i < skills.Length; i++)
            {
                int skill = i;
                GameObject entry = Obj(skills[i] + " entry", upSkill.gameObject);
                Button icon = Btn(skills[i], entry, () => upSkill.showNoteSkill(skill), false);
                upSkill.bt_skill[i] = icon.gameObject;
                upSkill.img_skill[i] = icon.image;
                upSkill.lockObj[i] = Img("lock", entry).gameObject;
                upSkill.bt_buy_skill[i] = Btn("buy " + skills[i], entry, () => upSkill.buySkill(skill)).gameObject;
                upSkill.txt_skill[i] = Label("price", upSkill.bt_buy_skill[i]);
            }

            var qc = Obj("ManagerQC").Add<ManagerQC>();
            qc.trans_alert = Obj("alert point", canvas, 0f, 2f).transform;
            qc.popupText = Popup();
            qc.canvas = canvas;
            Button gift = Btn("gift", canvas, qc.btnShowDialogQC);
            qc.animGift = gift.gameObject.Add<Animation>();
            qc.animGift.enabled = false;
            qc.effect = Obj("gift glow", gift.gameObject, active: false);
            Set(qc, "numberQCDay", 3);
            Set(qc, "timeWait", 300);
            GameObject watch = Obj("watch dialog", canvas, active: false);
            Label("question", watch, "Watch a video for 1000 coins?");
            Btn("yes", watch, qc.btnYesWatchQC);
            Btn("no", watch, qc.btnNoWatch);
            Set(qc, "DialogQC", watch);
            GameObject receive = Obj("receive dialog", canvas, active: false);
            Label("message", receive, "You got 1000 coins");
            Btn("claim", receive, qc.btnReciveDiamond);
            Set(qc, "DialogReciveKC", receive);
            Obj("Ads_Video").Add<Ads_Video>();
        }

        static Button Tab(string name, GameObject parent, Bt_Type type)
        {
            Button tab = Btn(name, parent, null);
            var left = tab.gameObject.Add<Button_LeftShop>();
            left.bt_type = type;
            left.sprite = Arts("left_" + name, 2);
            return tab;
        }

        static void Play()
        {
            Program.PointerUp.Clear();
            AudioSource music = SoundManager();
            GameObject canvas = Obj("Canvas");
            Particles();
            Obj("trans_start", null, 6f).tag = "trans_start";
            Obj("trans_end", null, -6f).tag = "trans_end";
            Hero();
            GameObject camera = Obj("Main Camera");
            camera.Add<Camera>();
            var follow = camera.Add<MoveCamera>();
            follow.max_x = 5f;
            follow.min_x = -5f;
            follow.smoothTime = 0.3f;

            GameObject hud = Obj("hud", canvas);
            var ui = Obj("UI_Player", hud).Add<UI_Player>();
            ui.health_bar = Img("health", ui.gameObject);
            ui.mana_bar = Img("mana", ui.gameObject);
            ui.txt_life = Label("life", ui.gameObject, "X3");
            ui.sp_skill = Arts("skill", 4);
            Program.PointerUp[Btn("left", ui.gameObject, () => ui.Run(-1)).gameObject] = ui.Idle;
            Program.PointerUp[Btn("right", ui.gameObject, () => ui.Run(1)).gameObject] = ui.Idle;
            Btn("punch", ui.gameObject, ui.SkillNormal);
            ui.bt_Skill = new[]
            {
                Btn("shoot", ui.gameObject, ui.Shoot, false), Btn("beam", ui.gameObject, () => ui.Kamezoko(0), false),
                Btn("power-up", ui.gameObject, ui.Sayja, false), Btn("combo", ui.gameObject, ui.SpecialCombo, false)
            };
            ui.cooldown_skill_sayja = Img("cooldown", ui.bt_Skill[2].gameObject, active: false);
            Label("time", hud).tag = "txt_time";
            Obj("GM_Coin").Add<GM_Coin>().txt_coin = Label("coins", hud, "0");

            var gui = Obj("GM_UI_Play").Add<GM_UI_Play>();
            gui.txt_level = Label("level", hud);
            gui.hideObj = new[] { hud, Btn("pause", canvas, gui.showPause).gameObject };
            gui.victoryObj = Obj("victory", canvas, active: false);
            gui.txt_level_victory = Label("level", gui.victoryObj);
            gui.txt_coin_victory = Label("coins", gui.victoryObj);
            Btn("next", gui.victoryObj, gui.nextScene);
            Btn("replay", gui.victoryObj, gui.btRePlay);
            Btn("home", gui.victoryObj, () => gui.btChangeScene("Home"));
            gui.defeatedObj = Obj("defeat", canvas, active: false);
            gui.txt_level_loser = Label("level", gui.defeatedObj);
            gui.txt_coin_loser = Label("coins", gui.defeatedObj);
            Btn("video", gui.defeatedObj, gui.showVideoAds);
            Btn("replay", gui.defeatedObj, gui.btRePlay);
            Btn("home", gui.defeatedObj, () => gui.btChangeScene("Home"));
            gui.pauseObj = Obj("pause menu", canvas, active: false);
            Btn("resume", gui.pauseObj, gui.btPlay);
            Btn("settings", gui.pauseObj, gui.btSetting);
            Btn("home", gui.pauseObj, () => gui.btChangeScene("Home"));
            gui.settingObj = Obj("settings panel", canvas, active: false);
            GM_Setting setting = Settings(gui.settingObj, music);
            Btn("tick", gui.settingObj, () => { setting.btTick(); gui.btSettingToPlay(); });
            gui.videoObj = Obj("video offer", canvas, active: false);
            Label("offer", gui.videoObj, "Watch a video to go on");
            Btn("close video", gui.videoObj, gui.hideVideoAds);
            gui.internetObj = Obj("no internet", canvas, active: false);
            Label("notice", gui.internetObj, "No internet connection");
            gui.eff_win = Effect("eff_win", 1f);
            gui.trans_eff_win = new[] { -3f, 0f, 3f }.Select(x => Obj("win point", canvas, x, 1f).transform).ToArray();

            var combo = Obj("GM_ComboHit").Add<GM_ComboHit>();
            GameObject hits = Obj("combo hit", canvas, 3f, 2f);
            combo.ComboHitObj = hits.Add<Animation>();
            combo.txt_hit = Label("hits", hits);
            var floating = Obj("FloatingTextController").Add<FloatingTextController>();
            floating.popupText = Popup();
            floating.canvas = canvas;
            Obj("Drop_Item").Add<Drop_Item>().items = new[] { Item("item_coin"), Item("item_health") };

            GameObject impact = Effect("eff_impact", 0.3f, Sound("impact"));
            GameObject bullet = Bullet<Bullet_Enemy>("bullet_enemy", 11, impact);
            GameObject enemy = Enemy<Boss>("Boss", true, 40, 100, bullet);
            UnityPlayer.Resource("GM_Map_1", Map(1, enemy, new[] { Enemy<Boss_Radizt>("Radizt", false, 80, 300, bullet) },
                new[] { Enemy<Boss_Nappa>("Nappa", false, 80, 300, bullet) }));
            UnityPlayer.Resource("GM_Map_2", Map(2, enemy, new[] { Enemy<Boss_Ginyu>("Ginyu", false, 100, 300, bullet) },
                new[] { Enemy<Boss_Frieza>("Frieza", false, 100, 300, bullet), Enemy<Boss_Piccolo>("Piccolo", false, 100, 300, bullet) }));
            UnityPlayer.Resource("GM_Map_3", Map(3, enemy, new[] { Enemy<Boss_Cell>("Cell", false, 120, 300, bullet) },
                new[] { Enemy<Boss_Broly>("Broly", false, 120, 300, bullet) }));
            Obj("GM_LoadMap").Add<GM_LoadMap>();
        }

        static void Hero()
        {
            GameObject hero = Obj("player");
            hero.tag = "player";
            hero.layer = 8;
            hero.Add<SpriteRenderer>();
            Animate(hero, Loop("idle", 1f), Loop("run", 0.6f),
                Clip("combo_1", 0.4f, Event("setCombo", 0.05f, 0), Event("set_IsNormal", 0.15f, 0), Event("EndSkillNormal", 0.4f)),
                Clip("combo_2", 0.4f, Event("setCombo", 0.05f, 1), Event("set_IsNormal", 0.15f, 0), Event("EndSkillNormal", 0.4f)),
                Clip("combo_3", 0.5f, Event("setCombo", 0.05f, 2), Event("set_IsNormal", 0.2f, 0), Event("EndSkillNormal", 0.5f)),
                Clip("combo_4", 1f, Event("setCombo", 0.05f, 3), Event("set_IsNormal", 0.2f, 0), Event("set_IsNormal", 0.5f, 1),
                    Event("set_IsNormal", 0.8f, 0), Event("EndSkillNormal", 1f)),
                Clip("shoot", 0.5f, Event("_Shoot", 0.2f), Event("EndSkillNormal", 0.5f)),
                Clip("kame", 1f, Event("_skillKameCharge", 0f), Event("_FireSkillKame", 0.5f)),
                Clip("death", 1f), Clip("life", 1f));
            hero.Add<Rigidbody2D>();
            Box(hero, 0.6f, 1.2f);
            var player = hero.Add<Player>();
            hero.Add<Attribute_Player>().health = 200;
            var skill = hero.Add<Skill_Player>();
            player.trans_effDie = Obj("die point", hero).transform;
            GameObject charge = Obj("kame charge", hero, 0.4f, active: false);
            charge.Add<Check_Sound>().clip = Sound("kame_charge");
            player.arr_kame_charge = new[] { charge };
            GameObject beam = Obj("kame beam", hero, 0.4f, active: false);
            beam.Add<SpriteRenderer>();
            var laze = beam.Add<Disable_Obj>();
            laze.sp_laze = Art("beam");
            laze.hideObj = new[] { Obj("beam end", beam, 5f, active: false) };
            var hum = beam.Add<Check_Sound>();
            hum.clip = Sound("kame_beam");
            hum.isLoop = true;
            player.arr_kame_zoko = new[] { beam };
            player.eff_saiyan = Obj("saiyan aura", hero, active: false);
            player.eff_saiyan.Add<Check_Sound>().clip = Sound("saiyan");
            player.eff_combo_4 = Obj("combo aura", hero, active: false);

            skill.pref_skill_1 = Bullet<Bullet_Player>("bullet", 10, Effect("eff_shot", 0.3f, Sound("shot_hit")));
            skill.damage_combo = new[] { 10, 12, 15, 8 };
            skill.damage_kame = new[] { 5 };
            skill.trans_kame = Obj("kame point", hero, 0.4f).transform;
            skill.trans_shoot = Obj("shoot point", hero, 0.4f, 0.1f).transform;
            skill.trans_combo_1 = new[] { Obj("combo_1 point", hero, 0.2f).transform };
            skill.trans_combo_2 = new[] { Obj("combo_2 point", hero, 0.2f, 0.2f).transform };
            skill.trans_combo_3 = new[] { Obj("combo_3 point", hero, 0.2f, -0.2f).transform };
            skill.trans_combo_4 = new[] { Obj("combo_4 point", hero, 0.2f).transform, Obj("combo_4 high point", hero, 0.2f, 0.3f).transform };
        }

        /// <summary>An enemy or boss prefab, facing left, on the enemy layer.</summary>
        static GameObject Enemy<T>(string name, bool isEnemy, int health, int coin, GameObject bullet) where T : GM_Boss
        {
            GameObject go = Obj(name);
            go.tag = "enemy";
            go.layer = 9;
            go.Add<SpriteRenderer>();
            Animate(go, Loop("idle", 1f), Loop("run", 0.6f),
                Clip("combo_1", 0.6f, Event("startSkill", 0.3f), Event("endSkill", 0.6f)),
                Clip("combo_2", 0.6f, Event("startSkill", 0.3f), Event("endSkill", 0.6f)),
                Clip("combo_3", 0.8f, Event("startSkill", 0.4f), Event("endSkill", 0.8f)),
                Clip("shoot", 0.4f, Event("shootBullet", 0.2f)), Clip("hit", 0.5f), Clip("hit_2", 0.7f), Clip("death", 1f));
            Box(go, 0.6f, 1.2f);
            var attribute = go.Add<Attribute_Boss>();
            attribute.health = health;
            attribute.coin = coin;
            attribute.healthObj = Obj("health", go, 0f, 0.8f);
            attribute.health_bar = Obj("bar", attribute.healthObj);
            T boss = go.Add<T>();
            boss.isEnemy = isEnemy;
            boss.isRun = true;
            boss.isScanPlayer = true;
            boss.isShoot = !isEnemy;
            boss.max_combo = isEnemy ? 2 : 3;
            boss.pref_bullet = bullet;
            boss.trans_scan = Obj("trans_scan", go, -0.3f, 0.2f).transform;
            boss.trans_skill = Obj("trans_skill", go, -0.3f).transform;
            boss.trans_fire = Obj("trans_fire", go, -0.4f, 0.1f).transform;
            return UnityPlayer.Prefab(go);
        }

        static GameObject Bullet<T>(string name, int layer, GameObject impact) where T : MonoBehaviour
        {
            GameObject go = Obj(name);
            go.layer = layer;
            go.Add<SpriteRenderer>();
            Box(go, 0.3f, 0.2f, true);
            T bullet = go.Add<T>();
            Set(bullet, "speed", 6f);
            Set(bullet, "damage", 10);
            Set(bullet, "effVacham", impact);
            Set(bullet, "trans_vacham", Obj("impact point", go, 0.15f).transform);
            return UnityPlayer.Prefab(go);
        }

        /// <summary>A level: its clock, waves, spawn points (two a side and lane) and prefabs.</summary>
        static GameObject Map(int level, GameObject enemy, GameObject[] bossLow, GameObject[] bossHigh)
        {
            GameObject go = Obj("GM_Map_" + level);
            var map = go.Add<GM_Map>();
            map.time = 60 + 30 * level;
            map.total_wave = level == 1 ? 1 : 2;
            map.min_drop_enemy = 1;
            map.max_drop_enemy = level == 1 ? 2 : 3;
            map.total_boss = level;
            map.enemy_low = new[] { enemy };
            map.enemy_hight = new[] { enemy };
            map.boss_low = bossLow;
            map.boss_hight = bossHigh;
            Func<string, float, float, Transform[]> points = (name, x, y) => new[]
            {
                Obj(name, go, x, y).transform, Obj(name, go, x + Math.Sign(x) * 0.5f, y + 0.1f).transform
            };
            map.trans_enemy_low_left = points("low left", -7f, -0.3f);
            map.trans_enemy_hight_left = points("high left", -7f, 0.1f);
            map.trans_enemy_low_right = points("low right", 7f, -0.3f);
            map.trans_enemy_hight_right = points("high right", 7f, 0.1f);
            return UnityPlayer.Prefab(go);
        }

        static AudioSource SoundManager()
        {
            GameObject go = Obj("GM_Sound");
            var sound = go.Add<GM_Sound>();
            sound.sound = Source("sound", go);
            sound.sound_1 = Source("sound_1", go);
            sound.sound_3 = Source("sound_3", go);
            sound.player = Sounds("player", 5);
            sound.enemy = Sounds("enemy", 5);
            sound.effect = Sounds("effect", 3);
            AudioSource music = go.Add<AudioSource>();
            music.clip = Sound("music");
            music.loop = true;
            return music;
        }

        static GM_Setting Settings(GameObject panel, AudioSource music)
        {
            var setting = Obj("GM_Setting").Add<GM_Setting>();
            setting.ObjSetting = panel;
            setting.volumeAudio = music;
            setting.volumeSliderMusic = Slide("music", panel, v => setting.SetVolumeMusic());
            setting.volumeSliderSound = Slide("sound", panel, v => setting.SetVolumeSound());
            return setting;
        }

        static void Particles()
        {
            Obj("GM_Particle").Add<GM_Particle>().particle_action = new[]
            {
                Effect("eff_upgrade", 0.5f), Effect("eff_buy", 0.5f), Effect("eff_die", 0.5f, animated: true),
                Effect("eff_hit_1", 0.3f, animated: true), Effect("eff_hit_2", 0.3f), Effect("eff_hit_3", 0.3f)
            };
        }

        /// <summary>An effect prefab that goes back to its pool when it ends, through
        /// Disable_Animation at the end of its clip or Disable_Particle after time.</summary>
        static GameObject Effect(string name, float time, AudioClip sound = null, bool animated = false)
        {
            GameObject go = Obj(name);
            go.Add<SpriteRenderer>();
            if (animated)
            {
                Animate(go, Clip("play", time, Event("DisableObj", time)));
                go.Add<Disable_Animation>();
            }
            else go.Add<Disable_Particle>().time = time;
            if (sound != null) go.Add<Check_Sound>().clip = sound;
            return UnityPlayer.Prefab(go);
        }

        static GameObject Item(string name)
        {
            GameObject go = Obj(name);
            go.Add<SpriteRenderer>().sprite = Art(name);
            return UnityPlayer.Prefab(go);
        }

        /// <summary>The floating text prefab: damage numbers and the shop's alerts.</summary>
        static GameObject Popup()
        {
            GameObject go = Obj("popup");
            Animator animator = Animate(go, Clip("popup", 1f));
            go.Add<Text>();
            go.Add<FloatingText>().animator = animator;
            return UnityPlayer.Prefab(go);
        }

        static void Example(Type sceneType, Type viewType, Type cellType)
        {
            GameObject canvas = Obj("Canvas");
            var cell = new GameObject("Cell", typeof(RectTransform));
            Animator animator = Animate(cell, Clip("scroll", 1f));
            Component cellScript = cell.AddComponent(cellType);
            Set(cellScript, "animator", animator);
            Set(cellScript, "message", Label("message", cell));
            if (cellType == typeof(Example02ScrollViewCell))
            {
                var image = cell.Add<Image>();
                var button = cell.Add<Button>();
                button.image = image;
                Set(cellScript, "image", image);
                Set(cellScript, "button", button);
            }
            UnityPlayer.Prefab(cell);
            GameObject scroll = Obj("Scroll View", canvas);
            var controller = scroll.Add<ScrollPositionController>();
            Component view = scroll.AddComponent(viewType);
            Set(view, "scrollPositionController", controller);
            Set(view, "cellBase", cell);
            Set(view, "cellContainer", Obj("Content", scroll).transform);
            Set(view, "cellInterval", 0.05f);
            Set(Obj("Scene").AddComponent(sceneType), "scrollView", view);
        }

        static void Cooldown()
        {
            GameObject canvas = Obj("Canvas");
            Button button = Btn("cooldown", canvas, null);
            var cooldown = button.gameObject.Add<CooldownButton>();
            cooldown.CooldownTimeout = 5f;
            GameObject mask = Obj("mask", canvas);
            mask.Add<Image>();
            mask.Add<SoftMaskScript>();
            mask.Add<CooldownEffect_SAUIM>().cooldown = cooldown;
        }
    }
}
