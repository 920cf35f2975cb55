/*
 * Handles the player's pick among four answer options. Each checkForXisTrue method only asks for
 * confirmation: it stores a request code in UIManager.requestNo, quotes that option's label and
 * opens the confirmation panel with a sound. trueAnswerEvent and falseAnswerEvent show the outcome
 * and fade this panel out through reduceAlpha. setProfile then opens the profile panel with this
 * game's prize and lifeline use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckForTrueOrFalse : MonoBehaviour {
    
    public string resultDescription;
    /// <summary>
    /// Assigned in Awake, so other scripts reach the last awakened instance through it.
    /// </summary>
    public static CheckForTrueOrFalse instance;
    public bool currAnswerRes;
    /// <summary>
    /// Static prize in rupees set by falseAnswerEvent; HomeScreenUI.OnBackFromProfile casts it to
    /// int for highScoreInt.
    /// </summary>
    public static long priceMoney;
    public string moneyString;
    public GameObject cameraMain;
    
    // Use this for initialization
    void Awake () {
        instance = this;
    }
    
    // Update is called once per frame
    void Update () {
	
    }
    
    
    
    
    public void checkForAisTrue(){

        // Option A uses code 11, and B, C and D use 12, 13 and 14, so requestNo tells which option
        // the pending confirmation refers to.
        UIManager.requestNo = 11;
        UIManager.instance.requestString.text = "Are you sure ? '" + UIManager.instance.opt1.text + "' is true answer ?";
        UIManager.instance.surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void checkForBisTrue()
    {
        UIManager.requestNo = 12;
        UIManager.instance.requestString.text = "Are you sure ? '" + UIManager.instance.opt2.text + "' is true answer ?";
        UIManager.instance.surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void checkForCisTrue()
    {
        UIManager.requestNo = 13;
        UIManager.instance.requestString.text = "Are you sure ? '" + UIManager.instance.opt3.text + "' is true answer ?";
        UIManager.instance.surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void checkForDisTrue()
    {
        UIManager.requestNo = 14;
        UIManager.instance.requestString.text = "Are you sure ? '" + UIManager.instance.opt4.text + "' is true answer ?";
        UIManager.instance.surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void trueAnswerEvent()
    {
        currAnswerRes = true;
        // Reads priceMoney from QuestionAndAnswersManager, not this class's static priceMoney,
        // which only falseAnswerEvent sets.
        UIManager.instance.victoryPriceSprite.text = "₹ "+QuestionAndAnswersManager.instance.priceMoney;
        UIManager.instance.resultDesc.text = resultDescription;
        // Started by name, so the string must match the reduceAlpha method exactly.
        StartCoroutine("reduceAlpha");
        UIManager.instance.descriptionSprite.gameObject.SetActive(true);
        SoundManager.instance.OnTrueAnswer();

    }

	 IEnumerator reduceAlpha(){


        // Alpha drops by 3 per second, so a panel at alpha 1 falls below 0.05 in about 0.32 s.
        while (transform.GetComponent<UIPanel>().alpha > 0.05f)
        {
            transform.GetComponent<UIPanel>().alpha -= (Time.deltaTime * 3);
		    yield return 0;
	    }
        // Only after the fade are the parents of the four option labels given working colliders
        // again, then this object is hidden.
        UIManager.instance.opt1.parent.GetComponent<Collider>().enabled = true;
        UIManager.instance.opt2.parent.GetComponent<Collider>().enabled = true;
        UIManager.instance.opt3.parent.GetComponent<Collider>().enabled = true;
        UIManager.instance.opt4.parent.GetComponent<Collider>().enabled = true;
        gameObject.SetActive(false);
        

	}

    public void falseAnswerEvent()
    {
        currAnswerRes = false;

        StartCoroutine("reduceAlpha");
        SoundManager.instance.OnLose();
        // Later checks overwrite earlier ones, so their order matters: for queNo 9 the first sets
        // 40,000, the second overwrites it with 3,20,000 and the third is skipped.
        if (QuestionAndAnswersManager.queNo > 4)
        {
            UIManager.instance.victoryPriceSprite.text = "₹ 40,000";
            moneyString = "40,000";
            priceMoney = 40000;
        }
        
        if (QuestionAndAnswersManager.queNo > 7)
        {
            UIManager.instance.victoryPriceSprite.text = "₹ 3,20,000";
            moneyString = "3,20,000";
            priceMoney = 320000;
        }
        if (QuestionAndAnswersManager.queNo > 11)
        {
            UIManager.instance.victoryPriceSprite.text = "₹ 50,00,000";
            moneyString = "50,00,000";
            priceMoney = 5000000;
        }
        
        // At queNo 4 or below only the label shows ₹ 0; moneyString and priceMoney keep whatever
        // values they held before.
        if (QuestionAndAnswersManager.queNo <= 4)
        {
            SoundManager.instance.OnLose();
            UIManager.instance.victoryPriceSprite.text = "₹ 0";
        }
        UIManager.instance.resultDesc.text = "ooops! It was wrong answer...better luck next time. \n True answer is : " + QuestionAndAnswersManager.instance.trueAnswer;
        UIManager.instance.descriptionSprite.gameObject.SetActive(true);
    }

    public void setProfile()
    {
        SoundManager.instance.OnVictory();
        // OnProfile runs first and fills name, score and lifeline dimming from PlayerPrefs; the
        // lines after it overwrite those with this game's result.
        HomeScreenUI.instance.OnProfile();
        HomeScreenUI.instance.playerName.text = "Type your name here!";
        // Makes the name field editable and clickable so the player can type over the placeholder,
        // which OnBackFromProfile never stores as a name.
        HomeScreenUI.instance.playerProfileTextBox.enabled = true;
        HomeScreenUI.instance.playerProfileTextBox.GetComponent<Collider>().enabled = true;
        HomeScreenUI.instance.score.text = moneyString;
        // Used lifelines are drawn at full alpha and stored as 1, unused ones at 0.5 and stored as
        // 0; OnProfile dims any key not equal to 1 to 0.3.
        if (UIManager.is5050Used)
        {
            HomeScreenUI.instance.life5050.alpha = 1;
            PlayerPrefs.SetInt("life5050", 1);
        }
        else
        {
            HomeScreenUI.instance.life5050.alpha = 0.5f;
            PlayerPrefs.SetInt("life5050", 0);
        }
        if (UIManager.isAudUsed)
        {
            HomeScreenUI.instance.lifeAud.alpha = 1;
            PlayerPrefs.SetInt("lifeAud", 1);
        }
        else
        {
            HomeScreenUI.instance.lifeAud.alpha = 0.5f;
            PlayerPrefs.SetInt("lifeAud", 0);
        }
        if (UIManager.isChangeQueUsed)
        {
            HomeScreenUI.instance.lifeChange.alpha = 1;
            PlayerPrefs.SetInt("lifeChangeQue", 1);
        }
        else
        {
            HomeScreenUI.instance.lifeChange.alpha = 0.5f;
            PlayerPrefs.SetInt("lifeChangeQue", 0);
        }
        if (UIManager.isPhoneUsed)
        {
            HomeScreenUI.instance.lifePhone.alpha = 1;
            PlayerPrefs.SetInt("lifePhone", 1);
        }
        else
        {
            HomeScreenUI.instance.lifePhone.alpha = 0.5f;
            PlayerPrefs.SetInt("lifePhone", 0);
        }

    }
    
    
   
}
