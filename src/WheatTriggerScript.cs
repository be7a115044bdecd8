/*
 * Turns a standing wheat object into its cut version when the cutter passes after farming has
 * started, and counts the cuts in a shared counter. When that counter equals 150, it shows the
 * truck parking objective and swaps the wheat start markers for finish markers.
 */
using UnityEngine;

public class WheatTriggerScript : MonoBehaviour
{
    public GameObject cuttingWheat;
    public GamePlayScript gamePlayScript;

    int wheatnum = 150;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enter Wheat field.");
        Debug.Log("Roller value: " + !GameConstants.roller_switching);
        if (GameConstants.roller_switching == true && other.gameObject.tag == "Cutter" && GameConstants.Startfarming == true)
        {
            // Destroy is deferred to the end of the frame, so transform is still valid for the
            // Instantiate below.
            Destroy(transform.gameObject);
            Instantiate(cuttingWheat, transform.position, transform.rotation);
            GameConstants.counter++;
            Debug.Log("Count wheat : " + GameConstants.counter);
        }

        // This check runs for any entering collider and tests for equality, so it fires only while
        // the counter is exactly 150.
        if (wheatnum == GameConstants.counter)
        {
            gamePlayScript.parkTrcuk_objective.SetActive(true);
            Debug.Log("Level Complete");
            Debug.Log("Parking Objective");
            gamePlayScript.weatStart_Obj[0].SetActive(false);
            gamePlayScript.weatFinsh_Obj[0].SetActive(true);

            gamePlayScript.weatStart_Obj[1].SetActive(false);
            gamePlayScript.weatFinsh_Obj[1].SetActive(true);
        }

    }
}
