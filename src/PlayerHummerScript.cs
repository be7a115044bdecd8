/*
 * Drives the vehicle's animations and farming triggers from the car controller on the same object.
 * Every frame, Update reads the controller's speed and sets the animator speeds for the two
 * buffalo objects and the player, and it switches the buffalo animators off when the vehicle is
 * nearly stopped. OnTriggerEnter reacts to tagged colliders. It fails or completes the level
 * through GameOverScript. On each farming start area, it sets the shared Startfarming flag and
 * changes which GamePlayScript meshes and button animations are active. Start must run before
 * Update, because carController is only assigned there.
 */
using UnityEngine;


public class PlayerHummerScript : MonoBehaviour
{

    public GamePlayScript gamePlayScript;
    public GameOverScript gameOver;

    public GameObject buffallowRight;
    public GameObject buffallowLeft;
    public GameObject Player;

    RCC_CarControllerV3 carController;

    int co = 10;

     void Start()
    {

        // This assumes an RCC_CarControllerV3 is on this object; without one, every Update throws.
        carController = GetComponent<RCC_CarControllerV3>();

    }

     void Update()
    {

        // The speed bands are open intervals, so at exactly 4.2 or 7 no band matches and the
        // animators keep whatever the previous frame set.
        if (carController.speed > 3.0f && carController.speed < 4.2f)
        {

            buffallowRight.GetComponent<Animator>().speed = 0.5f;
            buffallowLeft.GetComponent<Animator>().speed = 0.5f;
            Player.GetComponent<Animator>().speed = 0.5f;

            buffallowRight.GetComponent<Animator>().enabled = true;
            buffallowLeft.GetComponent<Animator>().enabled = true;
            Player.GetComponent<Animator>().SetBool("walk", true);

        }

         if (carController.speed > 4.2f && carController.speed < 7f)
        {

            buffallowRight.GetComponent<Animator>().speed = 0.8f;
            buffallowLeft.GetComponent<Animator>().speed = 0.8f;
            Player.GetComponent<Animator>().speed = 0.8f;

            buffallowRight.GetComponent<Animator>().enabled = true;
            buffallowLeft.GetComponent<Animator>().enabled = true;
            Player.GetComponent<Animator>().SetBool("walk", true);
        }


        if (carController.speed > 7f)
        {

            buffallowRight.GetComponent<Animator>().speed = 1;
            buffallowLeft.GetComponent<Animator>().speed = 1;
            Player.GetComponent<Animator>().speed = 1;

            buffallowRight.GetComponent<Animator>().enabled = true;
            buffallowLeft.GetComponent<Animator>().enabled = true;
            Player.GetComponent<Animator>().SetBool("walk", true);

        }

        // Below 3, only the buffalo slow to 0.1; the player's animator speed and walk flag stay as
        // the last band left them.
        if (carController.speed < 3.0f)
        {

            buffallowRight.GetComponent<Animator>().speed = 0.1f;
            buffallowLeft.GetComponent<Animator>().speed = 0.1f;


        }

        // This runs after the block above, so at any speed under 0.001, including a negative
        // reading, the buffalo animators get speed 0.1 and are then disabled. A later frame above
        // 3 enables them again.
        if (carController.speed < 0.001f)
        {

            buffallowRight.GetComponent<Animator>().enabled = false;
            buffallowLeft.GetComponent<Animator>().enabled = false;

        }

    }


     void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "WaterGameOver")
        {
            Debug.Log("Game Over in Water Entering.");
            GameConstants.levelFailed = true;
            gameOver.LevelFailed();

        }

        // Each start tag hides a pair of StartMeshes (1 and 4 here, then 2 and 5, 3 and 6, and 0
        // and 7 below) and enables one ButtonsAnimation entry by index. Startfarming is the flag
        // the plowing and wheat triggers require.
        if (other.gameObject.tag == "PlowingStartMesh")
        {

            Debug.Log("Button Animation");
             GameConstants.Startfarming = true;
            gamePlayScript.StartMeshes[1].SetActive(false);
            gamePlayScript.StartMeshes[4].SetActive(false);
            gamePlayScript.ButtonsAnimation[0].enabled = true;
            gamePlayScript.ButtonsAnimation[1].transform.parent.gameObject.SetActive(true);

        }
        if (other.gameObject.tag == "WateringStartMesh")
        {


            Debug.Log("Button Animation");
            GameConstants.Startfarming = true;
            gamePlayScript.StartMeshes[2].SetActive(false);
            gamePlayScript.StartMeshes[5].SetActive(false);
            gamePlayScript.ButtonsAnimation[0].transform.parent.gameObject.SetActive(true);
            gamePlayScript.ButtonsAnimation[1].enabled = true;
            gamePlayScript.ButtonsAnimation[1].transform.parent.gameObject.SetActive(true);

        }

        if (other.gameObject.tag == "SeedingStartMesh")
        {

            Debug.Log("Button Animation");
            GameConstants.Startfarming = true;
            gamePlayScript.StartMeshes[3].SetActive(false);
            gamePlayScript.StartMeshes[6].SetActive(false);
            gamePlayScript.ButtonsAnimation[0].transform.parent.gameObject.SetActive(true);
            gamePlayScript.ButtonsAnimation[2].enabled = true;
            gamePlayScript.ButtonsAnimation[1].transform.parent.gameObject.SetActive(true);

        }
        if (other.gameObject.tag == "HarvestingStartMesh")
        {


            Debug.Log("Button Animation");
            GameConstants.Startfarming = true;
            gamePlayScript.StartMeshes[0].SetActive(false);
            gamePlayScript.StartMeshes[7].SetActive(false);
            gamePlayScript.ButtonsAnimation[0].transform.parent.gameObject.SetActive(true);
            gamePlayScript.ButtonsAnimation[3].enabled = true;
            gamePlayScript.ButtonsAnimation[1].transform.parent.gameObject.SetActive(true);

        }

        // The isGameOver check means that once the game is over, entering the finish point no
        // longer calls LevelComplete.
        if (other.gameObject.tag == "Finishpoint" && GameConstants.isGameOver == false)
        {
            Debug.Log("Level 4 complete.");

            gameOver.LevelComplete();
            gamePlayScript.roller[0].enabled = false;
            gamePlayScript.paricles[0].SetActive(false);
            gamePlayScript.paricles[1].SetActive(false);
        }
    }
}
