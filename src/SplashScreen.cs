/*
 * Fills the logo image over time and, after 0.2 s, plays the object's audio, then loads MainMenu 3
 * s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashScreen : MonoBehaviour
{

    public Image Logo;
    float speed = 0.75f;

    // Use this for initialization
    void Start()
    {


        StartCoroutine(GoingToMainMenu());
    }

    // Update is called once per frame
    void Update()
    {
        if (Logo.fillAmount <= 1)
        {
            // At 0.75 per second, a logo that starts empty fills in about 1.33 s, well before the
            // scene changes at 3.2 s.
            Logo.fillAmount += speed * Time.deltaTime;
        }


    }



    IEnumerator GoingToMainMenu()
    {
        yield return new WaitForSeconds(0.2f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(3.0f);
        SceneManager.LoadScene("MainMenu");
    }
}
