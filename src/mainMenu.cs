/*
 * Main menu. Start restores the music and sound toggles from saved prefs, where 0 means on, then
 * runs the opening transition. Play runs the closing transition and loads scene 1 two seconds
 * later. The other buttons toggle the help panel, switch between two language views, open an
 * external page, quit, or flip and save the audio settings. isSound and isMusic mirror the prefs,
 * so each toggle knows which way to flip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {

    public Sprite musicOn, musicOff, soundOn, soundOff;
    public Button musicButton, soundButton;
    public GameObject myCanvas, changeObj, helpPanel, turkishView, englishView;
    GameObject upSide, downSide;
    int coroutineCounter;
    bool isHelpOpened,isSound = true, isMusic = true;

	// Use this for initialization
	void Start ()
    {
        PlayerPrefs.SetInt("menuyeGeldi", 0);
        // PlayerPrefs.GetInt returns 0 for a missing key, so sound and music both start enabled on
        // a first run.
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            isSound = true;
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            isSound = false;
            soundButton.GetComponent<Image>().sprite = soundOff;
        }

        if (PlayerPrefs.GetInt("isMusic") == 0)
        {
            GetComponent<AudioSource>().Play();
            isMusic = true;
            musicButton.GetComponent<Image>().sprite = musicOn;
        }
        else
        {
            isMusic = false;
            musicButton.GetComponent<Image>().sprite = musicOff;
        }
        // Plays the reverse transition to reveal the menu.
        closeChangeAnim();
    }

    public void playGame()
    {
        openChangeAnim();
        Invoke("vokeLevel", 2);
    }

    public void moreBut()
    {
        // Opens a fixed web address in the system browser.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void exitGame()
    {
        Application.Quit();
    }

    public void helpButton()
    {
        isHelpOpened = !isHelpOpened;
        if (isHelpOpened)
        {
            helpPanel.SetActive(true);
        }
        else
        {
            helpPanel.SetActive(false);
        }
    }

    public void langBut(int langSelecter)
    {
        // A value of 0 shows the Turkish view, and any other value shows the English one.
        if (langSelecter == 0)
        {
            englishView.SetActive(false);
            turkishView.SetActive(true);
        }
        else
        {
            turkishView.SetActive(false);
            englishView.SetActive(true);
        }
    }

    public void setMusic()
    {
        isMusic = !isMusic;
        if (isMusic)
        {
            // Writes 0 for on and 1 for off, the encoding that Start and the level menu read
            // before playing music.
            PlayerPrefs.SetInt("isMusic", 0);
            musicButton.GetComponent<Image>().sprite = musicOn;
            GetComponent<AudioSource>().Play();
        }
        else
        {
            PlayerPrefs.SetInt("isMusic", 1);
            musicButton.GetComponent<Image>().sprite = musicOff;
            GetComponent<AudioSource>().Pause();
        }
    }

    public void setSound()
    {
        isSound = !isSound;
        if (isSound)
        {
            // Only the pref changes here, because each sound effect checks "isSound" at the moment
            // it plays.
            PlayerPrefs.SetInt("isSound", 0);
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            PlayerPrefs.SetInt("isSound", 1);
            soundButton.GetComponent<Image>().sprite = soundOff;
        }
    }

    void vokeLevel()
    {
        // Always loads scene 1, unlike the level menu, which picks its target scene.
        Application.LoadLevel(1);
    }

    void closeChangeAnim()
    {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            changeObj.GetComponent<AudioSource>().Play();
        }
        myCanvas.SetActive(true);
        changeObj.GetComponent<Animator>().SetTrigger("isWorkReverse");

    }

    public void openChangeAnim()
    {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            changeObj.GetComponent<AudioSource>().Play();
        }
        // Activates canvas child 6 for the transition. The index depends on the scene's hierarchy
        // order.
        myCanvas.transform.GetChild(6).gameObject.SetActive(true);
        downSide = changeObj.transform.GetChild(0).gameObject;
        upSide = changeObj.transform.GetChild(1).gameObject;

        changeObj.GetComponent<Animator>().SetTrigger("isWork");

        coroutineCounter = 0;
        StartCoroutine(setLambs());

    }

    IEnumerator setLambs()
    {
        // Uses the same stepping as the level menu: three 0.4 s steps that light children i and
        // i+3 on both sides, finishing before the 2 s scene load.
        while (coroutineCounter < 3)
        {
            yield return new WaitForSeconds(0.4f);
            upSide.transform.GetChild(coroutineCounter).gameObject.GetComponent<endLambScript>().isOn = true;
            upSide.transform.GetChild(coroutineCounter + 3).gameObject.GetComponent<endLambScript>().isOn = true;

            downSide.transform.GetChild(coroutineCounter).gameObject.GetComponent<endLambScript>().isOn = true;
            downSide.transform.GetChild(coroutineCounter + 3).gameObject.GetComponent<endLambScript>().isOn = true;

            coroutineCounter++;
        }
    }
}
