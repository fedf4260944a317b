// The start: the host plays the engine's part (scenes from Scenes.cs, frames on the stand-in
// engine), loads the boot scene and plays one short session as a player would, printing each
// scene that loads and what the game draws on the screen at each step.
using System;
using UnityEngine;

public static class Program
{
    static string scene;

    public static void Main()
    {
        Scenes.Register();
        Engine.Load("boot");
        Run(1, "boot screen");
        Run(20, "");
        carControl car = GUIup.playerCar();
        Console.WriteLine("main menu: " + car.name + " on display, brake " + car.wfl.brakeTorque + ", engine volume " + car.engineAudio.volume);
        // Stands in for the menu's choice of the timed stage.
        DATA.levelToLoad = "level1";
        Application.LoadLevel("levelload");
        Run(1, "");
        Run(1, "stage loading screen");
        Run(20, "start window");
        Click("GO", 1, "");
        car = GUIup.playerCar();
        Input.axes["Gas"] = 1;
        Run(100, "after 2 s of gas");
        Console.WriteLine(car.name + " at " + car.GetComponent<Rigidbody>().velocity.magnitude.ToString("0.0") + " m/s");
        Input.keys.Add(KeyCode.Escape);
        Run(1, "Escape");
        Input.keys.Clear();
        Click("GO", 2, "GO again");
        Pass(car, "coin");
        Pass(car, "checkpoint1");
        Console.WriteLine("coins picked up: " + gameplayControl.earnedCoins + ", last checkpoint: " + car.lastResetPoint);
        Run(200, "");
        Input.axes["Gas"] = 0;
        GameObject.Find("finish").SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Run(1, "finish window");
        Console.WriteLine("coins now: " + DATA.coins + ", saved record times: " + PlayerPrefs.saved["rTimes"]);
        Click("Quit", 30, "");
        // Stands in for the menu's choice of the tournament.
        Prop.pLVL = 1;
        Application.LoadLevel("levelloadP");
        for (int stage = 1; stage <= Prop.stages; stage++)
        {
            Run(10, "tournament stage " + stage);
            Click("GO", 50, "");
            GameObject.Find("finish").SendMessage("OnTriggerEnter", GUIup.playerCar().GetComponent<Collider>());
            Run(1, "finish window");
            Run(110, "");
            Console.WriteLine("tournament score so far: " + Prop.pScore);
        }
        Console.WriteLine("back in " + Application.loadedLevelName);
    }

    /// <summary>Runs frames with the physics stand-in, printing each scene that loads, then the screen.</summary>
    static void Run(int frames, string step)
    {
        for (int i = 0; i < frames; i++)
        {
            if (scene != Application.loadedLevelName)
                Console.WriteLine("== scene " + (scene = Application.loadedLevelName));
            Engine.Frame();
            Scenes.Physics();
        }
        if (step != "")
            Console.WriteLine(step + ": " + string.Join(" | ", GUI.drawn));
    }

    static void Click(string caption, int frames, string step)
    {
        GUI.clicked = caption;
        Run(frames, step);
    }

    static void Pass(carControl car, string trigger)
    {
        car.gameObject.SendMessage("OnTriggerEnter", GameObject.Find(trigger).GetComponent<Collider>());
    }
}
