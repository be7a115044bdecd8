// The level's scene as the Unity editor holds it, built in code: each object, its components and the
// scripts' public fields. Building it loads the scene and wakes the scripts (Awake, then Start).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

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
    public List<GameObject> wheat = new List<GameObject>();

    public Level()
    {
        SceneManager.LoadScene("Level4");

        gamePlay = new GameObject("GamePlay").AddComponent<GamePlayScript>();
        gamePlay.StartMeshes = Enumerable.Range(0, 8).Select(i => new GameObject("StartMesh " + i)).ToArray();
        gamePlay.ButtonsAnimation = new[] { "Plowing", "Watering", "Seeding", "Harvesting" }.Select(tool =>
        {
            Animator animator = Child(tool + "ButtonAnimation", Hidden(tool + "Button").transform).AddComponent<Animator>();
            animator.enabled = false;
            return animator;
        }).ToArray();
        gamePlay.roller = new[] { new GameObject("Roller").AddComponent<Animator>() };
        gamePlay.paricles = new[] { new GameObject("WaterParticles"), new GameObject("SeedParticles") };
        gamePlay.parkTrcuk_objective = Hidden("ParkTruckObjective");
        gamePlay.weatStart_Obj = new[] { new GameObject("WheatStart 0"), new GameObject("WheatStart 1") };
        gamePlay.weatFinsh_Obj = new[] { Hidden("WheatFinish 0"), Hidden("WheatFinish 1") };

        gameOver = new GameObject("GameOver").AddComponent<GameOverScript>();
        gameOver.levelCompletePanel = Hidden("LevelCompletePanel");
        gameOver.levelFailedPanel = Hidden("LevelFailedPanel");

        hummer = new GameObject("Hummer");
        car = hummer.AddComponent<RCC_CarControllerV3>();
        buffaloRight = new GameObject("BuffaloRight").AddComponent<Animator>();
        buffaloLeft = new GameObject("BuffaloLeft").AddComponent<Animator>();
        driver = new GameObject("Player").AddComponent<Animator>();
        PlayerHummerScript hummerScript = hummer.AddComponent<PlayerHummerScript>();
        hummerScript.gamePlayScript = gamePlay;
        hummerScript.gameOver = gameOver;
        hummerScript.buffallowRight = buffaloRight.gameObject;
        hummerScript.buffallowLeft = buffaloLeft.gameObject;
        hummerScript.Player = driver.gameObject;

        playerCar = hummer.AddComponent<PlayerCar>();
        playerCar.baseCollider = Child("BaseCollider", hummer.transform);
        playerCar.topCollider = Child("TopCollider", hummer.transform);
        playerCar.upperBaseCollider = Child("UpperBaseCollider", hummer.transform);
        playerCar.upperTopCollider = Child("UpperTopCollider", hummer.transform);
        playerCar.upperBaseCollider.SetActive(false);
        playerCar.upperTopCollider.SetActive(false);
        Transform[] tyres = Wheels("", 0.5f), newTyres = Wheels("new_", 1.2f), oldTyres = Wheels("old_", 0.5f);
        (playerCar.leftFront_Tyre, playerCar.rightFront_Tyre, playerCar.leftRear_Tyre, playerCar.rightRear_Tyre) = (tyres[0], tyres[1], tyres[2], tyres[3]);
        (playerCar.new_leftFront_Tyre, playerCar.new_rightFront_Tyre, playerCar.new_leftRear_Tyre, playerCar.new_rightRear_Tyre) = (newTyres[0], newTyres[1], newTyres[2], newTyres[3]);
        (playerCar.old_leftFront_Tyre, playerCar.old_rightFront_Tyre, playerCar.old_leftRear_Tyre, playerCar.old_rightRear_Tyre) = (oldTyres[0], oldTyres[1], oldTyres[2], oldTyres[3]);
        playerCar.hummerAnimation = hummer.AddComponent<Animation>();
        playerCar.hummerAnimation.AddClip(new AnimationClip { length = 2 }, "Take 001");

        cameraConfig = hummer.AddComponent<RCC_CameraConfig>();
        body = Child("Body", hummer.transform).AddComponent<Renderer>();
        body.bounds = new Bounds(new Vector3(), new Vector3(2, 2, 4));
        Child("SkidMarks", hummer.transform).AddComponent<TrailRenderer>().bounds = new Bounds(new Vector3(), new Vector3(50, 50, 50));
        Child("Exhaust", hummer.transform).AddComponent<ParticleSystemRenderer>().bounds = new Bounds(new Vector3(), new Vector3(30, 30, 30));

        patch = new GameObject("FieldPatch");
        patch.AddComponent<Renderer>();
        PlowingTriggerScript plowing = patch.AddComponent<PlowingTriggerScript>();
        plowing.gamePlayScript = gamePlay;
        plowing.plow = new[] { new Material("Grass"), new Material("Plowed"), new Material("Watered"), new Material("Seeded") };

        GameObject cutWheat = Hidden("CutWheat");
        for (int i = 0; i < 160; i++)
        {
            GameObject patchOfWheat = new GameObject("Wheat " + i);
            patchOfWheat.transform.position = new Vector3(i % 16, 0, i / 16);
            WheatTriggerScript wheatScript = patchOfWheat.AddComponent<WheatTriggerScript>();
            wheatScript.cuttingWheat = cutWheat;
            wheatScript.gamePlayScript = gamePlay;
            wheat.Add(patchOfWheat);
        }

        truck = new GameObject("Truck");
        truck.AddComponent<PlayerTruckScript>().gameOverScript = gameOver;
        rccCamera = new GameObject("Camera").AddComponent<RCC_Camera>();

        Engine.Send("Awake");
        Engine.Send("Start");
    }

    /// <summary>
    /// The splash scene: the logo at fill 0 and the sound, woken.
    /// </summary>
    public static SplashScreen Splash()
    {
        SceneManager.LoadScene("Splash");
        GameObject screen = new GameObject("SplashScreen");
        screen.AddComponent<AudioSource>();
        SplashScreen splash = screen.AddComponent<SplashScreen>();
        splash.Logo = new GameObject("Logo").AddComponent<Image>();
        Engine.Send("Awake");
        Engine.Send("Start");
        return splash;
    }

    /// <summary>
    /// Something with that tag enters the object's trigger.
    /// </summary>
    public static void Enter(GameObject obj, string tag)
    {
        obj.SendMessage("OnTriggerEnter", new GameObject(tag) { tag = tag }.AddComponent<Collider>());
    }

    /// <summary>
    /// The Cutter enters the next count of standing wheat patches.
    /// </summary>
    public void Cut(int count)
    {
        foreach (GameObject patchOfWheat in wheat.Where(w => w).Take(count).ToList())
            Enter(patchOfWheat, "Cutter");
    }

    /// <summary>
    /// The body gets that size; the camera config wakes and hands its settings to the camera.
    /// </summary>
    public void SetCamera(Vector3 size)
    {
        body.bounds = new Bounds(new Vector3(), size);
        hummer.SendMessage("Awake");
        cameraConfig.SetCameraSettings();
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent;
        if (name.EndsWith("Collider"))
            child.AddComponent<Collider>();
        return child;
    }

    static GameObject Hidden(string name)
    {
        GameObject obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    Transform[] Wheels(string prefix, float height) =>
        new[] { "leftFront", "rightFront", "leftRear", "rightRear" }.Select((corner, i) =>
        {
            Transform tyre = Child(prefix + corner + "_Tyre", hummer.transform).transform;
            tyre.position = new Vector3(i % 2 == 0 ? -1 : 1, height, i < 2 ? 1.5f : -1.5f);
            return tyre;
        }).ToArray();
}
