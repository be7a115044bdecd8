/*
 * Drives the level as a player's frames and trigger contacts would, then checks the flags, panels,
 * animators and materials that the scripts change. xUnit builds a new instance per test: the
 * constructor clears all GameConstants fields and builds a fresh Level, whose scene load drops the
 * previous test's objects and coroutines. Because GameConstants and the engine's scene are static,
 * the assembly attribute turns off parallel runs. Frames go through Engine.Frame with explicit
 * lengths, and contacts go through Level.Enter.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    readonly Level level;
    readonly GamePlayScript gamePlay;

    public LevelTests()
    {
        // The flags are static and outlive a test, so they are cleared before the new level wakes
        // its scripts.
        GameConstants.isGameOver = GameConstants.levelFailed = GameConstants.Startfarming = false;
        GameConstants.plowing_switching = GameConstants.particles_switching = GameConstants.SeedParticles = GameConstants.roller_switching = false;
        GameConstants.counter = 0;
        gamePlay = (level = new Level()).gamePlay;
    }

    [Fact]
    public void SplashFillsTheLogoPlaysTheSoundAt02AndLoadsTheMenuAt32()
    {
        SplashScreen splash = Level.Splash();
        for (int frame = 1; frame <= 32; frame++)
        {
            Assert.Equal("Splash", SceneManager.GetActiveScene().name);
            Engine.Frame(0.1f);
            // The expected fill rises 0.075 a frame and stops at 1. It is 0.75 at frame 10 and 1
            // from frame 14, where 1.05 is capped. The sound is expected from frame 2, at 0.2 s.
            Assert.Equal(System.Math.Min(1, frame * 0.075f), splash.Logo.fillAmount, 4);
            Assert.Equal(frame >= 2, splash.GetComponent<AudioSource>().isPlaying);
        }
        // The scene was checked before each frame, so it must stay Splash through 3.1 s and become
        // MainMenu on the 32nd frame, when the decimal clock reaches exactly 3.2.
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ChangePositionSwapsCollidersAndTyresAndPlaysTheClipForwardThenBack()
    {
        PlayerCar car = level.playerCar;
        AnimationState clip = car.hummerAnimation["Take 001"];
        // Reads one tyre set by field name, in leftFront, rightFront, leftRear, rightRear order.
        Vector3[] Tyres(string marker) => new[] { "leftFront", "rightFront", "leftRear", "rightRear" }.Select(corner => ((Transform)typeof(PlayerCar).GetField(marker + corner + "_Tyre").GetValue(car)).position).ToArray();
        object State() => (car.isChanged, car.baseCollider.activeSelf, car.topCollider.activeSelf, car.upperBaseCollider.activeSelf, car.upperTopCollider.activeSelf, clip.speed, clip.time);
        car.ChangePosition();
        Assert.Equal((true, false, false, true, true, 1f, 0f), State());
        Assert.Equal(Tyres("new_"), Tyres(""));
        car.ChangePosition();
        // The second call is expected to reverse everything and to play the clip backwards from
        // its end: speed -1 and time equal to the length, 2.
        Assert.Equal((false, true, true, false, false, -1f, clip.length), State());
        Assert.Equal(Tyres("old_"), Tyres(""));
        car.ChangePosition();
        Assert.Equal(1f, clip.speed);
    }

    /// <summary>
    /// Each row gives the car speed, the buffalo speed, whether the buffalo stay enabled, and the
    /// driver speed. At 0 the buffalo are expected to stop while the driver still walks.
    /// </summary>
    [Theory]
    [InlineData(3.5f, 0.5f, true, 0.5f)]
    [InlineData(5f, 0.8f, true, 0.8f)]
    [InlineData(8f, 1f, true, 1f)]
    [InlineData(4.2f, 0.5f, true, 0.5f)]
    [InlineData(2f, 0.1f, true, 0.5f)]
    [InlineData(0f, 0.1f, false, 0.5f)]
    public void SpeedBandsDriveTheAnimators(float speed, float buffalo, bool moving, float driver)
    {
        // A first frame at 3.5 gives every row the same starting state.
        level.car.speed = 3.5f;
        Engine.Frame(0.02f);
        level.car.speed = speed;
        Engine.Frame(0.02f);
        Assert.Equal((buffalo, moving, buffalo, moving), (level.buffaloRight.speed, level.buffaloRight.enabled, level.buffaloLeft.speed, level.buffaloLeft.enabled));
        Assert.Equal((driver, true), (level.driver.speed, level.driver.GetBool("walk")));
    }

    [Fact]
    public void WaterFailsTheLevel()
    {
        Level.Enter(level.hummer, "WaterGameOver");
        Assert.Equal((true, true, true, false), (GameConstants.levelFailed, GameConstants.isGameOver, level.gameOver.levelFailedPanel.activeSelf, level.gameOver.levelCompletePanel.activeSelf));
    }

    /// <summary>
    /// Each row gives the tag, the two StartMeshes indexes expected hidden, and the one button
    /// expected enabled. For example, Watering hides 2 and 5 and enables button 1.
    /// </summary>
    [Theory]
    [InlineData("PlowingStartMesh", 1, 4, 0)]
    [InlineData("WateringStartMesh", 2, 5, 1)]
    [InlineData("SeedingStartMesh", 3, 6, 2)]
    [InlineData("HarvestingStartMesh", 0, 7, 3)]
    public void StartMeshHidesItsPairAndEnablesItsButton(string tag, int mesh, int twin, int button)
    {
        Level.Enter(level.hummer, tag);
        Assert.True(GameConstants.Startfarming);
        Assert.Equal(Enumerable.Range(0, 8).Select(i => i != mesh && i != twin), gamePlay.StartMeshes.Select(m => m.activeSelf));
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i == button), gamePlay.ButtonsAnimation.Select(a => a.enabled));
    }

    [Fact]
    public void FinishCompletesTheLevelAndStopsTheToolsOnce()
    {
        Level.Enter(level.hummer, "Finishpoint");
        Assert.True(GameConstants.isGameOver && level.gameOver.levelCompletePanel.activeSelf);
        Assert.False(gamePlay.roller[0].enabled || gamePlay.paricles.Any(p => p.activeSelf));
        // Re-enabling the roller and finishing again checks that a second finish changes nothing.
        gamePlay.roller[0].enabled = true;
        Level.Enter(level.hummer, "Finishpoint");
        Assert.True(gamePlay.roller[0].enabled);
    }

    /// <summary>
    /// Only the truck's destination tag, arriving before the game ended, is expected to complete
    /// the level.
    /// </summary>
    [Theory]
    [InlineData("finaldestination", false, true)]
    [InlineData("Finishpoint", false, false)]
    [InlineData("finaldestination", true, false)]
    public void TruckCompletesTheLevelAtItsDestination(string tag, bool over, bool completes)
    {
        GameConstants.isGameOver = over;
        Level.Enter(level.truck, tag);
        Assert.Equal(completes, level.gameOver.levelCompletePanel.activeSelf);
    }

    [Theory]
    [InlineData("PlowingButton", "PlowingDigger", "Plowed")]
    [InlineData("WateringButton", "Watering", "Watered")]
    [InlineData("SeedingButton", "Seeding", "Seeded")]
    public void ToolWithItsButtonOnChangesTheFieldPatchOnceFarmingStarted(string button, string tool, string material)
    {
        Renderer look = level.patch.GetComponent<Renderer>();
        GameConstants.Startfarming = true;
        // Two presses leave the tool off. A third press with farming stopped turns it on. The
        // patch must stay Grass until farming and the tool are both on.
        gamePlay.gameObject.SendMessage(button);
        gamePlay.gameObject.SendMessage(button);
        Level.Enter(level.patch, tool);
        GameConstants.Startfarming = false;
        gamePlay.gameObject.SendMessage(button);
        Level.Enter(level.patch, tool);
        Assert.Equal("Grass", look.sharedMaterial.name);
        GameConstants.Startfarming = true;
        Level.Enter(level.patch, tool);
        Assert.Equal(material, look.sharedMaterial.name);
    }

    [Fact]
    public void CutWheatIsReplacedAndCountedAndOpensTheParkingAtExactly150()
    {
        // The first two cuts happen with farming off, and then with harvesting toggled off.
        // Neither cut may count.
        gamePlay.HarvestingButton();
        level.Cut(1);
        GameConstants.Startfarming = true;
        gamePlay.HarvestingButton();
        level.Cut(1);
        Assert.Equal(0, GameConstants.counter);
        gamePlay.HarvestingButton();
        level.Cut(149);
        Assert.False(level.wheat[0]);
        // A destroyed object keeps its transform in the stub, so the clone can be compared with
        // the cut patch's position.
        Assert.Equal(level.wheat[0].transform.position, GameObject.Find("CutWheat(Clone)").transform.position);
        Assert.False(gamePlay.parkTrcuk_objective.activeSelf);
        level.Cut(1);
        Assert.Equal(150, GameConstants.counter);
        Assert.Equal(new[] { true, true, true, false, false }, gamePlay.weatFinsh_Obj.Concat(gamePlay.weatStart_Obj).Prepend(gamePlay.parkTrcuk_objective).Select(o => o.activeSelf));
    }

    [Fact]
    public void CameraDistanceAndHeightFollowTheBodysLargestHalfExtent()
    {
        // The half extents are 1, 3 and 2. Both the config and the camera are expected to reach
        // distance 7.5 and height 1.5.
        level.SetCamera(new Vector3(2, 6, 4));
        Assert.Equal((7.5f, 1.5f, 7.5f, 1.5f), (level.cameraConfig.distance, level.cameraConfig.height, level.rccCamera.distance, level.rccCamera.height));
        Assert.Equal(0, RCC_CameraConfig.MaxBoundsExtent(level.truck.transform));
        // With the camera's object destroyed, a later SetCamera must leave the camera's distance
        // unchanged.
        Object.Destroy(level.rccCamera.gameObject);
        level.SetCamera(new Vector3(2, 2, 2));
        Assert.Equal(7.5f, level.rccCamera.distance);
    }
}
