/*
 * Each call to ChangePosition toggles the car between two configurations: it plays the "Take 001"
 * clip forward or backward, swaps which pair of colliders is active, and moves the four tyres onto
 * one of two sets of marker positions. The isChanged flag alone decides which way the toggle goes.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour
{
    public GameObject upperBaseCollider;
    public GameObject upperTopCollider;
    public GameObject baseCollider;
    public GameObject topCollider;
    public Transform leftFront_Tyre;
    public Transform rightFront_Tyre;
    public Transform leftRear_Tyre;
    public Transform rightRear_Tyre;
    public Transform new_leftFront_Tyre;
    public Transform new_rightFront_Tyre;
    public Transform new_leftRear_Tyre;
    public Transform new_rightRear_Tyre;
    public Transform old_leftFront_Tyre;
    public Transform old_rightFront_Tyre;
    public Transform old_leftRear_Tyre;
    public Transform old_rightRear_Tyre;
    /// <summary>
    /// False means the base colliders and old tyre positions are in use; each ChangePosition call
    /// flips it.
    /// </summary>
    public bool isChanged = false;
    public Animation hummerAnimation;

    public void ChangePosition()
    {
        if (!isChanged)
        {
            hummerAnimation["Take 001"].speed = 1;
            hummerAnimation.Play();

            baseCollider.SetActive(false);
            topCollider.SetActive(false);

            upperBaseCollider.SetActive(true);
            upperTopCollider.SetActive(true);

            // Tyres jump to the markers instantly rather than following the animation.
            leftFront_Tyre.position = new_leftFront_Tyre.position;
            leftRear_Tyre.position = new_leftRear_Tyre.position;
            rightFront_Tyre.position = new_rightFront_Tyre.position;
            rightRear_Tyre.position = new_rightRear_Tyre.position;
            isChanged = true;
        }
        else if (isChanged)
        {

            // Reverse playback needs the clip's time set to its end first, because at time 0 a
            // speed of -1 has nothing to play back.
            hummerAnimation["Take 001"].time = hummerAnimation["Take 001"].length;
            hummerAnimation["Take 001"].speed = -1;
            hummerAnimation.Play();

            baseCollider.SetActive(true);
            topCollider.SetActive(true);

            upperBaseCollider.SetActive(false);
            upperTopCollider.SetActive(false);

            leftFront_Tyre.position = old_leftFront_Tyre.position;
            leftRear_Tyre.position = old_leftRear_Tyre.position;
            rightFront_Tyre.position = old_rightFront_Tyre.position;
            rightRear_Tyre.position = old_rightRear_Tyre.position;
            isChanged = false;
        }
    }
}
