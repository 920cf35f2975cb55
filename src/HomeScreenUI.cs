/*
 * Drives the home menu: the audio switch, starting a game, and the options and profile panels. The
 * audio state lives in SoundManager.audioOn and is mirrored into AudioListener.volume and both
 * toggles. Panels open by scaling up from zero with scalePane and close by scaling back to zero,
 * after which waitFor1Sec deactivates them and can reload the scene. The profile panel reads name,
 * score and lifeline flags from PlayerPrefs and writes name and score back when closed.
 */
using UnityEngine;
using System.Collections;

public class HomeScreenUI : MonoBehaviour
{

    public static HomeScreenUI instance;
    public UIPanel mainPanel;
    public UIPanel homePanel;
    public UIPanel optPanel;
    public UIPanel profilePanel;
    public bool musicOn;
    public bool soundOn;
    public UIButton music;
    public UIButton sound;
    public Sprite musicOff;
    public Sprite musicOnsprite;
    public UILabel playerName;
    public UILabel score;
    public UISprite life5050;
    public UISprite lifeAud;
    public UISprite lifePhone;
    public UISprite lifeChange;
    public UIInput playerProfileTextBox;
    public UISprite homeSprite;
    public GameObject soundManagerObj;
    public UIToggle audioToggle;
    public UIToggle audioToggle2;
    public bool restart;
    public Camera cameraMain;

    // Use this for initialization
    void Start()
    {
        // instance is assigned in Start, not Awake, so it is null for callers that run before this
        // Start.
        instance = this;
        // Applies the current audio state when the menu loads; OnAudio then flips it.
        if (SoundManager.audioOn)
        {
            AudioListener.volume = 1;
            audioToggle.value = true;
            audioToggle2.value = true;

        }
        else
        {
            AudioListener.volume = 0;
            audioToggle.value = false;
            audioToggle2.value = false;

        }
    }

    public void OnAudio()
    {



        if (SoundManager.audioOn)
        {
            SoundManager.audioOn = false;
            AudioListener.volume = 0;
            audioToggle.value = false;
            audioToggle2.value = false;
        }
        else
        {
            SoundManager.audioOn = true;
            AudioListener.volume = 1;
            audioToggle.value = true;
            audioToggle2.value = true;
        }
    }

    // Update is called once per frame
    void Update()
    {



    }


    public void OnStart()
    {


        SoundManager.instance.OnLifeLine();
        SoundManager.instance.onStartGame();
        mainPanel.gameObject.SetActive(true);
        QuestionAndAnswersManager.instance.loadTheGun();
        homeSprite.gameObject.SetActive(false);

    }

    public void OnOptions()
    {
        SoundManager.instance.OnClick();
        // Set to zero before activation so scalePane grows it from nothing rather than popping in
        // at full size.
        optPanel.transform.localScale = Vector3.zero;
        optPanel.gameObject.SetActive(true);
        StartCoroutine(scalePane(optPanel, Vector3.one));
    }

    IEnumerator scalePane(UIPanel targetPane, Vector3 newScale)
    {
        float timer = 0;
        while (timer < 1)
        {
            timer += 3 * Time.deltaTime;
            // Lerps from the current scale rather than a fixed start, which eases the motion;
            // timer grows by 3 per second, so the loop ends after about a third of a second, and
            // its last step has t of at least 1, which Vector3.Lerp clamps, landing exactly on
            // newScale.
            targetPane.transform.localScale = Vector3.Lerp(targetPane.transform.localScale, newScale, timer);
            yield return 0;
        }
    }

    public void OnBackFromOpt()
    {
        SoundManager.instance.OnClick();
        StartCoroutine(scalePane(optPanel, Vector3.zero));
        // Runs alongside the shrink; its one-second wait outlasts the roughly 0.33 s animation, so
        // the panel is hidden only once it has reached zero.
        StartCoroutine(waitFor1Sec(optPanel));
    }

    IEnumerator waitFor1Sec(UIPanel targetPane)
    {
        yield return new WaitForSeconds(1);
        targetPane.gameObject.SetActive(false);
        if (restart)
        {
            restart = false;
            Application.LoadLevel(Application.loadedLevel);
        }
    }

    public void OnProfile()
    {
        SoundManager.instance.OnClick();
        profilePanel.transform.localScale = Vector3.zero;
        profilePanel.gameObject.SetActive(true);
        // PlayerPrefs.GetString returns an empty string for a missing key, so a never-saved name
        // shows as unavailable.
        if (PlayerPrefs.GetString("profileName") == string.Empty)
        {
            playerName.text = "Not Available!";
        }
        else
        {
            playerName.text = PlayerPrefs.GetString("profileName");
        }
        if (PlayerPrefs.GetString("highScore") == string.Empty)
        {
            score.text = "Not Available!";
            // With no saved score text, highScoreInt is reset to 0 as well.
            PlayerPrefs.SetInt("highScoreInt", 0);
        }
        else
        {
            score.text = "₹ " + PlayerPrefs.GetString("highScore");
        }

        // Only dims lifelines whose flag is not 1; nothing here raises alpha, so otherwise a
        // sprite keeps whatever alpha it last had.
        if (PlayerPrefs.GetInt("life5050") != 1)
        {
            life5050.alpha = 0.3f;
        }
        if (PlayerPrefs.GetInt("lifeAud") != 1)
        {
            lifeAud.alpha = 0.3f;
        }
        if (PlayerPrefs.GetInt("lifePhone") != 1)
        {
            lifePhone.alpha = 0.3f;
        }
        if (PlayerPrefs.GetInt("lifeChangeQue") != 1)
        {
            lifeChange.alpha = 0.3f;
        }

        StartCoroutine(scalePane(profilePanel, Vector3.one));
    }

    public void OnBackFromProfile()
    {
        //set profile

        SoundManager.instance.OnClick();
        // The two placeholder texts are never stored as a name.
        if (playerName.text != "Not Available!" && playerName.text != "Type your name here!")
        {
            PlayerPrefs.SetString("profileName", playerName.text);
        }
        // The score is saved only while the name input is enabled, which setProfile switches on
        // after a game ends. Visiting the profile from the menu therefore keeps the stored score.
        // highScoreInt is saved with it, so a win's top prize is not beaten by a later, lower one.
        if (score.text != "Not Available!" && playerProfileTextBox.enabled)
        {
            PlayerPrefs.SetString("highScore", score.text);
            PlayerPrefs.SetInt("highScoreInt", (int)CheckForTrueOrFalse.priceMoney);
        }
        playerProfileTextBox.enabled = false;
        playerProfileTextBox.GetComponent<Collider>().enabled = false;

        // After question 15 the scene is reloaded instead of shrinking the panel.
        if (QuestionAndAnswersManager.queNo == 15)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            StartCoroutine(scalePane(profilePanel, Vector3.zero));
            StartCoroutine(waitFor1Sec(profilePanel));
        }
        // The interstitial is requested in both branches.
        AppodealDemo.instance.showInterstitial();
    }

    public void OnQuit()
    {
        Application.Quit();
    }
    
    
    
    

    
}
