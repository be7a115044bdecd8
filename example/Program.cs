// The engine's part for a console: builds the level, feeds it one command a line from standard input,
// and prints what the scripts changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

const string Commands = @"commands:
  splash DT      the splash scene, in frames of DT seconds, until a scene loads (then the level loads again)
  speed V        the car's speed is V and one frame runs
  change         PlayerCar.ChangePosition
  enter TAG      the hummer enters a trigger of that tag
  button NAME    PlowingButton, WateringButton, SeedingButton or HarvestingButton
  patch TAG      a tool of that tag (PlowingDigger, Watering, Seeding) enters the field patch
  cut N          the Cutter enters the next N standing wheat patches
  truck TAG      the truck enters a trigger of that tag
  camera X Y Z   the body's size, then the camera config wakes and sets the camera";

Level level = new Level();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    try
    {
        if (!Run(words))
            Console.WriteLine(Commands);
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine(Commands);
    }
}

bool Run(string[] words)
{
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    GamePlayScript gamePlay = level.gamePlay;
    switch (words[0])
    {
        case "splash":
            float frame = Number(1);
            if (!(frame > 0))
                return false;
            SplashScreen splash = Level.Splash();
            for (float elapsed = frame; SceneManager.GetActiveScene().name == "Splash"; elapsed += frame)
            {
                Engine.Frame(frame);
                Console.WriteLine($"{elapsed:0.00}s fill {splash.Logo.fillAmount:0.###} sound {splash.GetComponent<AudioSource>().isPlaying}");
            }
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
            level = new Level();
            return true;
        case "speed":
            level.car.speed = Number(1);
            Engine.Frame(0.02f);
            Console.WriteLine($"buffalo speed {level.buffaloRight.speed} {level.buffaloLeft.speed} enabled {level.buffaloRight.enabled} {level.buffaloLeft.enabled}, driver speed {level.driver.speed} walk {level.driver.GetBool("walk")}");
            return true;
        case "change":
            PlayerCar car = level.playerCar;
            car.ChangePosition();
            AnimationState clip = car.hummerAnimation["Take 001"];
            string colliders = string.Join(" ", new[] { car.baseCollider, car.topCollider, car.upperBaseCollider, car.upperTopCollider }.Where(c => c.activeSelf).Select(c => c.name));
            Console.WriteLine($"isChanged {car.isChanged}, colliders {colliders}, front-left tyre {car.leftFront_Tyre.position}, clip speed {clip.speed} time {clip.time}");
            return true;
        case "enter":
            Level.Enter(level.hummer, words[1]);
            break;
        case "button":
            if (!words[1].EndsWith("Button") || typeof(GamePlayScript).GetMethod(words[1]) == null)
                return false;
            gamePlay.gameObject.SendMessage(words[1]);
            Console.WriteLine($"plowing {GameConstants.plowing_switching}, watering {GameConstants.particles_switching}, seeding {GameConstants.SeedParticles}, harvesting {GameConstants.roller_switching}");
            break;
        case "patch":
            Level.Enter(level.patch, words[1]);
            Console.WriteLine("material " + level.patch.GetComponent<Renderer>().sharedMaterial.name);
            break;
        case "cut":
            level.Cut(int.Parse(words[1]));
            Console.WriteLine($"counter {GameConstants.counter}, parking objective {gamePlay.parkTrcuk_objective.activeSelf}, wheat start {Bits(gamePlay.weatStart_Obj.Select(o => o.activeSelf))} finish {Bits(gamePlay.weatFinsh_Obj.Select(o => o.activeSelf))}");
            break;
        case "truck":
            Level.Enter(level.truck, words[1]);
            break;
        case "camera":
            level.SetCamera(new Vector3(Number(1), Number(2), Number(3)));
            Console.WriteLine($"config distance {level.cameraConfig.distance} height {level.cameraConfig.height}, camera distance {level.rccCamera.distance} height {level.rccCamera.height}");
            return true;
        default:
            return false;
    }
    Console.WriteLine($"Startfarming {GameConstants.Startfarming}, start meshes shown {Bits(gamePlay.StartMeshes.Select(m => m.activeSelf))}, buttons enabled {Bits(gamePlay.ButtonsAnimation.Select(b => b.enabled))} shown {Bits(gamePlay.ButtonsAnimation.Select(b => b.transform.parent.gameObject.activeSelf))}");
    Console.WriteLine($"isGameOver {GameConstants.isGameOver}, levelFailed {GameConstants.levelFailed}, complete panel {level.gameOver.levelCompletePanel.activeSelf}, failed panel {level.gameOver.levelFailedPanel.activeSelf}, roller {gamePlay.roller[0].enabled}, particles {Bits(gamePlay.paricles.Select(p => p.activeSelf))}");
    return true;
}

static string Bits(IEnumerable<bool> flags) => string.Concat(flags.Select(on => on ? '1' : '0'));
