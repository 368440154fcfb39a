using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static List<GameObject> Tagged(string tag) => World.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToList();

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
            for (int i = 0; i < 800 && !play.screen.Contains("MenuWin"); i++)
            {
                List<GameObject> enemies = Tagged("Enemy");
                Assert.InRange(enemies.Count, 0, 6);
                seen.AddRange(enemies.Except(seen));
                List<GameObject> live = Tagged("Boss").Concat(Tagged("Boss2")).ToList();
                Assert.InRange(live.Count, 0, 1);
                if (live.Count == 1 && !bosses.Contains(live[0]))
                {
                    Assert.True(seen.Count >= 35 - 5 * map);
                    bosses.Add(live[0]);
                }
                // Bosses do not move: the player walks up to the boss and turns to it, when no enemy is near.
                if (live.Count == 1 && !enemies.Any(e => System.Math.Abs(e.transform.position.x - Play.Player.transform.position.x) < 3))
                {
                    float x = live[0].transform.position.x;
                    float px = Play.Player.transform.position.x;
                    string toBoss = x < px ? "Button_Left" : "Button_Right";
                    play.Do("up Button_Damge");
                    play.WalkTo(x + (px > x ? 1.8f : -1.8f));
                    play.Do("down " + toBoss, "up " + toBoss, "down Button_Damge");
                }
                play.Do("wait 0.5");
            }
            Assert.Contains("MenuWin", play.screen);
            Assert.Equal(enemyCount, seen.Count);
            Assert.Equal(new[] { "Enemy1", "Enemy2", "Enemy3", "Enemy4" }.Take(map + 3), seen.Select(e => e.name).Distinct());
            Assert.Equal(lastBoss, bosses.Last().name);
            Assert.Equal(map + 1, bosses.Count);
            Assert.True(Play.Coins > 1000);
            Assert.Equal(0f, Time.timeScale);
            Assert.Equal(map + 1, Database.instance.GetAllowUnlockMap());
            Assert.Contains("Map1: button, image Map1Unlocked", play.Do("click " + button));
        }
    }
}
