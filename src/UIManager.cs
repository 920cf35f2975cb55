/*
 * Runs the quiz screen's interaction. Lifeline buttons and the leave prompt store a request code
 * in the static requestNo and open a shared confirmation panel. onSurityYes then dispatches on
 * that code: it applies a lifeline, judges option A to D through CheckForTrueOrFalse for codes 11
 * to 14, or leaves the game. After a result, resetAlphas either shows ads at set prize levels,
 * advances QuestionAndAnswersManager.queNo and loads the next question, or saves a new high score
 * or reloads the scene. Update handles Escape and presses that close the prize ladder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class UIManager : MonoBehaviour {

	public UILabel questionString;
	public UILabel opt1;
	public UILabel opt2;
	public UILabel opt3;
	public UILabel opt4;
    public UIButton life5050;
    public UIButton selectedLifeLine;
    public UIButton lifeAud;
    public UIButton lifePhone;
    public UIButton lifePhoneAnswer;
    public UILabel lifePhoneAnswerLabel;
    public UIButton lifeChangeQue;
    public UIButton AudioOnTheSpot;
    public UIButton twitter;
    public UILabel resultDesc;

    /// <summary>
    /// Set in Awake; other scripts, such as QuestionAndAnswersManager and SoundManager, reach the
    /// screen through it.
    /// </summary>
    public static UIManager instance;

    public UISprite priceMoney;
     public UISprite descriptionSprite;
    public UIPanel queAnsPanel;

    public int questionNumber;

    /// <summary>
    /// Prize ladder labels, one per stage; priceMoneyAlphaSetup touches indices 0 to 14, so at
    /// least 15 entries are needed.
    /// </summary>
    public UILabel[] priceMoneyArray;

    public UILabel victoryPriceSprite;

    public UIPanel surityPanel;
    public UILabel requestString;
    /// <summary>
    /// Pending request: 1 audience poll, 2 phone, 3 change question, 4 fifty-fifty, 11 to 14
    /// options A to D, 15 leave game.
    /// </summary>
    public static int requestNo;

    public TweenScale priceMoneyParent;

    public string requestText;

     /// <summary>
     /// Poll sprites in four groups of three, one group per correct option; onSureAudiencePoll
     /// reads indices 0 to 11.
     /// </summary>
     public UnityEngine.Sprite[] audiencePoll; 
     
    public UIButton audiencePollPanel;
    public UIButton phonePanel;

    /// <summary>
    /// Set when the phone lifeline is confirmed; from then on, every correct answer before the last
    /// resets the phone button in resetAlphas.
    /// </summary>
    private bool lifePhoneUsed;

    public UnityEngine.Sprite phoneCalling;

    public UILabel connectingLable;

    /// <summary>
    /// Static, so these flags keep their values across the scene reload in loadInterstitial; each
    /// is set when its lifeline button is picked, ahead of the confirmation.
    /// </summary>
    public static bool isPhoneUsed;
    public static bool isAudUsed;
    public static bool is5050Used;
    public static bool isChangeQueUsed;

    public Camera cameraMain;
    public GameObject questionAndAnswerManager;
    
    void Start()
    {
        questionNumber = 0;
        // NeverSleep keeps the screen on during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Awake()
    {
        instance = this;
    }
	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape asks to leave only while the home sprite is hidden; confirming runs case 15
            // in onSurityYes, which reloads the scene.
            if(!HomeScreenUI.instance.homeSprite.gameObject.activeSelf)
            {
                requestNo = 15;
                requestString.text = "Are you sure ? you want to leave the game ?";
                surityPanel.gameObject.SetActive(true);
                SoundManager.instance.OnDialogueBox();
            }
        }
        
            
        // This check runs independently of the one above, so an Escape press with the profile
        // panel open also shows the banner again and closes the panel.
        if(HomeScreenUI.instance.profilePanel.gameObject.activeSelf)
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                questionAndAnswerManager.GetComponent<QuestionAndAnswersManager>().reloadBanner();
                HomeScreenUI.instance.profilePanel.gameObject.SetActive(false);
            }
        }
        
       
        // Any press of the primary button rewinds the prize ladder tween that OnMoneyButtonClick
        // plays forward.
        if (Input.GetMouseButtonDown(0))
        {
           priceMoneyParent.PlayReverse();
        }
        
    }
    
    
    /// <summary>
    /// Each lifeline method fires its button's select trigger, marks the lifeline used, stores its
    /// request code and opens the confirmation panel with a matching question and the dialogue
    /// sound.
    /// </summary>
    public void lifeLine5050()
    {
        life5050.GetComponent<Animator>().SetTrigger("select5050");
        is5050Used = true;
        requestNo = 4;
        requestString.text = "Are you sure ? You want to use your life-line 50:50 ?";
        surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void lifeLineAudiencePoll()
    {
        lifeAud.GetComponent<Animator>().SetTrigger("selectAud");
        isAudUsed = true;
        requestNo = 1;
        requestString.text = "Are you sure ? You want to use your life-line AudiencePoll ?";
        surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void lifeLinePhoneFriend()
    {
        lifePhone.GetComponent<Animator>().SetTrigger("selectPhone");
        isPhoneUsed = true;
        requestNo = 2;
        requestString.text = "Are you sure ? You want to use your life-line Phone-O-Friend ?";
        surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void lifeLineChangeQuestion()
    {
        lifeChangeQue.GetComponent<Animator>().SetTrigger("selectChangeQue");
        isChangeQueUsed = true;
        requestNo = 3;
        requestString.text = "Are you sure ? You want to use your life-line QuestionReplace ?";
        surityPanel.gameObject.SetActive(true);
        SoundManager.instance.OnDialogueBox();
    }

    public void facebookSelect()
    {
    }
	
    public void twitterSelect()
    {
        twitter.GetComponent<Animator>().SetTrigger("selectTwitter");

    }
	
    /// <summary>
    /// Dims every ladder label to alpha 0.3 and then raises the current one to 1; currentQueNumber
    /// must be 0 to 14, e.g. 2 for stage 3.
    /// </summary>
    public void priceMoneyAlphaSetup(int currentQueNumber)
    {
        Color alp;
		for (int i=0;i<15;i++)
		{
		alp= priceMoneyArray[i].color;
        alp.a = 0.3f;
        priceMoneyArray[i].color = alp;
		}
		
		alp= priceMoneyArray[currentQueNumber].color;
        alp.a = 1f;
        priceMoneyArray[currentQueNumber].color = alp;
    }
	
    /// <summary>
    /// Reads CheckForTrueOrFalse.currAnswerRes to choose between moving on and ending the game.
    /// </summary>
    public void resetAlphas()
    {
        SoundManager.instance.OnLifeLine();
        if (CheckForTrueOrFalse.instance.currAnswerRes == true)
        {
            // Stage 15 is the last one: instead of loading another question, it sets the top prize
            // on the victory label and in CheckForTrueOrFalse, then calls setProfile.
            if (QuestionAndAnswersManager.queNo == 15)
            {
                instance.victoryPriceSprite.text = "₹ 7,00,00,000";
                CheckForTrueOrFalse.priceMoney = 70000000;
                CheckForTrueOrFalse.instance.moneyString = "7,00,00,000";
                CheckForTrueOrFalse.instance.setProfile();
            }

            else
            {
                // Undoes the phone answer display: it stops the pulse tween started in
                // onSurePhoneOFriend, hides the answer button and restores the button's scale to
                // one.
                if(lifePhoneUsed)
                {
                    connectingLable.gameObject.SetActive(false);
                    lifePhone.GetComponent<TweenScale>().enabled = false;
                    lifePhoneAnswer.gameObject.SetActive(false);
                    lifePhone.enabled = false;
                    lifePhone.normalSprite = "PhoneOff";
                    lifePhone.transform.localScale = Vector3.one;
                }



                // priceMoneyLong still holds the prize of the question just answered, because
                // loadTheGun runs below; so ads follow stages 5, 7, 10 and 14, e.g. 80000 after
                // stage 5.
                if (QuestionAndAnswersManager.instance.priceMoneyLong == 80000)
                {
                    AppodealDemo.instance.showInterstitialOrVideo();
                }
                if (QuestionAndAnswersManager.instance.priceMoneyLong == 320000)
                {
                    AppodealDemo.instance.showSkippableVideo();
                }
                if (QuestionAndAnswersManager.instance.priceMoneyLong == 2500000)
                {
                    AppodealDemo.instance.showInterstitial();
                }
                if (QuestionAndAnswersManager.instance.priceMoneyLong == 50000000)
                {
                    AppodealDemo.instance.showInterstitialOrVideo();
                }
                audiencePollPanel.gameObject.SetActive(false);
                descriptionSprite.gameObject.SetActive(false);
                queAnsPanel.gameObject.SetActive(true);
                // The increment must come before loadTheGun, which reads queNo to pick the next
                // band and prize.
                QuestionAndAnswersManager.queNo++;
                QuestionAndAnswersManager.instance.loadTheGun();
                queAnsPanel.alpha = 1;
            }
        }
        else
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so the first game with any winnings
            // sets a high score; the cast to int keeps the top prize of 70000000 intact.
            if (CheckForTrueOrFalse.priceMoney > PlayerPrefs.GetInt("highScoreInt"))
            {
                PlayerPrefs.SetString("highScore", CheckForTrueOrFalse.instance.moneyString);
                PlayerPrefs.SetInt("highScoreInt", (int)CheckForTrueOrFalse.priceMoney);
                HomeScreenUI.instance.restart = true;
                CheckForTrueOrFalse.instance.setProfile();
            }
            else
            {
                loadInterstitial();
            }
        }
    }
    
    public void loadInterstitial()
    {
        AppodealDemo.instance.showInterstitial();
        // Reloading the kbc scene rebuilds this screen's objects, but static fields such as
        // requestNo and the lifeline flags keep their values.
        Application.LoadLevel("kbc");    
        
    }

    public void onSurityYes()
    {
        SoundManager.instance.OnClick();
        switch(requestNo)
        {
            case 1:
            onSureAudiencePoll();
            lifeAud.normalSprite = "AudiancePollOff";
            break;

            case 2:
            // The coroutine runs up to its first wait and returns, so the panel below closes while
            // the call is still connecting.
            StartCoroutine(onSurePhoneOFriend());
            lifePhoneUsed = true;
            break;

            case 3:
            onSureChangeQuestion();
            lifeChangeQue.normalSprite = "QuestionReplaceOff";
            break;

            case 4:
            onSureFiftyFifty();
            life5050.normalSprite = "5050Off";
            break;
            
            case 11:
                // Codes 11 to 14 judge opt1 to opt4 by exact text comparison with trueAnswer.
                if (opt1.text==QuestionAndAnswersManager.instance.trueAnswer)
                {
                    CheckForTrueOrFalse.instance.trueAnswerEvent();
                }
                else
                {
                    CheckForTrueOrFalse.instance.falseAnswerEvent();
                }
            break;

            case 12:

                if (opt2.text==QuestionAndAnswersManager.instance.trueAnswer)
                {
                  
                    CheckForTrueOrFalse.instance.trueAnswerEvent();
                }
                else
                {
                    CheckForTrueOrFalse.instance.falseAnswerEvent();
                }
            break;

            case 13:
                if (opt3.text==QuestionAndAnswersManager.instance.trueAnswer)
                {
                   
                    CheckForTrueOrFalse.instance.trueAnswerEvent();
                }
                else
                {
                    CheckForTrueOrFalse.instance.falseAnswerEvent();
                }
            break;

            case 14:

                if (opt4.text==QuestionAndAnswersManager.instance.trueAnswer)
                {
                   
                    CheckForTrueOrFalse.instance.trueAnswerEvent();
                }
                else
                {
                    CheckForTrueOrFalse.instance.falseAnswerEvent();
                }
            break;
            
            case 15:
            loadInterstitial();
            break;
        }
        
        // Runs after every request, including codes the switch does not handle.
        surityPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the first two wrong options in the order C, A, D, B and turns off their colliders so
    /// they cannot be tapped. cleared caps the count at 2.
    /// </summary>
    private void onSureFiftyFifty()
    {
        life5050.enabled = false;
        // Example: if the answer is B, then C and A are cleared, the cap skips D, and D stays with
        // B; if the answer is C, then A and D are cleared and B stays.
        int cleared = 0;
        if (opt3.text!=QuestionAndAnswersManager.instance.trueAnswer && cleared < 2)
        {
            cleared=cleared+1;
            opt3.text = string.Empty;
            opt3.parent.GetComponent<Collider>().enabled = false;
        }
        
        if (opt1.text!=QuestionAndAnswersManager.instance.trueAnswer && cleared < 2)
        {
            cleared=cleared+1;
            opt1.text = string.Empty;
            opt1.parent.GetComponent<Collider>().enabled = false;
        }
        
        if (opt4.text!=QuestionAndAnswersManager.instance.trueAnswer && cleared < 2)
        {
            cleared=cleared+1;
            opt4.text = string.Empty;
            opt4.parent.GetComponent<Collider>().enabled = false;
        }
        
        if (opt2.text!=QuestionAndAnswersManager.instance.trueAnswer && cleared < 2)
        {
            cleared=cleared+1;
            opt2.text = string.Empty;
            opt2.parent.GetComponent<Collider>().enabled = false;
        }
        SoundManager.instance.OnLifeLine();
    }

    private void onSureAudiencePoll()
    {
        lifeAud.enabled = false;
		audiencePollPanel.gameObject.SetActive(true);
		audiencePollPanel.enabled = true;
        Debug.Log("answer");
        // Each branch picks one of three sprites from the correct option's group; e.g. answer B
        // draws index 3, 4 or 5, since the upper bound is excluded.
        if (opt1.text==QuestionAndAnswersManager.instance.trueAnswer)
        {
             audiencePollPanel.normalSprite = audiencePoll[Random.Range(0, 3)].name;
            Debug.Log("A answer");
        }
        
        if (opt2.text==QuestionAndAnswersManager.instance.trueAnswer)
        {
             audiencePollPanel.normalSprite = audiencePoll[Random.Range(3, 6)].name;
            Debug.Log("B answer");
        }
        
        if (opt3.text==QuestionAndAnswersManager.instance.trueAnswer)
        {
             audiencePollPanel.normalSprite = audiencePoll[Random.Range(6, 9)].name;
            Debug.Log("c answer");
        }
        
        if (opt4.text==QuestionAndAnswersManager.instance.trueAnswer)
        {
             audiencePollPanel.normalSprite = audiencePoll[Random.Range(9, 12)].name;
            Debug.Log("d answer");
        }

            SoundManager.instance.OnLifeLine();
    }
    
    private IEnumerator onSurePhoneOFriend()
    {
        phonePanel.gameObject.SetActive(true);
		phonePanel.enabled = true;
		phonePanel.normalSprite = phoneCalling.name;
		connectingLable.gameObject.SetActive(true);
		// The calling panel and connecting label stay up for four seconds before the friend's
		// answer appears.
		yield return new WaitForSeconds(4f);
        SoundManager.instance.OnLifeLine();
		phonePanel.gameObject.SetActive(false);
		lifePhoneAnswer.gameObject.SetActive(true);
		phonePanel.enabled = false;

			if (opt1.text==QuestionAndAnswersManager.instance.trueAnswer)
			{
				
				lifePhoneAnswerLabel.text = "A";
			}
    
    		if (opt2.text==QuestionAndAnswersManager.instance.trueAnswer)
    		{
				
				lifePhoneAnswerLabel.text = "B";
			}
    
   			if (opt3.text==QuestionAndAnswersManager.instance.trueAnswer)
    		{
        	
				lifePhoneAnswerLabel.text = "C";
			}
    
    		if (opt4.text==QuestionAndAnswersManager.instance.trueAnswer)
    		{
				
				lifePhoneAnswerLabel.text = "D";
			}
			// The Animators are turned off so the TweenScale components can animate the buttons;
			// resetAlphas turns the phone tween off again after the next correct answer.
			lifePhone.GetComponent<Animator>().enabled = false;
			lifePhoneAnswer.GetComponent<Animator>().enabled = false;
			lifePhone.GetComponent<TweenScale>().enabled = true;
            lifePhoneAnswer.GetComponent<TweenScale>().enabled = true;
            lifePhone.enabled = false;
    }

    private void onSureChangeQuestion()
    {
        SoundManager.instance.OnLifeLine();
        lifeChangeQue.enabled = false;
        // queNo is unchanged, so the new row comes from the same band at the same prize, and
        // stages 5, 8 and 11 show the banner again.
        QuestionAndAnswersManager.instance.loadTheGun();
        // Turns all four option colliders back on, including any the fifty-fifty lifeline turned
        // off.
        opt1.parent.GetComponent<Collider>().enabled = true;
        opt2.parent.GetComponent<Collider>().enabled = true;
        opt3.parent.GetComponent<Collider>().enabled = true;
        opt4.parent.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Closes the panel without acting; the select trigger and used flag set when the lifeline was
    /// picked stay as they are.
    /// </summary>
    public void onSurityNo()
    {
        SoundManager.instance.OnClick();
        surityPanel.gameObject.SetActive(false);
    }

    public void OnMoneyButtonClick() {
        priceMoneyParent.PlayForward();
    }


    public void OnMoneyPanel(){
        priceMoneyParent.PlayReverse();
    }
    
}
