/*
 * Runs the game end to end through Run. The first argument holds saved values as key=value pairs,
 * as the program's arguments do, and each later one is a command. The result is read by index:
 * o[0] is what the load printed, and o[i] is what the i-th command changed.
 */
using Xunit;
using static Start;

/// <summary>
/// One test for each job the game does, run through the start.
/// </summary>
public class JobTests {
    internal const string Dark = "\"It was dark here. Make it light.\" rgba(1, 1, 1, 1)", Solved = "\"Solved!\"";
    internal const string KeyFalls = "\"The key falls.\"", House = "\"A house is standing here.\"";
    internal const string Enter = "call room5 enterToHouse";

    [Fact]
    public void LightPuzzleBySensor() {
        // At 0.02 s a frame, the key is expected to fall on the 50th frame after the solving one,
        // one second later, and not on the 49th.
        var o = Run("progress=6", "put player -20 5", "frames 1", "call bridge setLight 200", "frames 1", "frames 49", "frames 1");
        Has(o[2], "black: on (0, 0) sprite rgba(0, 0, 0, 1)", "blackGrad: on (0, 0) sprite rgba(0, 0, 0, 1)", Dark, "block=True", "isLight=0");
        Has(o[4], "black: off", "progress=7 block=False", "isLight=-1", Solved);
        Still(o[5]);
        Has(o[6], "key: on (-28, 0) velocity (0, 0) gravity 1", KeyFalls);
    }

    [Fact]
    public void ResumeInTheLightPuzzle() {
        Has(Run("progress=7 isLight=1")[0], "black: on (0, 0) sprite rgba(1, 1, 1, 1)",
            "\"It was bright here. Make it dark.\" rgba(0, 0, 0, 1)", "key: on (-28, 0) velocity (0, 0) gravity 0", "block=True");
        Has(Run("progress=6")[0], "platf: off");
        var unread = Run("progress=7 isLight=3", "put player -20 5", "frames 1");
        Has(unread[0], "black: off");
        Has(unread[2], Dark);
    }

    [Fact]
    public void Pass7SolvesWithoutTheSensor() {
        // pass7 is expected to solve the puzzle as the sensor would, with the same one-second wait
        // before the key falls.
        var o = Run("progress=7 isLight=0", "call room4 pass7", "frames 50");
        Has(o[1], "black: off", "progress=8 block=False", "isLight=-1", Solved);
        Has(o[2], "gravity 1", KeyFalls);
    }

    [Fact]
    public void WalkingOnAndTheKeyWrapping() {
        // A key put at -10.5 is expected back at 5.9, and one put at 6.5 at -9.9, so both jumps
        // are 16.4 units.
        var o = Run("progress=8", "put player -23 0", "frames 1", "put player -10 0", "frames 1",
            "put player -3 0", "put key -10.5 0", "frames 1", "put key 6.5 0", "frames 1", "put player -1 0", "frames 1");
        Has(o[2], "progress=9 ");
        Has(o[4], "progress=10 ");
        Has(o[7], "key: on (5.9, 0)");
        Has(o[9], "key: on (-9.9, 0)");
        Has(o[11], "progress=11 ");
    }

    [Fact]
    public void TheLift() {
        // After one frame the platform is expected at 0.06. So 83 frames leave it at 4.98, and the
        // 84th is expected to land exactly on 5.
        var o = Run("progress=10", "put player -3 0", "press button", "frames 1", "frames 82", "frames 1", "frames 10");
        Has(o[3], "room: on (0, 0) playing sound9", "plat2: on (-3.05, 0.06)");
        // The newline makes the match end the line, so it holds only once the sound has stopped.
        Has(o[5], "plat2: on (-3.05, 5)", "room: on (0, 0)\n");
        Still(o[6]);
    }

    [Fact]
    public void TheTouchZone() {
        var o = Run("progress=0", "press touch", "frames 1", "release touch", "frames 1", "frames 1");
        Has(o[2], "door2closed: off", "not: on");
        Has(o[4], "door2closed: on", "not: off");
        Still(o[5]);
    }

