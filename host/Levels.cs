// Scenes 4 and 5, the levels of maps 0 and 1. The values are chosen so that a
// player who holds the attack button, and walks up to each boss, wins.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static BoxCollider2D Box(GameObject go, bool trigger, float width, float height)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        box.size = new Vector2(width, height);
        return box;
    }

    static void Level(bool second)
    {
        // Prefabs are active children of an inactive object: they never run, and Instantiate makes live copies.
        GameObject prefabs = Obj("Prefabs");
        var effects = new Dictionary<string, GameObject>();
        foreach (string name in new[] { "EffectDamge", "EffectDestroy", "EffectBlood", "EffectAddBlood", "EffectProtected", "EffectSkill" })
        {
            effects[name] = Obj(name, prefabs);
            Add<DestroyMe>(effects[name], "liveMe", 0.5f);
        }
        GameObject Enemy(int tier)
        {
            GameObject enemy = Obj("Enemy" + tier, prefabs, "Enemy");
            enemy.AddComponent<Rigidbody2D>();
            enemy.AddComponent<Animator>();
            Box(enemy, true, 1, 2);
            Box(enemy, false, 1, 2);
            GameObject hit = Obj("EnemyHit", enemy, x: -1);
            BoxCollider2D hitBox = Box(hit, true, 1.5f, 1);
            Add<EnemyAttack>(hit, "damge", 5f + 5 * tier);
            Add<EnemyController>(enemy, "trigerAttack", hitBox, "audioSource", enemy.AddComponent<AudioSource>(), "attackClip", Clip("EnemyAttack"),
                "dieClip", Clip("EnemyDie"), "hurtClip", Clip("EnemyHurt"), "delayAttack", 0.3f);
            Add<EnemyHealth>(enemy, "effectDamge", effects["EffectDamge"], "effectDestroy", effects["EffectDestroy"],
                "maxHealth", 40f + 40 * tier, "addCoinClip", Clip("AddCoin"), "coin", 10 * tier);
            return enemy;
        }
        GameObject Boss<T>(string name, string tag) where T : Boss1Health, new()
        {
            GameObject boss = Obj(name, prefabs, tag);
            boss.AddComponent<Rigidbody2D>();
            Box(boss, true, 2, 3);
            Box(boss, false, 2, 3);
            Add<T>(boss, "effectDamge", effects["EffectDamge"], "effectDestroy", effects["EffectDestroy"], "maxHealth", 600f, "coin", 200);
            return boss;
        }

        GameObject menuWin = Panel("MenuWin");
        YouWinScript win = Add<YouWinScript>(menuWin, "audioSource", menuWin.AddComponent<AudioSource>(), "buttonClip", Clip("ButtonClick"));
        Btn("ButtonNextPlay", win.ButtonNextPlay, menuWin);
        Btn("ButtonExit", win.ButtonExit, menuWin);
        GameObject menuLose = Panel("MenuLose");
        YouloseScript lose = Add<YouloseScript>(menuLose, "audioSource", menuLose.AddComponent<AudioSource>(), "buttonClip", Clip("ButtonClick"));
        Btn("ButtonPlayAgain", lose.ButtonPlayAgain, menuLose);
        Btn("ButtonExit", lose.ButtonExit, menuLose);
        GameObject menuPause = Panel("MenuPause");
        menuPause.AddComponent<Animator>();
        PauseScripts pause = Add<PauseScripts>(menuPause, "pauseMenu", menuPause, "buttonClip", Clip("ButtonClick"),
            "audioSource", menuPause.AddComponent<AudioSource>());
        GameObject panelPause = Obj("PanelPause", menuPause);
        Btn("ButtonContinue", pause.ButtonContinue, panelPause);
        Btn("ButtonExit", pause.ButtonExit, panelPause);

        GameObject controller = Obj("LevelController", null, "LevelController");
        controller.AddComponent<AudioSource>();
        controller.AddComponent<CountEnemy>();
        if (second)
        {
            Add<ControllerLvType2>(controller, "enemyCount", 40, "bossCount", 2, "enemyObject1", Enemy(1), "enemyObject2", Enemy(2),
                "enemyObject3", Enemy(3), "enemyObject4", Enemy(4), "bossObject1", Boss<Boss1Health>("Boss1", "Boss"),
                "bossObject2", Boss<Boss2Health>("Boss2", "Boss2"), "menuWin", menuWin, "e1", 8, "e2", 16, "e3", 24, "boos1", 1,
                "bossInScene", 1, "enemyInScene", 6, "bgClip", Clip("Level2Music"), "bossClip", Clip("BossMusic"));
        }
        else
        {
            Add<ControllerLvType1>(controller, "enemyCount", 35, "bossCount", 1, "enemyObject1", Enemy(1), "enemyObject2", Enemy(2),
                "enemyObject3", Enemy(3), "bossObject", Boss<Boss1Health>("Boss1", "Boss"), "menuWin", menuWin, "e1", 10, "e2", 25,
                "enemyInScene", 6, "bgClip", Clip("Level1Music"), "bossClip", Clip("BossMusic"));
        }

        Box(Obj("Ground", null, "Ground", 0, -3), false, 200, 1);

        GameObject player = Obj("Player", null, "Player", 0, -1.4f);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        Box(player, true, 1, 2);
        Box(player, false, 1, 2);
        Collider2D Hitbox(string name, float x, float width, float damge)
        {
            GameObject hit = Obj(name, player, x: x);
            BoxCollider2D box = Box(hit, true, width, 1);
            box.enabled = false;
            Add<PlayerAttack2>(hit, "damge", damge);
            return box;
        }
        Add<PlayerController>(player, "speedPlayer", 5f, "jumpHieght", 400f, "effectProtected", effects["EffectProtected"],
            "effectSkill", effects["EffectSkill"], "trigerPunch", Hitbox("HitPunch", 1, 1.5f, 40), "trigerKick", Hitbox("HitKick", 1, 1.5f, 60),
            "trigerSuperPunch", Hitbox("HitSuperPunch", 1, 1.5f, 100), "trigerSkill", Hitbox("HitSkill", 0, 10, 300),
            "audioSource", player.AddComponent<AudioSource>(), "kickClip", Clip("Kick"), "attack1Clip", Clip("Punch"), "jumpClip", Clip("Jump"),
            "dieClip", Clip("PlayerDie"), "protectClip", Clip("Protect"));

        GameObject hud = Obj("HUD");
        Slider health = Obj("SliderHealth", hud).AddComponent<Slider>();
        Add<PlayerHealth>(player, "effectBlood", effects["EffectBlood"], "effectAddBlood", effects["EffectAddBlood"], "maxHealth", 3000f,
            "sliderHealth", health, "buffHPClip", Clip("BuffHP"), "menuYouDie", menuLose);
        PlayerControllerJoystick joystick = player.AddComponent<PlayerControllerJoystick>();
        Image skillImage = Obj("ImageSkill", hud).AddComponent<Image>();
        skillImage.fillAmount = 0;
        Button sound = Btn("ButtonSound", joystick.ButtonSound, hud);
        sound.gameObject.AddComponent<Image>();
        Set(joystick, "imgSkill", skillImage);
        Set(joystick, "waitTime", 5f);
        Set(joystick, "txtBigBlood", Txt("TextBigBlood", hud));
        Set(joystick, "txtSmallBlood", Txt("TextSmallBlood", hud));
        Set(joystick, "txtCoin", Txt("TextCoin", hud));
        Set(joystick, "txtSkill", Txt("TextSkill", hud));
        Set(joystick, "pauseMenu", menuPause);
        Set(joystick, "effectSkillDone", Obj("SkillReady", hud));
        Set(joystick, "btnAttack", Btn("Attack", joystick.Attack, hud));
        Set(joystick, "btnSuperPunch", Btn("SuperPunch", joystick.SuperPunch, hud));
        Set(joystick, "btnProtect", Btn("Protect", joystick.Protect, hud));
        Set(joystick, "listImg", new List<Sprite> { Sprite("SoundOff"), Sprite("SoundOn") });
        Set(joystick, "btnSound", sound);
        Btn("Skill", joystick.Skill, hud);
        Btn("BigBlood", joystick.BigBlood, hud);
        Btn("SmallBlood", joystick.SmallBlood, hud);
        Btn("PauseGame", joystick.PauseGame, hud);
        foreach (string name in new[] { "Button_Left", "Button_Right", "Button_Damge" })
        {
            Add<PlayerJoystickMove>(Obj(name, hud), "player", player);
        }

        Add<CameraFolow>(Obj("Camera", null, "Camera"), "shakeTime", 0.5f, "shakeAmount", 0.3f);

        menuWin.SetActive(false);
        menuLose.SetActive(false);
        menuPause.SetActive(false);
        prefabs.SetActive(false);
    }
}
