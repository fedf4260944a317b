/*
 * Runs one gameplay stage: it spawns the player car, times the run, draws the HUD and modal
 * windows, and pays out coins at the end. Stage state lives in public static flags. Start resets
 * them and sets START, so the intro window shows first. The GO button clears START and sets
 * started, and from then on Update advances the clock. Escape pauses the game by zeroing
 * timeScale. The finish coroutine sets END, records the best time, computes winnings and saves
 * coins to PlayerPrefs. In "prop" levels, fail, finish and Quit hand calcScore results to the Prop
 * component. Leaving the stage goes through the "levelload" scene, with DATA.levelToLoad naming
 * the target.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class gameplayControl : MonoBehaviour {
public int  level;
public string  levelType;
public GUISkin  gameplaySkin  = null;
public GUIStyle  alignLeft  = null;
public Texture  gui_HUD1  = null;
public Texture  gui_heart  = null;
public Texture  btn_reset  = null;
public Texture  medalG  = null;
public Texture  medalS  = null;
public Texture  medalB  = null;
/// <summary>
/// Stage flags and counters are static, so there is one value per type and it survives scene loads;
/// Start resets every one of them for each new stage.
/// </summary>
[System.NonSerialized] static public bool  START;
[System.NonSerialized] static public bool  FAIL  =  false;
[System.NonSerialized] static public bool  END  =  false;
[System.NonSerialized] static public bool  PAUSE  =  false;
[System.NonSerialized] static public bool  noCONTROL  =  false;
[System.NonSerialized] static public bool  started  =  false;
[System.NonSerialized] static public bool  finished  =  false;
[System.NonSerialized] static public int  earnedCoins  =  0;
[System.NonSerialized] static public int  lives;
public carControl  carScript  = null;
/// <summary>
/// Elapsed run time in seconds, summed from Time.deltaTime; minutes and secondsDisp are its
/// formatted parts, read by OnGUI.
/// </summary>
private float  gameTime  =  0;
private int  minutes  =  0;
private float  seconds  =  0.0f;
private string  secondsDisp;
private string  timeDisplay;
public Transform  firstRP  = null;
/// <summary>
/// Payout set by finish; the end window adds it to earnedCoins for non-prop levels.
/// </summary>
private int  winnings  =  0;
/// <summary>
/// One rectangle shared by all four windows, set once in Start to the centred half-screen;
/// GUI.Window writes back any change to it.
/// </summary>
private Rect  windowRect;
    /// <summary>
    /// Window callback for GUI.Window; windowID picks the content: 0 intro, 1 pause, 2 end, 3
    /// failed, each opened by OnGUI when the matching flag is set.
    /// </summary>
    void DoMyWindow (int  windowID ) {
        if (windowID == 0) {
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (levelType == "free") {
                GUILayout.Label("Have fun", GUILayout.Width(Screen.width / 2.5f));
            }
            else {
                GUILayout.Label("Complete the obstacle course as quick as you can", GUILayout.Width(Screen.width / 2.5f));
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("GO", GUILayout.Width(Screen.width / 10), GUILayout.Height(Screen.height / 15))) {
                // Clearing START and setting started lets Update begin timing, and shows the reset
                // button.
                START = false;
                started = true;
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
        }
        else if (windowID == 1) {
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.Label("Game paused", GUILayout.Width(Screen.width / 2.5f));
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("GO", GUILayout.Width(Screen.width / 10), GUILayout.Height(Screen.height / 15))) {
                // Undoes the timeScale of 0 that Update sets on Escape; PAUSE going false lets the
                // clock run again.
                Time.timeScale = 1.0f;
                PAUSE = false;
            }
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("Quit", GUILayout.Width(Screen.width / 10), GUILayout.Height(Screen.height / 15))) {
                // In prop levels, quitting from pause is scored as a failed run, by checkpoint
                // progress.
                if (levelType == "prop") {
                    propScript.addScore(calcScore(true, gameTime));
                }
                DATA.levelToLoad = "mainMenu";
                Application.LoadLevel("levelload");
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
        }
        else if (windowID == 2) {
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (levelType == "prop") {
                GUILayout.Label("Finish", GUILayout.Width(Screen.width / 5));
            }
            else {
                // Medal thresholds are per-level arrays indexed by level - 1, so level is 1-based.
                // A time under gold shows gold, else under silver shows silver, else under bronze
                // shows bronze, else no medal. E.g. gold 30, silver 40, bronze 50 and gameTime 42
                // gives bronze. The same medal is drawn on both sides of the Finish label.
                if (!(gameTime >= DATA.gTimes[level - 1])) {
                    GUILayout.Label(medalG, GUILayout.Width(Screen.height / 25), GUILayout.Height(Screen.height / 25));
                }
                else {
                    if (!(gameTime >= DATA.sTimes[level - 1])) {
                        GUILayout.Label(medalS, GUILayout.Width(Screen.height / 25), GUILayout.Height(Screen.height / 25));
                    }
                    else {
                        if (!(gameTime >= DATA.bTimes[level - 1])) {
                            GUILayout.Label(medalB, GUILayout.Width(Screen.height / 25), GUILayout.Height(Screen.height / 25));
                        }
                    }
                }
                GUILayout.Label("Finish", GUILayout.Width(Screen.width / 5));
                if (!(gameTime >= DATA.gTimes[level - 1])) {
                    GUILayout.Label(medalG, GUILayout.Width(Screen.height / 25), GUILayout.Height(Screen.height / 25));
                }
                else {
                    if (!(gameTime >= DATA.sTimes[level - 1])) {
                        GUILayout.Label(medalS, GUILayout.Width(Screen.height / 25), GUILayout.Height(Screen.height / 25));
                    }
                    else {
                        if (!(gameTime >= DATA.bTimes[level - 1])) {
                            GUILayout.Label(medalB, GUILayout.Width(Screen.height / 25), GUILayout.Height(Screen.height / 25));
                        }
                    }
                }
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (levelType == "prop") {
                GUILayout.Label("Winnings: " + earnedCoins + "$", GUILayout.Width(Screen.width / 4));
            }
            else {
                // In prop levels finish sets winnings to earnedCoins, so only earnedCoins is shown
                // there; other levels show medal winnings plus coins picked up.
                GUILayout.Label("Winnings: " + (winnings + earnedCoins) + "$", GUILayout.Width(Screen.width / 4));
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (levelType != "prop") {
                if (GUILayout.Button("Quit", GUILayout.Width(Screen.width / 10), GUILayout.Height(Screen.height / 15))) {
                    DATA.levelToLoad = "mainMenu";
                    Application.LoadLevel("levelload");
                }
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
        }
        else if (windowID == 3) {
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.Label("Stage failed", GUILayout.Width(Screen.width / 2.5f));
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            if (levelType != "prop") {
                if (GUILayout.Button("Quit", GUILayout.Width(Screen.width / 10), GUILayout.Height(Screen.height / 15))) {
                    DATA.levelToLoad = "mainMenu";
                    Application.LoadLevel("levelload");
                }
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
        }
    }

     /// <summary>
     /// Coroutine: after waiting 2 seconds it submits a failed-run score, and only in prop levels.
     /// </summary>
     public IEnumerator  fail () {
        yield return new WaitForSeconds(2.0f);
        if (levelType == "prop") {
            propScript.addScore(calcScore(true, gameTime));
        }
    }

     /// <summary>
     /// Setting END stops the clock in Update and makes OnGUI show the end window; finished also
     /// stops the clock.
     /// </summary>
     public IEnumerator  finish () {
        END = true;
        finished = true;
        // A stored time of 0 counts as no record yet, so the first finish always saves; the whole
        // array is written back through PlayerPrefsX.
        if (gameTime < DATA.rTimes[level - 1] || DATA.rTimes[level - 1] == 0) {
            DATA.rTimes[level - 1] = gameTime;
            PlayerPrefsX.SetFloatArray ("rTimes", DATA.rTimes);
        }
        // Only levelType "" pays medal winnings: full pCoins for gold, half for silver, a third
        // for bronze (integer division), and past bronze a quarter shrunk by how far over the
        // bronze time. E.g. pCoins 300, bronze 50, gameTime 75: 300 / 4 = 75, then 75 / 1.5 = 50.
        if (levelType == "") {
            if (!(gameTime >= DATA.gTimes[level - 1])) {
                winnings = DATA.pCoins[level - 1];
            }
            else {
                if (!(gameTime >= DATA.sTimes[level - 1])) {
                    winnings = DATA.pCoins[level - 1] / 2;
                }
                else {
                    if (!(gameTime >= DATA.bTimes[level - 1])) {
                        winnings = DATA.pCoins[level - 1] / 3;
                    }
                    else {
                        winnings = (int)(DATA.pCoins[level - 1] / 4 / (gameTime / DATA.bTimes[level - 1]));
                    }
                }
            }
            // Adds pickups and winnings to the saved total, then mirrors the new total in
            // DATA.coins.
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + earnedCoins + winnings);
            DATA.coins = PlayerPrefs.GetInt("coins");
        }
        else {
            if (levelType == "prop") {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + earnedCoins);
                DATA.coins = PlayerPrefs.GetInt("coins");
                // Prop levels get no medal bonus; winnings just repeats the pickups for display.
                winnings = earnedCoins;
            }
        }
        if (levelType == "prop") {
            // Waits 2 seconds, then submits with failed false, so calcScore uses the time-based
            // formula.
            yield return new WaitForSeconds(2.0f);
            propScript.addScore(calcScore(false, gameTime));
        }
        else {
            // Random.Range(1, 11) returns 1 to 10, so only 9 and 10 pass, a 2 in 10 chance of an
            // interstitial. Random.Range(0, 100) > 50 (51 to 99, 49 of 100 values) picks which
            // service shows it.
            if (levelType == "" && Random.Range(1, 11) > 8) {
                if (Random.Range(0, 100) > 50) {
                    leadboltScript.showInterstitial();
                }
                else {
                    AppLovin.ShowInterstitial();
                }
            }
        }
    }
    /// <summary>
    /// Redrawn on every GUI event: timer box, hearts and reset button, then a window for each flag
    /// that is set, all sharing windowRect.
    /// </summary>
    public void  OnGUI () {
        GUI.skin = gameplaySkin;
        // Built from the values Update formats; free levels show dashes instead.
        timeDisplay = minutes + ":" + secondsDisp;
        GUI.Box(new Rect(Screen.width / 2 - Screen.width / 6, 0, Screen.width / 3, Screen.height / 16), gui_HUD1);
        GUILayout.BeginArea(new Rect(0, Screen.height / 80, Screen.width, Screen.height / 20));
        GUILayout.BeginHorizontal();
        GUILayout.Space(Screen.height / 30);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        if (levelType == "free") {
            GUILayout.Label("--:--", GUILayout.Width(Screen.width / 3));
        }
        else {
            GUILayout.Label(timeDisplay, GUILayout.Width(Screen.width / 3));
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        GUILayout.BeginArea(new Rect(Screen.width / 5 * 3, Screen.height / 200, Screen.width / 6, Screen.height / 15));
        GUILayout.BeginHorizontal();
        GUILayout.Space(Screen.height / 50);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        // One heart per life, only for 1 to 3 lives; any other count draws no hearts.
        if (lives == 1) {
            GUILayout.Label(gui_heart, GUILayout.Width(Screen.width / 30), GUILayout.Height(Screen.width / 30));
        }
        else {
            if (lives == 2) {
                GUILayout.Label(gui_heart, GUILayout.Width(Screen.width / 30), GUILayout.Height(Screen.width / 30));
                GUILayout.Label(gui_heart, GUILayout.Width(Screen.width / 30), GUILayout.Height(Screen.width / 30));
            }
            else {
                if (lives == 3) {
                    GUILayout.Label(gui_heart, GUILayout.Width(Screen.width / 30), GUILayout.Height(Screen.width / 30));
                    GUILayout.Label(gui_heart, GUILayout.Width(Screen.width / 30), GUILayout.Height(Screen.width / 30));
                    GUILayout.Label(gui_heart, GUILayout.Width(Screen.width / 30), GUILayout.Height(Screen.width / 30));
                }
            }
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        // The reset button shows only in normal play, with no window open and control not blocked.
        if (!(START || FAIL || PAUSE || noCONTROL || END)) {
            if (GUI.Button(new Rect(20, 20, (Screen.height / 10) + 5, Screen.height / 10), btn_reset)) {
                carScript.resetCar();
            }
        }
        if (START) {
            windowRect = GUI.Window (0, windowRect, DoMyWindow, "");
        }
        if (PAUSE) {
            windowRect = GUI.Window (1, windowRect, DoMyWindow, "");
        }
        if (END) {
            windowRect = GUI.Window (2, windowRect, DoMyWindow, "");
        }
        if (FAIL) {
            windowRect = GUI.Window (3, windowRect, DoMyWindow, "");
        }
    }
public AudioSource  audioPickup  = null;
public AudioSource  audioBoost  = null;
public AudioSource  audioMusic  = null;
    public void  Awake () {
    }

    /// <summary>
    /// PROP and DATA are found by name, so both objects must exist in the scene or GetComponent is
    /// called on null.
    /// </summary>
    public void  Start () {
        propScript = (Prop)GameObject.Find("PROP").GetComponent(typeof(Prop));
        leadboltScript = (leadboltAds)GameObject.Find("DATA").GetComponent(typeof(leadboltAds));
        if (levelType == "prop") {
            // Prop levels with a nonzero tournament ID use a fixed car prefab instead of the
            // player's chosen one.
            if (Prop.pTournamentID == 0) {
                Instantiate(Resources.Load(DATA.carToLoad), firstRP.position, firstRP.rotation);
            }
            else {
                Instantiate(Resources.Load("carSilverado"), firstRP.position, firstRP.rotation);
            }
        }
        else {
            Instantiate(Resources.Load(DATA.carToLoad), firstRP.position, firstRP.rotation);
        }
        noCONTROL = false;
        START = true;
        FAIL = false;
        END = false;
        PAUSE = false;
        started = false;
        finished = false;
        gameTime = 0;
        minutes = 0;
        secondsDisp = "00.0";
        lives = 3;
        earnedCoins = 0;
        // The car spawned above is found by its playerCar tag, so the loaded prefab must carry
        // that tag.
        carScript = (carControl)GameObject.FindGameObjectWithTag("playerCar").GetComponent(typeof(carControl));
        alignLeft.alignment = TextAnchor.MiddleLeft;
        alignLeft.normal.textColor = Color.white;
        // Font sizes scale with screen width using integer division; a 1280-wide screen gives
        // labels 1280 / 45 = 28 and buttons 1280 / 35 = 36.
        alignLeft.fontSize = Screen.width / 45;
        gameplaySkin.label.fontSize = Screen.width / 45;
        gameplaySkin.button.fontSize = Screen.width / 35;
        // Puts each window a quarter of the screen in from the left and top, and makes it half the
        // screen wide and tall.
        windowRect = new Rect(Screen.width / 4, Screen.height / 4, Screen.width / 2, Screen.height / 2);
        if (DATA.optMusic == 1) {
            audioMusic.volume = 0.4f;
            audioMusic.Play();
        }
    }
public leadboltAds  leadboltScript  = null;
private Prop  propScript  = null;
    public void  Update () {
        // Escape pauses only from normal play. It silences the engine and sets timeScale to 0,
        // which also zeroes Time.deltaTime, so gameTime stops.
        if (Input.GetKey(KeyCode.Escape)) {
            if (!START) {
                if (!FAIL) {
                    if (!PAUSE) {
                        if (!noCONTROL) {
                            if (!END) {
                                PAUSE = true;
                                carScript.engineAudio.volume = 0;
                                Time.timeScale = 0;
                            }
                        }
                    }
                }
            }
        }
        // The clock runs only after GO sets started and before finished, and never while a
        // window is open.
        if (!(PAUSE || END || START || FAIL || !started || finished)) {
            gameTime += Time.deltaTime;
            // The clock is rounded to tenths before splitting. E.g. gameTime 75.26 gives tenths
            // 753, minutes (int)(753 / 600) = 1 and seconds 75.3 % 60 = 15.3, shown as "1:15.3".
            float tenths = Mathf.Round(gameTime * 10);
            minutes = (int)(tenths / 600);
            seconds = tenths / 10 % 60;
            seconds = Mathf.Round(seconds * 10) / 10;
            secondsDisp = seconds.ToString();
            // Pads single-digit seconds with a leading 0 and whole seconds with ".0", so 5 becomes
            // "05.0".
            if (!(seconds >= 10)) {
                secondsDisp = "0" + secondsDisp;
            }
            if (seconds % 1 == 0) {
                secondsDisp = secondsDisp + ".0";
            }
        }
    }
    /// <summary>
    /// A failed run past the first reset point splits 2000 across rpCount - 1 checkpoints. It earns
    /// full shares for the checkpoints before lastResetPoint, plus one share that falls linearly to
    /// zero at t = 360 s. E.g. rpCount 5, lastResetPoint 3, t 90: share 500, 500 * 2 = 1000, plus
    /// 500 - 500 * 900 / 3600 = 375, total 1375. A failed run with lastResetPoint 0 scores 0.
    /// </summary>
    public int calcScore (bool failed, float t) {
        int score = 0;
        if (failed && carScript.lastResetPoint != 0) {
            int checkpointScore = 2000 / (carScript.rpCount - 1);
            score = checkpointScore * (carScript.lastResetPoint - 1);
            t *= 10;
            if (!(t >= 3600)) {
                score += (int)(checkpointScore - ((checkpointScore * t) / 3600));
            }
        }
        else {
            // A finished run scores 12000 minus its tenths of seconds, so 60 s gives 11400; 999 s
            // or more scores a flat 2001.
            if (!failed) {
                if (!(t < 999)) {
                    score = 2001;
                }
                else {
                    t *= 10;
                    score = (int)(12000 - t);
                }
            }
        }
        return score;
    }

	public void Main(){}
}