    [Fact]
    public void TheRightBlockAndWalkingOn() {
        // Standing at 30 is expected to stop the boy and set block_r, and moving back to 28 is
        // expected to clear it.
        var o = Run("progress=11", "put player 20 0", "frames 1", "call ui clkRight", "put player 30 0", "frames 1",
            "put player 28 0", "frames 1", "put player 36 0", "frames 1", "put player 59 0", "frames 1");
        Has(o[2], "progress=12 ");
        Has(o[5], "velocity (0, 0)", "block_r=True");
        Has(o[7], "block_r=False");
        Has(o[9], "progress=13 ");
        Has(o[11], "progress=14 ");
    }

    [Fact]
    public void Button2TakesThePlatformAway() {
        var o = Run("progress=14", "press btn2", "frames 1", "frames 29", "frames 1", "put player 0 19", "frames 1");
        Has(o[2], "tm2: on (40, 12) text \"Click! The floor is gone.\"", "plat3: off", "playing sound9");
        Still(o[3]);
        Has(o[4], "room: on (0, 0)\n");
        Has(o[6], "progress=15 ");
    }

    [Fact]
    public void DoitBringsThePlatformBack() {
        Has(Run("progress=6", "call room4 doit")[1], "platf: on");
    }

    [Fact]
    public void LightingTheFire() {
        // The pointer is held one unit right of the boy. The message is expected after 100 frames,
        // two seconds.
        var o = Run("progress=15", "put player 0 0", "mouse 1 0", "frames 99", "frames 1", "frames 50", "frames 2", "frames 40", "frames 100");
        Has(o[0], "\"A new room is open.\"");
        Has(o[4], "\"Hold your finger by the boy.\"");
        Still(o[5]);
        Has(o[6], "\"Fire!\"", "fire: on (0, -2.9", "progress=16 ");
        Has(o[7], "fire: on (0, -1)");
        Has(o[8], "\"Now step out of the game for a while.\"");
    }

    [Fact]
    public void LeavingTheGameShowsTheHouse() {
        // The house is expected only on the next frame, not when the focus message arrives.
        var o = Run("progress=16", "focus 0", "frames 1");
        Still(o[1]);
        Has(o[2], "home: on", "progress=17 ", House);
    }

    [Fact]
    public void PuttingTheFireOut() {
        var o = Run("progress=16", "call room5 touchFire true", "mouse 10 -3", "frames 1", "frames 1");
        Has(o[1], "fire1: on (5, -3)");
        Has(o[3], "fire1: on (10, -3)");
        Has(o[4], "room: on (0, 0) playing sound3", "fire=1", "rain: on", "nofire: on", "fire: off", "fire1: off (5, -3)", "pot1: on");
    }

    [Fact]
    public void ThePotCountsDays() {
        string up = "call room5 dayGo true", down = "call room5 dayGo false";
        // setState turns on only stages[day - 1]. The fourth step each way is expected to change
        // nothing, so the day stays between 1 and 4.
        var o = Run("progress=16 fire=1", up, up, up, up, down, down, down, down);
        Has(o[0], "pot1: on");
        Has(o[3], "pot4: on");
        Still(o[4]);
        Has(o[7], "pot1: on");
        Still(o[8]);
    }

