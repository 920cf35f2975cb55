/*
 * Plays the game's sounds through two AudioSources. The start, gameplay, victory and loss clips go
 * on this object's source. Click, correct-answer, dialogue and lifeline effects go on UIManager's
 * main camera, so an effect does not replace the clip playing here. Other scripts reach it through
 * the static instance set in Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	
	public static SoundManager instance;
	public AudioClip gamePlayClip;
	public AudioClip victoryClip;
	public AudioClip clickClip;
	public AudioClip loseClip;
    public AudioClip initialClip;
    public AudioClip trueAnswerClip;
    public AudioClip dialogueBox;
    public AudioClip lifeLineClip;
    /// <summary>
    /// Static flag, true once at start, so the audio setting carries over a scene reload.
    /// </summary>
    public static bool audioOn = true;
    
    
    void Awake()
    {
        
        instance = this;
    }
	
    void Update()
    {
    }

    public void OnStart()
    {
       // Needs an AudioSource on this object; assigning clip and then calling Play restarts the
       // source with the new clip.
       gameObject.GetComponent<AudioSource>().clip = initialClip;
       gameObject.GetComponent<AudioSource>().Play();
    }

    public void onStartGame()
    {
       gameObject.GetComponent<AudioSource>().clip = gamePlayClip;
       gameObject.GetComponent<AudioSource>().Play();
    }

    public void OnVictory()
    {
        gameObject.GetComponent<AudioSource>().clip = victoryClip;
        gameObject.GetComponent<AudioSource>().Play();
    }

    public void OnClick()
    {
        // Requires UIManager.instance to be set and its cameraMain to carry an AudioSource.
        UIManager.instance.cameraMain.GetComponent<AudioSource>().clip = clickClip;
        UIManager.instance.cameraMain.GetComponent<AudioSource>().Play();
    }

    public void OnTrueAnswer()
    {
        UIManager.instance.cameraMain.GetComponent<AudioSource>().clip = trueAnswerClip;
        UIManager.instance.cameraMain.GetComponent<AudioSource>().Play();
    }

    public void OnDialogueBox()
    {
        UIManager.instance.cameraMain.GetComponent<AudioSource>().clip = dialogueBox;
        UIManager.instance.cameraMain.GetComponent<AudioSource>().Play();
    }

    public void OnLifeLine()
    {
        UIManager.instance.cameraMain.GetComponent<AudioSource>().clip = lifeLineClip;
        UIManager.instance.cameraMain.GetComponent<AudioSource>().Play();
    }

    public void OnLose()
    {
        gameObject.GetComponent<AudioSource>().clip = loseClip;
        // PlayOneShot takes the clip as its argument, so the assignment above only changes which
        // clip a later Play would use.
        gameObject.GetComponent<AudioSource>().PlayOneShot(loseClip);
    }
       
}
