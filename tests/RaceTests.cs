/*
 * Each test loads build index 4, the race map Play.Load selects, and drives it with commands and
 * frame counts through Program. It then reads the scene through Play's helpers, including private
 * fields read by reflection. Speed and Turn are two such fields on C_SceneGame. The tests check
 * the outcome after a given number of frames, so the cases depend on the frame loop's order and on
 * Time.timeScale stopping physics. Shared statics such as Info.mCurrentMap and
 * C_SceneGame.m_iMotorBikeSelected are reset by each Load call, not between the Run calls of one
 * test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;
using Xunit;
using Object = UnityEngine.Object;

public class RaceTests : Play
{
    static float Speed(C_SceneGame game) { return Field<float>(game, "m_fSpeedCurrent"); }

    static float Turn(C_SceneGame game) { return Field<float>(game, "m_fTurnCurrent"); }

    [Fact]
    public void TheChosenBikeAndRiderAreKeptAndTheOthersDestroyed()
    {
        Load(1, ("Coin", 40000));
        Run("Garage BtnBike 2", "Garage BuyBike");
        // Program.Load is called directly, not Play.Load, because Play.Load would reset
        // m_iMotorBikeSelected to 0 and lose the third bike just bought with 40,000 coins.
        Program.Load(4);
        C_SceneGame game = Find<C_SceneGame>();
        Assert.Equal("Bike 3", game.v_MotorBike.gameObject.name);
        // Only the chosen bike is left in the scene, and the rider is parented to it.
        Assert.Single(Object.FindObjectsOfType(typeof(V_MotorBike)));
        Assert.Same(game.v_MotorBike.transform, game.v_Rider.transform.parent);
        Assert.Equal(170, Field<float>(game.v_MotorBike, "m_fMaximumSpeed"));
        Assert.Equal(22.5f, Field<float>(game, "m_fSpeedMaximum"));
    }

    [Fact]
    public void SpeedEasesWithinItsBoundsAndBrakingSlowsTheBike()
    {
        Load(4);
        C_SceneGame game = Find<C_SceneGame>();
        Rigidbody body = game.v_MotorBike.m_Rigidbody;
        Assert.Equal(1, Speed(game));
        // The speed starts at 1, and holding speed-up for 600 frames levels it at 12.5 rather than
        // growing further.
        Run("C_SceneGame MotorBike_MoveSpeedUp", "frames 600");
        Assert.Equal(12.5f, Speed(game));
        body.velocity = new Vector3(0, 0, 50);
        // With the body pushed to 50, nine braking frames bring it to about 42 and ease the speed
        // from 12.5 to about 12.3.
        Run("C_SceneGame MotorBike_MoveSpeedDown", "frames 9");
        Assert.True(game.v_MotorBike.m_bBraking);
        Assert.InRange(body.velocity.z, 41.9f, 42.1f);
        Assert.InRange(Speed(game), 12.2f, 12.4f);
        body.velocity = new Vector3(0, 0, 500);
        // Releasing the brake lets a velocity of 500 fall back to about 80 within 600 frames, and
        // the speed returns to 1.
        Run("C_SceneGame MotorBike_MoveSpeedNormal", "frames 600");
        Assert.False(game.v_MotorBike.m_bBraking);
        Assert.InRange(body.velocity.z, 79, 81);
        Assert.Equal(1, Speed(game));
    }

    [Fact]
    public void TiltSteersOutsideItsDeadZoneAndTheButtonsAfterTheSwitch()
    {
        Load(4);
        C_SceneGame game = Find<C_SceneGame>();
        // A tilt of 0.09 falls inside the dead zone and gives no turn, while 0.5 turns right and
        // moves the bike to positive x.
        Run("tilt 0.09", "frames 10");
        Assert.Equal(0, Turn(game));
        Run("tilt 0.5", "frames 10");
        Assert.True(Turn(game) > 0);
        Assert.True(game.v_MotorBike.transform.position.x > 0);
        Run("tilt -0.5", "frames 30");
        Assert.True(Turn(game) < 0);
        // After the switch to arrow buttons, the tilt panel is hidden and the buttons steer.
        // Releasing them returns the turn to exactly 0 within 100 frames.
        Run("C_SceneGame ChangeControlButton", "C_SceneGame MotorBike_TurnRight", "frames 60");
        Assert.True(Shown("Arrow controls"));
        Assert.False(Shown("Tilt controls"));
        Assert.True(Turn(game) > 0);
        Run("C_SceneGame MotorBike_TurnNormal", "frames 100");
        Assert.Equal(0, Turn(game));
    }

    [Fact]
    public void AJumpRisesToItsMaximumAndEasesBackAfterTheRelease()
    {
        Load(4);
        Rigidbody body = Find<V_MotorBike>().m_Rigidbody;
        // A held jump moves the centre of mass to z = -2.5 and holds it there. After the release,
        // 49 frames bring it to -2.0, and 300 more bring it to 0.
        Run("C_SceneGame MotorBike_Jump", "frames 300");
        Assert.Equal(-2.5f, body.centerOfMass.z);
        Run("C_SceneGame MotorBike_JumpNormal", "frames 49");
        Assert.InRange(body.centerOfMass.z, -2.01f, -1.99f);
        Run("frames 300");
        Assert.Equal(0, body.centerOfMass.z);
    }

    [Fact]
    public void TheCameraSwitchesBetweenTheFaceCameraAndAutoCam()
    {
        Load(4);
        V_MotorBike bike = Find<V_MotorBike>();
        // The first click hides the face camera and points AutoCam at the bike. The second click
        // hides AutoCam and leaves the face camera under its mount.
        Run("C_SceneGame ButtonChangeCamera_OnClick");
        Assert.False(Shown("Face camera"));
        Assert.Same(bike.transform, Find<AutoCam>().m_Target);
        Run("C_SceneGame ButtonChangeCamera_OnClick");
        Assert.False(Shown("Auto camera"));
        Assert.Equal("Camera mount", Get("Face camera").transform.parent.gameObject.name);
    }

    [Fact]
    public void TheScoreCountsUpToThePoints()
    {
        Load(4);
        Find<V_MotorBike>().m_Point = 100;
        // The shown score climbs toward m_Point over several frames, reaching 20 of 100 after ten.
        // When the points drop to 51, the score drops to 51 within one frame rather than counting
        // down.
        Run("frames 10");
        Assert.Equal("20", Text("Point"));
        Run("frames 50");
        Assert.Equal("100", Text("Point"));
        Find<V_MotorBike>().m_Point = 51;
        Run("frames 1");
        Assert.Equal("51", Text("Point"));
    }

    [Fact]
    public void PauseStopsTheRaceAndTheTimerUntilResumed()
    {
        Load(4);
        Run("frames 49");
        Assert.Equal("1.0", Text("Time"));
        // SceneManager.Frame moves non-kinematic bodies only while Time.timeScale is above zero.
        // The unchanged z and timer over 50 paused frames check that the pause stops both.
        Run("V_SceneGame ButtonPause_OnClick");
        float z = Find<V_MotorBike>().transform.position.z;
        Run("frames 50");
        Assert.True(Shown("Pause panel"));
        Assert.Equal("1.0", Text("Time"));
        Assert.Equal(z, Find<V_MotorBike>().transform.position.z);
        Run("V_SceneGame ButtonPause_OnClick", "frames 49");
        Assert.False(Shown("Pause panel"));
        Assert.Equal("2.0", Text("Time"));
    }

    [Fact]
    public void RestartReloadsTheMapAndHomeGoesToTheMenu()
    {
        Load(4);
        Info.mCurrentMap = 5;
        // Restart reloads the build index held in Info.mCurrentMap, here 5, and restores a time
        // scale of 1 after the pause. Passing 0 instead goes to the menu at index 0.
        string output = Output("V_SceneGame ButtonPause_OnClick", "V_SceneGame RestartAndGoHome 1");
        Assert.Equal(5, SceneManager.buildIndex);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("Ad: banner unused destroyed", output);
        Run("V_SceneGame RestartAndGoHome 0");
        Assert.Equal(0, SceneManager.buildIndex);
    }

    [Fact]
    public void LeavingAPlaneMovesTheRearmostAheadAndFillsItWithTraffic()
    {
        Load(4);
        GameObject[] planes = Field<GameObject[]>(Find<V_MotorBike>(), "mPlaneArray");
        GameObject rearmost = planes[0];
        // The planes array is a ring: leaving a plane moves planes[0] to the last slot at z = 600.
        // Traffic for that plane is spawned within a few units of it.
        Run("frames 50", "V_MotorBike OnTriggerExit Plane");
        Assert.Same(rearmost, planes[3]);
        Assert.Equal(600, rearmost.transform.position.z);
        Object[] cars = Object.FindObjectsOfType(typeof(carDriving));
        Assert.NotEmpty(cars);
        Assert.All(cars, car => Assert.InRange(((carDriving)car).transform.position.z, 597, 604));
    }

    [Fact]
    public void APointTriggerAdds100PointsAndAPopupAndOtherTagsNothing()
    {
        Load(4);
        // A getPoint trigger adds 100 points and a "+100" popup. The following safe trigger leaves
        // the total at 100, and the popup is gone within 50 frames.
        Run("V_MotorBike OnTriggerExit getPoint", "V_MotorBike OnTriggerExit safe");
        Assert.Equal(100, Find<V_MotorBike>().m_Point);
        Assert.Equal("+100", Text("Point popup"));
        Run("frames 50");
        Assert.False(Shown("Point popup"));
    }

    [Fact]
    public void TrafficDrivesInItsLaneStopsInASafeZoneDropsOutOfRangeAndStopsAtTheEnd()
    {
        Load(4);
        Run("frames 50", "V_MotorBike OnTriggerExit Plane");
        carDriving[] cars = Object.FindObjectsOfType(typeof(carDriving)).Cast<carDriving>().ToArray();
        float[] z = cars.Select(car => car.transform.position.z).ToArray();
        Run("frames 10");
        // A car whose way is true moves toward +z, and the others move toward -z.
        for (int i = 0; i < cars.Length; i++) Assert.Equal(cars[i].way, cars[i].transform.position.z > z[i]);
        carDriving first = cars[0];
        // Inside a safe zone a car holds still with its first child shown; leaving the zone
        // restarts it and hides that child.
        Run("carDriving OnTriggerEnter safe");
        float stopped = first.transform.position.z;
        Run("frames 10");
        Assert.Equal(stopped, first.transform.position.z);
        Assert.True(first.transform.GetChild(0).gameObject.activeSelf);
        Run("carDriving OnTriggerExit safe", "frames 20");
        Assert.NotEqual(stopped, first.transform.position.z);
        Assert.False(first.transform.GetChild(0).gameObject.activeSelf);
        float bike = Find<V_MotorBike>().transform.position.z;
        // A car 30 units behind the bike is deactivated within a frame, while one 30 ahead keeps
        // running until the game ends. After that, the car disables itself and stops moving.
        first.transform.position = new Vector3(0, 0, bike - 30);
        Run("frames 1");
        Assert.False(first.gameObject.activeSelf);
        first.transform.position = new Vector3(0, 0, bike + 30);
        first.gameObject.SetActive(true);
        Find<C_SceneGame>().m_bEndGame = true;
        Run("frames 1");
        float end = first.transform.position.z;
        Run("frames 10");
        Assert.False(first.enabled);
        Assert.Equal(end, first.transform.position.z);
    }

    [Fact]
    public void ACrashEndsTheRunAndTheTallyPaysSavesAndShowsTheInterstitial()
    {
        Load(4, ("Coin", 1000));
        PlayerPrefs.SetFloat("BestScore", 1);
        V_MotorBike bike = Find<V_MotorBike>();
        bike.m_Rigidbody.position = new Vector3(0, 0, 3550);
        bike.m_Point = 100;
        // The bike is placed near the end of the course with 100 points. A second collision leaves
        // the crash velocity unchanged, so the crash is handled once.
        Run("frames 60", "V_MotorBike OnCollisionEnter");
        Vector3 push = bike.m_Rigidbody.velocity;
        Run("V_MotorBike OnCollisionEnter");
        Assert.Equal(push, bike.m_Rigidbody.velocity);
        string time = Text("Time");
        string output = Output("frames 400");
        Assert.Equal(time, Text("Time"));
        Assert.Equal("3.6", Text("Road"));
        Assert.Equal("100", Text("Points"));
        // The tally adds 460 to the 1,000 coins, saves the total, and raises the best score from 1
        // to the 3.6 of road covered.
        Assert.Equal("1,460", Text("Coin"));
        Assert.Equal(1460, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(3.6f, PlayerPrefs.GetFloat("BestScore"));
        Assert.True(Shown("Fail buttons"));
        Assert.Contains("Ad: banner unused destroyed", output);
        Assert.Contains("Ad: interstitial unused shown", output);
        // A restarted run that crashes at once earns nothing and does not lower the saved best
        // score.
        Run("V_SceneGame RestartAndGoHome 1", "V_MotorBike OnCollisionEnter", "frames 400");
        Assert.Equal(1460, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(3.6f, PlayerPrefs.GetFloat("BestScore"));
    }
}
