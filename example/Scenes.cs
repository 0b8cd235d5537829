// The engine's part: each build scene made in code, as Unity's scene loading would make it, its
// objects named as the screen would label them. Art and sound are blank placeholders.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
    public static void Register()
    {
        // In order: menu, garage, map choice, loading, the race on maps 1, 2 and 3, then the ads
        // demo; each lambda fixes its race's map number, which RaceScene writes into the Level
        // label.
        SceneManager.builders = new Action[] { MenuScene, GarageScene, ChooseMapScene, LoadingScene, () => RaceScene(1), () => RaceScene(2), () => RaceScene(3), AdsDemoScene };
    }

    // Adds a component and sets its fields by name, as a scene's serialized values do.
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        // AddComponent comes first, and the stub's Awaken runs the new component's Awake at once
        // unless SceneManager.building is set, the object is destroyed, or it is not active in the
        // hierarchy; the fields below are only set after that.
        T component = go.AddComponent<T>();
        // fields holds name, value pairs: item 0 names a field and item 1 is its value, and so on.
        // The lookup finds public and private instance fields declared on T, but not private ones
        // declared on a base class. A name that is not found makes GetField return null, and
        // SetValue then throws; a value of the wrong type also makes SetValue throw.
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // worldPositionStays false leaves the local position at zero, so a child sits exactly on
        // its parent's place; a null parent leaves a root object.
        go.transform.SetParent(parent?.transform, false);
        // SetActive runs last so the Awaken it calls sees the final parent; an inactive object,
        // and every child under it, is left out of FindObjectsOfType and so out of
        // Program.Display.
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, string text, GameObject parent = null, bool active = true)
    {
        return Add<Text>(Obj(name, parent, active), "text", text);
    }

    static Button Btn(string name, GameObject parent = null)
    {
        GameObject go = Obj(name, parent);
        // The Image goes on before the Button, so callers reach the button's sprite through
        // GetComponent<Image>, as the control switch and the pause button do.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static GameObject WithSound(string name)
    {
        GameObject go = Obj(name);
        // The AudioSource sits on the same object as the script that the caller adds next.
        go.AddComponent<AudioSource>();
        return go;
    }

    static void MenuScene()
    {
        // About board and the loading panel start inactive, so the screen lists neither until
        // something activates them; the sprite names are what Display prints for the volume
        // button's image.
        Add<Menu>(WithSound("Menu"), "mBtnVolume", Btn("Volume"), "mOn", new Sprite { name = "sound on" }, "mOff", new Sprite { name = "sound off" }, "mButtonClickSound", new AudioClip(),
            "AboutBoard", Label("About board", "A motorbike traffic-racing game.", null, false).gameObject, "loadingPanel", Label("Loading panel", "Loading...", null, false).gameObject);
    }

    static void GarageScene()
    {
        GameObject[] bikes = new GameObject[5];
        Button[] bikeButtons = new Button[5];
        for (int i = 0; i < 5; i++)
        {
            // Bikes stand 10 apart along x, Bike 1 at x 0 and Bike 5 at x 40; bike i and button i
            // share index i in mArrayBike and mArrayButton.
            bikes[i] = Obj("Bike " + (i + 1));
            bikes[i].transform.position = new Vector3(i * 10, 0, 0);
            bikeButtons[i] = Btn("Bike " + (i + 1) + " button");
        }
        // The board with the three stat bars slides in from the right as the bike image slides left.
        GameObject board = Obj("Upgrade board");
        // The start place (800, 0) is the third of the four board places handed to Garage below.
        board.transform.localPosition = new Vector2(800, 0);
        string[] stats = { "Power", "Control", "Acceleration" };
        Image[] bars = new Image[3];
        Text[] values = new Text[3];
        Button[] upgrades = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            // Index 0 is Power, 1 Control and 2 Acceleration in each of the bar, value and upgrade
            // arrays; the value labels start empty.
            bars[i] = Obj(stats[i] + " bar", board).AddComponent<Image>();
            values[i] = Label(stats[i], "", board);
            upgrades[i] = Btn("Upgrade " + stats[i], board);
        }
        // The unlock board is the parent of the Buy button and the price label, so both are shown
        // and hidden with it.
        GameObject unlock = Obj("Unlock board");
        Add<Garage>(WithSound("Garage"), "mArrayBike", bikes, "mArrayButton", bikeButtons,
            "mArrayTransformUpgarageBoard", new[] { new Vector2(0, 0), new Vector2(-300, 0), new Vector2(800, 0), new Vector2(300, 0) },
            "mPower", bars, "mbtnArrayButtonUpgrage", upgrades, "mTextArrayPower", values, "mCamera", Obj("Camera"), "mImgBike", Obj("Bike image"),
            "mUpgarageBoard", board, "mUnlockBoard", unlock, "btnUpgarage", Btn("Upgrade"), "btnPlay", Btn("Play"), "btnBuyBike", Btn("Buy", unlock),
            "mTextCoin", Label("Coin", "0"), "mTextPrice", Label("Price", "", unlock), "mSoundEffectButton", new AudioClip());
    }

    static void ChooseMapScene()
    {
        GameObject[] covers = new GameObject[2];
        // Only maps 2 and 3 get a cover; cover i shows the price at index i + 1 of
        // Info.mArrayMapPrice, formatted by "n0" with group separators and no decimals.
        for (int i = 0; i < 2; i++) covers[i] = Label("Map " + (i + 2) + " cover", "locked, " + Info.mArrayMapPrice[i + 1].ToString("n0")).gameObject;
        Add<ChooseMap>(WithSound("Map choice"), "m_myCoin", Label("Coin", "0"), "m_ArrayUnlockMap", covers, "m_Selector", Obj("Selector"),
            "m_ArrayMapPosition", new[] { new Vector2(-400, 0), new Vector2(0, 0), new Vector2(400, 0) }, "m_AudioClipClickSound", new AudioClip());
    }

    static void LoadingScene()
    {
        Add<Loading>(Obj("Loading"), "mTxtPercent", Label("Percent", "0"), "mImgProcess", Obj("Fill").AddComponent<Image>());
    }

    // The three maps share one layout.
    static void RaceScene(int map)
    {
        // The road: four planes 200 apart, rearmost first, the bike starting on the second; each
        // plane has its own inactive traffic under a holder, the last two of six being trucks.
        GameObject[] planes = new GameObject[4];
        for (int p = 0; p < 4; p++)
        {
            planes[p] = Obj("Plane " + (p + 1));
            planes[p].tag = "Plane";
            // Plane p sits at z = p * 200 - 200, so planes 1 to 4 lie at -200, 0, 200 and 400.
            planes[p].transform.position = new Vector3(0, 0, p * 200 - 200);
            // The holder is a root object, not a child of its plane, so moving a plane leaves the
            // cars where they are; the holder stays active while each car under it starts
            // inactive.
            GameObject holder = Obj("Traffic " + (p + 1));
            GameObject[] cars = new GameObject[6];
            for (int c = 0; c < 6; c++)
            {
                // Cars 0 to 3 are named Car and 4 and 5 Truck, matching isTruck; each car's two
                // light labels are active children, so they show whenever their car does.
                cars[c] = Label(c < 4 ? "Car" : "Truck", "on the road", holder, false).gameObject;
                Add<carDriving>(cars[c], "mBackLed", Label("Back light", "on", cars[c]).gameObject, "mFontLed", Label("Front light", "on", cars[c]).gameObject, "isTruck", c >= 4);
            }
            // Each plane's GenerateCar gets only the six cars under its own holder.
            Add<GenerateCar>(planes[p], "mCarArray", cars);
        }
        V_MotorBike[] bikes = new V_MotorBike[5];
        RuntimeAnimatorController[] animators = new RuntimeAnimatorController[5];
        AudioClip[] engines = new AudioClip[5];
        // Animator controller i and engine clip i go with bike i.
        for (int i = 0; i < 5; i++)
        {
            animators[i] = new RuntimeAnimatorController();
            engines[i] = new AudioClip();
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject bike = WithSound("Bike " + (i + 1));
            // The bike is made inactive before V_MotorBike is added, so its Awake waits until the
            // bike is activated, by which time its fields are set.
            bike.SetActive(false);
            GameObject front = Obj("Front wheel", bike), rear = Obj("Rear wheel", bike);
            // Both wheel colliders sit on child objects, with their meshes one level below; Boom
            // and Fire start inactive, and all five bikes share the same planes array.
            bikes[i] = Add<V_MotorBike>(bike, "m_Rigidbody", bike.AddComponent<Rigidbody>(), "m_trfCameraFace", Obj("Camera mount", bike).transform,
                "m_wcdWheelFront", front.AddComponent<WheelCollider>(), "m_wcdWheelRear", rear.AddComponent<WheelCollider>(),
                "m_trfWheelFront", Obj("Front wheel mesh", front).transform, "m_trfWheelRear", Obj("Rear wheel mesh", rear).transform,
                "m_trfHead", Obj("Head", bike).transform, "mPlaneArray", planes, "mBoom", Obj("Boom", bike, false).AddComponent<ParticleSystem>(),
                "mFire", Obj("Fire", bike, false).AddComponent<ParticleSystem>(), "mBikeSound", engines, "mExplosionEffect", new AudioClip());
        }
        // One rider serves all five bikes; C_SceneGame gets it as a one-element array.
        GameObject rider = Obj("Rider");
        GameObject sky = Obj("Sky");
        sky.transform.position = new Vector3(0, 50, 210);
        // The point popup is copied from a template that the screen does not show.
        GameObject popup = Label("Point popup", "+100", Obj("Templates", null, false)).gameObject;
        // The control switch starts in tilt mode, showing the way to the arrows.
        Sprite arrows = new Sprite { name = "arrows" };
        // The switch's sprite is the very instance passed as sArrow below, so the image and that
        // field start equal.
        Button switcher = Btn("Control switch");
        switcher.GetComponent<Image>().sprite = arrows;
        Add<C_SceneGame>(Obj("Game"), "m_AutoCam", Obj("Auto camera").AddComponent<AutoCam>(), "m_CameraFace", Obj("Face camera").AddComponent<Camera>(),
            "v_Riders", new[] { Add<V_Rider>(rider, "m_Animator", rider.AddComponent<Animator>()) }, "v_MotorBikes", bikes,
            "m_RuntimeAnimatorControllers", animators, "skyTransform", sky.transform, "txtPoint", Label("Point", "0"), "mtxtShowPoint", popup,
            "mControlOne", Label("Arrow controls", "left, right, speed up, brake, jump", null, false).gameObject,
            "mControlTwo", Label("Tilt controls", "tilt, speed up, brake, jump").gameObject,
            "mButtonChangeControl", switcher, "sArrow", arrows, "sAcceleration", new Sprite { name = "tilt" });
        // Pause sprite 0 shows while paused, 1 while racing.
        Sprite[] pause = { new Sprite { name = "resume" }, new Sprite { name = "pause" } };
        Image pauseImage = Btn("Pause").GetComponent<Image>();
        // The pause image starts on sprite 1, the racing one.
        pauseImage.sprite = pause[1];
        GameObject panel = Label("Fail panel", "Crashed!", null, false).gameObject;
        // Mission failed is an inactive child of the inactive fail panel, so the coin, points and
        // road labels under it show only once both are active; Best score and the fail buttons
        // also need their own activation.
        GameObject failed = Label("Mission failed", "Mission failed", panel, false).gameObject;
        Add<V_SceneGame>(WithSound("HUD"), "m_Bikes", bikes, "mTxTCoin", Label("Coin", "0", failed), "mTxtCup", Label("Points", "0", failed),
            "mTxTRoad", Label("Road", "0", failed), "mTxTBestScore", Label("Best score", "", failed, false), "mAdmob", Obj("Ads").AddComponent<Admob>(),
            "m_imgPause", pauseImage, "m_sprPause", pause, "m_goPause", Label("Pause panel", "Paused", null, false).gameObject,
            "m_txtLevelInfo", Label("Level", "Map " + map), "m_txtTime", Label("Time", "0.0"), "mPanel", panel, "m_goMissionFailed", failed,
            "m_txtKPH", Label("Speed", "0.0 kph"), "m_txtDistance", Label("Distance", "0.0"),
            "m_ButtonFail", Label("Fail buttons", "home, restart", failed, false).gameObject, "mButtonSound", new AudioClip(), "twoklaxon", new AudioClip(), "klaxon", new AudioClip());
    }

    static void AdsDemoScene()
    {
        Obj("Ads demo").AddComponent<GoogleMobileAdsDemoScript>();
    }
}
