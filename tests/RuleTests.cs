/*
 * Starts the program once per test through Run, with saved values such as a progress step as
 * arguments and commands on standard input, then checks the printed chunk at a given index. Index
 * 0 is what printed at load and index i is what printed after the i-th command, so each index
 * below counts commands in its call. Still checks that a chunk holds nothing but the echoed
 * command, so that step changed nothing visible.
 */
using Xunit;
using static JobTests;
using static Start;

/// <summary>
/// The rules and branches that the jobs rest on, run through the start.
/// </summary>
public class RuleTests {
    [Fact]
    public void TheLightThresholdIs128OnBothSides() {
        // Commands 3 and 4 are two single frames at light 128: the first shows isLight=0 and the
        // second prints nothing new, so 128 counts as dark, and raising it to 128.5 at command 5
        // solves the step.
        var dark = Run("progress=6", "call bridge setLight 128", "put player -20 5", "frames 1", "frames 1", "call bridge setLight 128.5", "frames 1");
        Has(dark[3], "isLight=0");
        Still(dark[4]);
        Has(dark[6], Solved);
        // The mirror case: 128.5 reads as bright and asks for dark, and dropping to 128 solves it,
        // so the line falls between these two values.
        var bright = Run("progress=6", "call bridge setLight 128.5", "put player -20 5", "frames 1", "call bridge setLight 128", "frames 1");
        Has(bright[3], "isLight=1", "\"It was bright here. Make it dark.\"");
        Has(bright[5], Solved);
    }

    [Fact]
    public void OnlyAPlayerBetweenMinus5And0WrapsTheKeyAndStartsTheLift() {
        Still(Run("progress=10", "put player -5 0", "put key -13 0", "press button", "frames 1")[4]);
    }

    [Fact]
    public void BlockROnlyStopsWalkingRight() {
        // At step 12 clkRight prints nothing new, while clkLeft still sets a velocity of -4.
        var o = Run("progress=12", "put player 30 0", "frames 1", "call ui clkRight", "call ui clkLeft");
        Still(o[3]);
        Has(o[4], "velocity (-4, 0)");
    }

    [Fact]
    public void MovingAwayOrLiftingTheFingerRestartsTheFiresCount() {
        var o = Run("progress=15", "put player 0 0", "mouse 1 0", "frames 100", "mouse 5 0", "frames 1", "mouse 1 0", "frames 100",
            "up", "frames 100", "frames 60");
        Assert.DoesNotContain("Fire!", string.Concat(o[..10]));
        Has(o[10], "\"Fire!\"");
    }

    [Fact]
    public void TheFlamePutsTheFireOutOnlyAfterStep15AndOnceUntilRearmed() {
        Assert.DoesNotContain("fire=1", Run("progress=15", "call room5 touchFire true", "mouse 10 -3", "frames 2")[3]);
        // After the finger lifts, setAlarm and a second touch make sound3 play, which the first
        // touch did not.
        var o = Run("progress=16 fire=1", "call room5 touchFire true", "mouse 10 -3", "frames 2", "up", "frames 1",
            "call room5 setAlarm", "call room5 touchFire true", "frames 2");
        Has(o[0], "nofire: on", "fire: off", "pot1: on");
        Assert.DoesNotContain("sound3", o[3]);
        Has(o[5], "fire1: off");
        Has(o[8], "playing sound3");
    }

    [Fact]
    public void ThePotCountsOnlyFromStep16WhileOn() {
        Still(Run("progress=15 fire=1", "call room5 dayGo true")[1]);
        Still(Run("progress=16", "call room5 dayGo true")[1]);
    }

    [Fact]
    public void TheDoorWantsTheKeyBesideThePlayerUntilStep18() {
        // At step 17, with the key three units from the player, entering leaves room5 playing and
        // prints no house line; at step 18 the portal opens with no key placed.
        var far = Run("progress=17", "put player 10 0", "put key 13 0", Enter);
        Has(far[3], "room5: on (0, 0) playing");
        Assert.DoesNotContain("house:", far[3]);
        Has(Run("progress=18", Enter)[1], "portalOpen: on (12, 0) playing");
    }

    [Fact]
    public void TheYearCheckKeepsAYearNotLaterAndRunsAgainOnFocusAtStep19() {
        Has(Run("progress=18 year=2000")[0], "text1: on (0, 2) text \"RIP 2000\"", "progress=18 ");
        // With year 2100, entering moves progress to 19, and the focus that follows moves it to 20
        // and sets the year to 0.
        var o = Run("progress=16 year=2100", "frames 1000", "put player 10 0", "put key 11 0", Enter, "focus 1");
        Has(o[4], "progress=19 ");
        Has(o[5], "progress=20 ", "girl: on (4.12, -2.15)", "year=0");
    }

    [Fact]
    public void TheCellarTextShowsAtStep21WhenOneIsBelowMinus4() {
        Has(Run("progress=21", "put player 0 -5", "frames 1")[2], "text2: on (20, -4) text \"The house's cellar.\"");
    }

    [Fact]
    public void ControlGoesBackToTheBoyAtStep24() {
        Has(Run("progress=23", "call ui clkChange", "put player 79 0", "put girl 79 0", "frames 46")[4],
            "progress=24 ", "isBoy=True", "h4: on", "player: on (92, -1)", "girl: on (103, -1)");
    }

    [Fact]
    public void AtStep27TheNextLevelShowsAndTheHouseTurnsOff() {
        var o = Run("progress=26", "put player 0 -6", "put girl 0 -6", "frames 1", "frames 70");
        Has(o[3], "level2: on", "level2room: on", "progress=27 ");
        Has(o[4], "house: off", "fade: off");
        Has(Run("progress=27")[0], "level2: on", "house: off");
    }

    [Fact]
    public void TheStartSaysWhatItDoesNotKnowAndGoesOn() {
        // Each unknown command, object or method prints its own message and the run goes on, since
        // the final frame still reaches step 9.
        var o = Run("progress=8", "jump", "put nobody 1 1", "call room4 fly", "put player -23 0", "frames 1");
        Has(o[1], "unknown command: jump");
        Has(o[2], "unknown object: nobody");
        Has(o[3], "unknown method: room4 fly");
        Has(o[5], "progress=9 ");
    }
}
