using UnityEngine;

/// <summary>
/// Holds the level's objects that the triggers show and hide. The tool buttons call the four button
/// methods; each switches its tool on or off.
/// </summary>
public class GamePlayScript : MonoBehaviour
{
    public GameObject[] StartMeshes;
    public GameObject[] paricles;
    public GameObject[] weatStart_Obj;
    public GameObject[] weatFinsh_Obj;
    public Animator[] ButtonsAnimation;
    public Animator[] roller;
    public GameObject parkTrcuk_objective;

    public void PlowingButton()
    {
        GameConstants.plowing_switching = !GameConstants.plowing_switching;
    }

    public void WateringButton()
    {
        GameConstants.particles_switching = !GameConstants.particles_switching;
    }

    public void SeedingButton()
    {
        GameConstants.SeedParticles = !GameConstants.SeedParticles;
    }

    public void HarvestingButton()
    {
        GameConstants.roller_switching = !GameConstants.roller_switching;
    }
}
