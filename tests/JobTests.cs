// One short test for each thing the game offers, through the game's own scripts in the host's
// scenes.
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit makes a new instance for each test, so Play's constructor resets the shared static state
/// first, and several expectations below depend on those defaults: music on, steer mode 2 and an
/// 800 by 480 screen.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void BootScreenShowsLoadingThenLoadsMainMenu()
    {
        Load("boot");
        Assert.Equal(40, GameObject.Find("gameload").GetComponent<gameload>().menuSkin.label.fontSize);
        Assert.True(Shows("LOADING..."));
        // LoadLevel only records a pending level for the end of a frame, so the scene change is
        // checked after running frames, not right after Load.
        Engine.Frames(10);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void StageLoadingScreenUndoesPauseAndLoadsTheChosenStage()
    {
        // Time is paused beforehand so that the next assert shows the loading screen itself puts
        // it back to 1.
        Time.timeScale = 0;
        DATA.levelToLoad = "level2";
        Load("levelload");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shows("LOADING..."));
        Engine.Frames(10);
        Assert.Equal("level2", Application.loadedLevelName);
    }

    [Fact]
    public void TournamentLoadingScreenLoadsTheTournamentStage()
    {
        Prop.pLVL = 2;
        Load("levelloadP");
        Engine.Frames(10);
        Assert.Equal("prop2", Application.loadedLevelName);
    }

    [Fact]
    public void ButtonsArePlacedAndHoldTheCarsFlagsWhileTouched()
    {
        Start("level1");
        // These insets are for the default 800 by 480 screen and steer position 1; RuleTests
        // checks the mirrored, smaller layout.
        Assert.Equal(new Rect(180, -230, 100, 100), GameObject.Find("btnLeft").GetComponent<GUITexture>().pixelInset);
        Assert.Equal(new Rect(290, -230, 100, 100), GameObject.Find("btnRight").GetComponent<GUITexture>().pixelInset);
        Assert.Equal(new Rect(-390, -120, 100, 100), GameObject.Find("btnUp").GetComponent<GUITexture>().pixelInset);
        // Two touches at once: the expected flags show that the first lands on btnRight and the
        // second on btnUp, while nothing touches btnLeft.
        Input.touches = new[] { new Touch { position = new Vector2(750, 50) }, new Touch { position = new Vector2(50, 170) } };
        Engine.Frames(2);
        Assert.True(Car.TR && Car.FW && !Car.TL);
        // After two frames the angle has only reached 2, so touch steering builds up over frames
        // instead of jumping to its limit.
        Assert.Equal(2, Car.wfl.steerAngle);
        Assert.Equal(30, Car.wrl.motorTorque);
        Input.touches = new Touch[0];
        Engine.Frame();
        // Clearing the touches drops the flags on the next frame, so they last only while a finger
        // stays on the button.
        Assert.False(Car.TR || Car.FW);
    }

    [Fact]
    public void ThrottleReverseAndBrakesFollowTheInput()
    {
        Load("level1");
        Assert.Equal(50, Car.wrl.brakeTorque);
        Click("GO");
        Input.axes["Gas"] = 1;
        Engine.Frame();
        Assert.Equal(30, Car.wrl.motorTorque);
        Assert.Equal(0, Car.wrl.brakeTorque);
        // Speed(61) sets rpm to 61000 / 60 / 2.512, about 404.7; full gas then gives no torque, so
        // 61 km/h is past the normal limit.
        Speed(61);
        Engine.Frame();
        Assert.Equal(0, Car.wrl.motorTorque);
        Input.axes["Gas"] = 0;
        Input.axes["Brake"] = 1;
        Speed(20);
        Engine.Frame();
        Assert.Equal(50, Car.wrl.brakeTorque);
        Assert.Equal("taillightON", Car.taillights.GetComponent<Renderer>().material.name);
        Assert.True(Car.tlHaloL.activeSelf);
        // Once the wheels stop, the same brake input becomes reverse torque and the brake is
        // released.
        Speed(0);
        Engine.Frame();
        Assert.Equal(-30, Car.wrl.motorTorque);
        Assert.Equal(0, Car.wrl.brakeTorque);
        Input.axes.Clear();
        Engine.Frame();
        Assert.Equal(0, Car.wrl.motorTorque + Car.wrl.brakeTorque);
        Load("mainMenu");
        // The car still exists in the main menu, where a very large brake torque holds it and its
        // engine sound is stopped.
        Assert.Equal(500000, Car.wrl.brakeTorque);
        Assert.False(Car.engineAudio.isPlaying);
    }

    [Fact]
    public void SteeringFollowsTiltKeysOrTheSetAngle()
    {
        DATA.optSteerMode = 1;
        Start("level1");
        // Tilt 0.5 gives 15 degrees, which is 30 degrees per unit of tilt, the same 30 that
        // RuleTests expects at the clamp.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Engine.Frame();
        Assert.Equal(15, Car.wfl.steerAngle);
        DATA.optSteerMode = 2;
        // One frame of full left input moves the angle from 15 to 13, a small step rather than a
        // jump.
        Input.axes["Horizontal"] = -1;
        Engine.Frame();
        Assert.Equal(13, Car.wfl.steerAngle);
        DATA.optSteerMode = 3;
        Car.steerAngle = -7;
        Engine.Frame();
        Assert.Equal(-7, Car.wfr.steerAngle);
    }

    [Fact]
    public void GripAndEnginePitchFollowSpeed()
    {
        Start("level1");
        // Body speed (4 m/s, 14.4 km/h) and wheel speed (10 km/h) are given different values, so
        // the expected stiffness and pitch belong to this exact pair.
        Car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 4);
        Speed(10);
        Engine.Frame();
        Assert.Equal(0.566f, Car.wfl.forwardFriction.stiffness, 3);
        Assert.Equal(0.377f, Car.wrr.sidewaysFriction.stiffness, 3);
        Assert.Equal(0.879f, Car.engineAudio.pitch, 3);
        Assert.Equal(1, Car.engineAudio.volume);
    }

    [Fact]
    public void HazardsCostALifeAndRespawnAtTheCheckpoint()
    {
        Start("level1");
        Hit("checkpoint1");
        Hit("fireTrap");
        Assert.Equal(2, gameplayControl.lives);
        Assert.Equal(Color.black, Car.transform.Find("body_mesh/body").GetComponent<Renderer>().material.color);
        Assert.True(Car.transform.Find("smoke").GetComponent<ParticleSystem>().isPlaying && Car.explodeAudio.isPlaying);
        // 50 frames read 0:01.0 in StageStartSpawnsTheCarAndResetsTheRun, so 160 frames is 3.2 s
        // of game time, which is enough for the respawn at checkpoint1 (z 105).
        Engine.Frames(160);
        Assert.False(gameplayControl.noCONTROL);
        Assert.Equal(105, Car.transform.position.z);
        Assert.Equal(Color.white, Car.transform.Find("body_mesh/body").GetComponent<Renderer>().material.color);
        Hit("mine");
        Assert.Equal(1, gameplayControl.lives);
        Assert.True(GameObject.Find("mine").GetComponent<ParticleSystem>().isPlaying);
        Engine.Frames(160);
        // Unlike the fire trap, the mine is used up: after the wait it is destroyed.
        Assert.Null(GameObject.Find("mine"));
        Hit("water");
        Assert.Equal(0, gameplayControl.lives);
        Assert.True(Car.splashAudio.isPlaying && gameplayControl.noCONTROL);
        Assert.Equal(2, CameraSwingman.heightAdjust);
        Engine.Frames(160);
        Car.transform.position = new Vector3(0, 0, 150);
        // FAILR brings the car back from z 150 to the checkpoint at z 105.
        Hit("FAILR");
        Assert.Equal(105, Car.transform.position.z);
        // With no lives left, the next hazard fails the stage instead of respawning the car.
        Hit("fireTrap");
        Assert.True(gameplayControl.FAIL);
    }

    [Fact]
    public void CheckpointsKeepTheHighestAndTheResetButtonReturnsThere()
    {
        Start("level1");
        Assert.Equal(3, Car.rpCount);
        Hit("checkpoint2");
        Hit("checkpoint1");
        // Reaching checkpoint1 after checkpoint2 leaves lastResetPoint at 2, so the earlier
        // checkpoint does not lower it.
        Assert.Equal(2, Car.lastResetPoint);
        Car.transform.position = new Vector3(3, 0, 250);
        Click("reset");
        // Reset puts the car at checkpoint2, z 205, with x back to 0; the start at z 5 and
        // checkpoint1 at z 105 place the points 100 apart.
        Assert.Equal(new Vector3(0, 0, 205), Car.transform.position);
    }

    [Fact]
    public void PickupsAddCoinsLivesAndBoost()
    {
        Start("level1");
        Hit("coin");
        Assert.Equal(10, gameplayControl.earnedCoins);
        Engine.Frame();
        Assert.Null(GameObject.Find("coin"));
        gameplayControl.lives = 2;
        Hit("heart");
        Assert.Equal(3, gameplayControl.lives);
        Input.axes["Gas"] = 1;
        Hit("boostPad");
        // With the boost, 63 km/h still gets 38 torque, where 61 km/h without it gets 0, so the
        // boost raises both the torque and the limit.
        Speed(63);
        Engine.Frame();
        Assert.Equal(38, Car.wrl.motorTorque);
        Engine.Frames(160);
        // 160 frames (3.2 s) later the boost has run out, and the normal limit cuts torque at 63
        // km/h.
        Assert.Equal(0, Car.wrl.motorTorque);
    }

    [Fact]
    public void ABodyCollisionPlaysTheBumpSound()
    {
        Start("level1");
        // The contact's own collider decides the outcome: a wheel contact stays silent, while the
        // body's collider plays the bump sound.
        Collision wheelHit = new Collision { contacts = new[] { new ContactPoint { thisCollider = Car.wfl } } };
        Car.gameObject.SendMessage("OnCollisionEnter", wheelHit);
        Assert.False(Car.bumpAudio.isPlaying);
        wheelHit.contacts[0].thisCollider = Car.transform.Find("body_mesh/body").GetComponent<Collider>();
        Car.gameObject.SendMessage("OnCollisionEnter", wheelHit);
        Assert.True(Car.bumpAudio.isPlaying);
    }

    [Fact]
    public void StageStartSpawnsTheCarAndResetsTheRun()
    {
        // These stale values prove that starting the stage resets lives to 3 and coins to 0.
        gameplayControl.lives = 0;
        gameplayControl.earnedCoins = 5;
        Load("level1");
        Assert.Equal("carBuggy", Car.name);
        Assert.Equal(new Vector3(0, 0, 5), Car.transform.position);
        Assert.Equal(3, gameplayControl.lives);
        Assert.Equal(0, gameplayControl.earnedCoins);
        Assert.Equal(17, Control.gameplaySkin.label.fontSize);
        Assert.True(Control.audioMusic.isPlaying);
        Assert.True(Shows("Complete the obstacle course as quick as you can") && Shows("[GO]"));
        Click("GO");
        Engine.Frames(50);
        Assert.True(Shows("0:01.0"));
    }

    [Fact]
    public void HudShowsClockHeartsAndTheResetButton()
    {
        Load("level1");
        Assert.False(Shows("[reset]"));
        Assert.Equal(3, GUI.drawn.FindAll(s => s == "(heart)").Count);
        Click("GO");
        // 64.98 s shows as 1:05.0: the tenths are rounded, and the carry reaches the minutes.
        SetClock(64.98f);
        gameplayControl.lives = 2;
        Engine.Frame();
        Assert.True(Shows("1:05.0") && Shows("[reset]"));
        Assert.Equal(2, GUI.drawn.FindAll(s => s == "(heart)").Count);
        Start("level2");
        // level2 shows --:-- instead of a time; RuleTests also finds that it pays no coins and
        // shows no ads.
        Assert.True(Shows("--:--"));
    }

    [Fact]
    public void EscapePausesAndQuitReturnsToTheMainMenu()
    {
        Start("level1");
        Input.keys.Add(KeyCode.Escape);
        Engine.Frame();
        Input.keys.Clear();
        Assert.True(gameplayControl.PAUSE && Shows("Game paused"));
        Assert.Equal(0, Time.timeScale);
        // Pausing stops time and mutes the engine, and GO resumes time.
        Assert.Equal(0, Car.engineAudio.volume);
        Click("GO");
        Assert.Equal(1, Time.timeScale);
        Input.keys.Add(KeyCode.Escape);
        Engine.Frame();
        Click("Quit");
        Engine.Frames(10);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FinishPaysByMedalSavesTheRecordAndQuits()
    {
        Start("level1");
        Hit("coin");
        // One coin plus 50 frames gives a run of about 1 s, fast enough for gold, and the winnings
        // come to 100 in total.
        Engine.Frames(50);
        Finish();
        Engine.Frame();
        Assert.True(Shows("(gold medal)") && Shows("Finish") && Shows("Winnings: 100$"));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.Equal(100, DATA.coins);
        Assert.InRange(DATA.rTimes[0], 0.9f, 1.1f);
        // The saved record list is the four stage times joined by commas, with the first holding
        // this run.
        Assert.Equal(DATA.rTimes[0] + ",0,0,0", PlayerPrefs.saved["rTimes"]);
        Click("Quit");
        Engine.Frames(10);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FailShowsTheFailWindowAndQuits()
    {
        Start("level1");
        gameplayControl.lives = 0;
        Hit("water");
        Engine.Frame();
        Assert.True(gameplayControl.FAIL && Shows("Stage failed"));
        Assert.Equal(50, Car.wrl.brakeTorque);
        Click("Quit");
        Engine.Frames(10);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TournamentScoresEachStageAndReturnsToTheMenuAfterTheLast()
    {
        Start("prop1");
        Hit("coin");
        Engine.Frames(50);
        Finish();
        Engine.Frame();
        // A tournament still pays winnings but draws no Quit button; after 110 frames the score is
        // added, and after 10 more the next stage loads.
        Assert.True(Shows("Winnings: 10$") && !Shows("[Quit]"));
        Assert.Equal(10, PlayerPrefs.GetInt("coins"));
        Engine.Frames(110);
        // About 1 s scores 11989 to 11990, which fits 12000 less ten points a second, as
        // calcScore(false, 80) = 11200 in RuleTests does too.
        Assert.InRange(Prop.pScore, 11989, 11990);
        Engine.Frames(10);
        Assert.Equal("prop2", Application.loadedLevelName);
        Click("GO");
        gameplayControl.lives = 0;
        Hit("fireTrap");
        Engine.Frames(110);
        // Failing prop2 before any checkpoint adds nothing, matching calcScore(true, 50) = 0, and
        // after the last stage the tournament returns to the menu.
        Assert.InRange(Prop.pScore, 11989, 11990);
        Engine.Frames(10);
        Assert.Equal("mainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CameraFollowsBehindTurnsWhenReversingAndRisesInWater()
    {
        Start("level1");
        Transform camera = GameObject.Find("Main Camera").transform;
        Assert.Equal(-1, camera.position.z, 3);
        Speed(-20);
        Engine.Frame();
        // The car starts at z 5, so the camera moves from 6 units behind it to 6 units ahead when
        // reversing.
        Assert.Equal(11, camera.position.z, 3);
        Hit("water");
        Engine.Frame();
        Assert.Equal(4.5f, camera.position.y, 3);
    }
}
