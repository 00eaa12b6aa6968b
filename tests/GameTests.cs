/*
 * Plays the game through Program's Begin and Type and checks the resulting scene, sounds and
 * panels through the stub engine. The constructor rebuilds the scene for each test and then
 * captures console output, in which each sound shows as a line. Most tests type start first, and
 * Shoot fires one shell from Tank1 into Tank2.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

// The engine's state is static: all tests stay in one class, which runs one test at a time.
public class GameTests
{
    readonly StringWriter output = new();

    public GameTests()
    {
        Begin();
        // Captured only after Begin, so sounds from the setup frame are not in the output.
        Console.SetOut(output);
    }

    static GameObject Tank(int number) => GameObject.Find("Tank" + number);

    static DestroyForTime[] Explosions() => GameObject.FindObjectsOfType<DestroyForTime>();

    // Tank2 stands close in front of Tank1, so the shot hits.
    static void Shoot()
    {
        // At the origin Tank2 lies 2 units ahead of Tank1's fire position at (-2, 0, 0), on its
        // line of fire; the press and ten released frames fire once.
        Tank(2).transform.position = new Vector3(0, 0, 0);
        Type("1 Space");
        Type("10");
    }

    [Fact]
    public void StartScreenPausesPlayUntilTheStartButton()
    {
        // No start yet, so Tank1 is expected to keep its starting x of -4 despite W.
        Type("10 W");
        Assert.Equal(-4, Tank(1).transform.position.x);
        Assert.Null(GameObject.Find("GameOverPanel"));
        Type("start");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("StartPanel"));
    }

    [Fact]
    public void AxesDriveAndTurnEachTankWithTheEngineSound()
    {
        Type("start");
        var movement = Tank(1).GetComponent<TankMovement>();
        var engine = Tank(1).GetComponent<AudioSource>();
        Type("50 W LeftArrow");
        // 50 frames of 0.02 s make 1 s, so Tank1, facing +x, should move speed units, and Tank2,
        // turning left, should lose angularSpeed radians of yaw; 2 rad is about 114.6 degrees.
        Assert.Equal(-4 + movement.speed, Tank(1).transform.position.x, 3);
        Assert.Equal(270 - movement.angularSpeed * 180 / Math.PI, Tank(2).transform.rotation.eulerAngles.y, 1);
        Assert.Equal("EngineDriving", engine.clip.name);
        Type("1");
        Assert.Equal("EngineIdle", engine.clip.name);
    }

    [Fact]
    public void FireKeyPutsOneShellAtTheFirePositionPerPress()
    {
        Type("start");
        Type("5 Space");
        var shell = Assert.Single(GameObject.FindObjectsOfType<ShellController>()).transform;
        var velocity = shell.GetComponent<Rigidbody>().velocity;
        Assert.InRange(velocity.z, 0, 3);
        // Five frames make 0.1 s after the shell leaves the fire position, so going back by
        // velocity times 0.1 should land on it.
        Assert.Equal(0, (Tank(1).transform.Find("FirePosition").position - shell.position + velocity * 0.1f).magnitude, 3);
        Assert.Contains("sound: ShotFiring", output.ToString());
    }

    [Fact]
    public void ShellHitLeavesAnExplosionAndDamagesTheTank()
    {
        Type("start");
        Shoot();
        Assert.Empty(GameObject.FindObjectsOfType<ShellController>());
        Assert.InRange(Assert.Single(Explosions()).transform.position.x, -1.5f, 0);
        Assert.InRange(Tank(2).GetComponent<TankHealth>().hp, 81, 90);
        Assert.Contains("sound: ShellExplosion", output.ToString());
    }

    [Fact]
    public void HitsTakeTenToNineteenUntilTheTankExplodesAndTheGameIsOver()
    {
        Type("start");
        var health = Tank(2).GetComponent<TankHealth>();
        for (int hp = 100; hp > 0; hp = health.hp)
        {
            Shoot();
            Assert.InRange(hp - health.hp, 10, 19);
            Assert.Equal(Math.Max(health.hp, 0) / 100f, health.hpSlider.value, 3);
        }
        Assert.Null(Tank(2));
        Assert.Contains(Explosions(), e => e.transform.position.Equals(Vector3.up));
        Assert.Contains("sound: TankExplosion", output.ToString());
    }

    [Fact]
    public void GameOverFreezesTimeAndRestartGoesBackToTheStartScreen()
    {
        Type("start");
        // Ten shots of at least 10 damage take all 100 hp, so the loop ends with Tank2 gone.
        for (int i = 0; i < 10 && Tank(2) != null; i++) Shoot();
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("GameOverPanel"));
        Type("restart");
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("GameOverPanel"));
        Assert.Equal(100, Tank(2).GetComponent<TankHealth>().hp);
    }

    [Theory]
    [InlineData(20, 10, 10)]
    [InlineData(45, 0, 15)]
    [InlineData(0, -30, 20)]
    [InlineData(90, 30, 30)]
    public void CameraKeepsItsOffsetAndSizesToTheGapBetweenTanks(float dx, float dz, float size)
    {
        Type("start");
        var offset = Camera.main.transform.position;
        Tank(1).transform.position = new Vector3(5, 0, 3);
        Tank(2).transform.position = new Vector3(5 + dx, 0, 3 + dz);
        Type("1");
        Assert.Equal(size, Camera.main.orthographicSize, 3);
        // The camera is expected at its first position plus the tanks' midpoint; for dx 20 and dz
        // 10 that adds (15, 0, 8).
        Assert.Equal(offset + new Vector3(5 + dx / 2, 0, 3 + dz / 2), Camera.main.transform.position);
    }

    [Fact]
    public void CameraStaysPutOnceATankIsGone()
    {
        Type("start");
        for (int i = 0; i < 10 && Tank(2) != null; i++) Shoot();
        var position = Camera.main.transform.position;
        Tank(1).transform.position = new Vector3(50, 0, 50);
        Type("1");
        Assert.Equal(position, Camera.main.transform.position);
    }

    [Fact]
    public void ExplosionIsRemovedOnceItsTimeHasPassed()
    {
        Type("start");
        Shoot();
        // Shoot's 11 frames and these 60 make 1.42 s, short of the 1.5 s lifetime given in
        // BuildScene; ten more frames reach 1.62 s.
        Type("60");
        Assert.Single(Explosions());
        Type("10");
        Assert.Empty(Explosions());
    }
}
