/// <summary>
/// Level state shared by the scripts: the game's end, the farming start, the tool switches and the
/// count of cut wheat patches.
/// </summary>
public static class GameConstants
{
    public static bool isGameOver;
    public static bool levelFailed;
    public static bool Startfarming;
    public static bool plowing_switching;
    public static bool particles_switching;
    public static bool SeedParticles;
    public static bool roller_switching;
    public static int counter;
}
