/*
 * Saves a screenshot when S is pressed, naming the file after the current level number and a
 * random suffix.
 */
using UnityEngine;

public class MyScreenCapture : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
		if (Input.GetKeyDown(KeyCode.S))
        {
            CaptureScreenshot();
        }
	}

    public void CaptureScreenshot()
    {
        // Integer Random.Range excludes 10000, so suffixes run from 1 to 9999.
        string screenName = "Screens/level_" + GameController.s_LevelNumber.ToString() + "_" + Random.Range(1, 10000).ToString() + ".png";
        ScreenCapture.CaptureScreenshot(screenName);
        Debug.Log("Screen saved " + screenName);
    }

}
