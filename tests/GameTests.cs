/*
 * Runs the built example.dll as its own dotnet process and checks what it prints. Play turns a
 * script of ';'-separated commands into one command per line, closes input and returns all output.
 * Shows, Z and Number then cut that text into the block each show printed and pull numbers out of
 * it. Each run gets a fresh temporary folder with an optional PlayerPrefs.txt, unless a test
 * passes one folder to several runs so that saved volumes, bests and the tutorial flag carry from
 * one run to the next.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Plays the example's program as a player does: a fresh process in its own folder, commands on
/// standard input, and what it prints.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The line the tutorial test expects to be saved after the tutorial; given as prefs, it makes
    /// the run skip the tutorial, as that test's later run checks.
    /// </summary>
    const string NoTutorial = "ShowHelpAtStart=1\n";

    // The whole first-run tutorial, step by step; it ends 5 s after the last step.
    const string Tutorial = "click Play; wait 4.2; show; swipe left; swipe right; wait 1; show; swipe left; wait 1.5; show; swipe down; wait 1; show;"
        + " swipe up; wait 1.5; show; swipe right; swipe down; wait 1; show; swipe left; swipe up; wait 1.5; show; wait 5; show";

    // A run without tutorial that passes a Miss and a Square gate, then is hit by a Circle gate.
    const string RunToHit = "click Play; wait 6";

    static string Play(string commands, string prefs = null, string folder = null)
    {
        // A new empty folder per call keeps runs from sharing a PlayerPrefs.txt unless the caller
        // passes the same folder.
        folder ??= Directory.CreateTempSubdirectory().FullName;
        if (prefs != null)
            File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), prefs);
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var process = Process.Start(start);
        // Each command is trimmed, so "a; b" and "a;b" are the same script, and the last one also
        // ends with a newline.
        process.StandardInput.Write(string.Join("\n", commands.Split(';').Select(c => c.Trim())) + "\n");
        // Closing input before reading gives the program end of input; ReadToEnd then returns only
        // once the program closes its output.
        process.StandardInput.Close();
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return output;
    }

    /// <summary>
    /// What each show printed, in order.
    /// </summary>
    static string[] Shows(string output)
    {
        // The program echoes each command after "> ", so for "> show\nA\n> wait 1\n> show\nB\n"
        // the split gives "", "A\n> wait 1\n" and "B\n"; the first is dropped and each block is
        // cut at the next echo, giving "A" and "B\n".
        return output.Split("> show\n").Skip(1).Select(block => block.Split("\n> ")[0]).ToArray();
    }

    static float Z(string show)
    {
        // Takes the first "z" number in the block, read with a '.' decimal point; a block with
        // none gives an empty string and float.Parse throws, failing the test.
        return float.Parse(Regex.Match(show, @"z (-?[\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
    }

    static int Number(string show, string text)
    {
        // The name goes into the pattern as it stands, and int.Parse throws when there is no
        // match, so an empty text such as the FinalScore at the end of the file can't be read this
        // way.
        return int.Parse(Regex.Match(show, "text " + text + @": (\d+)").Groups[1].Value);
    }

    [Fact]
    public void MainMenuShowsStoredBestAndPlaysMusic()
    {
        string show = Shows(Play("show", "HighScore=7\n"))[0];
        Assert.Contains("image BestScore", show);
        Assert.Contains("text BestScoreText: 7", show);
        Assert.Contains("button Challenge", show);
        // A second run with no prefs, since the music line is printed outside any show block.
        Assert.Contains("[sound] MenuMusic at volume 1, looped", Play("show"));
    }

    [Fact]
    public void MainMenuHidesBestUntilOneIsSavedThenRefreshes()
    {
        // shows[0] is the summary after the hit, shows[1] the menu after Home; the two runs below
        // have no saved best.
        string[] shows = Shows(Play(RunToHit + "; click No; show; click Home; show; show", NoTutorial));
        Assert.DoesNotContain("BestScore", Play("show", NoTutorial));
        Assert.DoesNotContain("Challenge", Play("show", NoTutorial));
        int best = Number(shows[0], "Best");
        Assert.Contains("text BestScoreText: " + best, shows[1]);
        Assert.Contains("button Challenge", shows[1]);
    }

    [Fact]
    public void HelpPagesWrapBothWaysAndResetToPageOne()
    {
        // With three pages, Previous on page 1 goes to page 3, and Next twice from there goes
        // through 1 to 2; closing and reopening must start again at page 1.
        string[] shows = Shows(Play("click Help; show; click Previous; show; click Next; click Next; show; click Close; click Help; show"));
        Assert.Contains("image Page 1", shows[0]);
        Assert.Contains("image Page 3", shows[1]);
        Assert.Contains("image Page 2", shows[2]);
        Assert.Contains("image Page 1", shows[3]);
        Assert.DoesNotContain("image Page 2", shows[3]);
    }

    [Fact]
    public void SettingsAndPauseShowStoredVolumesAndSlidersStoreThem()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Only MusicVolume is stored, so SFX shows its default of 1.00.
        string[] shows = Shows(Play("click Settings; show; slide Music 0.6; slide SFX 0.25; click Close", NoTutorial + "MusicVolume=0.3\n", folder));
        Assert.Contains("slider Music: 0.30", shows[0]);
        Assert.Contains("slider SFX: 1.00", shows[0]);
        // Same folder and no prefs, so this run reads the file the sliders just wrote; the 3.1 s
        // wait passes the countdown, before which Pause is refused.
        string pause = Shows(Play("click Play; wait 3.1; click Pause; show", null, folder))[0];
        Assert.Contains("slider Music: 0.60", pause);
        Assert.Contains("slider SFX: 0.25", pause);
    }

    [Fact]
    public void PlayResetsTrackAndPlayerAndCountsDown()
    {
        // shows[0] to shows[2] are one second apart and show 3, 2, 1; shows[3] comes at 3.1 s,
        // with the countdown gone, and shows[4] 0.5 s later.
        string[] shows = Shows(Play(RunToHit + "; click No; click Retry; show; inspect Path 1; inspect Tutorial 1(Clone); wait 1; show; wait 1; show; wait 1.1; show; wait 0.5; show", NoTutorial));
        Assert.Contains("text CountDown: 3", shows[0]);
        Assert.Contains("z 0.0", shows[0]);
        Assert.Contains("score 0", shows[0]);
        Assert.Contains("text CountDown: 2", shows[1]);
        Assert.Contains("text CountDown: 1", shows[2]);
        Assert.DoesNotContain("CountDown", shows[3]);
        // More than 5 units in 0.5 s means a speed above 10 a second.
        Assert.True(Z(shows[4]) > Z(shows[3]) + 5);
        string output = Play(RunToHit + "; click No; click Retry; inspect Path 1; inspect Tutorial 1(Clone)", NoTutorial);
        Assert.Contains("Path 1: active, position (0.00, 0.00, 0.00)", output);
        Assert.Contains("Tutorial 1(Clone): active", output);
    }

    [Fact]
    public void SwipesChangeLaneAndShapeOnlyWhenLongEnoughAndAllowed()
    {
        // Every swipe is counted, including ones that change nothing, so the sound counts below
        // cover the whole output.
        string output = Play("click Play; wait 3.1; swipe left; swipe right 70; swipe up; show; swipe down; swipe right; show", NoTutorial);
        string[] shows = Shows(output);
        Assert.Contains("lane Left, shape Sphere", shows[0]);
        Assert.Contains("lane Right, shape Square", shows[1]);
        Assert.Single(Regex.Matches(output, @"\[sound\] PathChange"));
        Assert.Equal(2, Regex.Matches(output, @"\[sound\] ShapeShift").Count);
    }

    [Fact]
    public void TutorialRunsItsStepsOnceAndIsSaved()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string output = Play(Tutorial, null, folder);
        string[] shows = Shows(output);
        string[] steps = { "SwipeRight", "SwipeLeft", "SwipeDown", "SwipeUp", "Take the circle", "dodge the electric ray", "Well done" };
        for (int i = 0; i < steps.Length; i++)
        {
            // Show i is step i, and "(to 0)" is expected in each of them; "(to 40)" is expected
            // only after the tutorial.
            Assert.Contains(steps[i], shows[i]);
            Assert.Contains("(to 0)", shows[i]);
        }
        // Swipe left is not allowed in the first step, so only the allowed swipes sound.
        Assert.Equal(4, Regex.Matches(output, @"\[sound\] PathChange").Count);
        Assert.Contains("text Multiplier: x1", shows[7]);
        Assert.Contains("(to 40)", shows[7]);
        Assert.Contains("ShowHelpAtStart=1", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")));
        // Same folder, so this run sees the flag saved above and must start straight at "(to 40)".
        string later = Shows(Play("click Play; wait 4.2; show", null, folder))[0];
        Assert.DoesNotContain("Tutorial", later);
        Assert.Contains("(to 40)", later);
    }

    [Fact]
    public void PassedPathsGetNewEasyPatternsThenMediumAndSpeed45PastFifteen()
    {
        // After the tutorial's eight shows, shows[8] comes 1 s later and shows[9] 9 s after that.
        string output = Play(Tutorial + "; inspect Path 3; inspect Easy 1(Clone); inspect Easy 2(Clone); inspect Easy 3(Clone); wait 1; show; wait 9; show; inspect Medium 1(Clone); inspect Medium 2(Clone)");
        string[] shows = Shows(output);
        Assert.Contains("Path 3: active, position (0.00, 0.00, 196.00)", output);
        Assert.DoesNotContain("no object named Easy", output);
        Assert.Matches("image Popup: (Great|Awesome|Perfect)", shows[7]);
        Assert.Contains("(to 45)", shows[9]);
        Assert.Matches(@"Medium \d\(Clone\): active", output);
    }

    [Fact]
    public void GatesScoreInTheirShapeMissAndHitShowPopups()
    {
        // With a stored best of 1, a score of 2 must bring the NewHighScore badge.
        string[] shows = Shows(Play("click Play; wait 4.7; show; wait 0.5; swipe down; wait 0.3; show; wait 1; show", NoTutorial + "HighScore=1\n"));
        Assert.Contains("image Popup: Missed", shows[0]);
        Assert.Contains("text Score: 2", shows[1]);
        Assert.Contains("image NewHighScore", shows[1]);
        Assert.Matches("image Popup: (Oops|Crashed)", shows[2]);
        Assert.Contains("text ReviveText", shows[2]);
    }

    [Fact]
    public void PauseWorksOnlyAfterCountdownAndStopsTheRun()
    {
        // The first Pause comes during the countdown and must be refused; shows[0] and shows[1]
        // are 1 s apart while paused, and Resume starts a new countdown.
        string output = Play("click Play; click Pause; wait 3.1; click Pause; show; wait 1; show; click Resume; show; wait 3.2; show", NoTutorial);
        string[] shows = Shows(output);
        Assert.Contains("Pause can't be pressed now", output);
        Assert.Contains("button Resume", shows[0]);
        Assert.Contains("slider Music: 1.00", shows[0]);
        Assert.Equal(Z(shows[0]), Z(shows[1]));
        Assert.Contains("text CountDown: 3", shows[2]);
        Assert.Contains("button Pause (can't be pressed)", shows[2]);
        Assert.True(Z(shows[3]) > Z(shows[1]));
    }

    [Fact]
    public void ReviveByAdGoesOnAndASecondHitEndsTheRun()
    {
        string output = Play(RunToHit + "; click Yes; inspect Circle (1); wait 3.5; show; swipe right; wait 2; show", NoTutorial);
        string[] shows = Shows(output);
        Assert.Contains("[ad] showing rewardedVideo", output);
        Assert.Contains("Circle (1): inactive", output);
        Assert.DoesNotContain("ReviveText", shows[0]);
        Assert.Contains("(to 40)", shows[0]);
        Assert.DoesNotContain("ReviveText", shows[1]);
        Assert.Contains("text FinalScore", shows[1]);
    }

    [Fact]
    public void SummaryAddsBonusesSavesAndPostsOnlyABeatenBest()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // shows[0] is the hit screen with the running score; shows[1] is the summary after No.
        string output = Play(RunToHit + "; show; click No; show; click Rate Us", NoTutorial, folder);
        string[] shows = Shows(output);
        int final = Number(shows[1], "FinalScore");
        Assert.Equal(1, Number(shows[1], "Obstacles"));
        // The 1 added matches the Obstacles count asserted just above.
        Assert.Equal(final, Number(shows[0], "Score") + Number(shows[1], "Distance") + 1);
        Assert.Contains("image NewBest", shows[1]);
        Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID: " + final, output);
        Assert.Contains("[store] open market://details?id=com.alterix.neonrun", output);
        // The same run again only ties the best: no badge.
        string tie = Shows(Play(RunToHit + "; click No; show", null, folder))[0];
        Assert.Contains("text FinalScore: " + final, tie);
        Assert.DoesNotContain("NewBest", tie);
    }

    [Fact]
    public void InterstitialComesOnEveryThirdSummary()
    {
        // Three runs and three summaries: the Replace turns RunToHit into "wait 6" for the runs
        // started by Retry.
        string runs = RunToHit + "; click No; click Retry; " + RunToHit.Replace("click Play; ", "") + "; click No; click Retry; wait 6; click No";
        string output = Play(runs, NoTutorial);
        Assert.Single(Regex.Matches(output, @"\[ad\] showing video"));
        // The one video must come after the last "click No" echo, so it belongs to the third
        // summary.
        Assert.True(output.IndexOf("[ad] showing video") > output.LastIndexOf("> click No"));
    }

    [Fact]
    public void RunEndingInsideTutorialShowsNoScoresNorRateUs()
    {
        // The cut drops everything from the first "swipe down; wait 1; show; swipe left", so the
        // script ends with "swipe right; " after five shows; the show added here is therefore
        // shows[5].
        string tutorialToMiss = Tutorial.Substring(0, Tutorial.IndexOf("swipe down; wait 1; show; swipe left"));
        string show = Shows(Play(tutorialToMiss + "wait 1; click No; show"))[5];
        // An empty FinalScore text prints as its label followed directly by the line end.
        Assert.Contains("text FinalScore: \n", show);
        Assert.DoesNotContain("Rate Us", show);
        Assert.Contains("button Retry", show);
    }

    [Fact]
    public void MenuAnimationsCycleAndLinesWrap()
    {
        string output = Play("inspect Title; inspect PlayGlow; inspect Spinner; wait 1; inspect Title; inspect PlayGlow; inspect Spinner; inspect LineDown; inspect LineRight; wait 3; inspect LineDown; inspect LineRight");
        string[] lines = output.Split('\n').Where(l => l.StartsWith("Title") || l.StartsWith("PlayGlow") || l.StartsWith("Spinner") || l.StartsWith("Line")).ToArray();
        for (int i = 0; i < 3; i++)
            Assert.NotEqual(lines[i], lines[i + 3]);
        Assert.Contains("LineDown: active, position (540.00, -", lines[6]);
        Assert.Matches(@"LineRight: active, position \([1-9]", lines[7]);
        Assert.Matches(@"LineDown: active, position \(540.00, [1-9]", lines[8]);
        Assert.Contains("LineRight: active, position (-", lines[9]);
    }

    [Fact]
    public void GlowsMoveOrFadeAndEndAfterThreeSeconds()
    {
        string output = Play("inspect FadeGlow; wait 1; inspect FadeGlow; wait 2.5; inspect FadeGlow", NoTutorial);
        // fades[0] is at the start, fades[1] after 1 s and fades[2] after 3.5 s.
        string[] fades = output.Split('\n').Where(l => l.StartsWith("FadeGlow")).ToArray();
        Assert.Contains("renderer on", fades[1]);
        Assert.NotEqual(fades[0], fades[1]);
        Assert.Contains("renderer off", fades[2]);
        string moves = Play(RunToHit + "; inspect MoveGlow; wait 0.5; inspect MoveGlow; wait 3; inspect MoveGlow", NoTutorial);
        // The pattern only matches an active glow with a z of zero or more, so the check against
        // two true values also requires that the third inspect matches nothing.
        float[] z = Regex.Matches(moves, @"MoveGlow: active, position \([-\d.]+, [-\d.]+, ([\d.]+)\)").Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        Assert.Equal(new[] { true, true }, z.Select(value => value > 100f));
        Assert.True(z[1] > z[0]);
        // Only the text after the last inspect echo is checked, which holds that third inspect's
        // result.
        Assert.Contains("MoveGlow: inactive", moves.Split("> inspect MoveGlow").Last());
    }
}
