/*
 * Swaps this field plane's material as farming tools pass through it, to show plowed, watered or
 * seeded ground. Each swap needs the Startfarming flag plus the tool's own GameConstants switch
 * and tag.
 */
using UnityEngine;

public class PlowingTriggerScript : MonoBehaviour {
    public GamePlayScript gamePlayScript;
    public Material[] plow;
    Renderer render;

    // Use this for initialization
    void Start () {

        // plow needs at least four materials: index 0 is set here, and indexes 1 to 3 are set by
        // the triggers.
        render = GetComponent<Renderer>();
        render.enabled = true;
        render.sharedMaterial = plow[0];


    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enter in plowing plane");
        Debug.Log(GameConstants.Startfarming + "strat");
        Debug.Log(other.gameObject.tag + "tag");
        // The three checks are independent, so whichever qualifying tool enters last decides the
        // material.
        if (GameConstants.plowing_switching == true && other.gameObject.tag == "PlowingDigger" && GameConstants.Startfarming == true)
        {
            Debug.Log("After Enter changing the Materials");
            render.sharedMaterial = plow[1];

        }

        if (GameConstants.particles_switching == true && other.gameObject.tag == "Watering" && GameConstants.Startfarming == true)
        {
            Debug.Log("Particles values: " + GameConstants.particles_switching);
            render.sharedMaterial = plow[2];
        }

        if (GameConstants.SeedParticles == true && other.gameObject.tag == "Seeding" && GameConstants.Startfarming == true)
        {
            
            Debug.Log("Seeds value in plowing feild : " + GameConstants.SeedParticles);
            render.sharedMaterial = plow[3];
        }
    }
}
