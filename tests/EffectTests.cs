/*
 * Tests the effect scripts in the CFX_Demo scene: each test gets a freshly built scene from the
 * constructor, advances time with Program.Run or Engine.Frame, and checks positions, angles,
 * activity and destruction against values worked out from the scene's settings.
 */
using System;
using UnityEngine;
using Xunit;

public class EffectTests : HostTest
{
    public EffectTests()
    {
        // The flag is static and the orbit test clears it, so it is set again before every scene
        // is built.
        CFX_Demo_RotateCamera.rotating = true;
        Program.Start("CFX_Demo");
    }

    static Transform Find(string name) => GameObject.Find(name).transform;

    /// <summary>Each angle within 0.1 degree, whatever the turn.</summary>
    static void AssertAngles(float x, float y, float z, Vector3 actual)
    {
        foreach (var (expected, angle) in new[] { (x, actual.x), (y, actual.y), (z, actual.z) })
            Assert.InRange(((angle - expected) % 360 + 540) % 360 - 180, -0.1, 0.1);
    }

    [Fact]
    public void AutoDestructDestroysOrDeactivatesOnceParticlesAreDoneAndChecksAfreshWhenEnabled()
    {
        var burst = GameObject.Find("burst");
        var loop = GameObject.Find("loop");
        // burst has duration 1 and startLifetime 1, so the test expects it alive at 1.9 s and gone
        // by 3.3 s.
        Program.Run(1.9f);
        Assert.True(burst);
        Program.Run(1.4f);
        Assert.False(burst);
        Assert.True(loop.activeSelf);
        Program.Run(0.8f);
        Assert.False(loop.activeSelf);
        // Reactivating calls OnEnable again, which gives the particle system a new start time, so
        // the countdown begins anew.
        loop.SetActive(true);
        Program.Run(3.3f);
        Assert.True(loop.activeSelf);
        Program.Run(0.8f);
        Assert.False(loop.activeSelf);
    }

    [Fact]
    public void AutoRotateSpinsInSelfOrWorldSpace()
    {
        var spinner = GameObject.Find("spinner").GetComponent<CFX_AutoRotate>();
        spinner.transform.eulerAngles = new Vector3(0, 90, 0);
        Program.Run(0.5f);
        AssertAngles(0, 90, 45, spinner.transform.eulerAngles);
        spinner.space = Space.World;
        spinner.transform.eulerAngles = new Vector3(0, 90, 0);
        Program.Run(0.5f);
        AssertAngles(315, 90, 0, spinner.transform.eulerAngles);
    }

    [Fact]
    public void LoopedEffectStopsMovingAfterItsDuration()
    {
        var loop = Find("loop");
        Program.Run(2.6f);
        var stopped = loop.position;
        Assert.Equal(2.5, stopped.z, 0.02);
        Assert.False(loop.GetComponent<CFX_Demo_Translate>().enabled);
        Program.Run(0.3f);
        Assert.Equal(stopped, loop.position);
    }

    [Fact]
    public void RandomDirTurnsBetweenMinAndMax()
    {
        var randomDir = GameObject.Find("spark").GetComponent<CFX_Demo_RandomDir>();
        randomDir.min = new Vector3(10, 20, 30);
        randomDir.max = new Vector3(20, 40, 60);
        Engine.Frame();
        var angles = randomDir.transform.eulerAngles;
        Assert.InRange(angles.x, 9.9f, 20.1f);
        Assert.InRange(angles.y, 19.9f, 40.1f);
        Assert.InRange(angles.z, 29.9f, 60.1f);
    }

    [Fact]
    public void RandomDirectionTranslateMovesAlongItsDirectionWithOrWithoutGravity()
    {
        var spark = Find("spark");
        var start = spark.position;
        Program.Run(1);
        // Physics.gravity has y -9.81, so after one second with gravity the spark is expected 9.81
        // lower and at most about 1 unit away sideways.
        Assert.Equal(start.y - 9.81, spark.position.y, 0.01);
        Assert.InRange(new Vector3(spark.position.x - start.x, 0, spark.position.z - start.z).magnitude, 1e-6f, 1.01f);
        spark.GetComponent<CFX_Demo_RandomDirectionTranslate>().gravity = false;
        var y = spark.position.y;
        Program.Run(1);
        Assert.Equal(y, spark.position.y, 0.001);
    }

    [Fact]
    public void CameraOrbitsTheCentreUnlessPaused()
    {
        var camera = Find("Main Camera");
        Program.Run(3);
        // Starting at (0, 0, -10), a quarter turn round the centre over 3 s puts the camera at
        // (-10, 0, 0) with yaw 90.
        Assert.Equal(-10, camera.position.x, 0.01);
        Assert.Equal(0, camera.position.z, 0.01);
        AssertAngles(0, 90, 0, camera.eulerAngles);
        CFX_Demo_RotateCamera.rotating = false;
        var paused = camera.position;
        Program.Run(1);
        Assert.Equal(paused, camera.position);
    }

    [Fact]
    public void TranslateMovesAlongItsAxisAfterARandomRotation()
    {
        var loop = Find("loop");
        loop.GetComponent<CFX_Demo_Translate>().rotation = Vector3.up;
        Program.Run(1);
        // Euler(0, θ, 0) turns forward (0, 0, 1) into (sin θ, 0, cos θ), so one unit along local
        // forward from (-3, 3, 0) gives the expected x and z.
        var turn = loop.eulerAngles.y * Math.PI / 180;
        AssertAngles(0, loop.eulerAngles.y, 0, loop.eulerAngles);
        Assert.Equal(-3 + Math.Sin(turn), loop.position.x, 0.01);
        Assert.Equal(Math.Cos(turn), loop.position.z, 0.01);
        Assert.Equal(3, loop.position.y, 0.001);
    }
}
