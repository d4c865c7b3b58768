/*
 * Level-select menu. It labels 18 buttons, unlocks as many as the saved "lockCounter" allows, and
 * leaves through a transition. playGame and backMenu both run that transition, then load the scene
 * held in choosenLevel two seconds later through vokeLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class levelMenuScript : MonoBehaviour
{

    public List<Button> buttonList;
    public GameObject changeObj;
    public GameObject myCanvas;
    GameObject upSide, downSide;
    int choosenLevel, coroutineCounter;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("isMusic") == 0)
        {
            GetComponent<AudioSource>().Play();
        }
        PlayerPrefs.SetInt("menuyeGeldi", 0);
        closeChangeAnim();

        int varCounter = PlayerPrefs.GetInt("lockCounter");
        for (int i = 0; i < 18; i++)
        {
            // Each button's first child holds its label, which is set from the button's object
            // name.
            buttonList[i].transform.GetChild(0).GetComponent<Text>().text = "" + buttonList[i].name;
        }
        // The unlocked count is lockCounter plus one. For example, a saved 0 opens only the first
        // button and 2 opens three. Each unlocked button has child 1 hidden and becomes clickable.
        for (int i = 0; i < varCounter + 1; i++)
        {

            buttonList[i].transform.GetChild(1).gameObject.SetActive(false);
            buttonList[i].GetComponent<Button>().interactable = true;
        }
    }

    public void playGame(int levelName)
    {
        PlayerPrefs.SetInt("levelCounter", levelName);
        openChangeAnim();
        choosenLevel = 2;
        // Invoke finds vokeLevel by its name as a string, so renaming that method stops the scene
        // load.
        Invoke("vokeLevel", 2);
    }

    public void backMenu()
    {
        openChangeAnim();
        choosenLevel = 0;
        Invoke("vokeLevel", 2);
    }

    void vokeLevel()
    {
        // Loads scene 2 for a level, which reads its number from "levelCounter", or scene 0 for
        // the main menu.
        Application.LoadLevel(choosenLevel);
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
        myCanvas.transform.GetChild(2).gameObject.SetActive(true);
        downSide = changeObj.transform.GetChild(0).gameObject;
        upSide = changeObj.transform.GetChild(1).gameObject;

        changeObj.GetComponent<Animator>().SetTrigger("isWork");
       
        coroutineCounter = 0;
        StartCoroutine(setLambs());

    }

    IEnumerator setLambs()
    {

        // Runs three passes 0.4 s apart. Pass i lights children i and i+3 on both sides, so
        // children 0 to 5 are lit by about 1.2 s, before the 2 s load.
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
