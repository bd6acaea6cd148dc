/*
 * Plays each job of the game end to end: Boot or Play starts a scene with a platform string, Run
 * sends the host's commands in order, and the asserts read UI text, visibility, the game's statics
 * and the console capture. Calls to the platform show up only as "to platform: id" lines in that
 * capture, and a "platform" command feeds back the platform's JSON answer. Each test starts from
 * empty progress, so coins come only from Earn or from an answer it sends.
 */
using System;
using System.Linq;
using DorvaVio;
using LORVILOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, driven by the host's commands.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// With OPPO info, the channel name and the QQ from the info string show at once. The privacy
    /// button sends message 107 and shows the protocol page until its close button hides it.
    /// </summary>
    [Fact]
    public void StartScreenShowsTheChannelOpensPrivacyAndStartsTheGame()
    {
        Boot("Start", OPPO);
        Assert.Equal("OPPO", Text("Canvas/TextChannel"));
        Assert.Equal("客服QQ: 12345", Text("Canvas/Contact/TextQQ"));

        Run("click Canvas/BtnMore", "click Canvas/BtnYSZC");
        Assert.Contains("to platform: 107", output.ToString());
        Assert.True(Shown("GameEntry/pag_Protocol"));
        Run("click GameEntry/pag_Protocol/BtnClose");
        Assert.False(Shown("GameEntry/pag_Protocol"));

        Run("click Canvas/BtnStart");
        Assert.True(Shown("UI/GameChange1"));
        Assert.NotNull(GameEntry.OPPOSDK);
    }

    /// <summary>
    /// On the test panel, button 3 asks the platform for a video (101). Only the answer with iCode
    /// 1 raises the count. By the time Return shows the start panel again, the cube has moved in y.
    /// </summary>
    [Fact]
    public void ChannelTestScreenCountsRewardedVideos()
    {
        Boot("Set", OPPO);
        Vector3 cube = Engine.Find("Cube").transform.position;
        Run("click Canvas/Start/BtnStart", "click Canvas/Test/Btn3");
        Assert.Contains("to platform: 101", output.ToString());
        Run("platform {\"iMsgId\":101,\"iCode\":1}");
        Assert.Equal("视频奖励数:1", Text("Canvas/Test/TextVideo"));

        Run("click Canvas/Test/BtnReturn");
        Assert.True(Shown("Canvas/Start"));
        Assert.False(Shown("Canvas/Test"));
        Assert.NotEqual(cube.y, Engine.Find("Cube").transform.position.y);
    }

    /// <summary>
    /// Message ids are channel*100+1. For channel 2 the request is 201, and 301 or 401 changes
    /// nothing. The space after the id in the expected text stops it matching a longer id.
    /// </summary>
    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 3)]
    [InlineData(3, 1)]
    public void PlatformAnswersReachOnlyTheirChannel(int channel, int other)
    {
        Boot("Set", OPPO.Replace("\"channel\":1", "\"channel\":" + channel));
        Run("click Canvas/Start/BtnStart", "click Canvas/Test/Btn3");
        Assert.Contains("to platform: " + (channel * 100 + 1) + " ", output.ToString());

        // The other channel has no waiting callback; 4xx is no channel and is dropped.
        Run("platform {\"iMsgId\":" + (other * 100 + 1) + ",\"iCode\":1}", "platform {\"iMsgId\":401,\"iCode\":1}");
        Assert.Equal("视频奖励数:0", Text("Canvas/Test/TextVideo"));
        Run("platform {\"iMsgId\":" + (channel * 100 + 1) + ",\"iCode\":1}");
        Assert.Equal("视频奖励数:1", Text("Canvas/Test/TextVideo"));
    }

    /// <summary>
    /// Three ads give 3000 coins, the whole price of the fish to the right, so after buying it and
    /// booting again the coins read 0. That fish then shows with no lock button.
    /// </summary>
    [Fact]
    public void ProgressSurvivesARestart()
    {
        Play();
        Earn(3);
        Run("click UI/GameChange1/BtnRight", "click UI/GameChange1/BtnLock", "click UI/GameTip/kuang/BtnRest");

        Play();
        Assert.Equal(0, Coins);
        Assert.StartsWith("  花纹豚", Text("UI/GameChange1/Image/Text"));
        Assert.False(Shown("UI/GameChange1/BtnLock"));
    }

    /// <summary>
    /// A locked fish can neither be chosen nor bought without coins. Each refusal is a tip that has
    /// to be closed before the next click. Going right again leaves the open fish 1, so Sure moves
    /// on.
    /// </summary>
    [Fact]
    public void FishChoiceBrowsesBuysAndGoesOnWithABoughtFish()
    {
        Play();
        Run("click UI/GameChange1/BtnLeft");
        Assert.StartsWith("  抹香鲸", Text("UI/GameChange1/Image/Text"));
        Assert.Equal("10(Clone)", Global.mShowpoint.GetChild(2).name);

        Run("click UI/GameChange1/BtnSure");
        Assert.Equal("请先解锁该鱼!", Text("UI/GameTip/Text"));
        Run("click UI/GameTip/kuang/BtnRest", "click UI/GameChange1/BtnLock");
        Assert.Equal("金币不足!", Text("UI/GameTip/Text"));
        Run("click UI/GameTip/kuang/BtnRest", "click UI/GameChange1/BtnRight", "click UI/GameChange1/BtnSure");
        Assert.True(Shown("UI/GameChange2"));
        Assert.False(Shown("UI/GameChange1"));
    }

    /// <summary>
    /// Off the dev server, the ad waits for the platform's answer: iCode 0 pays nothing, and iCode
    /// 1 pays 1000 and shows the reward tip.
    /// </summary>
    [Theory]
    [InlineData(OPPO, 102)]
    [InlineData(VIVO, 201)]
    public void RewardedAdPaysWhenTheChannelAnswersOne(string info, int id)
    {
        Play(info);
        Run("click UI/GameTop/BtnAD");
        Assert.Contains("to platform: " + id + " ", output.ToString());
        Run("platform {\"iMsgId\":" + id + ",\"iCode\":0}");
        Assert.Equal(0, Coins);
        Run("platform {\"iMsgId\":" + id + ",\"iCode\":1}");
        Assert.Equal(1000, Coins);
        Assert.Equal("恭喜获得1000金币!", Text("UI/GameTip/Text"));
    }

    /// <summary>
    /// With no info the server type is dev_server, so the reward comes with no platform message at
    /// all.
    /// </summary>
    [Fact]
    public void RewardedAdPaysAtOnceOnTheDevServer()
    {
        Play();
        Run("click UI/GameTop/BtnAD");
        Assert.Equal(1000, Coins);
        Assert.DoesNotContain("to platform", output.ToString());
    }

    /// <summary>
    /// Level 2 costs 800, so 1000 coins leave 200. Only the second Start shows the level tip, and
    /// the level panel appears once that tip is closed. The panel shows a count equal to mAIroot's
    /// children and a five-minute clock.
    /// </summary>
    [Fact]
    public void LevelChoiceBuysALevelAndStartsItAfterTheTip()
    {
        Play();
        Earn(1);
        Run("click UI/GameChange1/BtnSure", "click UI/GameChange2/BtnReturn");
        Assert.True(Shown("UI/GameChange1"));
        Run("click UI/GameChange1/BtnSure", "click UI/GameChange2/BtnModeone", "click UI/GameChange3/BtnReturn");
        Assert.True(Shown("UI/GameChange2"));
        Run("click UI/GameChange2/BtnModeone");
        Assert.True(Engine.Find("UI/GameChange3/Scroll View/Viewport/Content/Level1").GetComponent<Toggle>().isOn);

        Run("toggle UI/GameChange3/Scroll View/Viewport/Content/Level2", "click UI/GameChange3/BtnStart");
        Assert.Equal("关卡成功解锁!", Text("UI/GameTip/Text"));
        Assert.Equal(200, UIcontral.data.mcoin);
        Assert.False(Shown("UI/GameChange3/Scroll View/Viewport/Content/Level2/lock"));

        Run("click UI/GameTip/kuang/BtnRest", "click UI/GameChange3/BtnStart");
        Assert.Equal("关卡2: 捕杀3只目标", Text("UI/GameTip/Text"));
        Assert.False(Shown("UI/GameShow1"));
        Run("click UI/GameTip/kuang/BtnRest");
        Assert.True(Shown("UI/GameShow1"));
        Assert.Equal(Global.mAIroot.childCount.ToString(), Text("UI/GameShow1/ImageN/TextN"));
        Assert.Equal("05:00", Text("UI/GameShow1/ImageT/TextT"));

        // Left with its three targets alive, then level 1 with two: the map shows only those two.
        string level1 = "toggle UI/GameChange3/Scroll View/Viewport/Content/Level1";
        Run("click UI/GameShow1/Button", "click UI/GameRE/PanelESC/Image/BtnExit", "click UI/GameChange2/BtnModeone",
            level1, level1, "click UI/GameChange3/BtnStart", "click UI/GameTip/kuang/BtnRest", "wait 0.1");
        Assert.Equal("2", Text("UI/GameShow1/ImageN/TextN"));
        Assert.True(Shown("UI/GameShow1/map/2"));
        Assert.False(Shown("UI/GameShow1/map/3"));
        Assert.DoesNotContain("Exception", output.ToString());
    }

    /// <summary>
    /// Holds the stick up, presses speed whenever it is enabled, and each round aims the camera at
    /// mAIroot's first child. The loop ends after 9000 rounds or when no target is left. A win pays
    /// 500, already saved.
    /// </summary>
    [Fact]
    public void LevelIsWonByCatchingEveryTarget()
    {
        Play();
        StartLevel();
        Run("drag UI/GameShow1/Joystick 0 1");
        for (int i = 0; i < 9000 && Global.mAIroot.childCount > 0; i++)
        {
            if (Engine.Find("UI/GameShow1/BtnSpeed").GetComponent<Button>().enabled)
                Run("click UI/GameShow1/BtnSpeed");
            // Turns the camera to the first target with the mouse; the stick held up follows it.
            Transform me = Global.mPlayer1.transform, target = Global.mAIroot.GetChild(0);
            Vector3 d = target.position - me.position, cam = Global.mCam.eulerAngles;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg - cam.y;
            // The camera's x is read in -180..180, so 350 counts as -10.
            float pitch = -Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg - (cam.x > 180 ? cam.x - 360 : cam.x);
            // Wraps yaw into -180..180: 350 gives (350+540)%360-180 = -10. The division by 15 fits
            // SceneryMoves, where mouse 2 0 leaves the camera yaw at 30.
            Run("mouse " + ((yaw % 360 + 540) % 360 - 180) / 15 + " " + -pitch / 15);
            if (Global.mAIroot.childCount == 1)
                Assert.Equal("1", Text("UI/GameShow1/ImageN/TextN"));
        }
        // The countdown notices the last catch at its next second.
        Run("wait 1");
        Assert.True(Shown("UI/GameRE/PanelResult/kuang/win"));
        Assert.Equal("关卡奖励", Text("UI/GameRE/PanelResult/kuang/win/Text"));
        Assert.Equal("+ 500", Text("UI/GameRE/PanelResult/kuang/win/TextCoin"));
        Assert.False(Shown("UI/GameShow1/map/1") || Shown("UI/GameShow1/map/2"));
        Assert.Equal(500, GameData.GetlocalData().mcoin);
    }

    [Fact]
    public void RaceShrinksTheRingAndPaysTheFinishingPlace()
    {
        Play();
        // Nine rivals are there 0.5 s after the pick, and the player and race panel appear at 1.6
        // s.
        Run("click UI/GameChange1/BtnSure", "click UI/GameChange2/BtnModetwo", "wait 0.5");
        Assert.Equal(9, Global.mAIroot.childCount);
        Run("wait 1.1");
        Assert.True(Shown("Global/player") && Shown("UI/GameShow2"));
        Run("wait 12");
        Assert.Equal("497米", Text("UI/GameShow2/ImageR/TextR"));

        // Out of the ring the player loses health until the race ends for it.
        Run("drag UI/GameShow2/Joystick 1 0", "wait 8", "release UI/GameShow2/Joystick");
        Assert.True(Global.mPlayer.transform.position.x > 48);
        Run("wait 5");
        Assert.InRange(Engine.Find("Global/player/Canvas/HPgroup").GetComponent<Slider>().value, 1, 99);
        Run("wait 20");
        Assert.True(Shown("UI/GameRE/PanelResult/kuang/win"));
        // The title reads 第N名, and the trim leaves N. The pay is 6000-1000*N for places 1 to 5
        // (1st gets 5000), 100 for places 6 to 9 and 0 from 10 on.
        int place = int.Parse(Text("UI/GameRE/PanelResult/kuang/win/Text").Trim('第', '名'));
        Assert.Equal(place < 6 ? 6000 - place * 1000 : place < 10 ? 100 : 0, GameData.GetlocalData().mcoin);
        Assert.False(Shown("Global/player"));
    }

    /// <summary>
    /// In a level, reset puts the clock back to 03:00 and respawns the two targets a moment later.
    /// In a race, reset hides the panel and replaces the rivals, so the kept one compares equal to
    /// null. The race restarts after 1.6 s, and exit hides the player and the cone.
    /// </summary>
    [Fact]
    public void PauseContinuesRestartsAndExitsBothModes()
    {
        Play();
        StartLevel();
        Run("wait 3", "click UI/GameShow1/Button");
        Assert.True(Shown("UI/GameRE/PanelESC"));
        Run("click UI/GameRE/PanelESC/Image/BtnClose");
        Assert.False(Shown("UI/GameRE"));
        Run("click UI/GameShow1/Button", "click UI/GameRE/PanelESC/Image/BtnReset");
        Assert.Equal("03:00", Text("UI/GameShow1/ImageT/TextT"));
        Run("wait 0.1");
        Assert.Equal(2, Global.mAIroot.childCount);
        Run("click UI/GameShow1/Button", "click UI/GameRE/PanelESC/Image/BtnExit");
        Assert.True(Shown("UI/GameChange2"));
        Assert.False(Shown("UI/GameShow1") || Shown("Global/player1"));

        Run("click UI/GameChange2/BtnModetwo", "wait 1.6", "click UI/GameShow2/Button");
        GameObject rival = Global.mAIroot.GetChild(0).gameObject;
        Run("click UI/GameRE/PanelESC/Image/BtnReset");
        Assert.False(Shown("UI/GameShow2"));
        Run("wait 1.6");
        Assert.True(rival == null && Global.mAIroot.childCount > 0);
        Assert.Equal(8, Global.mPlayer.transform.childCount);
        Run("click UI/GameShow2/Button", "click UI/GameRE/PanelESC/Image/BtnExit");
        Assert.True(Shown("UI/GameChange2"));
        Assert.False(Shown("Global/player") || Shown("Global/Cone"));
    }

    /// <summary>
    /// Moves God and checks a second later that the clouds sit 30 above it, the water texture
    /// scrolls and the camera yaw is 30 to three decimals. In the race the gem shows at 0.5 s and
    /// is gone by 1.7 s.
    /// </summary>
    [Fact]
    public void SceneryMoves()
    {
        Play();
        Engine.Find("God").transform.position = new Vector3(4, 0, 5);
        Run("wait 1", "mouse 2 0");
        Assert.Equal(new Vector3(4, 30, 5).ToString(), Engine.Find("Clouds").transform.position.ToString());
        Assert.True(Engine.Find("Water").GetComponent<Renderer>().material.mainTextureOffset.x > 0);
        Assert.NotNull(Engine.Find("Caustics").GetComponent<Projector>().material.GetTexture("_ShadowTex"));
        Assert.Equal(30, Global.mCam.eulerAngles.y, 3);

        Run("click UI/GameChange1/BtnSure", "click UI/GameChange2/BtnModetwo", "wait 0.5");
        Assert.True(Shown("Global/Gem_U_571"));
        Run("wait 1.2");
        Assert.False(Shown("Global/Gem_U_571"));
        Assert.Equal(Global.mCam.rotation.ToString(), Engine.Find("Global/player/Canvas").transform.rotation.ToString());
    }
}
