/*
 * Plays whole levels through Play's typed commands and checks the results on the static World, the
 * player's components and the Database singleton. Tagged reads the active objects with a tag
 * afresh at each step, because enemies and bosses come and go between waits. Each test reaches a
 * level through ToLevel or ToLevelWithItems. It then alternates commands such as down, up, click,
 * key and wait with assertions. Controller, Health and State read the player, and Die waits until
 * the lose menu shows.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Filters on activeInHierarchy, so inactive objects that are still held in World.objects are
    /// not counted as present.
    /// </summary>
    static List<GameObject> Tagged(string tag) => World.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToList();

    /// <summary>
    /// Each map has its expected enemy total, last boss name and the win-menu button that leads on:
    /// map 0 expects 35 enemies ending with Boss1, and map 1 expects 40 ending with Boss2.
    /// </summary>
    [Theory]
    [InlineData(0, 35, "Boss1", "ButtonNextPlay")]
    [InlineData(1, 40, "Boss2", "ButtonExit")]
    public void HoldingAttackWinsTheLevelAndUnlocksTheNextMap(int map, int enemyCount, string lastBoss, string button)
    {
        using (var play = new Play())
        {
            play.ToLevel(map);
            Assert.Contains("TextCoin: text \"1000\"", play.screen);
            var seen = new List<GameObject>();
            var bosses = new List<GameObject>();
            play.Do("down Button_Damge");
            // Runs at most 800 half-second steps, about 400 seconds of game time, and stops early
            // once the win menu shows. The assertions after the loop fail if it never did.
            for (int i = 0; i < 800 && !play.screen.Contains("MenuWin"); i++)
            {
                List<GameObject> enemies = Tagged("Enemy");
                Assert.InRange(enemies.Count, 0, 6);
                // Except adds only objects not yet seen, so each enemy counts once even though it
                // stays tagged over many steps.
                seen.AddRange(enemies.Except(seen));
                List<GameObject> live = Tagged("Boss").Concat(Tagged("Boss2")).ToList();
                // Boss and Boss2 tags together: never more than one boss alive at once.
                Assert.InRange(live.Count, 0, 1);
                if (live.Count == 1 && !bosses.Contains(live[0]))
                {
                    // A boss may appear only after most enemies have come: 35 - 5 * map gives 35
                    // of 35 for map 0 and 30 of 40 for map 1.
                    Assert.True(seen.Count >= 35 - 5 * map);
                    bosses.Add(live[0]);
                }
                // Bosses do not move: the player walks up to the boss and turns to it, when no enemy is near.
                if (live.Count == 1 && !enemies.Any(e => System.Math.Abs(e.transform.position.x - Play.Player.transform.position.x) < 3))
                {
                    // Both positions are read before moving, because WalkTo changes the player's
                    // x.
                    float x = live[0].transform.position.x;
                    float px = Play.Player.transform.position.x;
                    // The button that points toward the boss, pressed and released once after the
                    // walk so the player faces it.
                    string toBoss = x < px ? "Button_Left" : "Button_Right";
                    play.Do("up Button_Damge");
                    // Stops 1.8 units short on the player's side: with the boss at x 10 and the
                    // player at 4, px > x is false, so the target is 8.2.
                    play.WalkTo(x + (px > x ? 1.8f : -1.8f));
                    play.Do("down " + toBoss, "up " + toBoss, "down Button_Damge");
                }
                play.Do("wait 0.5");
            }
            Assert.Contains("MenuWin", play.screen);
            Assert.Equal(enemyCount, seen.Count);
            // Distinct keeps the order of first appearance, so the enemy kinds must arrive in
            // order, taking the first map + 3 names: Enemy1 to Enemy3 on map 0, all four on map 1.
            Assert.Equal(new[] { "Enemy1", "Enemy2", "Enemy3", "Enemy4" }.Take(map + 3), seen.Select(e => e.name).Distinct());
            Assert.Equal(lastBoss, bosses.Last().name);
            // map + 1 bosses: only Boss1 on map 0, and two on map 1, the last being Boss2.
            Assert.Equal(map + 1, bosses.Count);
            Assert.True(Play.Coins > 1000);
            // A win stops time, and winning map n stores n + 1 as the highest unlocked map, which
            // the map selection screen then shows.
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(map + 1, Database.instance.GetAllowUnlockMap());
            Assert.Contains("Map1: button, image Map1Unlocked", play.Do("click " + button));
        }
    }

    /// <summary>
    /// Kills enemies outright as they arrive and bosses only once every enemy has come. This checks
    /// that an empty field alone does not bring the win.
    /// </summary>
    [Theory]
    [InlineData(0, 35)]
    [InlineData(1, 40)]
    public void AFieldClearedBeforeEveryBossHasComeIsNoWin(int map, int enemyCount)
    {
        using (var play = new Play())
        {
            play.ToLevel(map);
            var seen = new List<GameObject>();
            var bosses = new List<GameObject>();
            for (int i = 0; i < 400 && !play.screen.Contains("MenuWin"); i++)
            {
                List<GameObject> enemies = Tagged("Enemy");
                seen.AddRange(enemies.Except(seen));
                // 1000 damage is dealt again at every step, so an enemy that survives one hit is
                // hit again.
                enemies.ForEach(e => e.GetComponent<EnemyHealth>().AddDamge(1000));
                List<GameObject> live = Tagged("Boss").Concat(Tagged("Boss2")).ToList();
                bosses.AddRange(live.Except(bosses));
                // Bosses fall only once every enemy has come, so the field empties before the last boss does.
                if (seen.Count == enemyCount)
                {
                    // Bosses under either tag are damaged through Boss1Health.
                    live.ForEach(b => b.GetComponent<Boss1Health>().AddDamge(1000));
                }
                play.Do("wait 0.5");
            }
            Assert.Contains("MenuWin", play.screen);
            // map + 1 bosses were counted, so the win did not come before the last boss appeared.
            Assert.Equal(map + 1, bosses.Count);
        }
    }

    /// <summary>
    /// Each call finds the player by tag again, so these follow whichever player the current scene
    /// holds.
    /// </summary>
    static PlayerController Controller => Play.Player.GetComponent<PlayerController>();
    static PlayerHealth Health => Play.Player.GetComponent<PlayerHealth>();
    /// <summary>
    /// Checks layer 0 of the player's Animator against a state name.
    /// </summary>
    static bool State(string name) => Play.Player.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName(name);

    /// <summary>
    /// Buys one of each item before playing: 1000 minus 300, 150 and 500 leaves 50 coins. The
    /// 6.5-second wait covers the loading screen into scene 4.
    /// </summary>
    static Play ToLevelWithItems()
    {
        var play = new Play();
        play.ToShop().Do("click ButtonSellBigBlood", "click ButtonSellSmallBlood", "click ButtonSellSkill", "click ButtonPlayGame", "wait 6.5");
        Assert.StartsWith("scene 4", play.screen);
        Assert.Contains("TextCoin: text \"50\"", play.screen);
        return play;
    }

    /// <summary>
    /// One long sequence through the level's controls: the waits between clicks let earlier actions
    /// end, and later steps rely on the state that earlier ones leave behind.
    /// </summary>
    [Fact]
    public void ThePlayerMovesJumpsFightsShieldsUsesTheSkillAndHealsAndEnemiesFightBackAndDieForCoins()
    {
        using (Play play = ToLevelWithItems())
        {
            // While Protect is active, 100 damage leaves 3000 health. After 2.1 seconds it has
            // lapsed, so 2500 damage drops 3000 to 500.
            play.Do("wait 0.5", "click Protect");
            Health.AddDamge(100, 0);
            Assert.Equal(3000, Health.currentHealth);
            play.Do("wait 2.1");
            Health.AddDamge(2500, 0);
            Assert.Equal(500, Health.currentHealth);
            // SmallBlood takes 500 to 1500 and BigBlood brings it to 3000. Both counts are then 0,
            // so a second BigBlood changes nothing.
            play.Do("wait 0.5", "click SmallBlood");
            Assert.Equal(1500, Health.currentHealth);
            play.Do("click BigBlood");
            Assert.Equal(3000, Health.currentHealth);
            Assert.Contains("TextBigBlood: text \"0\"", play.screen);
            Assert.Contains("TextSmallBlood: text \"0\"", play.screen);
            play.Do("click BigBlood");
            Assert.Equal(3000, Health.currentHealth);

            // Skill uses the one bought charge and fills the skill image. The camera leaves the
            // player's x during the skill and is back on it after 2.5 seconds. With no charge
            // left, a second click does not enter the Skill state.
            play.Do("click Skill");
            Assert.True(State("Skill"));
            Assert.Equal(0, Database.instance.GetSkill());
            Assert.Contains("ImageSkill: image fill 1.00", play.screen);
            Assert.NotEqual(Play.Player.transform.position.x, GameObject.FindGameObjectWithTag("Camera").transform.position.x);
            play.Do("wait 2.5");
            Assert.Equal(Play.Player.transform.position.x, GameObject.FindGameObjectWithTag("Camera").transform.position.x);
            play.Do("click Skill");
            Assert.False(State("Skill"));

            // Attack clicks 0.6 seconds apart chain Punch1 into Kick; after a 1.5-second pause the
            // chain starts again at Punch1.
            play.Do("wait 0.5", "click Attack");
            Assert.True(State("Punch1"));
            play.Do("wait 0.6", "click Attack");
            Assert.True(State("Kick"));
            play.Do("wait 1.5", "click Attack");
            Assert.True(State("Punch1"));

            // Found before the punch. The loop polls every 0.02 seconds, for up to one second,
            // until the hit collider is on, and 0.2 seconds later it must be off again.
            Collider2D superPunch = GameObject.Find("HitSuperPunch").GetComponent<Collider2D>();
            play.Do("wait 1", "click SuperPunch");
            Assert.True(State("SuperPunch"));
            for (int i = 0; i < 50 && !superPunch.enabled; i++)
            {
                play.Do("wait 0.02");
            }
            Assert.True(superPunch.enabled);
            play.Do("wait 0.2");
            Assert.False(superPunch.enabled);

            // Holding right for half a second puts the player between x 2 and 3. A tap of left
            // then turns the player, shown by a negative x scale.
            play.Do("wait 1", "down Button_Right", "wait 0.5", "up Button_Right");
            Assert.InRange(Play.Player.transform.position.x, 2, 3);
            play.Do("down Button_Left", "up Button_Left");
            Assert.False(Controller.facingRight);
            Assert.True(Play.Player.transform.localScale.x < 0);

            float ground = Play.Player.transform.position.y;
            // Pressing Button_Damge while right is held lifts the player more than one unit off
            // the ground. Two seconds later the player is grounded at the same height to three
            // decimals.
            play.Do("down Button_Right", "down Button_Damge", "wait 0.2", "up Button_Damge", "up Button_Right");
            Assert.True(Play.Player.transform.position.y > ground + 1);
            Assert.False(Controller.isGround);
            play.Do("wait 2");
            Assert.True(Controller.isGround);
            Assert.Equal(ground, Play.Player.transform.position.y, 3);

            // Enemies walk up and attack; held attacks kill them for their coins.
            play.Do("down Button_Damge");
            // Waits up to 50 seconds of game time, in half-second steps, for the first coins from
            // a kill.
            for (int i = 0; i < 100 && Play.Coins == 50; i++)
            {
                play.Do("wait 0.5");
            }
            Assert.True(Health.currentHealth < 3000);
            Assert.True(Play.Coins > 50);
            // The coin text shows the database value after a further 0.1 seconds.
            Assert.Contains("TextCoin: text \"" + Play.Coins + "\"", play.Do("wait 0.1"));
        }
    }

    /// <summary>
    /// Q, W, E, R and Space give the punch, shield, super punch, skill and jump, with a wait
    /// between each.
    /// </summary>
    [Fact]
    public void TheKeysJumpPunchShieldSuperPunchAndUseTheSkill()
    {
        using (var play = new Play())
        {
            play.ToLevel().Do("wait 0.5", "key Q");
            Assert.True(State("Punch1"));
            play.Do("wait 1", "key W");
            Assert.True(Controller.protect);
            play.Do("wait 2.1", "key E");
            Assert.True(State("SuperPunch"));
            play.Do("wait 1", "key R");
            Assert.True(State("Skill"));
            play.Do("wait 2.5", "down Button_Right", "key Space");
            Assert.False(Controller.isGround);
            play.Do("up Button_Right", "wait 2");
            Assert.True(Controller.isGround);
        }
    }

    /// <summary>
    /// Leaves the player to the enemies, waiting in 5-second steps for up to 500 seconds until the
    /// lose menu shows.
    /// </summary>
    static void Die(Play play)
    {
        for (int i = 0; i < 100 && !play.screen.Contains("MenuLose"); i++)
        {
            play.Do("wait 5");
        }
        Assert.Contains("MenuLose", play.screen);
        Assert.True(Health.currentHealth <= 0);
    }

    /// <summary>
    /// PlayAgain goes to the shop (scene 3) and Exit to map selection (scene 2). Between them the
    /// level is played and lost a second time.
    /// </summary>
    [Fact]
    public void ThePlayersDeathMutesTheLevelAndOpensTheLoseMenuWhoseButtonsLeadToTheShopAndMapSelection()
    {
        using (var play = new Play())
        {
            play.ToLevel();
            Die(play);
            Assert.True(State("Die"));
            Assert.True(GameObject.FindGameObjectWithTag("LevelController").GetComponent<AudioSource>().mute);
            Assert.Equal(0f, Time.timeScale);
            Assert.StartsWith("scene 3", play.Do("click ButtonPlayAgain"));
            Assert.StartsWith("scene 4", play.Do("click ButtonPlayGame", "wait 6.5"));
            Die(play);
            Assert.StartsWith("scene 2", play.Do("click ButtonExit"));
        }
    }

    /// <summary>
    /// Pause stops Time.time. Continue restores timeScale 1 at once, but the menu stays shown at
    /// 0.3 seconds and is gone by 0.4.
    /// </summary>
    [Fact]
    public void PauseStopsTimeContinueClosesTheMenuAfterAMomentAndExitLeadsToMapSelection()
    {
        using (var play = new Play())
        {
            Assert.Contains("MenuPause", play.ToLevel().Do("click PauseGame"));
            Assert.True(GameObject.Find("MenuPause").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("OpenPause"));
            float paused = Time.time;
            play.Do("wait 1");
            Assert.Equal(paused, Time.time);
            play.Do("click ButtonContinue");
            Assert.Equal(1f, Time.timeScale);
            Assert.Contains("MenuPause", play.Do("wait 0.3"));
            Assert.DoesNotContain("MenuPause", play.Do("wait 0.1"));
            Assert.StartsWith("scene 2", play.Do("click PauseGame", "click ButtonExit"));
        }
    }
}
