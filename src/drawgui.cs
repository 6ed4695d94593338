/*
 * Draws every screen of the two-player game in the 1200 by 1920 reference space that brain's OnGUI
 * sets up: menu and settings, question screen, get-ready count and results. The question and
 * results screens first draw the bottom half for player 0. They then rotate the GUI 180 degrees
 * about the screen centre and draw the same layout for player 1, so two people can face each other
 * across one device. The methods read brain's static state and change it through isCorrect and
 * direct assignments, and menuSelection picks the main menu (0) or the settings page (1).
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class drawgui : MonoBehaviour
{
    [NonSerialized]
    public static int menuSelection;

    public static void drawcontent(string[] data, string[] tempdata, GUIStyle countdownStyle)
    {
        // The timer bar is 120 units per remaining second, so the default 10 seconds fill the
        // 1200-unit width. It is orange above 3 seconds and red from 3 down.
        if (brain.seconds > 3)
        {
            GUI.backgroundColor = new Color32(byte.MaxValue, 136, 0, byte.MaxValue);
            GUI.Label(new Rect(0, 950, 120 * brain.seconds, 20), string.Empty, countdownStyle);
        }
        else
        {
            GUI.backgroundColor = new Color32(byte.MaxValue, 68, 68, byte.MaxValue);
            GUI.Label(new Rect(0, 950, 120 * brain.seconds, 20), string.Empty, countdownStyle);
        }
        // Resets the tint so later controls are not coloured like the bar.
        GUI.backgroundColor = Color.white;
        // Zero and positive scores share style 13; only negative scores use style 14.
        if (brain.score[0] > 0)
            GUI.Label(new Rect(20, 970, 200, 120), brain.score[0].ToString(), GUI.skin.customStyles[13]);
        else if (brain.score[0] < 0)
            GUI.Label(new Rect(20, 970, 200, 120), brain.score[0].ToString(), GUI.skin.customStyles[14]);
        else
            GUI.Label(new Rect(20, 970, 200, 120), brain.score[0].ToString(), GUI.skin.customStyles[13]);
        // data[2] is the question text and data[3] the correct answer; each button compares its
        // own text with it.
        GUI.Label(new Rect(20, 1080, 1160, 280), data[2], GUI.skin.customStyles[3]);
        if (GUI.RepeatButton(new Rect(20, 1400, 570, 160), tempdata[0]))
            brain.isCorrect(0, tempdata[0], data[3]);
        if (GUI.RepeatButton(new Rect(610, 1400, 570, 160), tempdata[1]))
            brain.isCorrect(0, tempdata[1], data[3]);
        if (GUI.RepeatButton(new Rect(20, 1580, 570, 160), tempdata[2]))
            brain.isCorrect(0, tempdata[2], data[3]);
        if (GUI.RepeatButton(new Rect(610, 1580, 570, 160), tempdata[3]))
            brain.isCorrect(0, tempdata[3], data[3]);
        // Result labels are drawn after the buttons, over the same area. The player who answered
        // sees Correct or Incorrect, and the other player sees only the right answer.
        if (brain.answerdCorrectPlayer == 0 && brain.playing == 2)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Correct!", GUI.skin.customStyles[9]);
        else if (brain.answerdCorrectPlayer == 0 && brain.playing == 3)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Incorrect!<size=58>\n" + "Correct Answer: " + data[3] + "</size>", GUI.skin.customStyles[10]);
        if (brain.answerdCorrectPlayer == 1 && brain.playing == 2)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Correct Answer: " + data[3], GUI.skin.customStyles[11]);
        else if (brain.answerdCorrectPlayer == 1 && brain.playing == 3)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Correct Answer: " + data[3], GUI.skin.customStyles[11]);
        // State 5 is a timeout, shown to both players.
        if (brain.playing == 5)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Out of Time!<size=58>\n" + "Correct Answer: " + data[3] + "</size>", GUI.skin.customStyles[12]);
        var pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
        // Everything after this point is drawn upside down for the player on the opposite side.
        // The rotation stays in GUI.matrix until brain's EndGUI restores it.
        GUIUtility.RotateAroundPivot(180, pivotPoint);
        if (brain.score[1] > 0)
            GUI.Label(new Rect(20, 970, 200, 150), brain.score[1].ToString(), GUI.skin.customStyles[13]);
        else if (brain.score[1] < 0)
            GUI.Label(new Rect(20, 970, 200, 120), brain.score[1].ToString(), GUI.skin.customStyles[14]);
        else
            GUI.Label(new Rect(20, 970, 200, 120), brain.score[1].ToString(), GUI.skin.customStyles[13]);
        GUI.Label(new Rect(20, 1080, 1160, 280), data[2], GUI.skin.customStyles[3]);
        // Same button order as player 0's half, but answers are credited to player 1.
        if (GUI.RepeatButton(new Rect(20, 1400, 570, 160), tempdata[0]))
            brain.isCorrect(1, tempdata[0], data[3]);
        if (GUI.RepeatButton(new Rect(610, 1400, 570, 160), tempdata[1]))
            brain.isCorrect(1, tempdata[1], data[3]);
        if (GUI.RepeatButton(new Rect(20, 1580, 570, 160), tempdata[2]))
            brain.isCorrect(1, tempdata[2], data[3]);
        if (GUI.RepeatButton(new Rect(610, 1580, 570, 160), tempdata[3]))
            brain.isCorrect(1, tempdata[3], data[3]);
        if (brain.answerdCorrectPlayer == 1 && brain.playing == 2)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Correct!", GUI.skin.customStyles[9]);
        else if (brain.answerdCorrectPlayer == 1 && brain.playing == 3)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Incorrect!<size=58>\n" + "Correct Answer: " + data[3] + "</size>", GUI.skin.customStyles[10]);
        if (brain.answerdCorrectPlayer == 0 && brain.playing == 2)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Correct Answer: " + data[3], GUI.skin.customStyles[11]);
        else if (brain.answerdCorrectPlayer == 0 && brain.playing == 3)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Correct Answer: " + data[3], GUI.skin.customStyles[11]);
        if (brain.playing == 5)
            GUI.Label(new Rect(20, 1400, 1160, 340), "Out of Time!<size=58>\n" + "Correct Answer: " + data[3] + "</size>", GUI.skin.customStyles[12]);
    }

    public static IEnumerator drawMenu(Texture2D background)
    {
        // The background is skipped on the settings page.
        if (menuSelection == 0 && brain.startGame == 0)
            GUI.DrawTexture(new Rect(0, 0, GUISizerJS.width, GUISizerJS.height), background);
        GUI.Label(new Rect(-600, -500, 2400, 650), string.Empty, GUI.skin.customStyles[4]);
        if (menuSelection == 0)
        {
            if (GUI.Button(new Rect(203, 1510, 794, 200), brain.starButton, GUI.skin.customStyles[5]))
            {
                // Enters the get-ready state; brain's Update then runs the three-second pause
                // before the first question.
                brain.playing = 4;
                brain.startGame = 1;
            }
            if (GUI.Button(new Rect(1055, 0, 140, 140), string.Empty, GUI.skin.customStyles[0]))
                menuSelection = 1;
            brain.soundOn = GUI.Toggle(new Rect(20, 4, 140, 140), brain.soundOn, string.Empty, GUI.skin.customStyles[1]);
            // Every escape event adds one and waits 0.3 s. Because this coroutine restarts on
            // every GUI event, a second press within that time raises the count to 2 before the
            // first check and quits. Otherwise the count goes back to 0.
            if (Event.current.Equals(Event.KeyboardEvent("escape")))
            {
                brain.doubleClickESC++;
                yield return new WaitForSeconds(0.3f);
                if (brain.doubleClickESC == 2)
                    Application.Quit();
                else
                    brain.doubleClickESC = 0;
            }
        }
        else if (menuSelection == 1)
        {
            if (GUI.Button(new Rect(20, 0, 140, 140), string.Empty, GUI.skin.customStyles[2]) || Input.GetKeyDown(KeyCode.Escape))
            {
                menuSelection = 0;
                // Leaving settings reloads the round counter, so a changed slider value applies to
                // the current category.
                brain.roundsCounter = brain.roundsPerCat;
                brain.credits = false;
            }
            GUI.Label(new Rect(200, 350, 800, 200), "<b>Rounds:</b>\n" + "<size=70><b>" + brain.roundsPerCat + "</b></size>");
            // The slider covers 3 to 100 and the cast truncates, so 14.8 becomes 14.
            brain.roundsPerCat = (int)GUI.HorizontalSlider(new Rect(200, 550, 794, 90), brain.roundsPerCat, 3f, 100f);
            if (!brain.credits)
            {
                if (GUI.Button(new Rect(203, 1510, 794, 200), "Credits", GUI.skin.customStyles[5]))
                    brain.credits = true;
            }
            else
                GUI.Label(new Rect(-500, 960, 2200, 1200), "\nCoding/Design:\n<size=50><b>Alex Sample</b></size>\n\nDatabase:\n<size=50><b>Jordan Example</b></size>\n\n\nLicence Credit:\nartist_one\nartist_two\nartist_three / vecteezy.com", GUI.skin.customStyles[8]);
        }
    }

    public static IEnumerator winner(int[] score)
    {
        // Each side reads its own result. Player 0's label is drawn first, then the rotated one
        // for player 1 with the scores swapped: scores 7 and 5 show YOU WIN 7 vs 5 below and YOU
        // LOSE 5 vs 7 above.
        var pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
        if (score[0] == score[1])
        {
            GUI.Label(new Rect(20, 1400, 1160, 340), "TIE!<size=58>\n" + score[0] + " vs " + score[1] + "</size>", GUI.skin.customStyles[12]);
            GUIUtility.RotateAroundPivot(180, pivotPoint);
            GUI.Label(new Rect(20, 1400, 1160, 340), "TIE!<size=58>\n" + score[1] + " vs " + score[0] + "</size>", GUI.skin.customStyles[12]);
        }
        else if (score[0] > score[1])
        {
            GUI.Label(new Rect(20, 1400, 1160, 340), "YOU WIN!<size=58>\n" + score[0] + " vs " + score[1] + "</size>", GUI.skin.customStyles[9]);
            GUIUtility.RotateAroundPivot(180, pivotPoint);
            GUI.Label(new Rect(20, 1400, 1160, 340), "YOU LOSE!<size=58>\n" + score[1] + " vs " + score[0] + "</size>", GUI.skin.customStyles[10]);
        }
        else if (score[1] > score[0])
        {
            GUI.Label(new Rect(20, 1400, 1160, 340), "YOU LOSE!<size=58>\n" + score[0] + " vs " + score[1] + "</size>", GUI.skin.customStyles[10]);
            GUIUtility.RotateAroundPivot(180, pivotPoint);
            GUI.Label(new Rect(20, 1400, 1160, 340), "YOU WIN!<size=58>\n" + score[1] + " vs " + score[0] + "</size>", GUI.skin.customStyles[9]);
        }
        // yieldTimer, shared with brain's pause, allows a single five-second wait. After it, the
        // game returns to the menu and both scores are zeroed, unless Escape has already left the
        // results.
        if (brain.yieldTimer == false)
        {
            brain.yieldTimer = true;
            yield return new WaitForSeconds(5);
            if (brain.startGame == 2)
            {
                brain.startGame = 0;
                brain.yieldTimer = false;
                brain.score[0] = 0;
                brain.score[1] = 0;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While that wait runs, later GUI events let Escape skip it at once.
            brain.startGame = 0;
            brain.yieldTimer = false;
            brain.score[0] = 0;
            brain.score[1] = 0;
        }
    }

    /// <summary>
    /// Shows brain's startcountd, which delayNextRound steps from 3 to 1, to both players.
    /// </summary>
    public static void getReady()
    {
        GUI.Label(new Rect(20, 1400, 1160, 340), "GET READY!\n" + brain.startcountd, GUI.skin.customStyles[12]);
        var pivotPoint = new Vector2(Screen.width / 2, Screen.height / 2);
        GUIUtility.RotateAroundPivot(180, pivotPoint);
        GUI.Label(new Rect(20, 1400, 1160, 340), "GET READY!\n" + brain.startcountd, GUI.skin.customStyles[12]);
    }
}
