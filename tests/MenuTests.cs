/*
 * Drives the menus through Play: loading, main menu, map selection and the shop, with their sound,
 * ad, purchase, rate and share buttons. Results are checked on the screen text, the Database
 * singleton, the log and the recorded Android calls. Network checks point WEB_HOST at a local
 * server started by Play.Serve, or at a closed port with ServeNothing. Each test uses a fresh data
 * folder except the restart test, which reuses the first run's folder.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The second Play reuses the first one's data folder, so the coins and the sound setting
    /// switched off before disposal must be read back after another load.
    /// </summary>
    [Fact]
    public void LoadingLeadsToTheMainMenuAndTheFirstRunsDataSurvivesARestart()
    {
        string data;
        using (var play = new Play())
        {
            data = play.data;
            Assert.Contains("SliderLoading: slider 0.00", play.screen);
            // The loading slider starts at 0 and shows 0.4-something after 2 seconds; by 6 seconds
            // the main menu, scene 1, is shown.
            Assert.Contains("SliderLoading: slider 0.4", play.Do("wait 2"));
            Assert.StartsWith("scene 1", play.Do("wait 4"));
            Assert.Equal(1000, Play.Coins);
            Assert.Equal(1, Database.instance.GetAllowSound());
            play.Do("click ButtonSound");
        }
        using (var again = new Play(data))
        {
            again.Do("wait 6");
            Assert.Equal(1000, Play.Coins);
            Assert.Equal(0, Database.instance.GetAllowSound());
        }
    }

    /// <summary>
    /// Each click flips the image, AudioListener.volume and the stored flag together; Exit then
    /// ends the host.
    /// </summary>
    [Fact]
    public void TheSoundButtonTogglesBothWaysAndExitEndsTheProgram()
    {
        using (var play = new Play())
        {
            Assert.Contains("ButtonSound: button, image SoundOff", play.Do("wait 6", "click ButtonSound"));
            Assert.Equal(0, AudioListener.volume);
            Assert.Equal(0, Database.instance.GetAllowSound());
            Assert.Contains("ButtonSound: button, image SoundOn", play.Do("click ButtonSound"));
            Assert.Equal(1, AudioListener.volume);
            Assert.Equal(1, Database.instance.GetAllowSound());
            play.Do("click Exit");
            Assert.True(play.host.Ended);
        }
    }

    /// <summary>
    /// Map1 starts locked, so clicking it stays on map selection, while Map0 leads to the shop.
    /// Unlocking through the database shows Map1 unlocked once the level is left by pause and exit.
    /// </summary>
    [Fact]
    public void MapSelectionRefusesALockedMapAndLeadsAnUnlockedOneThroughTheShopToItsLevel()
    {
        using (var play = new Play())
        {
            Assert.StartsWith("scene 2", play.Do("wait 6", "click GamePlay"));
            Assert.StartsWith("scene 1", play.Do("click ButtonBackToMain"));
            play.Do("click GamePlay");
            Assert.Contains("Map0: button, image Map0Unlocked", play.screen);
            Assert.Contains("Map1: button, image Map1Locked", play.screen);
            Assert.StartsWith("scene 2", play.Do("click Map1"));
            Assert.StartsWith("scene 3", play.Do("click Map0"));
            // The stored choice is the level's scene number, map + 4: 4 for Map0 here and 5 for
            // Map1 below.
            Assert.Equal(4, Database.instance.GetSelectMap());
            // Play in the shop passes through the loading scene 0 and reaches the level after 6
            // more seconds.
            Assert.StartsWith("scene 0", play.Do("click ButtonPlayGame", "wait 0.5"));
            Assert.StartsWith("scene 4", play.Do("wait 6"));

            Database.instance.SetAllowUnlockMap(1);
            play.Do("click PauseGame", "click ButtonExit");
            Assert.Contains("Map1: button, image Map1Unlocked", play.screen);
            play.Do("click Map1");
            Assert.Equal(5, Database.instance.GetSelectMap());
        }
    }

    [Fact]
    public void TheShopSellsForCoinsRefusesWhenTooFewAndLeadsBackOrToPlay()
    {
        using (var play = new Play())
        {
            play.ToShop().Do("click ButtonSellBigBlood", "click ButtonSellSmallBlood", "click ButtonSellSkill");
            // Prices of 300, 150 and 500 leave 50 coins. The second round is refused, so coins
            // stay at 50 and each count stays at 1.
            Assert.Equal(1000 - 300 - 150 - 500, Play.Coins);
            Assert.Contains("TextSkill: text \"1\"", play.screen);
            play.Do("click ButtonSellBigBlood", "click ButtonSellSmallBlood", "click ButtonSellSkill");
            Assert.Equal(50, Play.Coins);
            Assert.Equal(1, Database.instance.GetBigBlood());
            Assert.Equal(1, Database.instance.GetSmallBlood());
            Assert.Equal(1, Database.instance.GetSkill());
            // ButtonPrev returns to map selection; Map0 and then Play lead to loading.
            Assert.StartsWith("scene 2", play.Do("click ButtonPrev", "wait 0.5"));
            Assert.StartsWith("scene 0", play.Do("click Map0", "click ButtonPlayGame", "wait 0.5"));
        }
    }

    /// <summary>
    /// With a local server answering 200, the coin panel opens after the check. With no server or a
    /// 500 answer, the no-internet panel shows instead. Each click is followed by 0.1 seconds
    /// before the screen is read.
    /// </summary>
    [Fact]
    public void TheCoinButtonOpensTheCoinPanelOnlyWhenTheCheckSucceeds()
    {
        using (var play = new Play())
        using (Play.Serve("200 OK"))
        {
            play.ToShop().Do("click ButtonShopCoin", "wait 0.1");
            Assert.Contains("PanelShopCoin", play.screen);
            Assert.DoesNotContain("PanelShopCoin", play.Do("click ButtonResetPanel"));
            void RefusedWithoutTheCoinPanel()
            {
                play.Do("click ButtonShopCoin", "wait 0.1");
                Assert.Contains("PanelNoInternet", play.screen);
                Assert.DoesNotContain("PanelShopCoin", play.screen);
                Assert.DoesNotContain("PanelNoInternet", play.Do("click ButtonResetPanel"));
            }
            // The address now points at a closed port while the first server still runs, so the
            // check cannot connect.
            Play.ServeNothing();
            RefusedWithoutTheCoinPanel();
            using (Play.Serve("500 Internal Server Error"))
            {
                RefusedWithoutTheCoinPanel();
            }
        }
    }

    /// <summary>
    /// A closed-unrewarded event gives nothing. ButtonWatchAds adds 500 at once. ButtonAds first
    /// checks the connection: with none it shows PanelNotInternet and pays nothing, and with a 200
    /// server it pays 500 within half a second.
    /// </summary>
    [Fact]
    public void ARewardedAdGivesFiveHundredCoinsFromTheShopAndAfterTheCheckAndAnAdClosedUnrewardedGivesNone()
    {
        using (var play = new Play())
        {
            play.ToShop();
            AdmobManager.instance.HandleRewardBasedVideoClosed(null, System.EventArgs.Empty);
            Assert.Equal(1000, Play.Coins);
            play.Do("click ButtonWatchAds");
            Assert.Equal(1500, Play.Coins);
            Play.ServeNothing();
            play.Do("click ButtonAds", "wait 0.1");
            Assert.Contains("PanelNotInternet", play.screen);
            Assert.DoesNotContain("PanelNotInternet", play.Do("click ButtonOKNoInternet"));
            Assert.Equal(1500, Play.Coins);
            using (Play.Serve("200 OK"))
            {
                play.Do("click ButtonAds", "wait 0.5");
            }
            Assert.Equal(2000, Play.Coins);
        }
    }

    [Fact]
    public void BuyingCoinsInAppIsRefusedUnpaidAndPaysTenThousandOnceAfterManyVisits()
    {
        using (var play = new Play())
        using (Play.Serve("200 OK"))
        {
            // The first purchase is refused: coins stay at 1000 and the log records coin99 not
            // paid.
            play.ToShop().Do("click ButtonShopCoin", "wait 0.1", "click BuyAppInGame", "wait 0.1");
            Assert.Equal(1000, Play.Coins);
            Assert.Contains("coin99 not paid", play.log.ToString());
            // Two round trips to map selection re-enter the shop, so the single payout below is
            // checked after three visits.
            for (int visit = 0; visit < 2; visit++)
            {
                play.Do("click ButtonPrev", "wait 0.5", "click Map0");
            }
            // From here the store answers paid, so one purchase adds 10000 to 1000, giving 11000.
            UnityPurchasing.answersPaid = true;
            play.Do("click ButtonShopCoin", "wait 0.1", "click BuyAppInGame", "wait 0.1");
            Assert.Equal(11000, Play.Coins);
        }
    }

    /// <summary>
    /// Rate logs an OpenURL to the market page for the app id. Share writes a JPEG (first bytes FF
    /// D8) to share.jpg in the data folder. It then starts an activity whose intent carries text
    /// with the app id and a stream extra.
    /// </summary>
    [Fact]
    public void RateOpensTheMarketAndShareWritesAJpegAndStartsTheIntent()
    {
        using (var play = new Play())
        {
            play.Do("wait 6", "click RateMe");
            Assert.Contains("OpenURL market://details?id=com.example.fightinggame", play.log.ToString());
            // Other content is written first, so the JPEG check proves Share wrote the file anew.
            File.WriteAllText(Path.Combine(play.data, "share.jpg"), "old");
            play.Do("click ShareBJ", "wait 0.1");
            byte[] jpeg = File.ReadAllBytes(Path.Combine(play.data, "share.jpg"));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg[..2]);
            var start = AndroidJavaObject.calls.FindLast(c => c.method == "startActivity");
            var intent = (AndroidJavaObject)start.args[0];
            Assert.Contains(AndroidJavaObject.calls, c => c.target == intent && c.method == "putExtra"
                && (string)c.args[0] == "EXTRA_TEXT" && ((string)c.args[1]).Contains("id=com.example.fightinggame"));
            Assert.Contains(AndroidJavaObject.calls, c => c.target == intent && c.method == "putExtra" && (string)c.args[0] == "EXTRA_STREAM");
        }
    }

    /// <summary>
    /// Music plays on map selection and in the shop, and a second visit to map selection keeps a
    /// single BGSounds object. The music stops once the loading scene 0 starts.
    /// </summary>
    [Fact]
    public void TheMusicStopsWhileLoadingAndPlaysOnMapSelectionAndInTheShop()
    {
        using (var play = new Play())
        {
            play.Do("wait 6", "click GamePlay");
            AudioSource music = BGSounds.instance.GetComponent<AudioSource>();
            Assert.True(music.isPlaying);
            play.Do("click ButtonBackToMain", "click GamePlay");
            Assert.Single(World.objects, o => o.name == "BGSounds");
            Assert.True(music.isPlaying);
            play.Do("click Map0");
            Assert.True(music.isPlaying);
            play.Do("click ButtonPlayGame", "wait 0.5");
            Assert.StartsWith("scene 0", play.screen);
            Assert.False(music.isPlaying);
        }
    }
}
