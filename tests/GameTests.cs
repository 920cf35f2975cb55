/*
 * Drives the game through Host as a player would and checks the widgets, stored PlayerPrefs and
 * log lines that result. The constructor clears PlayerPrefs, resets the game's statics, points
 * standard error at log and boots, so each test starts a fresh run. Parallel runs are switched off
 * because all of this state is static. Helpers find which letter is right from the options on
 * screen, match the question shown to its row in the bank, and answer stage by stage, checking
 * each stage's question band and prize against the ladder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's host, as a player's taps and keys, and checks what it
/// shows and keeps.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Row ranges of the question bank for stages 1 to 15: stage i draws from bands[i - 1], so
    /// stage 2 must show a row from 31 to 60.
    /// </summary>
    static readonly (int first, int last)[] bands = { (1, 30), (31, 60), (61, 86), (201, 219), (220, 239), (240, 256),
        (401, 415), (416, 425), (426, 435), (436, 445), (446, 456), (601, 612), (613, 625), (626, 637), (801, 810) };
    /// <summary>
    /// Collects standard error, where the Debug stub writes, so tests can look for ad lines.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    static UIManager ui => UIManager.instance;
    static HomeScreenUI home => HomeScreenUI.instance;
    static string[] options => new[] { ui.opt1, ui.opt2, ui.opt3, ui.opt4 }.Select(o => o.text).ToArray();
    /// <summary>
    /// Maps the true answer's text to its letter: options x, y, z, w with true answer z give c.
    /// </summary>
    static string right => "abcd"[Array.IndexOf(options, QuestionAndAnswersManager.instance.trueAnswer)].ToString();
    /// <summary>
    /// The first letter that is neither right nor emptied by a 50-50.
    /// </summary>
    static string wrong => "abcd".First(o => o.ToString() != right && options["abcd".IndexOf(o)] != "").ToString();

    public GameTests()
    {
        // A new run of the program: nothing stored, the scripts' statics as they start.
        PlayerPrefs.DeleteAll();
        SoundManager.audioOn = true;
        UIManager.is5050Used = UIManager.isAudUsed = UIManager.isPhoneUsed = UIManager.isChangeQueUsed = false;
        CheckForTrueOrFalse.priceMoney = 0;
        // Redirected before Boot so that lines logged during this run's boot are captured too.
        Console.SetError(log);
        Host.Boot();
    }

    /// <summary>
    /// A command that reaches nothing fails the test, with the command as the message.
    /// </summary>
    static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.True(Host.Do(command), command);
    }

    static int Row()
    {
        var bank = QuestionAndAnswers.instance.questionArray;
        // Single fails unless exactly one of rows 0 to 810 holds the question on screen, so two
        // rows with the same question text would break it.
        return Enumerable.Range(0, 811).Single(row => bank[row, 0] == ui.questionString.text);
    }

    /// <summary>Starts a game and answers right up to the stage, checking each stage's band and prize.</summary>
    static void PlayTo(int stage)
    {
        Do("start");
        // PlayTo(3) checks stage 1, answers it, checks stage 2, answers it, then checks stage 3
        // and returns with that question unanswered.
        for (int i = 1; ; i++)
        {
            Assert.InRange(Row(), bands[i - 1].first, bands[i - 1].last);
            Assert.Equal(ui.priceMoneyArray[i - 1].text, QuestionAndAnswersManager.instance.priceMoneyLabel.text);
            Assert.Equal(1, ui.priceMoneyArray[i - 1].alpha);
            if (i == stage)
                return;
            // A right answer needs yes to confirm it and next to close the result card.
            Do(right, "yes", "next");
        }
    }

    [Fact]
    public void BootShowsTheHomeScreenWithTheAudioToggles()
    {
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(home.homeSprite.gameObject.activeSelf);
        Assert.False(home.mainPanel.gameObject.activeSelf);
        Assert.True(home.audioToggle.value && home.audioToggle2.value);
    }

    [Fact]
    public void StartShowsStageOneWithItsPrizeAndMusic()
    {
        PlayTo(1);
        Assert.Equal("₹ 5000", QuestionAndAnswersManager.instance.priceMoneyLabel.text);
        // The rung above the current stage is dimmed to 0.3.
        Assert.Equal(0.3f, ui.priceMoneyArray[1].alpha);
        Assert.Equal(QuestionAndAnswers.instance.questionArray[Row(), 1], ui.opt1.text);
        Assert.Equal("gamePlayClip", SoundManager.instance.GetComponent<AudioSource>().clip.name);
        Assert.False(home.homeSprite.gameObject.activeSelf);
    }

    [Fact]
    public void RightAnswerShowsTheResultCardThenTheNextStage()
    {
        PlayTo(1);
        int row = Row();
        Do(right, "yes");
        Assert.True(ui.descriptionSprite.gameObject.activeSelf);
        Assert.Equal("₹ 5000", ui.victoryPriceSprite.text);
        Assert.Equal(QuestionAndAnswers.instance.questionArray[row, 6], ui.resultDesc.text);
        Assert.Equal("trueAnswerClip", ui.cameraMain.GetComponent<AudioSource>().clip.name);
        Do("next");
        Assert.Equal("₹ 10,000", QuestionAndAnswersManager.instance.priceMoneyLabel.text);
        Assert.InRange(Row(), 31, 60);
    }

    [Fact]
    public void WinningStageFifteenPaysTheTopPrizeAndKeepsTheNameAndTheBest()
    {
        PlayTo(15);
        Do(right, "yes", "next");
        Assert.Equal("₹ 7,00,00,000", ui.victoryPriceSprite.text);
        Assert.True(home.profilePanel.gameObject.activeSelf);
        Assert.Equal(0.5f, home.life5050.alpha);
        Do("name Ravi", "back");
        Assert.Equal("Ravi", PlayerPrefs.GetString("profileName"));
        Assert.Equal("7,00,00,000", PlayerPrefs.GetString("highScore"));
        Assert.True(home.homeSprite.gameObject.activeSelf);
        // A later, lower prize is no new best.
        PlayTo(12);
        Do(wrong, "yes", "next");
        Assert.False(home.profilePanel.gameObject.activeSelf);
        Assert.Equal("7,00,00,000", PlayerPrefs.GetString("highScore"));
    }

    /// <summary>
    /// Safe prizes follow the ladder: a loss at stage 4 or below pays 0, at 5 to 7 the stage 4
    /// prize of 40,000, at 8 to 11 the stage 7 prize of 3,20,000, and at 12 the stage 11 prize of
    /// 50,00,000.
    /// </summary>
    [Theory]
    [InlineData(4, "0")]
    [InlineData(5, "40,000")]
    [InlineData(7, "40,000")]
    [InlineData(8, "3,20,000")]
    [InlineData(11, "3,20,000")]
    [InlineData(12, "50,00,000")]
    public void WrongAnswerPaysTheSafePrizeAndSavesANewBest(int stage, string safe)
    {
        PlayTo(stage);
        string answer = QuestionAndAnswersManager.instance.trueAnswer;
        Do(wrong, "yes");
        Assert.Equal("₹ " + safe, ui.victoryPriceSprite.text);
        Assert.EndsWith("True answer is : " + answer, ui.resultDesc.text);
        // A banner is expected from stage 5 on and none below it.
        Assert.Equal(stage >= 5, log.ToString().Contains("Appodeal: banner"));
        Do("next");
        Assert.Equal(stage >= 5, home.profilePanel.gameObject.activeSelf);
        // Below stage 5 nothing is stored, so the missing key reads as an empty string.
        Assert.Equal(stage >= 5 ? safe : "", PlayerPrefs.GetString("highScore"));
        if (stage < 5)
        {
            Assert.True(home.homeSprite.gameObject.activeSelf);
            Assert.Contains("Appodeal: interstitial", log.ToString());
        }
    }

    /// <summary>Plays new games until the right answer has stood at each of A to D, checking each.</summary>
    static void ForEachPlaceOfTheRightAnswer(Action check)
    {
        var seen = new bool[4];
        // Stops once all four letters have held the right answer, or after 60 games; the assert
        // after the loop fails if any letter was never seen.
        for (int game = 0; game < 60 && seen.Contains(false); game++)
        {
            // Boot reloads the scene but does not reset the statics the constructor resets, so
            // what one game leaves in them carries into the next.
            Host.Boot();
            Do("start");
            seen["abcd".IndexOf(right)] = true;
            check();
        }
        Assert.DoesNotContain(false, seen);
    }

    [Fact]
    public void FiftyFiftyNeverClearsTheRightAnswerAndStaysUsed()
    {
        ForEachPlaceOfTheRightAnswer(() =>
        {
            Do("5050", "yes");
            Assert.Equal(2, options.Count(o => o == ""));
            // Each emptied option must be untappable.
            foreach (var cleared in "abcd".Where(o => options["abcd".IndexOf(o)] == ""))
                Assert.False(Host.Do(cleared.ToString()));
            Do(right, "yes", "next");
            Assert.False(Host.Do("5050"));
        });
    }

    [Fact]
    public void AudiencePollShowsThePictureOfTheRightAnswersGroup()
    {
        ForEachPlaceOfTheRightAnswer(() =>
        {
            Do("poll", "yes");
            // The poll picture must belong to the right letter's group of three.
            Assert.Matches("^poll " + right.ToUpper() + "[123]$", ui.audiencePollPanel.normalSprite);
        });
        // Checked after all the games, which ran without resetting the constructor's statics, so
        // the lifeline stays used across reboots.
        Assert.Equal("AudiancePollOff", ui.lifeAud.normalSprite);
        Assert.False(Host.Do("poll"));
    }

    [Fact]
    public void PhoneAFriendConnectsThenSaysTheRightLetter()
    {
        ForEachPlaceOfTheRightAnswer(() =>
        {
            Do("phone", "yes");
            // By the end of the five seconds after yes, the calling panel has closed and the
            // friend's letter is shown.
            Assert.False(ui.phonePanel.gameObject.activeSelf);
            Assert.Equal(right.ToUpper(), ui.lifePhoneAnswerLabel.text);
        });
        Do(right, "yes", "next");
        Assert.Equal("PhoneOff", ui.lifePhone.normalSprite);
        Assert.False(Host.Do("phone"));
    }

    [Fact]
    public void ChangeQuestionLoadsAnotherOfTheSameStage()
    {
        Do("start", "change", "yes");
        // The new question still comes from stage 1's band and pays the same prize.
        Assert.InRange(Row(), 1, 30);
        Assert.Equal("₹ 5000", QuestionAndAnswersManager.instance.priceMoneyLabel.text);
        Assert.False(Host.Do("change"));
    }

    [Fact]
    public void NoClosesTheDialogAndChangesNothing()
    {
        Do("start", "a");
        Assert.True(ui.surityPanel.gameObject.activeSelf);
        string question = ui.questionString.text;
        Do("no");
        Assert.False(ui.surityPanel.gameObject.activeSelf);
        Assert.False(ui.descriptionSprite.gameObject.activeSelf);
        Assert.Equal(question, ui.questionString.text);
    }

    [Fact]
    public void EscapeAsksAndYesStartsANewGameAfterAnAd()
    {
        Do("start", "esc");
        Assert.Equal("Are you sure ? you want to leave the game ?", ui.requestString.text);
        Do("yes");
        Assert.True(home.homeSprite.gameObject.activeSelf);
        Assert.Contains("Appodeal: interstitial", log.ToString());
    }

    [Fact]
    public void MuteShowsOnTheTogglesAndIsKeptAcrossANewGame()
    {
        Do("options", "audio");
        Assert.False(home.audioToggle.value || home.audioToggle2.value);
        // esc and yes leave the game for the home screen before options is opened again.
        Do("back", "start", "esc", "yes", "options");
        Assert.Equal(0, AudioListener.volume);
        Assert.False(home.audioToggle.value || home.audioToggle2.value);
        Do("audio");
        Assert.True(home.audioToggle.value && home.audioToggle2.value);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void ProfileFromTheMenuShowsAndKeepsTheStoredScore()
    {
        PlayerPrefs.SetString("profileName", "Ravi");
        PlayerPrefs.SetString("highScore", "40,000");
        PlayerPrefs.SetInt("life5050", 1);
        Do("profile");
        Assert.Equal("Ravi", home.playerName.text);
        Assert.Equal("₹ 40,000", home.score.text);
        // A stored life5050 of 1 shows full alpha; the other keys are missing, read as 0, and show
        // 0.3.
        Assert.Equal(new[] { 1, 0.3f, 0.3f, 0.3f }, new[] { home.life5050, home.lifeAud, home.lifePhone, home.lifeChange }.Select(s => s.alpha));
        // The name box stays off when the profile is opened from the menu.
        Assert.False(Host.Do("name Someone"));
        Do("esc");
        Assert.False(home.profilePanel.gameObject.activeSelf);
        Do("profile", "back");
        Assert.Equal("40,000", PlayerPrefs.GetString("highScore"));
    }

    [Fact]
    public void MoneyOpensTheLadderAndAnyTapFoldsIt()
    {
        Do("start", "money");
        Assert.Equal(1, ui.priceMoneyParent.transform.localScale.x);
        Do("a");
        // Tapping an option folds the ladder back to x scale 0, after which close is unreachable.
        Assert.Equal(0, ui.priceMoneyParent.transform.localScale.x);
        Assert.False(Host.Do("close"));
    }

    [Fact]
    public void TwitterAndQuit()
    {
        Do("twitter");
        Assert.Equal("selectTwitter", ui.twitter.GetComponent<Animator>().trigger);
        Do("quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EveryBandRowHoldsAQuestionWhoseAnswerIsOneOfItsOptions()
    {
        var bank = QuestionAndAnswers.instance.questionArray;
        foreach (var (first, last) in bands)
            for (int row = first; row <= last; row++)
            {
                Assert.All(Enumerable.Range(0, 7), i => Assert.False(string.IsNullOrEmpty(bank[row, i])));
                // Columns 1 to 4 hold the options and column 5 the answer text; exactly one option
                // must equal it.
                Assert.Single(Enumerable.Range(1, 4), i => bank[row, i] == bank[row, 5]);
            }
    }
}
