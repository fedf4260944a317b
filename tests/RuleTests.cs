// The rules and branches that the jobs rest on, related cases grouped.
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    [Fact]
    public void MedalsAndWinningsHaveStrictBoundariesAndFreeStagesPayNothing()
    {
        Start("level1");
        // Exactly 30 s earns silver and exactly 50 s bronze, so each medal needs a time strictly
        // under its limit; 120 s earns none.
        int[] times = { 30, 50, 120 };
        string[] medals = { "(silver medal)", "(bronze medal)", null };
        // These are the totals after each finish: silver adds 45, bronze 30 and a finish without a
        // medal 11.
        int[] coins = { 45, 75, 86 };
        for (int i = 0; i < 3; i++)
        {
            SetClock(times[i]);
            Finish();
            Engine.Frame();
            Assert.Equal(medals[i], GUI.drawn.Find(drawn => drawn.EndsWith("medal)")));
            Assert.Equal(coins[i], PlayerPrefs.GetInt("coins"));
        }
        Start("level2");
        Finish();
        Assert.Equal(86, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void AboutTwoInTenNormalFinishesShowAnAdAndFreeStagesNone()
    {
        // A fixed seed makes the ad draws repeatable, and about 20 ads in 100 finishes are
        // expected.
        Random.source = new System.Random(7);
        int before = AppLovin.interstitials + leadboltAds.interstitials;
        Start("level1");
        for (int i = 0; i < 100; i++)
            Finish();
        Assert.InRange(AppLovin.interstitials + leadboltAds.interstitials - before, 10, 30);
        before = AppLovin.interstitials + leadboltAds.interstitials;
        Start("level2");
        for (int i = 0; i < 20; i++)
            Finish();
        Assert.Equal(before, AppLovin.interstitials + leadboltAds.interstitials);
    }

    [Fact]
    public void TheRecordIsKeptOnlyWhenFirstOrBetter()
    {
        Start("level1");
        // 40 s is the first record, 35 s beats it and 50 s does not, so 35 is kept.
        foreach (float time in new float[] { 40, 35, 50 })
        {
            SetClock(time);
            Finish();
        }
        Assert.Equal(35, DATA.rTimes[0]);
        Assert.Equal("35,0,0,0", PlayerPrefs.saved["rTimes"]);
    }

    [Fact]
    public void TournamentScoresFinishesAndFailures()
    {
        Start("prop1");
        Assert.Equal(11200, Control.calcScore(false, 80));
        Assert.Equal(2001, Control.calcScore(false, 999));
        // A failure scores 0 before any checkpoint; with lastResetPoint 2 it scores 1900 at 36 s
        // and 1000 at 400 s, less as time grows.
        Assert.Equal(0, Control.calcScore(true, 50));
        Car.lastResetPoint = 2;
        Assert.Equal(1900, Control.calcScore(true, 36));
        Assert.Equal(1000, Control.calcScore(true, 400));
    }

    [Fact]
    public void HeartsAreIgnoredAtThreeLives()
    {
        Start("level1");
        Hit("heart");
        Engine.Frame();
        Assert.Equal(3, gameplayControl.lives);
        Assert.NotNull(GameObject.Find("heart"));
    }

    [Fact]
    public void OverlappingBoostsExtendWithoutStacking()
    {
        Start("level1");
        Input.axes["Gas"] = 1;
        Hit("boostPad");
        // 100 frames is 2 s into the first boost; the second keeps torque at 38 instead of adding
        // to it, holds 1.5 s later, and is back to 30 after 2 s more.
        Engine.Frames(100);
        Hit("instantBoost");
        Engine.Frame();
        Assert.Equal(38, Car.wrl.motorTorque);
        Engine.Frames(75);
        Assert.Equal(38, Car.wrl.motorTorque);
        Engine.Frames(100);
        Assert.Equal(30, Car.wrl.motorTorque);
    }

    [Fact]
    public void SteeringIsClampedAndReturnsToCentre()
    {
        DATA.optSteerMode = 1;
        Start("level1");
        foreach (float tilt in new float[] { 2, -2, 0.05f })
        {
            Input.acceleration = new Vector3(tilt, 0, 0);
            Engine.Frame();
            // Tilts of 2 and -2 clamp to 30 and -30, and a small tilt of 0.05 steers 0.
            Assert.Equal(tilt > 1 ? 30 : tilt < -1 ? -30 : 0, Car.wfl.steerAngle);
        }
        DATA.optSteerMode = 2;
        Input.axes["Horizontal"] = -1;
        Engine.Frames(20);
        Assert.Equal(-30, Car.wfl.steerAngle);
        Input.axes["Horizontal"] = 0;
        Engine.Frame();
        // Releasing the key brings the angle back 4 degrees a frame, from -30 to -26 and then to
        // -2 six frames later, and the last step lands on 0 instead of passing it.
        Assert.Equal(-26, Car.wfl.steerAngle);
        Engine.Frames(6);
        Assert.Equal(-2, Car.wfl.steerAngle);
        Engine.Frame();
        Assert.Equal(0, Car.wfl.steerAngle);
    }

    [Fact]
    public void GripAndPitchLinesEndFlatAndFollowTheSurface()
    {
        Start("level1");
        Rigidbody body = Car.GetComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 10);
        Speed(-30);
        Engine.Frame();
        Assert.Equal(0.24f, Car.wfl.forwardFriction.stiffness, 3);
        Assert.Equal(1.3f, Car.engineAudio.pitch, 3);
        body.velocity = new Vector3(0, 0, 0.5f);
        GameObject.Find("ground").GetComponent<Collider>().material.dynamicFriction = 0.2f;
        // wfr is given no ground and keeps stiffness 1, while wfl on ground with friction 0.2 gets
        // 0.5.
        Car.wfr.ground = null;
        Speed(0.5f);
        Engine.Frame();
        Assert.Equal(0.5f, Car.wfl.forwardFriction.stiffness, 3);
        Assert.Equal(1, Car.wfr.forwardFriction.stiffness, 3);
        Assert.Equal(0.45f, Car.engineAudio.pitch, 3);
        Hit("fireTrap");
        Engine.Frame();
        Assert.Equal(0, Car.engineAudio.volume);
    }

    [Fact]
    public void PauseIsBlockedWhileAWindowIsOpenOrOutOfControlAndFinishOnceFailed()
    {
        Input.keys.Add(KeyCode.Escape);
        // Escape is held from the load on, yet no pause happens before GO, after the finish or
        // while the fire trap takes control away.
        Load("level1");
        Assert.False(gameplayControl.PAUSE);
        Click("GO");
        Finish();
        Engine.Frame();
        Assert.False(gameplayControl.PAUSE);
        Start("level1");
        Hit("fireTrap");
        Engine.Frame();
        Assert.False(gameplayControl.PAUSE);
        Input.keys.Clear();
        Engine.Frames(160);
        gameplayControl.lives = 0;
        Hit("water");
        // Once the stage has failed, crossing the finish does not end it.
        Finish();
        Assert.False(gameplayControl.END);
    }

    [Fact]
    public void QuittingATournamentStageScoresItAsFailed()
    {
        Start("prop1");
        Hit("checkpoint1");
        Input.keys.Add(KeyCode.Escape);
        Engine.Frame();
        Click("Quit");
        Assert.InRange(Prop.pScore, 990, 1000);
        Engine.Frames(10);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void ATournamentWithItsOwnIdForcesTheSilverado()
    {
        Prop.pTournamentID = 3;
        Load("prop1");
        // Tournament id 3 gives carSilverado only in tournament stages, and level1 still gets the
        // buggy.
        Assert.Equal("carSilverado", Car.name);
        Load("level1");
        Assert.Equal("carBuggy", Car.name);
    }

    [Fact]
    public void TheOtherLayoutMirrorsTheButtonsAndOnlyModeTwoShowsSteering()
    {
        DATA.optSteerPos = 2;
        DATA.optSteerMode = 1;
        Screen.width = 400;
        Start("level1");
        // btnLeft is inactive, so it is found through Engine.objects, since Unity's
        // GameObject.Find returns only active objects.
        GameObject left = Engine.objects.Find(o => o.name == "btnLeft");
        Assert.False(left.activeSelf);
        // Steer position 2 on a 400-wide screen shrinks the buttons to 64 and swaps their sides:
        // btnLeft moves from x 180 to -190 and btnUp from -390 to 90.
        Assert.Equal(new Rect(-190, -230, 64, 64), left.GetComponent<GUITexture>().pixelInset);
        Assert.Equal(new Rect(90, -130, 64, 64), GameObject.Find("btnUp").GetComponent<GUITexture>().pixelInset);
        Input.touches = new[] { new Touch { position = new Vector2(20, 20) } };
        Engine.Frame();
        Assert.False(Car.TL);
    }
}
