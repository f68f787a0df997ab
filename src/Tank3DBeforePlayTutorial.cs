/*
 * On enable, sets a static flag and asks the main menu to go straight to gameplay. It also logs
 * welcome analytics events and can show a hint panel whose first blank text is typed out one
 * character at a time.
 */
using UnityEngine;
using System.Collections;
using System;

public class Tank3DBeforePlayTutorial : MonoBehaviour {

    public Transform OptionsButton;
    public Transform PlayEnforcer;

    /// <summary>
    /// Static, so the flag is still set after this object is gone; this component only ever sets it
    /// to true.
    /// </summary>
    public static bool GoToGameplay = false;
    
    void OnEnable()
    {
        GoToGameplay = true;

        var mainMenu = FindObjectOfType<MainMenu>();
        // Assumes that a MainMenu exists in the scene when this component is enabled.
        mainMenu.DirectToGamePlay();
    }

    void OnDisable()
    {

    }

	// Use this for initialization
	void Start () {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnPlayPressed()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play");

        // Shows the PlayEnforcer panel and types the hint into its first empty TextMesh, using a
        // width of 20.
        ActivateObject(PlayEnforcer, "Lets get familiar with what we have!",20);
    }

    void ActivateObject(Transform objectToActivate, string str, int width)
    {
        objectToActivate.gameObject.SetActive(true); 
        
        var texts = objectToActivate.GetComponentsInChildren<TextMesh>();
        foreach (var text in texts)
        {
            // Only the first blank TextMesh gets the string, so labels that already have text keep
            // it.
            if (text.text.Equals(string.Empty))
            {

                this.SetText(text, str, width);
                break;
            }
        }       
    }

    void SetText(TextMesh text, string str, int width)
    {       
       
        // The prepared string is revealed at a speed of 28 characters per second.
        StartCoroutine(AnimateText(text, 
            Constants.ResolveTextSize(str,width), 28));
    }

    IEnumerator AnimateText(TextMesh text, string str, int speed = 175)
    {        
        
        // At 28 characters per second, each step waits about 0.036 seconds, so a 35-character
        // string takes about 1.25 seconds.
        for (int length = 1; length <= str.Length; length++)
        {            
            text.text = str.Substring(0, length);
            yield return new WaitForSeconds(1f / speed);            
        }

    }

    void OnToGamePlayPressed()
    {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Welcome:Play:Battle");
        PlayEnforcer.gameObject.SetActive(false);
    }
}
