using UnityEngine;

public class CtrlOutOfFuel : MonoBehaviour
{
    public GameObject LevelFailed;
    public GameObject HUDGame;

    // Use this for initialization
    void Start ()
    {
        // The HUD is hidden as soon as the out-of-fuel screen starts. ShowLevelFailed then brings
        // up the failure panel.
        HUDGame.SetActive(false);
        Animator anim = GetComponent<Animator>();
        anim.applyRootMotion = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ShowLevelFailed()
    {
        LevelFailed.SetActive(true);
    }
}
