// The level's scene as the Unity editor holds it, built in code: its objects, their components and the
// scripts' public fields. Building it loads the scene and wakes the scripts (Awake, then Start).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the whole level in its constructor and keeps handles to the objects that the console and
/// the tests read back and drive. Each object goes into the engine's one static scene, so building
/// another Level first drops this one's objects through the scene load.
/// </summary>
public class Level
{
    public GameObject hummer, patch, truck;
    public RCC_CarControllerV3 car;
    public Animator buffaloRight, buffaloLeft, driver;
    public PlayerCar playerCar;
    public Renderer body;
    public RCC_CameraConfig cameraConfig;
    public RCC_Camera rccCamera;
    public GamePlayScript gamePlay;
    public GameOverScript gameOver;
    /// <summary>
    /// The 160 patches in creation order. A destroyed patch stays in the list but converts to
    /// false, which is how Cut skips it.
    /// </summary>
    public List<GameObject> wheat = new();

    public Level()
    {
        // The load comes first. It destroys every object still in the scene and drops its
        // coroutines, so the Awake and Start calls at the end reach only this level's scripts.
        SceneManager.LoadScene("Level4");
        gamePlay = new GameObject("GamePlay").AddComponent<GamePlayScript>();
        gamePlay.StartMeshes = Enumerable.Range(0, 8).Select(i => new GameObject("StartMesh " + i)).ToArray();
        // Each tool's Animator sits on a child of a hidden ToolButton object, so a button has two
        // states that are read apart: the Animator's enabled flag and its parent's activeSelf. The
        // array order puts Plowing at index 0 and Harvesting at index 3.
        gamePlay.ButtonsAnimation = new[] { "Plowing", "Watering", "Seeding", "Harvesting" }.Select(tool => Child(tool, Hidden(tool + "Button").transform).AddComponent<Animator>()).ToArray();
        gamePlay.ButtonsAnimation.ToList().ForEach(button => button.enabled = false);
        gamePlay.roller = new[] { new GameObject("Roller").AddComponent<Animator>() };
        // Index 0 is the water particles and index 1 the seed particles.
        gamePlay.paricles = new[] { new GameObject("WaterParticles"), new GameObject("SeedParticles") };
        gamePlay.parkTrcuk_objective = Hidden("ParkTruckObjective");
        gamePlay.weatStart_Obj = new[] { new GameObject("WheatStart"), new GameObject("WheatStart") };
        // The start objects begin shown and the finish objects hidden. The harvest test expects
        // the two pairs to trade places at 150 counted cuts.
        gamePlay.weatFinsh_Obj = new[] { Hidden("WheatFinish"), Hidden("WheatFinish") };
        gameOver = new GameObject("GameOver").AddComponent<GameOverScript>();
        gameOver.levelCompletePanel = Hidden("LevelCompletePanel");
        gameOver.levelFailedPanel = Hidden("LevelFailedPanel");

        hummer = new GameObject("Hummer");
        car = hummer.AddComponent<RCC_CarControllerV3>();
        PlayerHummerScript hummerScript = hummer.AddComponent<PlayerHummerScript>();
        (hummerScript.gamePlayScript, hummerScript.gameOver) = (gamePlay, gameOver);
        // The assignment keeps the Animator in this class's field and hands its GameObject to the
        // script, so both point at one object.
        hummerScript.buffallowRight = (buffaloRight = new GameObject("BuffaloRight").AddComponent<Animator>()).gameObject;
        hummerScript.buffallowLeft = (buffaloLeft = new GameObject("BuffaloLeft").AddComponent<Animator>()).gameObject;
        hummerScript.Player = (driver = new GameObject("Player").AddComponent<Animator>()).gameObject;
        playerCar = hummer.AddComponent<PlayerCar>();
        // Reflection fills PlayerCar's public fields by name, each with a child holding a
        // Collider. Every name here must be a public field, because GetField gives null for any
        // other name.
        foreach (string collider in new[] { "baseCollider", "topCollider", "upperBaseCollider", "upperTopCollider" })
            typeof(PlayerCar).GetField(collider).SetValue(playerCar, Child(collider, hummer.transform).AddComponent<Collider>().gameObject);
        // Only the base and top colliders start active. This is the state that the test expects
        // the first ChangePosition to swap.
        playerCar.upperBaseCollider.SetActive(false);
        playerCar.upperTopCollider.SetActive(false);
        foreach (string marker in new[] { "", "new_", "old_" })
            for (int i = 0; i < 4; i++)
            {
                Transform tyre = Child(marker + new[] { "leftFront", "rightFront", "leftRear", "rightRear" }[i] + "_Tyre", hummer.transform).transform;
                // The corner index sets the position. x is -1 on the left (i 0 and 2) and 1 on the
                // right. y is 1.2 for new_ and 0.5 otherwise. z is 1.5 at the front (i below 2)
                // and -1.5 at the rear. For example, new_rightRear (i 3) lands at (1, 1.2, -1.5).
                tyre.position = new Vector3(i % 2 * 2 - 1, marker == "new_" ? 1.2f : 0.5f, i < 2 ? 1.5f : -1.5f);
                // The name, such as old_leftFront_Tyre, is also the PlayerCar field it fills.
                typeof(PlayerCar).GetField(tyre.name).SetValue(playerCar, tyre);
            }
        playerCar.hummerAnimation = hummer.AddComponent<Animation>();
        playerCar.hummerAnimation.AddClip(new AnimationClip { length = 2 }, "Take 001");
        cameraConfig = hummer.AddComponent<RCC_CameraConfig>();
        body = Child("Body", hummer.transform).AddComponent<Renderer>();
        body.bounds = new Bounds(new Vector3(), new Vector3(2, 2, 4));
        // The skid marks and the exhaust share one box of size 50, which gives extents of 25 on
        // every axis, far above the body's 1, 1 and 2.
        Child("SkidMarks", hummer.transform).AddComponent<TrailRenderer>().bounds = Child("Exhaust", hummer.transform).AddComponent<ParticleSystemRenderer>().bounds = new Bounds(new Vector3(), new Vector3(50, 50, 50));
        rccCamera = new GameObject("Camera").AddComponent<RCC_Camera>();

        patch = new GameObject("FieldPatch");
        patch.AddComponent<Renderer>();
        PlowingTriggerScript plowing = patch.AddComponent<PlowingTriggerScript>();
        plowing.gamePlayScript = gamePlay;
        // These are the patch's four looks, which are read back by name, at indexes 0 to 3.
        plowing.plow = new[] { new Material("Grass"), new Material("Plowed"), new Material("Watered"), new Material("Seeded") };
        // One hidden object serves all 160 patches. Its Instantiate copies are named
        // CutWheat(Clone).
        GameObject cutWheat = Hidden("CutWheat");
        for (int i = 0; i < 160; i++)
        {
            wheat.Add(new GameObject("Wheat"));
            // The patches form a 16 by 10 grid: x is i modulo 16 and z is the integer quotient, so
            // patch 37 sits at (5, 0, 2).
            wheat[i].transform.position = new Vector3(i % 16, 0, i / 16);
            WheatTriggerScript wheatScript = wheat[i].AddComponent<WheatTriggerScript>();
            (wheatScript.cuttingWheat, wheatScript.gamePlayScript) = (cutWheat, gamePlay);
        }
        truck = new GameObject("Truck");
        truck.AddComponent<PlayerTruckScript>().gameOverScript = gameOver;
        // Every script gets Awake before any gets Start. Objects made inactive above, such as the
        // panels and the button parents, are skipped by both calls.
        Engine.Send("Awake");
        Engine.Send("Start");
    }

