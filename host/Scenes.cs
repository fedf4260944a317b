// The host's part of the engine's work, on the stand-in engine in stubs/: the scenes and car
// prefabs, built in code as the engine would load them (art is blank placeholders: empty
// textures and materials named for what they show), and a plain physics stand-in that turns
// the player car's wheels from their torque. The start (Program.cs) and the tests use these.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Fills Engine.scenes and Engine.prefabs with builders that run only when Engine.Load or
    /// Resources.Load asks for that name. It must run before the first load, since an unregistered
    /// name is a missing dictionary key.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["boot"] = () => Add<gameload>("gameload").menuSkin = new GUISkin();
        // The menu scene holds only the chosen car, and no ground exists there, so its wheels get
        // no ground collider.
        Engine.scenes["mainMenu"] = () => Car(DATA.carToLoad);
        Engine.scenes["levelload"] = () => Add<levelload>("levelload").menuSkin = new GUISkin();
        Engine.scenes["levelloadP"] = () => Add<levelloadP>("levelloadP").menuSkin = new GUISkin();
        Engine.scenes["level1"] = () => Stage(1, "");
        Engine.scenes["level2"] = () => Stage(2, "free");
        // Tournament stage i becomes level 2 + i. With two stages, prop1 and prop2 are levels 3
        // and 4, which read the last two entries (index n-1) of DATA's four-entry tables.
        for (int i = 1; i <= Prop.stages; i++)
        {
            // Copied inside the loop so each lambda keeps its own level. Capturing i would give
            // every tournament scene level 2 + 3 = 5, the value i holds after the loop.
            int level = 2 + i;
            Engine.scenes["prop" + i] = () => Stage(level, "prop");
        }
        // Each lambda captures its own car name, because foreach makes a fresh variable on each
        // pass.
        foreach (string car in new string[] { DATA.carToLoad, "carSilverado" })
            Engine.prefabs[car] = () => Car(car);
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    /// <summary>
    /// Creates a named, tagged object holding one new T and returns the component, not the object.
    /// The object joins the open scene unless a prefab is being built.
    /// </summary>
    static T Add<T>(string name, string tag = "Untagged") where T : Component, new()
    {
        GameObject obj = new GameObject(name);
        obj.tag = tag;
        return obj.AddComponent<T>();
    }

    static Renderer Paint(GameObject obj)
    {
        Renderer renderer = obj.AddComponent<Renderer>();
        renderer.material = new Material { name = obj.name };
        return renderer;
    }

    static Texture Art(string name) { return new Texture { name = name }; }

    /// <summary>
    /// Builds a car tagged playerCar, the tag that Physics and the camera search for. It serves
    /// both the menu scene and the prefab builders.
    /// </summary>
    static GameObject Car(string name)
    {
        carControl car = Add<carControl>(name, "playerCar");
        Transform root = car.transform;
        root.gameObject.AddComponent<Rigidbody>();
        root.gameObject.AddComponent<Collider>();
        car.centerOfMass = Child("centerOfMass", root).transform;
        car.centerOfMass.localPosition = new Vector3(0, -0.5f, 0);
        Transform mesh = Child("body_mesh", root).transform;
        Paint(Child("body", mesh)).gameObject.AddComponent<Collider>();
        Paint(Child("chassis", mesh));
        car.taillights = Paint(Child("taillights", mesh)).gameObject;
        car.taillight = new Material { name = "taillight" };
        car.taillightON = new Material { name = "taillightON" };
        car.tlHaloR = Child("tlHaloR", root);
        car.tlHaloL = Child("tlHaloL", root);
        Transform wheels = Child("wheels", root).transform;
        // Looked up once, at build time. A car built when no ground object exists keeps null
        // ground on every wheel, so GetGroundHit reports it as airborne.
        GameObject ground = GameObject.Find("ground");
        WheelCollider[] colliders = new WheelCollider[4];
        string[] names = { "wheel_FL", "wheel_FR", "wheel_RL", "wheel_RR" };
        for (int i = 0; i < 4; i++)
        {
            colliders[i] = Paint(Child(names[i], wheels)).gameObject.AddComponent<WheelCollider>();
            colliders[i].radius = 0.4f;
            colliders[i].ground = ground == null ? null : ground.GetComponent<Collider>();
        }
        car.wfl = colliders[0];
        car.wfr = colliders[1];
        car.wrl = colliders[2];
        car.wrr = colliders[3];
        Child("smoke", root).AddComponent<ParticleSystem>();
        Child("explosion", root).AddComponent<ParticleSystem>();
        car.engineAudio = root.gameObject.AddComponent<AudioSource>();
        car.explodeAudio = root.gameObject.AddComponent<AudioSource>();
        car.bumpAudio = root.gameObject.AddComponent<AudioSource>();
        car.splashAudio = root.gameObject.AddComponent<AudioSource>();
        car.maxSpeed = 60;
        car.torque = 30;
        return root.gameObject;
    }

    /// <summary>
    /// Every trigger starts 40 m along z. Stage moves the checkpoints afterwards but leaves the
    /// coin, heart, mine and hazards stacked there.
    /// </summary>
    static Collider Trigger(string name, string tag)
    {
        Collider trigger = Add<Collider>(name, tag);
        trigger.transform.position = new Vector3(0, 0, 40);
        return trigger;
    }

    /// <summary>A stage: level n of DATA's tables, of levelType "", "free" or "prop".</summary>
    static void Stage(int level, string levelType)
    {
        Add<Collider>("ground").material = new PhysicMaterial { dynamicFriction = 0.6f };
        for (int i = 0; i < 3; i++)
        {
            Collider checkpoint = Trigger("checkpoint" + i, "resetPoint");
            checkpoint.gameObject.AddComponent<resetPoint>().num = i;
            // Checkpoint i sits at z = 100i + 5, so 5, 105 and 205, all before the finish at 300.
            checkpoint.transform.position = new Vector3(0, 0, 100 * i + 5);
        }
        gameplayControl control = Add<gameplayControl>("GENERAL", "GENERAL");
        control.level = level;
        control.levelType = levelType;
        control.gameplaySkin = new GUISkin();
        control.alignLeft = new GUIStyle();
        control.gui_HUD1 = Art("HUD");
        control.gui_heart = Art("heart");
        control.btn_reset = Art("reset");
        control.medalG = Art("gold medal");
        control.medalS = Art("silver medal");
        control.medalB = Art("bronze medal");
        control.audioPickup = control.gameObject.AddComponent<AudioSource>();
        control.audioBoost = control.gameObject.AddComponent<AudioSource>();
        control.audioMusic = control.gameObject.AddComponent<AudioSource>();
        // Found by name, so it relies on checkpoint0 having been built by the loop above.
        control.firstRP = GameObject.Find("checkpoint0").transform;
        Add<Prop>("PROP");
        Add<leadboltAds>("DATA");
        Add<finish>("finish").gameObject.AddComponent<Collider>().transform.position = new Vector3(0, 0, 300);
        Trigger("coin", "coin").gameObject.AddComponent<coin>().val = 10;
        Trigger("heart", "heart").gameObject.AddComponent<heart>().val = 1;
        Trigger("mine", "mine").gameObject.AddComponent<mine>().gameObject.AddComponent<ParticleSystem>();
        // These hazards are bare tagged triggers with no script, so their tag alone identifies
        // them.
        foreach (string hazard in new string[] { "fireTrap", "water", "boostPad", "instantBoost", "FAILR" })
            Trigger(hazard, hazard);
        Button<GUIleft>("btnLeft");
        Button<GUIright>("btnRight");
        Button<GUIup>("btnUp");
        Add<CameraSwingman>("Main Camera");
    }

    /// <summary>
    /// A touch button: a 64 by 64 pixel texture inset from the screen centre, carrying script T on
    /// the same object.
    /// </summary>
    static void Button<T>(string name) where T : Component, new()
    {
        GUITexture texture = Add<GUITexture>(name);
        texture.pixelInset = new Rect(0, 0, 64, 64);
        texture.gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The physics stand-in, run after each frame: torque turns the player car's wheels, brakes
    /// slow them to a stop, and the body moves at the rear-left wheel's surface speed.
    /// </summary>
    public static void Physics()
    {
        // Only the first active playerCar is moved. Zero deltaTime means timeScale is 0, so a
        // paused game leaves the wheels and body as they are.
        GameObject car = GameObject.FindGameObjectWithTag("playerCar");
        if (car == null || Time.deltaTime == 0)
            return;
        carControl control = car.GetComponent<carControl>();
        foreach (WheelCollider wheel in new WheelCollider[] { control.wfl, control.wfr, control.wrl, control.wrr })
        {
            // Each frame, half the motor torque is added to rpm, then half the brake torque is
            // taken off its size without passing zero. For example, motorTorque 30 with no brake
            // adds 15 rpm a frame.
            wheel.rpm += wheel.motorTorque / 2;
            wheel.rpm = Math.Sign(wheel.rpm) * Math.Max(0, Math.Abs(wheel.rpm) - wheel.brakeTorque / 2);
        }
        // Surface speed is rpm × 2πr / 60, taken from the rear-left wheel alone. With radius 0.4
        // and 150 rpm that is about 6.28 m/s.
        float metresPerSecond = control.wrl.rpm * control.wrl.radius * 2 * (float)Math.PI / 60;
        Rigidbody body = car.GetComponent<Rigidbody>();
        body.velocity = car.transform.rotation * new Vector3(0, 0, metresPerSecond);
        // Position is advanced here from the speed, not from velocity, which only reports the
        // speed to readers such as the host's printout.
        car.transform.position = car.transform.position + car.transform.rotation * new Vector3(0, 0, metresPerSecond * Time.deltaTime);
    }
}
