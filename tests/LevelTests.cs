using System;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The level as the example builds it: keys pressed and frames of 1/60 s run.
/// </summary>
public class LevelTests
{
    readonly StringWriter log = new StringWriter();

    public LevelTests()
    {
        Time.timeScale = 1;
        Console.SetOut(log);
        Level.Build();
        Engine.Frame(1 / 60f);
    }

    static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
        {
            Engine.Frame(1 / 60f);
        }
    }

    static void Press(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Input.Press(key);
            Engine.Frame(1 / 60f);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static Vector3 At(string name) => Find(name).transform.position;

    static string Live() => new[] { "cam1", "cam2", "cam3" }
        .OrderByDescending(name => Find(name + " view").GetComponent<CinemachineVirtualCamera>().Priority).First();

    static int TrapIndex(string camera) => Find(camera).GetComponent<CameraController>().trapIndex;

    static bool Burning() => Find("fire").GetComponent<ParticleSystem>().isPlaying && Find("smoke").GetComponent<ParticleSystem>().isPlaying;

    static void Near(float x, float y, float z, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 0.01);
        Assert.Equal(y, actual.y, 0.01);
        Assert.Equal(z, actual.z, 0.01);
    }

    [Fact]
    public void ArrowsSwitchToTheNeighbourCameraAndStopAtTheEnds()
    {
        Assert.Equal("cam1", Live());
        Press(KeyCode.LeftArrow);
        Assert.Equal("cam1", Live());
        Press(KeyCode.RightArrow);
        Assert.Equal("cam2", Live());
        Press(KeyCode.RightArrow, KeyCode.RightArrow);
        Assert.Equal("cam3", Live());
        Press(KeyCode.LeftArrow);
        Assert.Equal("cam2", Live());
    }

    [Fact]
    public void DAndAStepTheLiveCamerasTrap()
    {
        Press(KeyCode.D);
        Assert.Equal(2, TrapIndex("cam1"));
        Press(KeyCode.A);
        Assert.Equal(1, TrapIndex("cam1"));
    }

    [Fact]
    public void TrapsSlideOutAndBackOntoTheirStart()
    {
        Press(KeyCode.Space);
        Run(0.2f);
        Near(0, 0, -45, At("spikes"));
        Run(2f);
        Near(0, 0, 0, At("spikes"));
        Press(KeyCode.D, KeyCode.Space, KeyCode.D, KeyCode.Space);
        Run(3.5f);
        Near(10, 40, 0, At("laser"));
        Near(20, 0, 0, At("trapdoor"));
    }

    [Fact]
    public void PushingWallMovesAndComesBackOntoItsStart()
    {
        Press(KeyCode.RightArrow, KeyCode.D, KeyCode.Space);
        Run(6.1f);
        Near(-5, 0, 100, At("wall"));
        Run(1.2f);
        Near(10, 0, 100, At("wall"));
    }

    [Fact]
    public void CannonShootsAlongTheShootingCamerasForwardForTwentySeconds()
    {
        Press(KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.Space);
        GameObject bullet = Engine.objects.Single(o => o.name == "bullet(Clone)");
        Near(400, 0, 0, bullet.GetComponent<Rigidbody>().velocity);
        Near(1 + 400 / 60f, 10, 200, bullet.transform.position);
        Run(19.8f);
        Assert.Contains(bullet, Engine.objects);
        Run(0.2f);
        Assert.DoesNotContain(bullet, Engine.objects);
    }

    [Fact]
    public void OneArtefactAtOneOfTheFiveLocations()
    {
        Run(1);
        Vector3 artefact = Engine.objects.Single(o => o.name == "artefact(Clone)").transform.position;
        Assert.Contains(Enumerable.Range(0, 5), i => At("location" + i).ToString() == artefact.ToString());
    }

    [Fact]
    public void OnlyThePlayerCollectsTheArtefact()
    {
        GameObject stone = new GameObject("stone");
        stone.AddComponent<Collider>();
        stone.transform.position = At("artefact(Clone)");
        Run(0.1f);
        Assert.NotNull(Find("artefact(Clone)"));
        Find("runner").transform.position = At("artefact(Clone)");
        Run(0.5f);
        Assert.Null(Find("artefact(Clone)"));
    }

    [Fact]
    public void RunnerInTheSpikesPathRespawns()
    {
        Transform runner = Find("runner").transform;
        runner.position = new Vector3(0, 0, -40);
        runner.rotation = Quaternion.Euler(0, 45, 0);
        Press(KeyCode.Space);
        Run(0.35f);
        Near(0, 0, -80, runner.position);
        Assert.Equal(1, runner.rotation.w, 0.001);
    }

    [Fact]
    public void EscapePausesAndMenuLeavesWithTimeRunning()
    {
        Press(KeyCode.Escape);
        Assert.True(Find("overlay").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Press(KeyCode.Escape);
        Assert.False(Find("overlay").activeSelf);
        Assert.Equal(1, Time.timeScale);
        Press(KeyCode.Escape);
        Find("menu").GetComponent<IngameMenu>().OnMenu();
        Assert.Equal(0, SceneManager.activeSceneBuildIndex);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SwitchingWaitsUntilEveryTrapIsBackButNotForTheBreakingFloor()
    {
        Press(KeyCode.Space, KeyCode.D, KeyCode.Space, KeyCode.RightArrow);
        Assert.Equal("cam1", Live());
        Run(2.5f);
        Press(KeyCode.RightArrow);
        Assert.Equal("cam1", Live());
        Run(3);
        Press(KeyCode.RightArrow);
        Assert.Equal("cam2", Live());
        Press(KeyCode.Space, KeyCode.LeftArrow);
        Assert.Equal("cam1", Live());
        Press(KeyCode.RightArrow, KeyCode.D, KeyCode.Space, KeyCode.LeftArrow);
        Assert.Equal("cam2", Live());
        Run(10);
        Near(0, -50, 100, At("floor"));
    }

    [Fact]
    public void UsedTrapFiresAgainOnlyOnceBack()
    {
        Press(KeyCode.Space);
        Run(0.5f);
        Press(KeyCode.Space);
        Near(0, 0, -45, At("spikes"));
        Run(2);
        Press(KeyCode.Space);
        Run(0.2f);
        Near(0, 0, -45, At("spikes"));
    }

    [Fact]
    public void TrapStepsStayPutPastEitherEnd()
    {
        foreach ((string camera, int last) in new[] { ("cam1", 3), ("cam2", 6), ("cam3", 2) })
        {
            Press(KeyCode.A);
            Assert.Equal(1, TrapIndex(camera));
            for (int i = 0; i <= last; i++)
            {
                Press(KeyCode.D);
            }
            Assert.Equal(last, TrapIndex(camera));
            Press(KeyCode.RightArrow);
        }
    }

    [Fact]
    public void FlippingPlatformsAreNeverDownAtOnce()
    {
        Press(KeyCode.RightArrow, KeyCode.D, KeyCode.D, KeyCode.D, KeyCode.D, KeyCode.Space, KeyCode.D, KeyCode.Space);
        Run(0.5f);
        Near(40, -30, 100, At("flipL"));
        Near(50, 0, 100, At("flipR"));
        Run(5);
        Press(KeyCode.Space, KeyCode.A, KeyCode.Space);
        Run(0.5f);
        Near(40, 0, 100, At("flipL"));
        Near(50, -30, 100, At("flipR"));
        Run(5);
        Near(50, 0, 100, At("flipR"));
    }

    [Fact]
    public void FireBurnsSixSecondsAndCannotRestartWhileHot()
    {
        Press(KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.D, KeyCode.Space);
        Assert.True(Burning());
        Run(3);
        Press(KeyCode.Space, KeyCode.Escape);
        Run(3.2f);
        Assert.False(Burning());
        Press(KeyCode.Escape, KeyCode.Space);
        Run(3);
        Assert.True(Burning());
    }

    [Fact]
    public void MissingShootingCameraOrRespawnPointIsReported()
    {
        Level.Set(Find("cam3").GetComponent<cam03Traps>(), "shootingCamera", null);
        Find("runner").GetComponent<DeathRespawn>().respawnPoint = null;
        Find("runner").transform.position = new Vector3(0, 0, -40);
        Press(KeyCode.Space);
        Run(0.35f);
        Assert.Contains("Error: Respawn point not assigned!", log.ToString());
        Near(0, 0, -40, At("runner"));
        Run(2);
        Press(KeyCode.RightArrow, KeyCode.RightArrow, KeyCode.Space);
        Assert.Contains("Warning: Shooting camera reference is not assigned!", log.ToString());
        Assert.DoesNotContain(Engine.objects, o => o.name == "bullet(Clone)");
    }

    [Fact]
    public void ScaledWaitsHoldWhilePausedAsRealTimeWaitsGoOn()
    {
        Find("runner").transform.position = new Vector3(0, 0, -40);
        Press(KeyCode.Space);
        Run(0.15f);
        Press(KeyCode.Escape);
        Run(2.5f);
        Near(0, 0, -40, At("runner"));
        Near(0, 0, 0, At("spikes"));
        Press(KeyCode.Escape);
        Run(0.3f);
        Near(0, 0, -80, At("runner"));
    }
}
