/*
 * Drives a wheel-collider car each physics step and reacts to what it touches. FixedUpdate turns
 * the rear-left wheel's rpm into km/h, which sets the engine pitch. Body speed sets a grip level.
 * The gas and brake inputs then pick the motor and brake torque, and the chosen steer mode turns
 * the front wheels. Hazard triggers either spend a life and start autoReset or start the gameplay
 * fail coroutine, while pickups, reset points and boost pads change shared gameplay state or this
 * car's boost. Start must run first, because it sets the friction curves and fills the reset-point
 * table that resetCar and the FAILR trigger read.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Boo.Lang.Runtime;
[Serializable]
public class carControl : MonoBehaviour
{
    public gameplayControl gameplayScript;
    public int buyPrice;
    public int rentPrice;
    public string modelName;
    public WheelCollider wfl;
    public WheelCollider wfr;
    public WheelCollider wrl;
    public WheelCollider wrr;
    public Transform centerOfMass;
    public Material taillight;
    public Material taillightON;
    public GameObject taillights;
    public GameObject tlHaloR;
    public GameObject tlHaloL;
    public AudioSource engineAudio;
    public AudioSource explodeAudio;
    public AudioSource bumpAudio;
    public AudioSource splashAudio;
    /// <summary>
    /// FW and BW are ORed with the Gas and Brake axes. TL and TR are ORed with the Horizontal axis,
    /// but only in steer mode 2.
    /// </summary>
    public bool FW;
    public bool BW;
    public bool TL;
    public bool TR;
    /// <summary>
    /// Front wheel angle applied only when DATA.optSteerMode is 3; nothing in this class writes it.
    /// </summary>
    public float steerAngle;
    public float maxSpeed;
    public int torque;
    /// <summary>
    /// Added to maxSpeed and torque while a boost runs; instantBoost sets them to 6 and 8, then
    /// clears them.
    /// </summary>
    private float boostSpeed;
    private int boostTorque;
    /// <summary>
    /// Indexed by each reset point's own num, so Start allocates 10 slots and a num outside 0 to 9
    /// throws an index error there.
    /// </summary>
    public Transform[] resetPoint;
    /// <summary>
    /// Only ever raised by reset-point triggers, so the car respawns at the highest-numbered point
    /// it has reached.
    /// </summary>
    public int lastResetPoint;
    public int rpCount;
    /// <summary>
    /// wfc is the forward curve for all four wheels, wfc2 the front sideways curve and wfc3 the
    /// rear sideways curve; Start fills them.
    /// </summary>
    private WheelFrictionCurve wfc;
    private WheelFrictionCurve wfc2;
    private WheelFrictionCurve wfc3;
    private float speed;
    /// <summary>
    /// Counts running instantBoost coroutines; only the one that finds the count at 1 clears the
    /// boost.
    /// </summary>
    private int onInstantBoost;
    private float steerValue;
    public carControl()
    {
        wfc = new WheelFrictionCurve();
        wfc2 = new WheelFrictionCurve();
        wfc3 = new WheelFrictionCurve();
    }

    public  virtual void Start()
    {
        // Outside the main menu the car reports to the gameplayControl on the object tagged
        // GENERAL; in the menu gameplayScript keeps whatever was assigned.
        if (Application.loadedLevelName != "mainMenu")
            gameplayScript = ((gameplayControl)GameObject.FindGameObjectWithTag("GENERAL").GetComponent(typeof(gameplayControl)));
        if (Application.loadedLevelName == "mainMenu")
        {
            // In the main menu a huge brake torque holds the car still and the engine is silenced;
            // FixedUpdate returns early there, so this brake is never released.
            SetBrakeTorque(500000);
            engineAudio.volume = 0;
            engineAudio.Stop();
        }
        // The rigidbody takes its center of mass in local space, hence the marker's localPosition.
        GetComponent<Rigidbody>().centerOfMass = centerOfMass.localPosition;
        wfc.extremumSlip = 1;
        wfc.extremumValue = 1000;
        wfc.asymptoteSlip = 2;
        wfc.asymptoteValue = 500;
        wfc.stiffness = 1;
        // Front sideways grip peaks at 1200 while the rear peaks at 2000, so the rear resists
        // sliding more than the front.
        wfc2.extremumSlip = 1;
        wfc2.extremumValue = 1200;
        wfc2.asymptoteSlip = 2;
        wfc2.asymptoteValue = 600;
        wfc2.stiffness = 1;
        wfc3.extremumSlip = 1;
        wfc3.extremumValue = 2000;
        wfc3.asymptoteSlip = 2;
        wfc3.asymptoteValue = 1000;
        wfc3.stiffness = 1;
        wfl.sidewaysFriction=wfc2;
        wfr.sidewaysFriction=wfc2;
        wrr.sidewaysFriction=wfc3;
        wrl.sidewaysFriction=wfc3;
        wfl.forwardFriction=wfc;
        wfr.forwardFriction=wfc;
        wrr.forwardFriction=wfc;
        wrl.forwardFriction=wfc;
        taillightsOff();
        lastResetPoint = 0;
        onInstantBoost = 0;
        boostTorque = 0;
        boostSpeed = 0;
        // Points are found by tag and stored by their num, not by find order.
        resetPoint = new UnityEngine.Transform[10];
        var rpObjects = GameObject.FindGameObjectsWithTag("resetPoint");
        rpCount = 0;
        global::resetPoint[] rps = new global::resetPoint[rpObjects.Length];
        for(int i=0;i<rpObjects.Length;i++)
        {
            rps[i] = (global::resetPoint)rpObjects[i].gameObject.GetComponent("resetPoint");
            resetPoint[rps[i].num] = rpObjects[i].transform;
            rpCount++;
        }
        CameraSwingman.heightAdjust = 0;
    }

    public  virtual void FixedUpdate()
    {
        if (Application.loadedLevelName == "mainMenu")
            return;
        // Wheel circumference times rpm gives metres per minute, and times 60 / 1000 gives km/h.
        // Example: 300 rpm on a 0.35 m wheel is 659.4 m/min, about 39.6 km/h.
        speed = (wrl.rpm * wrl.radius * 2 * 3.14f);
        speed = speed * 60 / 1000;
        // Rolling backward faster than 1 km/h turns the camera to face the other way.
        if (speed < -1f)
            CameraSwingman.angleAdjust = 180;
        else
            CameraSwingman.angleAdjust = 0;
        engineSound(speed);
        // Grip falls with body speed in m/s. It is 1 below 1 m/s and 1 - 0.10857 * v up to 7 m/s,
        // where it reaches 0.24 and stays. At 4 m/s it is about 0.57.
        if (GetComponent<Rigidbody>().velocity.magnitude > 7)
            SetStifness(0.24f);
        else if (GetComponent<Rigidbody>().velocity.magnitude > 1)
            SetStifness(-0.10857143f * GetComponent<Rigidbody>().velocity.magnitude + 1);
        else
            SetStifness(1);
        // Degrees added or removed per physics step in steer mode 2.
        steerValue = 2f;
        // Branch order matters: lockouts come first, then driving within the speed limits, then
        // braking when the pedal opposes the motion. Gas at -3 km/h fails the drive branch's speed
        // > -1 test, so the car brakes with 50 instead.
        if (gameplayControl.FAIL || gameplayControl.noCONTROL)
        {
            SetMotorTorque(0);
            SetBrakeTorque(50);
            taillightsOff();
        }
        else if (gameplayControl.END || gameplayControl.START)
        {
            SetMotorTorque(0);
            SetBrakeTorque(50);
            taillightsOn();
        }
        else if ((Input.GetAxis("Gas") == 1||FW) && speed < maxSpeed + boostSpeed && speed > -1f)
        {
            SetBrakeTorque(0);
            taillightsOff();
            SetMotorTorque(torque + boostTorque);
        }
        else if ((Input.GetAxis("Brake") == 1||BW) && speed > -maxSpeed - boostSpeed && speed < 1f)
        {
            SetBrakeTorque(0);
            taillightsOff();
            SetMotorTorque(-torque - boostTorque);
        }
        else if ((Input.GetAxis("Gas") == 1||FW) && speed < 0)
        {
            SetBrakeTorque(50);
            taillightsOn();
        }
        else if ((Input.GetAxis("Brake") == 1||BW) && speed > 0)
        {
            SetBrakeTorque(50);
            taillightsOn();
        }
        else
        {
            // No pedal: coast with neither motor nor brake.
            SetMotorTorque(0);
            SetBrakeTorque(0);
            taillightsOff();
        }
        // Each steer mode repeats the lockout checks, so in a locked state the steer angle is left
        // where it was.
        if (DATA.optSteerMode == 1)
        {
            if (gameplayControl.FAIL || gameplayControl.noCONTROL)
            {
                SetMotorTorque(0);
                taillightsOff();
                SetBrakeTorque(50);
            }
            else if (gameplayControl.END || gameplayControl.START)
            {
                SetMotorTorque(0);
                taillightsOn();
                SetBrakeTorque(50);
            }
            else if (Input.acceleration.x > 0.1f || Input.acceleration.x < -0.1f)
            {
                if (Input.acceleration.x * 30 > 30f)
                {
                    wfl.steerAngle = 30f;
                    wfr.steerAngle = 30f;
                }
                else if (Input.acceleration.x * 30 < -30f)
                {
                    wfl.steerAngle = -30f;
                    wfr.steerAngle = -30f;
                }
                else
                {
                    wfl.steerAngle = Input.acceleration.x * 30;
                    wfr.steerAngle = Input.acceleration.x * 30;
                }
            }
            else
            {
                wfl.steerAngle = 0;
                wfr.steerAngle = 0;
            }
        }
        else if (DATA.optSteerMode == 2)
        {
            if (gameplayControl.FAIL || gameplayControl.noCONTROL)
            {
                SetMotorTorque(0);
                taillightsOff();
                SetBrakeTorque(50);
            }
            else if (gameplayControl.END || gameplayControl.START)
            {
                SetMotorTorque(0);
                taillightsOn();
                SetBrakeTorque(50);
            }
            else if (Input.GetAxis("Horizontal") == 1 || (TR && !TL))
            {
                if (wfl.steerAngle < 30f)
                {
                    wfl.steerAngle = wfl.steerAngle + steerValue;
                    wfr.steerAngle = wfl.steerAngle + steerValue;
                }
            }
            else if (Input.GetAxis("Horizontal") == -1 || (!TR && TL))
            {
                if (wfl.steerAngle > -30f)
                {
                    wfl.steerAngle = wfl.steerAngle - steerValue;
                    wfr.steerAngle = wfl.steerAngle - steerValue;
                }
            }
            else if (Input.GetAxis("Horizontal") == 0 || (!TR && !TL))
            {
                if (wfl.steerAngle < 5f && wfl.steerAngle > -5f)
                {
                    wfl.steerAngle = 0;
                    wfr.steerAngle = 0;
                }
                else if (wfl.steerAngle > 0)
                {
                    wfl.steerAngle = wfl.steerAngle - 4f;
                    wfr.steerAngle = wfl.steerAngle - 4f;
                }
                else if (wfl.steerAngle < 0)
                {
                    wfl.steerAngle = wfl.steerAngle + 4f;
                    wfr.steerAngle = wfl.steerAngle + 4f;
                }
            }
        }
        else if (DATA.optSteerMode == 3)
        {
            // Mode 3 copies the public steerAngle field directly.
            wfl.steerAngle = steerAngle;
            wfr.steerAngle = steerAngle;
        }
    }

    /// <summary>
    /// Scales stiffness on every wheel, and grounded wheels also multiply by surface grip: 2.5
    /// times the ground collider's dynamic friction, clamped to 0..1. Example: stf 0.57 on friction
    /// 0.2 gives grip 0.5, forward 0.285 and sideways 0.19.
    /// </summary>
    public  virtual void SetStifness(float stf)
    {
        WheelCollider[] wheels = new WheelCollider[] { wfr, wfl, wrr, wrl };
        foreach (WheelCollider wheel in wheels)
        {
            WheelHit hit;
            WheelFrictionCurve curve;
            if (wheel.GetGroundHit(out hit))
            {
                float grip = Mathf.Clamp(2.5f * hit.collider.material.dynamicFriction, 0f, 1f);
                // WheelFrictionCurve is a struct, so it is copied out, changed and written back.
                curve = wheel.forwardFriction;
                curve.stiffness = stf * grip;
                wheel.forwardFriction = curve;
                curve = wheel.sidewaysFriction;
                // Sideways stiffness is always two thirds of forward.
                curve.stiffness = stf / 1.5f * grip;
                wheel.sidewaysFriction = curve;
            }
            else
            {
                curve = wheel.forwardFriction;
                curve.stiffness = stf;
                wheel.forwardFriction = curve;
                curve = wheel.sidewaysFriction;
                curve.stiffness = stf / 1.5f;
                wheel.sidewaysFriction = curve;
            }
        }
    }

    /// <summary>
    /// All four wheels are driven.
    /// </summary>
    public  virtual void SetMotorTorque(float motorTorque)
    {
        wrl.motorTorque = motorTorque;
        wrr.motorTorque = motorTorque;
        wfl.motorTorque = motorTorque;
        wfr.motorTorque = motorTorque;
    }

    public  virtual void SetBrakeTorque(object brakeTorque)
    {
        wfl.brakeTorque = RuntimeServices.UnboxSingle(brakeTorque);
        wfr.brakeTorque = RuntimeServices.UnboxSingle(brakeTorque);
        wrl.brakeTorque = RuntimeServices.UnboxSingle(brakeTorque);
        wrr.brakeTorque = RuntimeServices.UnboxSingle(brakeTorque);
    }

    /// <summary>
    /// Shows both halo objects and swaps in the lit material; taillightsOff reverses both.
    /// </summary>
    public  virtual void taillightsOn()
    {
        tlHaloR.gameObject.SetActive(true);
        tlHaloL.gameObject.SetActive(true);
        taillights.GetComponent<Renderer>().material = taillightON;
    }

    public  virtual void taillightsOff()
    {
        tlHaloR.gameObject.SetActive(false);
        tlHaloL.gameObject.SetActive(false);
        taillights.GetComponent<Renderer>().material = taillight;
    }

    /// <summary>
    /// Pitch is 0.45 below 1 km/h, rises linearly from 0.5 at 1 to 1.3 at 20, and is 1.3 above
    /// that; at 10 km/h it is about 0.88. Exactly 1 or 20 matches no branch and keeps the previous
    /// pitch.
    /// </summary>
    public  virtual void engineSound(float v)
    {
        float a;
        if (v < 0)
            a = v * -1;
        else
            a = v;
        // Muted while control is locked or the game is paused.
        if (gameplayControl.noCONTROL || gameplayControl.PAUSE)
            engineAudio.volume = 0;
        else
            engineAudio.volume = 1f;
        if (a < 1f)
        engineAudio.pitch = 0.45f;
        else if (a > 1f && a < 20f)
            engineAudio.pitch = (0.04210526f * a + 0.45789474f);
        else if (a > 20f)
            engineAudio.pitch = 1.3f;
    }

    public  virtual void OnTriggerEnter(Collider other)
    {
        // With no lives left the run fails; otherwise a life is spent and autoReset respawns the
        // car three seconds later. explode sets noCONTROL, so the FAIL and noCONTROL checks stop a
        // second hit during that wait from counting.
        if (other.gameObject.tag== "fireTrap"&&!gameplayControl.FAIL && !gameplayControl.noCONTROL)
        {
            if(gameplayControl.lives==0)
            {
                gameplayControl.FAIL = true;
                StartCoroutine(gameplayScript.fail());
            }else
            {
                gameplayControl.lives--;
                StartCoroutine(autoReset());
            }
            explode();
        }
        if (other.gameObject.tag== "mine"&&!gameplayControl.FAIL && !gameplayControl.noCONTROL)
        {
            if(gameplayControl.lives==0)
            {
                gameplayControl.FAIL = true;
                StartCoroutine(gameplayScript.fail());
            }else
            {
                gameplayControl.lives--;
                StartCoroutine(autoReset());
            }
            // The mine also runs its own blow-up coroutine.
            mine hitMine=(mine)other.gameObject.GetComponent("mine");
            StartCoroutine(hitMine.blowUp());
            explode();
        }
        if (other.gameObject.tag== "water")
        {
            // Water is also skipped in the END state, but the camera lift and splash happen on
            // every water entry.
            if (!gameplayControl.FAIL && !gameplayControl.noCONTROL&&!gameplayControl.END)
            {
                if(gameplayControl.lives==0)
                {
                    gameplayControl.FAIL = true;
                    StartCoroutine(gameplayScript.fail());
                }else
                {
                    gameplayControl.lives--;
                    StartCoroutine(autoReset());
                }
                die();
            }
            // Raises the camera; autoReset and the next Start set it back to 0.
            CameraSwingman.heightAdjust = 2f;
            splashAudio.Play();
        }
        // FAILR volumes move the car at once to the last reset point without costing a life.
        if (other.gameObject.tag== "FAILR")
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            SetMotorTorque(0);
            transform.rotation = resetPoint[lastResetPoint].transform.rotation;
            transform.position = resetPoint[lastResetPoint].transform.position;
        }
        if (other.gameObject.tag== "resetPoint")
        {
            global::resetPoint rp=(global::resetPoint)other.gameObject.GetComponent("resetPoint");
            // Touching an earlier reset point never moves lastResetPoint back.
            if (rp.num > lastResetPoint)
                lastResetPoint = rp.num;
        }
        if (other.gameObject.tag== "instantBoost")
            StartCoroutine(instantBoost());
        if (other.gameObject.tag== "coin")
        {
            // val is zeroed after adding, so a repeat trigger before the deferred Destroy takes
            // effect adds nothing.
            gameplayControl.earnedCoins += ((coin)other.gameObject.GetComponent(typeof(coin))).val;
            ((coin)other.gameObject.GetComponent(typeof(coin))).val = 0;
            gameplayScript.audioPickup.Play();
            UnityEngine.Object.Destroy(other.gameObject);
        }
        // Hearts are taken only while lives are below 3.
        if (other.gameObject.tag== "heart" && gameplayControl.lives<3)
        {
            UnityEngine.Object.Destroy(other.gameObject);
            gameplayControl.lives += ((heart)other.gameObject.GetComponent(typeof(heart))).val;
            ((heart)other.gameObject.GetComponent(typeof(heart))).val = 0;
            gameplayScript.audioPickup.Play();
        }
        // Boost pads run the same boost coroutine as instantBoost triggers and also play the boost
        // sound.
        if (other.gameObject.tag== "boostPad")
        {
            StartCoroutine(instantBoost());
            gameplayScript.audioBoost.Play();
        }
    }

    public  virtual void OnCollisionEnter(UnityEngine.Collision collision)
    {
        // The bump sound is played once for each contact point on the body, c1 or c2 collider, so
        // one collision can restart it several times.
        UnityEngine.ContactPoint[] contacts = collision.contacts;
        for (int i = 0; i < contacts.Length; i++)
        {
            if (contacts[i].thisCollider.name != "body" && contacts[i].thisCollider.name != "c1" && contacts[i].thisCollider.name != "c2")
                continue;
            bumpAudio.Play();
        }
    }

    public  virtual void explode()
    {
        // Locks control, blackens body and wheels, and plays smoke and explosion; autoReset
        // restores the colours and stops the smoke.
        gameplayControl.noCONTROL = true;
        taillightsOff();
        ((GameObject)transform.Find("body_mesh/body").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.black;
        ((GameObject)transform.Find("body_mesh/chassis").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.black;
        ((GameObject)transform.Find("body_mesh/taillights").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.black;
        ((GameObject)transform.Find("wheels/wheel_FL").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.black;
        ((GameObject)transform.Find("wheels/wheel_FR").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.black;
        ((GameObject)transform.Find("wheels/wheel_RL").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.black;
        ((GameObject)transform.Find("wheels/wheel_RR").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.black;
        ((ParticleSystem)((GameObject)transform.Find("smoke").gameObject).GetComponent(typeof(ParticleSystem))).Play();
        ((ParticleSystem)((GameObject)transform.Find("explosion").gameObject).GetComponent(typeof(ParticleSystem))).Play();
        explodeAudio.Play();
    }

    /// <summary>
    /// Used for water: locks control and turns off the lights without any visual damage.
    /// </summary>
    public  virtual void die()
    {
        gameplayControl.noCONTROL = true;
        taillightsOff();
    }

    /// <summary>
    /// After 3 s restores the colours (body white, the rest grey), stops the smoke, respawns at the
    /// last reset point and gives control back. It runs the same way after explode or die.
    /// </summary>
    public  virtual IEnumerator autoReset()
    {
        yield return new UnityEngine.WaitForSeconds(3f);

        CameraSwingman.heightAdjust=0;
        ((GameObject)transform.Find("body_mesh/body").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.white;
        ((GameObject)transform.Find("body_mesh/chassis").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.grey;
        ((GameObject)transform.Find("body_mesh/taillights").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.grey;
        ((GameObject)transform.Find("wheels/wheel_FL").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.grey;
        ((GameObject)transform.Find("wheels/wheel_FR").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.grey;
        ((GameObject)transform.Find("wheels/wheel_RL").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.grey;
        ((GameObject)transform.Find("wheels/wheel_RR").gameObject).GetComponent<Renderer>().material.color = UnityEngine.Color.grey;
        ((ParticleSystem)((GameObject)transform.Find("smoke").gameObject).GetComponent(typeof(ParticleSystem))).Stop();
        resetCar();
        gameplayControl.noCONTROL = false;
    }

    public  virtual void resetCar()
    {
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        SetMotorTorque(0);
        transform.position = resetPoint[lastResetPoint].transform.position;
        transform.rotation = resetPoint[lastResetPoint].transform.rotation;
    }

    /// <summary>
    /// Boost ends 3 s after the last pad. Example: a pad at t=0 sets the boost and count 1, and a
    /// second pad at t=2 makes count 2. At t=3 the first coroutine sees 2 and drops it to 1. At t=5
    /// the second sees 1 and clears the boost.
    /// </summary>
    public  virtual IEnumerator instantBoost()
    {
        if (onInstantBoost == 0)
        {
            boostSpeed = 6f;
            boostTorque = 8;
            onInstantBoost++;
            yield return new UnityEngine.WaitForSeconds(3f);
            if (onInstantBoost == 1)
            {
                boostSpeed = 0;
                boostTorque = 0;
                onInstantBoost = 0;
            }
            else
                onInstantBoost--;
        }
        else
        {
            onInstantBoost++;
            yield return new UnityEngine.WaitForSeconds(3f);
            if (onInstantBoost == 1)
            {
                boostSpeed = 0;
                boostTorque = 0;
                onInstantBoost = 0;
            }
            else
                onInstantBoost--;
        }
    }
}
