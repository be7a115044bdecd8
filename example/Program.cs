// The engine's part for a console: builds the level, feeds it one command a line from standard input,
// and prints what the scripts changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// The level is built once before the first command. Only the splash command replaces it.
Level level = new Level();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A blank line counts as known, so it prints nothing, not even the usage.
    bool known = words.Length == 0;
    try
    {
        // A bad number throws FormatException and a missing argument throws
        // IndexOutOfRangeException. Both leave known false, so the usage is printed; any other
        // exception ends the loop.
        known = known || Run(words);
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
    }
    if (!known)
        Say("commands: splash DT, speed V, change, enter TAG, button NAME, patch TAG, cut N, truck TAG, camera X Y Z");
}

bool Run(string[] words)
{
    // Invariant culture makes 0.1 parse with a dot whatever the machine's locale.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    GamePlayScript gamePlay = level.gamePlay;
    switch (words[0])
    {
        case "splash":
            float frame = Number(1);
            // The negated comparison also refuses NaN, which float.Parse accepts and which fails
            // every comparison, along with zero and negatives.
            if (!(frame > 0))
                return false;
            SplashScreen splash = Level.Splash();
            // Frames run until the active scene's name leaves Splash. time is a float summed only
            // for printing, while the engine keeps its own decimal clock.
            for (float time = frame; SceneManager.GetActiveScene().name == "Splash"; time += frame)
            {
                Engine.Frame(frame);
                Say($"{time:0.00}s fill {splash.Logo.fillAmount:0.###} sound {splash.GetComponent<AudioSource>().isPlaying}");
            }
            Say("scene " + SceneManager.GetActiveScene().name + ", then the level again");
            // The splash load destroyed the level's objects, so a fresh level is built.
            level = new Level();
            return true;
        case "speed":
            level.car.speed = Number(1);
            // One 0.02 s frame runs each active script's Update once with the new speed set.
            Engine.Frame(0.02f);
            Say($"buffalo speed {level.buffaloRight.speed} {level.buffaloLeft.speed} enabled {level.buffaloRight.enabled} {level.buffaloLeft.enabled}, driver speed {level.driver.speed} walk {level.driver.GetBool("walk")}");
            return true;
        case "change":
            PlayerCar car = level.playerCar;
            car.ChangePosition();
            AnimationState clip = car.hummerAnimation["Take 001"];
            Say($"isChanged {car.isChanged}, base top upper colliders {Bits(new[] { car.baseCollider, car.topCollider, car.upperBaseCollider, car.upperTopCollider })}, front-left tyre {car.leftFront_Tyre.position}, clip speed {clip.speed} time {clip.time}");
            return true;
        case "enter":
        case "truck":
            // enter touches the hummer and truck touches the truck. break, unlike return, goes on
            // to print the two status lines below.
            Level.Enter(words[0] == "enter" ? level.hummer : level.truck, words[1]);
            break;
        case "button":
            // Only a public GamePlayScript method whose name ends in Button may be sent, so no
            // other method can be called by name.
            if (!words[1].EndsWith("Button") || typeof(GamePlayScript).GetMethod(words[1]) == null)
                return false;
            gamePlay.gameObject.SendMessage(words[1]);
            Say($"plowing {GameConstants.plowing_switching}, watering {GameConstants.particles_switching}, seeding {GameConstants.SeedParticles}, harvesting {GameConstants.roller_switching}");
            break;
        case "patch":
            Level.Enter(level.patch, words[1]);
            Say("material " + level.patch.GetComponent<Renderer>().sharedMaterial.name);
            break;
        case "cut":
            // int.Parse uses the current culture.
            level.Cut(int.Parse(words[1]));
            Say($"counter {GameConstants.counter}, parking objective {gamePlay.parkTrcuk_objective.activeSelf}, wheat start {Bits(gamePlay.weatStart_Obj)} finish {Bits(gamePlay.weatFinsh_Obj)}");
            break;
        case "camera":
            level.SetCamera(new Vector3(Number(1), Number(2), Number(3)));
            Say($"config distance {level.cameraConfig.distance} height {level.cameraConfig.height}, camera distance {level.rccCamera.distance} height {level.rccCamera.height}");
            return true;
        default:
            return false;
    }
    // Bits writes one digit per object in array order, 1 for active. For the buttons, enabled
    // comes from the Animator and shown comes from its parent object.
    Say($"Startfarming {GameConstants.Startfarming}, start meshes shown {Bits(gamePlay.StartMeshes)}, buttons enabled {string.Concat(gamePlay.ButtonsAnimation.Select(b => b.enabled ? 1 : 0))} shown {Bits(gamePlay.ButtonsAnimation.Select(b => b.transform.parent.gameObject))}");
    Say($"isGameOver {GameConstants.isGameOver}, levelFailed {GameConstants.levelFailed}, complete panel {level.gameOver.levelCompletePanel.activeSelf}, failed panel {level.gameOver.levelFailedPanel.activeSelf}, roller {gamePlay.roller[0].enabled}, particles {Bits(gamePlay.paricles)}");
    return true;
}

static void Say(string text) => Console.WriteLine(text);

static string Bits(IEnumerable<GameObject> objects) => string.Concat(objects.Select(obj => obj.activeSelf ? 1 : 0));
