/*
 * When this object starts, replaces the current scene with the one at build index 1 at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;					// Enables Scene Manager
using Time = UnityEngine.Time;

public class SplashVideo : MonoBehaviour {

    public bool vitalSplash;
    public bool gssSplash;
    public bool titanSplash;
    public bool whiplashSplash;
    public bool tFGSplash;

    void Start()
    {
        SceneManager.LoadScene(1);
    }
	
}