    [Fact]
    public void EnteringTheHouse() {
        // The first try, with no key by the boy, is expected to play a sound without moving on.
        // Then boy and key stand 1 unit apart, within isKey's 2, and the camera put at (5, 5) is
        // expected back at (0, 0).
        var o = Run("progress=17", Enter, "put player 10 0", "put key 11 0", "put camera 5 5", Enter);
        Has(o[1], "room5: on (0, 0) playing");
        Assert.DoesNotContain("progress", o[1]);
        Has(o[5], "key: off", "portalOpen: on (12, 0) playing", "house: on", "vDay: on", "player: on (-2.5, -2.1)",
            "camera: on (0, 0)", "progress=18 block=False block_r=False isBoy=True inHome=True");
        // 1000 frames are 20 s of a 60 s day, so hod = 2 × 20 / 60 ≈ 0.67, inside the night from
        // 0.5 to 1.5.
        Has(Run("progress=17", "frames 1000", "put player 10 0", "put key 11 0", Enter)[4], "vNight: on", "room5: off", "progress=19 ");
    }

    [Fact]
    public void KeyBack() {
        Has(Run("progress=18", "call room5 keyBack")[1], "key: on (7, 1)");
    }

    [Fact]
    public void OpeningAtALaterStep() {
        Has(Run("progress=18")[0], "fire: on", "home: on", House, "key: off");
    }

    [Fact]
    public void TheYearTurnedBack() {
        // A saved year of 2100 is expected to be reset to 0 and to move the story to step 20 with
        // the girl out.
        Has(Run("progress=18 year=2100")[0], "progress=20 ", "girl: on (4.12, -2.15)", "text20: on", "text21: on",
            "girlImage: off", "b_change: on", "b_restart: on", "year=0", "text1: on (0, 2) text \"\"");
    }

    [Fact]
    public void TheWayOutFades() {
        // The fade is expected fully black after 25 frames. Twenty frames on, the scene is
        // expected to have moved to h2 with the fade starting to clear.
        var o = Run("progress=21", "put player 0 -5", "put girl 0 -5", "frames 25", "frames 19", "frames 1", "frames 25");
        Has(o[3], "fade: on (0, 0) sprite rgba(0, 0, 0, 1)", "progress=22 ");
        Still(o[4]);
        Has(o[5], "player: on (48, 0)", "girl: on (47, 0)", "camera: on (51.5, 0)", "h2: on", "h0: off", "rgba(0, 0, 0, 0.96)");
        Has(o[6], "fade: off (0, 0) sprite rgba(0, 0, 0, 0)");
    }

    [Fact]
    public void LeavingTheHouse() {
        var o = Run("progress=17", "put player 10 0", "put key 11 0", Enter, "call house leaveHouse");
        Has(o[4], "sOpn: on (0, 0) playing", "player: on (61.3, 19)", "camera: on (67, 21)", "vDay: off", "inHome=False");
        // At step 19, leaving is expected to play only the closing sound and to leave the boy
        // where he is.
        var shut = Run("progress=19", "call house leaveHouse");
        Has(shut[1], "sCls: on (0, 0) playing");
        Assert.DoesNotContain("player:", shut[1]);
    }

    [Fact]
    public void OpeningInsideTheHouse() {
        Has(Run("progress=20")[0], "house: on", "text20: on", "girlImage: off", "girl: on");
    }

    [Fact]
    public void TheWallsTiling() {
        // Build scales the wall to (4, 2), and the load is expected to show its tiling as (2, 1).
        Has(Run("")[0], "wall: on (0, 0) order 0 tiling (2, 1)");
    }

    [Fact]
    public void TheControls() {
        // go multiplies the direction by 4, so clkRight gives the boy (4, 0). After clkChange,
        // clkLeft moves the girl at (-4, 0).
        var o = Run("progress=20", "call ui clkRight", "call ui clkStop", "call ui clkChange", "call ui clkLeft");
        Has(o[1], "player: on (-30, 0) sprite rgba(1, 1, 1, 1) order 0 velocity (4, 0)");
        Has(o[2], "velocity (0, 0)");
        Has(o[3], "isBoy=False");
        Has(o[4], "girl: on (0, 0) sprite rgba(1, 1, 1, 1) order 0 velocity (-4, 0)");
        // The light puzzle sets block at load, and walk returns on block, so no velocity changes.
        Still(Run("progress=7 isLight=0", "call ui clkRight")[1]);
    }
}
