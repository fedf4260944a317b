// What the tests share: a fresh start for the engine's and the game's static state, and the
// player's actions, on the host's own scene builders.
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
    protected Play()
    {
        Scenes.Register();
        Time.timeScale = 1;
        Screen.width = 800;
        Screen.height = 480;
        Input.axes.Clear();
        Input.keys.Clear();
        Input.touches = new Touch[0];
        Input.acceleration = Vector3.zero;
        PlayerPrefs.saved.Clear();
        DATA.optSteerPos = 1;
        DATA.optSteerMode = 2;
        DATA.optMusic = 1;
        DATA.coins = 0;
        DATA.rTimes = new float[4];
        Prop.pLVL = 1;
        Prop.pTournamentID = 0;
        Prop.pScore = 0;
        CameraSwingman.heightAdjust = 0;
    }

    /// <summary>Loads the scene and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Loads a stage and presses GO.</summary>
    protected static void Start(string stage)
    {
        Load(stage);
        Click("GO");
    }

    protected static void Click(string caption)
    {
        GUI.clicked = caption;
        Engine.Frame();
    }

    protected static carControl Car { get { return GUIup.playerCar(); } }
    protected static gameplayControl Control { get { return GameObject.Find("GENERAL").GetComponent<gameplayControl>(); } }

    /// <summary>The car drives into the named trigger.</summary>
    protected static void Hit(string trigger)
    {
        Car.gameObject.SendMessage("OnTriggerEnter", GameObject.Find(trigger).GetComponent<Collider>());
    }

    protected static void Finish()
    {
        GameObject.Find("finish").SendMessage("OnTriggerEnter", Car.GetComponent<Collider>());
    }

    /// <summary>Sets the wheels turning at the given speed in km/h (radius 0.4).</summary>
    protected static void Speed(float kmh)
    {
        Car.wrl.rpm = kmh * 1000 / 60 / (0.4f * 2 * 3.14f);
    }

    protected static void SetClock(float seconds)
    {
        typeof(gameplayControl).GetField("gameTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Control, seconds);
    }

    protected static bool Shows(string text) { return GUI.drawn.Contains(text); }
}
