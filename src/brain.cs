/*
 * Runs a two-player quiz through a state machine in the static startGame (0 menu, 1 in play, 2
 * results) and playing (0 awaiting an answer, 1 ready for the next question, 2 right, 3 wrong, 4
 * get-ready, 5 timed out). Update advances these states, and OnGUI passes drawing to drawgui
 * inside GUISizerJS scaling. roundsCount steps through the selected category assets, generateQnA
 * takes one random tab-separated line per question and starts the per-second Countdown, and
 * delayNextRound's three-second pause returns play to state 1. drawgui reads these statics and
 * sets them through isCorrect and its buttons.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using System.Text.RegularExpressions;
using Boo.Lang.Runtime;

[Serializable]
public class brain : MonoBehaviour
{
    public Texture2D background;
    public GUISkin style;
    private bool showGameGui = false;
    private questionCalc questionCalc;
    public AdMobPlugin ads;
    private bool adsState = true;
    private drawgui drawgui;
    public TextAsset[] dbArray;
    private TextAsset currentdb;
    private int catCounter = -1;
    private int catRealCount;
    public string[] catNames;
    public bool[] selectedCats;
    private UnityScript.Lang.Array arr;
    private string[] quiz;
    private string[] tempdata;
    [NonSerialized]
    public static int playing;
    public int countDownTime = 10;
    [NonSerialized]
    public static int seconds;
    public GUIStyle countdownStyle;
    [NonSerialized]
    public static int startGame;
    [NonSerialized]
    public static bool credits;
    public string[] catQuestion;
    [NonSerialized]
    public static string catQuestionCurrent;
    [NonSerialized]
    public static int startcountd = 3;
    [NonSerialized]
    public static string starButton = "PLAY";
    [NonSerialized]
    public static UnityScript.Lang.Array catdata;
    [NonSerialized]
    public static bool[] selectedCats2;
    public int[] startscore;
    [NonSerialized]
    public static int[] score;
    [NonSerialized]
    public static bool yieldTimer;
    [NonSerialized]
    public static int answerdCorrectPlayer;
    [NonSerialized]
    public static int doubleClickESC;
    [NonSerialized]
    public static int roundsPerCat = 15;
    [NonSerialized]
    public static int roundsCounter = roundsPerCat;
    [NonSerialized]
    public static bool soundOn = true;
    public AudioClip[] sAudio;
    private bool playedSound;
    public GameObject musicGO;

    public virtual void Start()
    {
        // score is the serialized startscore array itself, not a copy, so isCorrect and the
        // results screen change its contents.
        score = startscore;
        seconds = countDownTime;
        foreach (TextAsset db in dbArray)
        {
            catRealCount += 1;
        }
        selectedCats2 = selectedCats;
        catdata = new UnityScript.Lang.Array(new object[]
        {
            dbArray,
            catNames,
            selectedCats
        });
    }

    public virtual void Update()
    {
        if (startGame == 1)
        {
            if (adsState == false)
            {
                ads.Show();
                adsState = true;
            }
            // && binds tighter than ||, so a question is built in two cases. One is when the pause
            // has finished (state 1 with time left). The other is when no category is loaded
            // outside get-ready, which also skips unselected categories one per frame.
            if (seconds > 0 && playing == 1 || currentdb == null && playing != 4)
            {
                roundsCount();
                if (currentdb != null)
                {
                    tempdata = new string[4];
                    quiz = (string[])generateQnA().ToBuiltin(typeof(string));
                    var randomedAnswers = questionCalc.getFourNumbers(4);
                    // The four distinct indices take fields 3 to 6 in shuffled order; for example,
                    // {2,0,3,1} yields fields 5, 3, 6, 4. Field 3 is the one drawgui treats as
                    // correct.
                    tempdata[0] = quiz[randomedAnswers[0] + 3];
                    tempdata[1] = quiz[randomedAnswers[1] + 3];
                    tempdata[2] = quiz[randomedAnswers[2] + 3];
                    tempdata[3] = quiz[randomedAnswers[3] + 3];
                    catQuestionCurrent = catQuestion[catCounter];
                    showGameGui = true;
                    playing = 0;
                }
            }
            else if (seconds <= 0 && playing == 0)
            {
                playing = 5;
                audio.PlayOneShot(sAudio[2], 0.65f);
                StartCoroutine(delayNextRound());
            }
            else if (playing == 2)
            {
                // playSound's flag plays the result clip once, and the repeated delayNextRound
                // starts are ignored by its yieldTimer guard.
                playSound(1);
                StartCoroutine(delayNextRound());
            }
            else if (playing == 3)
            {
                playSound(2);
                StartCoroutine(delayNextRound());
            }
            else if (playing == 4)
                StartCoroutine(delayNextRound());
            // Escape returns to the menu with RESUME. The round counter goes back up because
            // resuming fetches a new question through roundsCount, which decrements it again.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                starButton = "RESUME";
                drawgui.menuSelection = 0;
                CancelInvoke("Countdown");
                startGame = 0;
                seconds = countDownTime;
                roundsCounter++;
            }
        }
        else if (startGame == 0 && adsState)
        {
            ads.Hide();
            adsState = false;
        }
        else
            showGameGui = false;
        if (soundOn && AudioListener.pause)
            AudioListener.pause = false;
        else if (!soundOn && !AudioListener.pause)
            AudioListener.pause = true;
        if (credits)
            musicGO.SetActive(true);
        else
            musicGO.SetActive(false);
    }

    public virtual void OnGUI()
    {
        GUI.skin = style;
        // drawMenu and winner are restarted on every GUI event; Unity runs each body up to its
        // first yield inside StartCoroutine, so the drawing happens in this call.
        GUISizerJS.BeginGUI();
        if (startGame == 0)
            StartCoroutine(drawgui.drawMenu(background));
        else if (startGame == 1 && tempdata != null && playing != 4 && showGameGui == true)
            drawgui.drawcontent(quiz, tempdata, countdownStyle);
        else if (startGame == 2)
            StartCoroutine(drawgui.winner(score));
        else if (playing == 4)
            drawgui.getReady();
        GUISizerJS.EndGUI();
    }

    public virtual UnityScript.Lang.Array generateQnA()
    {
        yieldTimer = false;
        // The int overload of Random.Range excludes the upper bound. Removing the chosen line
        // keeps a question from repeating within a category.
        var rand = UnityEngine.Random.Range(0, arr.length);
        object line = arr[rand];
        if (!(line is string))
            line = RuntimeServices.Coerce(line, typeof (string));
        var cell = (UnityScript.Lang.Array)Regex.Split((string)line, "\\t");
        arr.RemoveAt(rand);
        // Countdown then fires once a second, starting after one second, until it is cancelled.
        InvokeRepeating("Countdown", 1f, 1f);
        return cell;
    }

    public static void isCorrect(int player, string correctanswer, string answer)
    {
        // Only the first answer given while waiting counts. RepeatButton fires every frame it is
        // held, but the state change makes later calls do nothing. A right answer scores +1 and a
        // wrong one -1.
        if (playing == 0)
        {
            if (correctanswer == answer)
            {
                score[player] = score[player] + 1;
                answerdCorrectPlayer = player;
                playing = 2;
            }
            else if (correctanswer != answer)
            {
                score[player] = score[player] - 1;
                answerdCorrectPlayer = player;
                playing = 3;
            }
        }
    }

    public virtual void Countdown()
    {
        seconds--;
        if (seconds <= 0)
            CancelInvoke("Countdown");
        else if (seconds <= 4 && seconds != 0)
            audio.PlayOneShot(sAudio[3], 0.75f);
    }

    public virtual void roundsCount()
    {
        // Moves to the next category when this one's rounds are used up or none is loaded. An
        // unselected index leaves currentdb null, so the next frame tries the one after.
        if (roundsCounter <= 0 || currentdb == null && roundsCounter >= 0)
        {
            catCounter++;
            if (catRealCount > catCounter)
            {
                if (selectedCats2[catCounter])
                {
                    currentdb = dbArray[catCounter];
                    roundsCounter = roundsPerCat;
                    arr = Regex.Split(currentdb.text, "\\r\\n");
                }
                else
                    currentdb = null;
            }
            else
            {
                // Past the last category, the game ends in state 2 and the category index restarts
                // at -1 for the next game.
                startGame = 2;
                catCounter = -1;
                roundsCounter = roundsPerCat + 1;
                currentdb = null;
                starButton = "PLAY";
            }
        }
        // With 15 rounds, loading sets 15 and the first question leaves 14. The sixteenth call
        // then finds 0 and moves on, so each category gives 15 questions.
        if (currentdb != null)
            roundsCounter--;
    }

    public virtual IEnumerator delayNextRound()
    {
        // Only the first call runs the pause, and getReady shows its startcountd steps 3, 2, 1,
        // one second apart.
        if (yieldTimer == false)
        {
            CancelInvoke("Countdown");
            yieldTimer = true;
            yield return new WaitForSeconds(1);
            startcountd = 2;
            yield return new WaitForSeconds(1);
            startcountd = 1;
            yield return new WaitForSeconds(1);
            // The reset is skipped if another path cleared yieldTimer meanwhile.
            if (yieldTimer == true)
            {
                seconds = countDownTime;
                playing = 1;
                yieldTimer = false;
                playedSound = false;
            }
            startcountd = 3;
        }
    }

    public virtual void playSound(int i)
    {
        if (!playedSound)
        {
            playedSound = true;
            // A clip already playing is not interrupted, and that result then stays silent because
            // the flag is already set.
            if (!audio.isPlaying)
            {
                audio.clip = sAudio[i];
                audio.Play();
            }
        }
    }

    public virtual void OnApplicationPause(bool pauseStatus)
    {
        // Pausing the app mid-game acts like Escape and also hides the ads.
        if (pauseStatus && startGame == 1)
        {
            ads.Hide();
            adsState = false;
            starButton = "RESUME";
            drawgui.menuSelection = 0;
            CancelInvoke("Countdown");
            startGame = 0;
            seconds = countDownTime;
            roundsCounter++;
        }
    }
}