    // The splash scene, woken: the logo at fill 0 and the sound.
    public static SplashScreen Splash()
    {
        // This load destroys the level's objects, so the level must be built again afterwards, as
        // the console does.
        SceneManager.LoadScene("Splash");
        SplashScreen splash = new GameObject("SplashScreen").AddComponent<SplashScreen>();
        splash.gameObject.AddComponent<AudioSource>();
        splash.Logo = new GameObject("Logo").AddComponent<Image>();
        Engine.Send("Awake");
        Engine.Send("Start");
        return splash;
    }

    // Something with that tag enters the object's trigger.
    public static void Enter(GameObject obj, string tag) => obj.SendMessage("OnTriggerEnter", new GameObject(tag) { tag = tag }.AddComponent<Collider>());

    // The Cutter enters the next count of standing wheat patches.
    public void Cut(int count) => wheat.Where(patchOfWheat => patchOfWheat).Take(count).ToList().ForEach(patchOfWheat => Enter(patchOfWheat, "Cutter"));

    // The body gets that size, the camera config wakes and hands its settings to the camera.
    public void SetCamera(Vector3 size)
    {
        body.bounds = new Bounds(new Vector3(), size);
        // SendMessage reaches every script on the hummer, enabled or not, so any Awake there runs
        // again, not only the camera config's.
        hummer.SendMessage("Awake");
        cameraConfig.SetCameraSettings();
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        return child;
    }

    /// <summary>
    /// The object is a root object made inactive. Engine.Send skips it, so its scripts never wake,
    /// and GameObject.Find cannot return it.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject hidden = Child(name, null);
        hidden.SetActive(false);
        return hidden;
    }
}
