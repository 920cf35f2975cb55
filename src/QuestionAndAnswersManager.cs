/*
 * Holds the current quiz question and puts it on screen. loadTheGun maps the static stage counter
 * queNo to a band of rows, draws one row at random and sets that stage's prize. It then copies the
 * row's seven columns into the fields, the UIManager labels and CheckForTrueOrFalse. Start sets
 * queNo to 1, and UIManager advances it before each later load, so every call works on whatever
 * stage is current. Other scripts reach the object through the static instance set in Awake.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Seven category values, from general to science; the current field holds one of them.
/// </summary>
public enum State
{
    general,
    gk,
    entertainment,
    sport,
    politics,
    history,
    science
};

public class QuestionAndAnswersManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake; if more than one instance exists, the last one to wake is kept.
	/// </summary>
	public static QuestionAndAnswersManager instance;
	
	public string questionStr;
	public string optionA;
	public string optionB;
	public string optionC;
	public string optionD;
    public string trueAnswer;
    public string answerDicsription;

	public State current;

    /// <summary>
    /// Stage counter from 1 to 15, static so UIManager can read and advance it through the class;
    /// Start sets it back to 1 whenever this object starts.
    /// </summary>
    public static int queNo;

    /// <summary>
    /// Prize as display text in lakh and crore grouping, e.g. "1,60,000" for stage 6.
    /// </summary>
    public string priceMoney;
     /// <summary>
     /// Same prize as a plain number; UIManager.resetAlphas compares it with fixed amounts to
     /// choose which ad to show after a correct answer.
     /// </summary>
     public long priceMoneyLong;
    public UILabel priceMoneyLabel;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {
        queNo = 1;
    }
   
   
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Picks a random row from the band for the current stage, sets the prize, then fills the
    /// labels. A queNo outside 1..15 leaves row at 0, so row 0 is loaded.
    /// </summary>
    public void loadTheGun()
    {
        int row = 0;

        // Random.Range on ints excludes its upper bound, so case 1 draws rows 1 to 30 and case 15
        // rows 801 to 810; the question array therefore needs rows up to at least 810.
        switch (queNo)
        {
            case 1:
                row = Random.Range(1, 31);
                priceMoney = "5000";
                //question 1
                priceMoneyLong = 5000;
                break;

            case 2:
                //question 2
                row = Random.Range(31, 61);
                priceMoney = "10,000";
                priceMoneyLong = 10000;
                break;

            case 3:
                //question 3
                row = Random.Range(61, 87);
                priceMoney = "20,000";
                priceMoneyLong = 20000;
                break;

            case 4:
                //qustion 4
                row = Random.Range(201, 220);
                priceMoney = "40,000";
                priceMoneyLong = 40000;
                break;

            case 5:
                // Stages 5, 8 and 11 also ask AppodealDemo to show the banner before the row is
                // drawn.
                reloadBanner();
                row = Random.Range(220, 240);
                priceMoney = "80,000";
                priceMoneyLong = 80000;
                break;

            case 6:
                //question 6

                row = Random.Range(240, 257);
                priceMoney = "1,60,000";
                priceMoneyLong = 160000;
                break;

            case 7:
                //question 7
                row = Random.Range(401, 416);
                priceMoney = "3,20,000";
                priceMoneyLong = 320000;
                break;

            case 8:
                reloadBanner();
                //question 8
                row = Random.Range(416, 426);
                priceMoney = "6,40,000";
                priceMoneyLong = 640000;
                break;

            case 9:
                //question 9
                row = Random.Range(426, 436);
                priceMoney = "12,50,000";
                priceMoneyLong = 1250000;
                break;

            case 10:
                //question 10
                row = Random.Range(436, 446);
                priceMoney = "25,00,000";
                priceMoneyLong = 2500000;
                break;

            case 11:
                reloadBanner();
                //question 11
                row = Random.Range(446, 457);
                priceMoney = "50,00,000";
                priceMoneyLong = 5000000;
                break;

            case 12:
                //question 12
                row = Random.Range(601, 613);
                priceMoney = "1,00,00,000";
                priceMoneyLong = 10000000;
                break;  

            case 13:
                //question 13
                row = Random.Range(613, 626);
                priceMoney = "3,00,00,000";
                priceMoneyLong = 30000000;
                break;

            case 14:
                //question 14
                row = Random.Range(626, 638);
                priceMoney = "5,00,00,000";
                priceMoneyLong = 50000000;
                break;

            case 15:
                //question 15
                row = Random.Range(801, 811);
                priceMoney = "7,00,00,000";
                priceMoneyLong = 70000000;
                break;
        }

        // Both the prize label and UIManager's victory label get the current stage's prize with a
        // rupee sign.
        priceMoneyLabel.text = "₹ " + priceMoney;
        UIManager.instance.victoryPriceSprite.text = "₹ " + priceMoney;
        // Columns 0 to 6 hold the question, the four options, the correct answer text and its
        // description; trueAnswer must match one option's text exactly, because UIManager judges
        // answers and lifelines by string comparison.
        questionStr = QuestionAndAnswers.instance.questionArray[row,0];
        optionA = QuestionAndAnswers.instance.questionArray[row, 1];
        optionB = QuestionAndAnswers.instance.questionArray[row, 2];
        optionC = QuestionAndAnswers.instance.questionArray[row, 3];
        optionD = QuestionAndAnswers.instance.questionArray[row, 4];
        trueAnswer = QuestionAndAnswers.instance.questionArray[row, 5];
        answerDicsription = QuestionAndAnswers.instance.questionArray[row, 6];

        // queNo counts from 1 and the ladder array from 0, so stage 3 highlights index 2.
        UIManager.instance.priceMoneyAlphaSetup(queNo - 1);
        
        UIManager.instance.questionString.text = questionStr;
        UIManager.instance.opt1.text = optionA;
        UIManager.instance.opt2.text = optionB;
        UIManager.instance.opt3.text = optionC;
        UIManager.instance.opt4.text = optionD;
        // The description goes to CheckForTrueOrFalse as its resultDescription.
        CheckForTrueOrFalse.instance.resultDescription = answerDicsription;
    }

    /// <summary>
    /// Called here at stages 5, 8 and 11, and by UIManager when Escape closes the profile panel.
    /// </summary>
    public void reloadBanner()
    {
        AppodealDemo.instance.showBanner();
    }
}
