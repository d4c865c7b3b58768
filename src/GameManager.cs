/*
 * Runs the gameplay scene: it builds the saved level, restores the music and sound toggles,
 * handles pause, and moves between levels and scenes behind a transition animation. Music and
 * sound are stored in PlayerPrefs as 0 for on and 1 for off, so a key that was never saved reads
 * as on. Every level change follows the same order: openChangeAnim hides the canvas and lights the
 * transition lamps, a timed Invoke waits, then either setLevel swaps the level prefab and calls
 * closeChangeAnim, or setML loads a whole scene. The fields levelCounter, activeLevel and
 * coroutineCounter are shared by these timed steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attribute with a constructor that takes a Type and does nothing with it; it holds no data.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    {
    }
}

public class GameManager : MonoBehaviour {
    public GameObject pausePanel;
    public GameObject changeObj;

    public GameObject touchPanel;
    public GameObject myCanvas;
    public GameObject starPrefab;
    
    public Button musicButton;
    public Button soundButton;

    public Sprite musicOn;
    public Sprite musicOff;
    public Sprite soundOn;
    public Sprite soundOff;
    bool isSound = true;
    bool isMusic = true;
    /// <summary>
    /// True while the game runs. It starts true, so the first setPP call pauses.
    /// </summary>
    bool isPlay = true;
    GameObject downSide;
    GameObject upSide;
    GameObject activeLevel;

    /// <summary>
    /// levelCounter is the index of the current level and mirrors the "levelCounter" PlayerPrefs
    /// key. coroutineCounter is the loop index used by setLambs.
    /// </summary>
    int coroutineCounter,levelCounter;
    /// <summary>
    /// Scene index that setML loads. Levels sets it to 1 and menuButton sets it to 0.
    /// </summary>
    int choosenLevel;

    [Header("LevelList")]
    public List<GameObject> levelList;
    [Header("BackGroundList")]
    public List<Sprite> backGroundList;

    
    void Start () {
        // The saved index selects both the level prefab and the background sprite, so it must be
        // valid in levelList and backGroundList.
        setLevel(PlayerPrefs.GetInt("levelCounter"));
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
	}
    public void setPP()
    {
        // Pause and resume both fire the same "isWork" trigger, so the animator has to switch
        // between its states itself. Touch input is enabled only while playing.
        isPlay = !isPlay;
        pausePanel.GetComponent<Animator>().SetTrigger("isWork");
        if (isPlay)
        {
            touchPanel.SetActive(true);

        }
        else
        {
            touchPanel.SetActive(false);
 
        }
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            pausePanel.GetComponent<AudioSource>().Play();
        }
    }
   
	public void Levels () {
        openChangeAnim();
        choosenLevel = 1;
        // The 2 second delay lets the transition animation run before the scene is replaced.
        Invoke("setML", 2);
	}
    public void setMusic()
    {
        isMusic = !isMusic;
        if (isMusic)
        {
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
            PlayerPrefs.SetInt("isSound", 0);
            soundButton.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            PlayerPrefs.SetInt("isSound", 1);
            soundButton.GetComponent<Image>().sprite = soundOff;

        }
        
    }
    public void menuButton()
    {
        openChangeAnim();
        choosenLevel = 0;
        Invoke("setML", 2);
    }
    public void restartGame()
    {
        openChangeAnim();
        // Reloads the current level after the transition. vokeLevel passes levelCounter, which is
        // not changed here.
        Invoke("vokeLevel", 2.5f);

    }
    public void setEndPhase()
    {
        // "menuyeGeldi" counts finished levels. Starting from 0, calls one to three raise it to 3
        // and the fourth call runs reklamiAc and resets it, so reklamiAc runs on every fourth
        // call.
        if ( PlayerPrefs.GetInt("menuyeGeldi") == 3)
        {
            GetComponent<gameMenuReklam>().reklamiAc();

            PlayerPrefs.SetInt("menuyeGeldi", 0);
        }
        else
        {
            int menuCount = PlayerPrefs.GetInt("menuyeGeldi");
            PlayerPrefs.SetInt("menuyeGeldi",menuCount+1);
        }
        GameObject stars = Instantiate(starPrefab);
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            stars.GetComponent<AudioSource>().Play();

        }
        Destroy(stars, 1.5f);
        // Caps progress at index 17. At 16 the counter moves to 17, but at 17 the test 18 < 18
        // fails, so the same level is replayed. lockCounter only ever rises, so it keeps the
        // highest level reached.
        if (levelCounter + 1 < 18)
        {

            levelCounter++;
            PlayerPrefs.SetInt("levelCounter", levelCounter);
            if (PlayerPrefs.GetInt("lockCounter") < levelCounter)
                PlayerPrefs.SetInt("lockCounter", levelCounter);


        }
       
        // The stars play for 2.1 s, then vokeStar opens the transition, and 1.5 s later vokeLevel
        // builds the next level, 3.6 s after the level ends.
        Invoke("vokeStar",2.1f);

    }
    void vokeStar()
    {

        openChangeAnim();
        Invoke("vokeLevel", 1.5f);
    }
    void vokeLevel()
    {
        setLevel(levelCounter);
    }
    public void setLevel(int levelNum)
    {
        // Refreshes levelCounter from PlayerPrefs, which setEndPhase has already updated, so the
        // field and the saved value stay the same.
        levelCounter = PlayerPrefs.GetInt("levelCounter");
        Destroy(activeLevel);
        activeLevel = Instantiate(levelList[levelNum]);

        // The background is the SpriteRenderer on the main camera's first child, chosen by the
        // same index as the level.
        Camera.main.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = backGroundList[levelNum];

        closeChangeAnim();
    }
    void setML()
    {
        // Loads a whole scene by build index, which discards this manager and the current level.
        Application.LoadLevel(choosenLevel);

    }
    public void openChangeAnim()
    {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            changeObj.GetComponent<AudioSource>().Play();
        }
        myCanvas.SetActive(false);
        // Child 0 is the lower half of the transition and child 1 the upper half. setLambs reads
        // both through these fields.
        downSide = changeObj.transform.GetChild(0).gameObject;
        upSide = changeObj.transform.GetChild(1).gameObject;
        changeObj.GetComponent<Animator>().SetTrigger("isWork");
        // Reset before the coroutine starts, because setLambs uses this field as its loop index.
        coroutineCounter = 0;
        StartCoroutine(setLambs());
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
    IEnumerator setLambs()
    {
        // Runs three steps 0.4 s apart. Step i turns on children i and i+3 of both halves, so 12
        // lamps are lit over 1.2 s and each half needs at least six children.
        while (coroutineCounter < 3)
        {
            yield return new WaitForSeconds(0.4f);
            upSide.transform.GetChild(coroutineCounter).gameObject.GetComponent<endLambScript>().isOn = true;
            upSide.transform.GetChild(coroutineCounter+3).gameObject.GetComponent<endLambScript>().isOn = true;

            downSide.transform.GetChild(coroutineCounter).gameObject.GetComponent<endLambScript>().isOn= true;
            downSide.transform.GetChild(coroutineCounter+3).gameObject.GetComponent<endLambScript>().isOn = true;
            coroutineCounter++;
        }
    }
}
