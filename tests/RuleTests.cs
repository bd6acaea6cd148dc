/*
 * Checks the rules the job tests rest on: default progress, screens per platform string, prices,
 * tips, timeouts, race pay, the ring, bites and pickups. Several tests set statics such as
 * UIcontral.data.mcoin, UIcontral.fishnum or GameQuan._radius, or move transforms, to reach a case
 * directly. Host waits then let the game carry on from there.
 */
using System.Linq;
using DorvaVio;
using LORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    const string HUAWEI = "{\"channel\":3,\"servertype\":\"public_server\",\"qq\":\"12345\"}";

    static float Health
    {
        get { return Engine.Find("Global/player/Canvas/HPgroup").GetComponent<Slider>().value; }
    }

    /// <summary>
    /// The first boot saves the default at once. Because Boot resets the statics, the second read
    /// comes from the PlayerPrefs file.
    /// </summary>
    [Fact]
    public void SavedProgressStartsWithFishAndLevelOneAndReadsBackWhatWasSaved()
    {
        Boot("Start");
        FishData data = GameData.GetlocalData();
        Assert.Equal(0, data.mcoin);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, false, false }, data.mfishlock);
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, false, false }, data.mlevellock);
        Assert.Equal(1, data.mcurfishId);
        Assert.True(PlayerPrefs.HasKey(GameData.LocalDataKey));

        data.mcoin = 700;
        data.mfishlock[4] = true;
        data.mcurlevelId = 3;
        GameData.SavelocalData(data);
        Boot("Start");
        FishData again = GameData.GetlocalData();
        Assert.Equal(700, again.mcoin);
        Assert.True(again.mfishlock[4]);
        Assert.Equal(3, again.mcurlevelId);
    }

    /// <summary>
    /// With no info, the name 渠道 shows and only the contact panel is visible. Huawei hides the
    /// contact panel but shows privacy.
    /// </summary>
    [Theory]
    [InlineData(null, "渠道", false, false, true)]
    [InlineData(VIVO, "VIVO", false, true, true)]
    [InlineData(HUAWEI, "华为", false, true, false)]
    public void StartScreenFollowsThePlatformInfo(string info, string channel, bool more, bool privacy, bool contact)
    {
        Boot("Start", info);
        Assert.Equal(channel, Text("Canvas/TextChannel"));
        Assert.Equal(more, Shown("Canvas/BtnMore"));
        Assert.Equal(privacy, Shown("Canvas/BtnYSZC"));
        Assert.Equal(contact, Shown("Canvas/Contact"));
        if (info == null)
            Assert.True(PlatformMessage.mChannel == 0 && PlatformMessage.mServertype == "dev_server" && PlatformMessage.mQQ == "");
    }

    [Theory]
    [InlineData(null, "12345678")]
    [InlineData(OPPO, "57")]
    [InlineData(VIVO, "58")]
    [InlineData(HUAWEI, "578")]
    public void ChannelTestScreenDisablesButtonsPerChannel(string info, string disabled)
    {
        Boot("Set", info);
        // Joins the numbers of the non-interactable buttons into one string: OPPO disables 5 and
        // 7, and the dev server disables all eight.
        Assert.Equal(disabled, string.Concat(Enumerable.Range(1, 8).Where(i => !Engine.Find("Canvas/Test/Btn" + i).GetComponent<Button>().interactable)));
    }

    [Fact]
    public void AFishSellsForExactlyItsPriceButALevelNeedsMoreThanItsPrice()
    {
        Play();
        Earn(3);
        Run("click UI/GameChange1/BtnRight", "click UI/GameChange1/BtnLock");
        Assert.Equal("解锁成功!", Text("UI/GameTip/Text"));
        Assert.Equal(0, Coins);

        Run("click UI/GameTip/kuang/BtnRest", "click UI/GameChange1/BtnSure", "click UI/GameChange2/BtnModeone",
            "toggle UI/GameChange3/Scroll View/Viewport/Content/Level2");
        // Exactly the level's price, 800, is refused, and the coins and the lock both stay.
        UIcontral.data.mcoin = GameData.locklevelcoin[1];
        Run("click UI/GameChange3/BtnStart");
        Assert.Equal("解锁金币不足!", Text("UI/GameTip/Text"));
        Assert.Equal(800, UIcontral.data.mcoin);
        Assert.True(Shown("UI/GameChange3/Scroll View/Viewport/Content/Level2/lock"));
    }

    /// <summary>
    /// Leaving a level and starting it again opens a second tip. One second after the level starts,
    /// the clock must read 02:59.
    /// </summary>
    [Fact]
    public void AClosedTipLeavesNoListenerForTheNext()
    {
        Play();
        StartLevel();
        Run("click UI/GameShow1/Button", "click UI/GameRE/PanelESC/Image/BtnExit",
            "click UI/GameChange2/BtnModeone", "click UI/GameChange3/BtnStart", "click UI/GameTip/kuang/BtnRest", "wait 1");
        // The first tip's start, left behind, would run a second countdown.
        Assert.Equal("02:59", Text("UI/GameShow1/ImageT/TextT"));
    }

    [Fact]
    public void LevelTimesOutToALossWithoutCoins()
    {
        Play();
        StartLevel();
        // Above the targets, which keep their height.
        Global.mPlayer1.transform.position = new Vector3(0, 50, 0);
        // At 179 s no result shows yet. By 181 s the lose panel is up and the stick is off.
        Run("wait 179");
        Assert.False(Shown("UI/GameRE"));
        Run("wait 2");
        Assert.True(Shown("UI/GameRE/PanelResult/kuang/lose"));
        Assert.False(Shown("UI/GameRE/PanelResult/kuang/win"));
        Assert.False(UIcontral.mJoystick1.enabled);
        Assert.Equal(0, GameData.GetlocalData().mcoin);
    }

    /// <summary>
    /// Calls the race end directly. With isover true the title is place fishnum. With false it is
    /// 1st and pays 5000 whatever fishnum is.
    /// </summary>
    [Theory]
    [InlineData(3, true, "第3名", 3000)]
    [InlineData(7, true, "第7名", 100)]
    [InlineData(10, true, "第10名", 0)]
    [InlineData(2, false, "第1名", 5000)]
    public void RaceFinishPaysByPlace(int fishnum, bool isover, string title, int coins)
    {
        Play();
        StartRace();
        UIcontral.fishnum = fishnum;
        UIcontral.Show1UIN(isover);
        Assert.Equal(title, Text("UI/GameRE/PanelResult/kuang/win/Text"));
        Assert.Equal(coins, GameData.GetlocalData().mcoin);
        Assert.False(Global.mGameQuan.enabled || Shown("Global/player"));
    }

    [Fact]
    public void RingPausesAtEachTwoHundredAndStopsAtOneHundred()
    {
        Play();
        StartRace();
        // Inside the smallest ring, above the rivals.
        Global.mPlayer.transform.position = new Vector3(0, 2.5f, 0);
        Run("wait 10");
        // The radius reads 998 after 10 s. Set to 204, it holds at 200 before going on to 198. Set
        // to 104, it stops at 100, the ring is disabled and the text reads 494米.
        Assert.Equal(998, GameQuan._radius);
        Assert.Equal("499米", Text("UI/GameShow2/ImageR/TextR"));
        GameQuan._radius = 204;
        Run("wait 2", "wait 8");
        Assert.Equal(200, GameQuan._radius);
        Run("wait 2.5");
        Assert.Equal(198, GameQuan._radius);

        GameQuan._radius = 104;
        Run("wait 2", "wait 20");
        Assert.Equal(100, GameQuan._radius);
        Assert.False(Global.mGameQuan.enabled);
        Assert.Equal("494米", Text("UI/GameShow2/ImageR/TextR"));
    }

    [Fact]
    public void OnlyABiteFromBehindHurts()
    {
        Play();
        StartRace();
        Transform[] rivals = Enumerable.Range(0, Global.mAIroot.childCount).Select(i => Global.mAIroot.GetChild(i)).ToArray();
        for (int i = 1; i < rivals.Length; i++)
            rivals[i].position = new Vector3(100 + 10 * i, 0, 100);

        // The other rivals are parked far off. Rival 0 facing the player from z 6 does no harm,
        // but from z -6 heading +z it bites for 15.
        rivals[0].position = new Vector3(0, 0, 6);
        rivals[0].eulerAngles = new Vector3(0, 180, 0);
        Run("wait 1");
        Assert.Equal(100, Health);

        rivals[0].position = new Vector3(0, 0, -6);
        rivals[0].eulerAngles = Vector3.zero;
        Run("wait 1");
        Assert.Equal(85, Health);
        Assert.True(Shown("Global/player/Blood aura"));
    }

    /// <summary>
    /// At x 60, out of the ring, health drops below 95 in 3 s. A health pickup adds 10 and the next
    /// caps at 100. Two speed pickups keep the gold aura past 15 s.
    /// </summary>
    [Fact]
    public void PickupsHealUpToAHundredAndSpeedUpsAddUp()
    {
        Play();
        StartRace();
        Transform player = Global.mPlayer.transform;
        player.position = new Vector3(60, 0, 0);
        Run("wait 3");
        float hurt = Health;
        Assert.True(hurt < 95);

        // Inside the ring again, above the rivals.
        player.position = new Vector3(0, 20, 0);
        Pick(player, "Sphere_hp", 1);
        Assert.Equal(hurt + 10, Health);
        Pick(player, "Sphere_hp", 1);
        Assert.Equal(100, Health);

        Pick(player, "Sphere_v", 2);
        Run("wait 15");
        Assert.True(Shown("Global/player/Gold aura"));
        Run("wait 6");
        Assert.False(Shown("Global/player/Gold aura"));
    }

    // Waits for pickups of that kind, then puts them on the player.
    static void Pick(Transform player, string kind, int count)
    {
        Transform[] found = new Transform[0];
        // Polls every 0.5 s, at most 100 times, for active pickups with that name. If fewer are
        // found, only those are moved.
        for (int i = 0; i < 100 && found.Length < count; i++)
        {
            Run("wait 0.5");
            found = Enumerable.Range(0, Global.mSProot.childCount).Select(i => Global.mSProot.GetChild(i))
                .Where(t => t.gameObject.activeSelf && t.name == kind).Take(count).ToArray();
        }
        foreach (Transform t in found)
            t.position = player.position;
        Run("wait 0.02");
    }
}
