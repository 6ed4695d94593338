/*
 * Each test starts a fresh scene through Play and steps it with the example's commands: taps,
 * escapes, pauses and waits. It then checks the result in three places: brain's static fields, the
 * elements in Engine.drawn from the last OnGUI pass, and the lines the stubs wrote to the captured
 * console. Players are told apart by screen half, player 0 at the bottom and player 1 at the top.
 * Play.Start sets the shared statics back before every scene, and the tests run one at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the game as the players use it, from the menu on.</summary>
public class GameTests
{
    [Fact]
    public void PlayCountsDownThenShowsTheFirstCategorysQuestionOnBothHalves()
    {
        var game = Play.Start();
        // Start swaps in a new console writer, so the output holds only what launch and the first
        // frame wrote.
        Assert.Equal("ad banner hidden", Play.output.ToString().Trim());
        // Tap finds the PLAY button drawn on player 0's half and taps its centre; one plain frame
        // follows and redraws the screen.
        Play.Tap(game, 0, "PLAY");
        Assert.Equal((4, 1), (brain.playing, brain.startGame));
        Assert.Equal(1, Play.Count("ad banner shown"));
        foreach (var count in new[] { "3", "2", "1" })
        {
            Assert.Equal(new[] { "GET READY!\n" + count, "GET READY!\n" + count }, Play.Texts("Label"));
            // One second of game time is 1000 / 20 = 50 frames, after which the next count shows
            // on both halves.
            Play.Do(game, "wait 1");
        }
        // Three one-second waits plus 0.1 s make the same 3.1 s that Play.Game waits. The first
        // category in ordinal file order asks " x " questions.
        Play.Do(game, "wait 0.1");
        Assert.Contains(" x ", Play.Question);
        // Question is the first drawn text that is a key of the answers read from the data files;
        // it is drawn once per half.
        Assert.Equal(2, Play.Texts("Label").Count(text => text == Play.Question));
        var buttons = Play.Texts("RepeatButton");
        // Both halves list the same four answers in the same order.
        Assert.Equal(buttons.Take(4), buttons.Skip(4));
        Assert.Contains(Play.RightAnswer, buttons);
        // Compared to one decimal place: the first drawn element spans the full 1080-pixel width.
        Assert.Equal(1080, Engine.drawn[0].screen.width, 1);
    }

    [Fact]
    public void PlayerZeroScoresARightAnswerAndLosesAPointOnAWrongOne()
    {
        // Game launches, taps PLAY and waits 3.1 s, so the first question is on screen.
        var game = Play.Game();
        var (question, answer) = (Play.Question, Play.RightAnswer);
        Play.Answer(game, 0, true);
        Assert.Equal(new[] { 1, 0 }, brain.score);
        Assert.Contains("Correct!", Play.On(0));
        Assert.Contains("Correct Answer: " + answer, Play.On(1));
        Assert.Equal(1, Play.Count("clip plays: right"));
        Play.Do(game, "wait 3.1");
        Assert.NotEqual(question, Play.Question);
        answer = Play.RightAnswer;
        // A wrong answer is the first answer button text that differs from the right one.
        Play.Answer(game, 0, false);
        // The score goes from 1 back to 0.
        Assert.Equal(new[] { 0, 0 }, brain.score);
        Assert.Contains($"Incorrect!<size=58>\nCorrect Answer: {answer}</size>", Play.On(0));
        Assert.Contains("Correct Answer: " + answer, Play.On(1));
        Assert.Equal(1, Play.Count("clip plays: wrong"));
    }

    [Fact]
    public void PlayerOneAnswersThroughTheRotatedButtonsDrawnOnTheTopHalf()
    {
        var game = Play.Game();
        var answer = Play.RightAnswer;
        // Player 1's buttons are drawn rotated on the top half. Tap still hits them at their
        // screen centre, because the hit test maps the tap back through the inverse of GUI.matrix.
        Play.Answer(game, 1, true);
        Assert.Equal(new[] { 0, 1 }, brain.score);
        Assert.Contains("Correct!", Play.On(1));
        Assert.Contains("Correct Answer: " + answer, Play.On(0));
    }

    [Fact]
    public void TimeRunsOutWithBeepsARedBarAndTheCorrectAnswer()
    {
        var game = Play.Game();
        var (question, answer) = (Play.Question, Play.RightAnswer);
        Play.Do(game, "wait 6");
        Assert.Equal(1, Play.Count("clip plays: beep"));
        // The first element drawn this frame is the bar.
        Assert.Equal(new Color(1, 136 / 255f, 0, 1), Engine.drawn[0].background);
        Play.Do(game, "wait 1");
        Assert.Equal(new Color(1, 68 / 255f, 68 / 255f, 1), Engine.drawn[0].background);
        // At 7 s the bar is 324 pixels wide.
        Assert.Equal(3 * 120 * 0.9f, Engine.drawn[0].screen.width, 1);
        // Ten seconds in all, Scene's countDownTime, give four beeps and one wrong clip.
        Play.Do(game, "wait 3");
        Assert.Equal(4, Play.Count("clip plays: beep"));
        Assert.Equal(1, Play.Count("clip plays: wrong"));
        var shown = $"Out of Time!<size=58>\nCorrect Answer: {answer}</size>";
        Assert.True(Play.On(0).Contains(shown) && Play.On(1).Contains(shown));
        Play.Do(game, "wait 3.1");
        Assert.NotEqual(question, Play.Question);
    }

    [Fact]
    public void EachSelectedCategoryGivesRoundsPerCatQuestionsThenTheGameEnds()
    {
        // ThreeRounds opens the settings, moves the slider to 3 and goes back. With two
        // categories, that makes 2 × 3 = 6 questions.
        var asked = Play.PlayOut(Play.Game(Play.ThreeRounds), 0);
        Assert.Equal(6, asked.Count);
        Assert.True(asked.Take(3).All(question => question.Contains(" x ")) && asked.Skip(3).All(question => question.Contains(" + ")));
        Assert.Equal(6, asked.Distinct().Count());
        Assert.Equal(2, brain.startGame);
    }

    [Fact]
    public void AnUnselectedCategoryIsSkipped()
    {
        var asked = Play.PlayOut(Play.Game(game =>
        {
            Play.ThreeRounds(game);
            // Index 0 is the first data file in ordinal order, the " x " category.
            game.selectedCats[0] = false;
        }), 0);
        Assert.Equal(3, asked.Count);
        Assert.True(asked.All(question => question.Contains(" + ")));
    }

    [Fact]
    public void TheWinnerScreenShowsEachPlayersResultThenGoesBackToTheMenu()
    {
        var game = Play.Game(Play.ThreeRounds);
        // Player 1 answers all six right, leaving the score at 0 for player 0 and 6 for player 1.
        Play.PlayOut(game, 1);
        // pause sends OnApplicationPause with true and then with false.
        Play.Do(game, "pause"); // the winner screen stays through a pause
        Assert.Equal(new[] { "YOU LOSE!<size=58>\n0 vs 6</size>" }, Play.On(0));
        Assert.Equal(new[] { "YOU WIN!<size=58>\n6 vs 0</size>" }, Play.On(1));
        Play.Do(game, "wait 5");
        Assert.Equal(0, brain.startGame);
        Assert.Equal(new[] { 0, 0 }, brain.score);
        Play.Tap(game, 0, "PLAY");
        // With no answers, every question runs out of time until the game leaves state 1.
        while (brain.startGame == 1)
            Play.Do(game, "wait 1");
        Assert.Equal(new[] { "TIE!<size=58>\n0 vs 0</size>", "TIE!<size=58>\n0 vs 0</size>" }, Play.Texts("Label"));
        Play.Do(game, "escape");
        Assert.Equal(0, brain.startGame);
        Assert.Contains("PLAY", Play.Texts("Button"));
    }

    [Fact]
    public void EscapeAndPauseLeaveTheGameAndResumeReplaysTheRound()
    {
        var game = Play.Game(Play.ThreeRounds);
        // Two right answers leave the third " x " question of three rounds.
        for (var i = 0; i < 2; i++)
        {
            Play.Answer(game, 0, true);
            Play.Do(game, "wait 3.1");
        }
        foreach (var leave in new[] { "escape", "pause" })
        {
            // Leaving goes to the menu; RESUME replays the same round, so it is still a " x "
            // question.
            Play.Do(game, leave);
            Assert.Equal(0, brain.startGame);
            Play.Tap(game, 0, "RESUME");
            Play.Do(game, "wait 3.1");
            Assert.Contains(" x ", Play.Question);
        }
        Assert.Equal(3, Play.Count("ad banner hidden")); // at launch, then once for each leave
        Play.Answer(game, 0, true);
        Play.Do(game, "wait 3.1");
        Assert.Contains(" + ", Play.Question);
    }

    [Fact]
    public void SettingsSetTheRoundsAndShowTheCreditsWithMusic()
    {
        var game = Play.Start();
        // The gear tap opens the settings. The slider tap sets the rounds to 3.
        Play.Do(game, Play.Gear);
        Play.Do(game, Play.SliderLeft);
        Assert.Equal(3, brain.roundsPerCat);
        Assert.Contains("<b>Rounds:</b>\n<size=70><b>3</b></size>", Play.Texts("Label"));
        Play.Tap(game, 0, "Credits");
        Assert.True(game.musicGO.activeSelf);
        Assert.Contains(Play.Texts("Label"), text => text.Contains("Coding/Design"));
        // The top-left tap leaves the credits, turns the music off and keeps the chosen rounds.
        Play.Do(game, Play.TopLeft);
        Assert.False(game.musicGO.activeSelf);
        Assert.Equal(3, brain.roundsCounter);
        Play.Do(game, Play.Gear);
        Play.Do(game, "escape");
        Assert.Contains("PLAY", Play.Texts("Button"));
    }

    [Fact]
    public void TheSoundToggleSilencesEveryClip()
    {
        var game = Play.Start();
        // On the menu, the top-left tap turns the sound off, and AudioSource writes no clip line
        // while AudioListener.pause is set.
        Play.Do(game, Play.TopLeft);
        Assert.True(!brain.soundOn && AudioListener.pause);
        Play.Tap(game, 0, "PLAY");
        Play.Do(game, "wait 3.1");
        Play.Answer(game, 0, true);
        Play.Do(game, "escape");
        Play.Do(game, Play.TopLeft);
        Assert.False(AudioListener.pause);
        Assert.DoesNotContain("clip plays", Play.output.ToString());
        Play.Tap(game, 0, "RESUME");
        Play.Do(game, "wait 3.1");
        Play.Answer(game, 0, true);
        Assert.Equal(1, Play.Count("clip plays: right"));
    }

    [Fact]
    public void OnlyADoubleEscapeOnTheMenuQuits()
    {
        var game = Play.Start();
        Play.Do(game, "escape");
        Play.Do(game, "wait 0.5");
        Assert.False(Application.quitRequested);
        // Each escape command is an escape frame plus a plain frame, so the two escapes come 40 ms
        // apart.
        Play.Do(game, "escape");
        Play.Do(game, "escape");
        Play.Do(game, "wait 0.5");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void OnlyTheFirstAnswerOfAQuestionCountsEvenWhileTheButtonIsHeld()
    {
        var game = Play.Game();
        var answer = Play.RightAnswer;
        // Each tap is followed by a frame. The first tap scores, and the two repeats, the wrong
        // tap and player 1's right answer all leave the score as it was.
        for (var frame = 0; frame < 3; frame++)
            Play.Tap(game, 0, answer);
        Play.Answer(game, 0, false);
        Play.Answer(game, 1, true);
        Assert.Equal(new[] { 1, 0 }, brain.score);
        Assert.Equal(1, Play.Count("clip plays: right"));
    }
}
