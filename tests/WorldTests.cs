/*
 * Tests world objects that run on the frame loop: a boat on a two-waypoint circuit, a bonfire that
 * removes itself after a time, Destroyer, and the camera rig's cull distances and pitch limits.
 * Each test builds objects with Program.Make and activates them. It then advances time with
 * Loop.Step for one frame or with Loop.Run for a span of seconds, and asserts.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Xunit;

public class WorldTests : SceneTest
{
    [Fact]
    public void TheBoatSailsFromWaypointToWaypoint()
    {
        GameObject circuit = Program.Make("Circuit", null, typeof(WaypointCircuit));
        // The circuit is tagged WayCircle; nothing here links it to the boat in any other way.
        circuit.tag = "WayCircle";
        circuit.GetComponent<WaypointCircuit>().waypoints = new[] { new Vector3(0, 0, 10), new Vector3(10, 0, 10) }
            .Select(at => { Transform point = Program.Make("Waypoint", circuit).transform; point.position = at; return point; }).ToArray();
        GameObject boatObject = Program.Make("Boat", null, typeof(WaypointProgressTracker), typeof(BoatController));
        circuit.SetActive(true);
        boatObject.SetActive(true);
        var boat = boatObject.GetComponent<BoatController>();
        Loop.Step();

        // The first call sets targetLevel to 1, and a second call sets it back to 0.
        boat.StartMove();
        Assert.Equal(1, boat.targetLevel);
        Loop.Run(0.5f);
        // After 0.5 s the boat is at z 5, halfway to the first waypoint at z 10, to three
        // decimals.
        Assert.Equal(5, boat.transform.position.z, 3);
        Loop.Run(0.5f);
        // After one second the tracker's target has moved on to the second waypoint.
        Assert.Equal(new Vector3(10, 0, 10), boatObject.GetComponent<WaypointProgressTracker>().target.position);
        Loop.Run(1);
        // One more second turns the boat past 45 degrees of yaw and moves it more than 3 along x,
        // toward (10, 0, 10).
        Assert.True(boat.transform.eulerAngles.y > 45 && boat.transform.position.x > 3);

        boat.StartMove();
        Assert.Equal(0, boat.targetLevel);
        // Calling StartMove again also sends the tracker back to the first waypoint.
        Assert.Equal(new Vector3(0, 0, 10), boatObject.GetComponent<WaypointProgressTracker>().target.position);
    }

    [Fact]
    public void ABonfireBurnsOutAfterNinetySeconds()
    {
        Program.Make("Bonfire", null, typeof(BonfireController)).SetActive(true);
        // The 89.9 s and 0.2 s runs straddle the 90 s mark.
        Loop.Run(89.9f);
        Assert.NotNull(GameObject.Find("Bonfire"));
        Loop.Run(0.2f);
        Assert.Null(GameObject.Find("Bonfire"));
    }

    [Fact]
    public void DestrRemovesItsObject()
    {
        GameObject gameObject = Program.Make("PopUp", null, typeof(Destroyer));
        gameObject.SetActive(true);
        // No frame is stepped, so Destr removes the object at once.
        gameObject.GetComponent<Destroyer>().Destr();
        Assert.Null(GameObject.Find("PopUp"));
    }

    [Theory]
    [InlineData(0, 30, 110, 200)]
    [InlineData(1, 50, 170, 400)]
    [InlineData(-1, 70, 250, 800)]
    public void VideoQualitySetsTheCullDistances(int videoQ, float near, float middle, float far)
    {
        // The -1 row saves nothing, so its 70, 250 and 800 are the distances used when no VideoQ
        // is saved.
        if (videoQ >= 0)
            PlayerPrefs.SetInt("VideoQ", videoQ);
        GameObject clouds = Program.Make("Clouds", null);
        clouds.tag = "Clouds";
        clouds.SetActive(true);
        GameObject rig = Program.Make("CameraRig", null, typeof(CameraCulling));
        Program.Make("Camera", rig, typeof(Camera));
        rig.SetActive(true);
        Loop.Step();

        // Skip(9).Take(3) reads entries 9, 10 and 11 of layerCullDistances; VideoQ 1 gives 50, 170
        // and 400.
        Assert.Equal(new[] { near, middle, far }, rig.transform.GetChild(0).GetComponent<Camera>().layerCullDistances.Skip(9).Take(3));
        // The clouds are hidden only for VideoQ 0; the default and VideoQ 1 keep them active.
        Assert.Equal(videoQ != 0, clouds.activeSelf);
    }

    [Fact]
    public void ThePitchStopsAtFiftyDownAndThreeHundredUp()
    {
        GameObject rig = Program.Make("CameraRig", null, typeof(CameraCulling));
        Program.Make("Camera", rig, typeof(Camera));
        rig.SetActive(true);

        CrossPlatformInputManager.SetAxis("Mouse Y", -1);
        Loop.Run(1.2f);
        Assert.Equal(50, rig.transform.localEulerAngles.x, 2);
        CrossPlatformInputManager.SetAxis("Mouse Y", 1);
        Loop.Run(3);
        // Unity reports -60 degrees of pitch as a localEulerAngles x of 300.
        Assert.Equal(300, rig.transform.localEulerAngles.x, 2);
        // The input axis is shared state that the SceneTest constructor does not reset, so it is
        // set back to zero here.
        CrossPlatformInputManager.SetAxis("Mouse Y", 0);
    }
}
