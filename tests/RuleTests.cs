/*
 * Checks the rules behind the jobs more directly than a player could. Most tests build a match
 * through Session, stand tokens on chosen path indexes with Place, and force a roll with Roll,
 * which sets the seat and dice value and runs the move filter as a real draw would. The assertions
 * read token path indexes, highlighted tokens, the turn, capture records and the printed log. The
 * last tests check the aspect-ratio helper and the loader's camera size for several screens.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Session;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests
{
    /// <summary>
    /// Each of a seat's four tokens as its path index, -1 for a token still home.
    /// </summary>
    static int[] Positions(int seat) => Tokens(seat).Select(t => t.GetComponent<TokenController>().TokenPositionValue).ToArray();

    [Fact]
    public void Dice_NeverKeepsAThirdFourOrEightInARow_AndTheFourthAllHomeRollIsAnEight()
    {
        using var s = Match(2, 5);
        var rolls = new List<int>();
        for (int i = 0; i < 400; i++)
        {
            // Forces the dice free before each tap, so that 400 draws can be taken without waiting
            // for moves or turn changes.
            Game.b_CanRollDice = true;
            s.Do("tap Dice");
            rolls.Add(GameController.i_DiceValue);
        }
        bool High(int v) => v == 4 || v == 8;
        Assert.All(rolls, v => Assert.Contains(v, new[] { 1, 2, 3, 4, 8 }));
        // Pairs each roll with the one before; at least one pair of highs must occur, so the rule
        // bans three highs in a row, not two.
        Assert.Contains(rolls.Skip(1).Select((v, i) => High(v) && High(rolls[i])), pair => pair);
        for (int i = 2; i < rolls.Count; i++)
            Assert.False(High(rolls[i - 2]) && High(rolls[i - 1]) && High(rolls[i]), "three in a row at " + i);
        // Rolls at indexes 3, 7, 11 and so on must be 8, except where the two before were both
        // highs and the three-in-a-row rule wins.
        for (int i = 3; i < rolls.Count; i += 4)
        {
            if (!(High(rolls[i - 2]) && High(rolls[i - 1])))
                Assert.Equal(8, rolls[i]);
        }
    }

    [Fact]
    public void MoveFilter_HomeOnlyOnAnEight_NoOvershoot_TheCentreAfterACapture_TheLastHomeTokenLockedBelowTwo()
    {
        using var s = Match(2, 5);
        Place(0, 0, 10);
        Place(0, 1, 22);
        // From 10 a 3 is allowed, but from 22 it would pass 24, the end, so only token 0 is
        // highlighted; being the only choice, it moves to 13 by itself.
        s.Roll(0, 3, 0.25f);
        Assert.Equal(new[] { 0 }, Highlighted(0));
        s.Do("wait 1.5");
        // A 2 would bring token 1 exactly to 24, but with Player1_Record at 0 (no capture yet) the
        // centre is filtered out; token 0 goes on to 15.
        s.Roll(0, 2, 0.25f);
        Assert.Equal(new[] { 0 }, Highlighted(0));
        s.Do("wait 1.5");
        Game.Player1_Record = 1;
        // With one capture recorded, the same exact roll also allows token 1, and with two choices
        // nothing moves until a tap.
        s.Roll(0, 2, 0.25f);
        Assert.Equal(new[] { 0, 1 }, Highlighted(0));

        // Each roll waits for its taps: nothing moves by itself on these.
        s.Do("wait 0.5");
        Place(0, 2, 5);
        // Record 1 with token 3 the last one home: the 8 highlights tokens 0 and 2, token 1 would
        // overshoot, and the home lock shows.
        s.Roll(0, 8, 0.25f);
        Assert.Equal(new[] { 0, 2 }, Highlighted(0));
        Assert.True(Game.blue_Home_Lock.activeSelf);
        // A tap on the locked home token moves nothing: all four positions stay as they were.
        s.Do("tap BlueToken3", "wait 0.5");
        Assert.Equal(new[] { 15, 22, 5, -1 }, Positions(0));
        Game.Player1_Record = 2;
        // At a record of 2 the lock lifts and the home token becomes a choice too.
        s.Roll(0, 8, 0.25f);
        Assert.Equal(new[] { 0, 2, 3 }, Highlighted(0));
        Assert.False(Game.blue_Home_Lock.activeSelf);
    }

    [Fact]
    public void AutomaticMovement_MovesOnlyAForcedChoice()
    {
        using var s = Match(2, 5);
        // With all four home, the 8 enters one token by itself at index 0.
        s.Roll(0, 8);
        Assert.Equal(new[] { -1, -1, -1, 0 }, Positions(0));
        // A 3 with one token out is a forced choice: that token moves from 0 to 3.
        s.Roll(0, 3);
        Assert.Equal(new[] { -1, -1, -1, 3 }, Positions(0));
        // Now the 8 offers entering tokens and the one on the path, so nothing moves until a tap.
        s.Roll(0, 8);
        Assert.Equal(new[] { -1, -1, -1, 3 }, Positions(0));
        Assert.Equal(new[] { 0, 1, 2, 3 }, Highlighted(0));
        Place(0, 3, 20);
        s.Roll(0, 8);
        // From 20 an 8 overshoots, leaving only home tokens as choices; the test shows the first
        // of them enters by itself.
        Assert.Equal(new[] { 0, -1, -1, 20 }, Positions(0));
        // An 8 that moves nothing passes the turn, and the next seat's tokens stay home.
        for (int i = 0; i < 4; i++)
            Place(0, i, 20);
        // 20 plus 8 overshoots for every token, so the 8 passes the turn to seat 2, whose tokens
        // stay home.
        s.Roll(0, 8);
        Assert.Equal(2, Game.i_TurnNo);
        Assert.Equal(new[] { -1, -1, -1, -1 }, Positions(2));
    }

    [Fact]
    public void TurnSkip_PassesARollWithNoMove_InSeatOrder_AndSkipsFinishedSeats()
    {
        // For 2, 3 and 4 players, the seats the turn visits after seat 0; two players sit at 0 and
        // 2.
        foreach ((int players, int[] order) in new[] { (2, new[] { 2, 0 }), (3, new[] { 1, 2, 0 }), (4, new[] { 1, 2, 3, 0 }) })
        {
            using var s = Match(players, 5);
            foreach (int next in order)
            {
                // A 1 with every token home moves nothing, so each roll must pass the turn on and
                // free the dice.
                s.Roll(Game.i_TurnNo, 1, 1f);
                Assert.Equal(next, Game.i_TurnNo);
                Assert.True(Game.b_CanRollDice);
            }
            // Seat 1, where it plays, has finished: the turn goes on to seat 2.
            Game.b_Player2Win = true;
            s.Roll(0, 1, 1f);
            Assert.Equal(2, Game.i_TurnNo);
        }
    }

    [Fact]
    public void Capture_SendsTheOtherColourHome_RaisesTheRecord_AndRollsAgain()
    {
        using var s = Match(2, 5);
        Place(0, 0, 2);
        // The cell 5 steps along seat 0's path is looked up on seat 2's path, because each colour
        // numbers the shared cells differently.
        GameObject cell = Path(0)[5];
        Place(2, 1, Path(2).IndexOf(cell));
        s.Take();
        // A 3 from 2 lands on that cell: the green token returns home under the green parent, the
        // record becomes 1, and the turn stays with seat 0.
        s.Roll(0, 3);
        Assert.Equal(5, Token(0, 0).TokenPositionValue);
        Assert.Equal(-1, Token(2, 1).TokenPositionValue);
        Assert.Equal(Game.G_GreenTokens.transform, Tokens(2)[1].transform.parent);
        Assert.Equal(new Vector3(-0.4f, 0.6f, 0f), Tokens(2)[1].transform.localPosition);
        Assert.Equal(1, Game.Player1_Record);
        Assert.Contains("[sound] Kill_Sound", s.Take());
        Assert.Equal(0, Game.i_TurnNo);
    }

    [Fact]
    public void SafeCell_ProtectsTheTokenOnIt_AFourOrAnEightRollsAgain_AndOtherRollsPass()
    {
        using var s = Match(2, 5);
        Place(0, 0, 1);
        // Index 4 on seat 0's path is a safe cell: the green token there survives the landing, so
        // the cell holds both tokens.
        GameObject safe = Path(0)[4];
        Place(2, 1, Path(2).IndexOf(safe));
        s.Take();
        s.Roll(0, 3);
        Assert.Equal(4, Token(0, 0).TokenPositionValue);
        Assert.Equal(Path(2).IndexOf(safe), Token(2, 1).TokenPositionValue);
        Assert.Equal(2, safe.transform.childCount);
        Assert.Equal(0, Game.Player1_Record);
        Assert.Contains("[sound] Safe_Sound", s.Take());
        // A 3 without a capture passes the turn to seat 2.
        Assert.Equal(2, Game.i_TurnNo);

        // From 4 a 4 lands on 8 and rolls again, keeping the turn.
        s.Roll(0, 4);
        Assert.Equal(8, Token(0, 0).TokenPositionValue);
        Assert.Equal(0, Game.i_TurnNo);
        // An 8 with three tokens home and one out waits for a tap; BlueToken0 then goes from 8 to
        // 16 and the turn stays.
        s.Roll(0, 8, 0.5f).Do("tap BlueToken0", "wait 2");
        Assert.Equal(16, Token(0, 0).TokenPositionValue);
        Assert.Equal(0, Game.i_TurnNo);
    }

    /// <summary>
    /// finishers lists seats in finishing order; rows are the four winner rows, blank for hidden
    /// ranks, with the last seat in row 4. Local seat n shows as Player n+1; in computer matches
    /// seat 0 is Guest and seat n is Computer n.
    /// </summary>
    [Theory]
    [InlineData(2, false, new[] { 2 }, new[] { "Player3", "", "", "Player1" })]
    [InlineData(3, false, new[] { 1, 0 }, new[] { "Player2", "Player1", "", "Player3" })]
    [InlineData(4, false, new[] { 2, 0, 3 }, new[] { "Player3", "Player1", "Player4", "Player2" })]
    [InlineData(2, true, new[] { 0 }, new[] { "Guest", "", "", "Computer2" })]
    [InlineData(3, true, new[] { 2, 1 }, new[] { "Computer2", "Computer1", "", "Guest" })]
    [InlineData(4, true, new[] { 3, 1, 0 }, new[] { "Computer3", "Computer1", "Guest", "Computer2" })]
    public void GameOver_ListsTheFinishersInOrder_TheLastOneBelow_AndTheirRankBadges(int players, bool computer, int[] finishers, string[] rows)
    {
        using var s = Match(players, 5, computer);
        string[] colours = { "Blue", "Red", "Green", "Yellow" };
        string[] badges = { "1st", "2nd", "3rd" };
        for (int rank = 0; rank < finishers.Length; rank++)
        {
            Assert.False(Game.b_GameOver);
            for (int i = 0; i < 4; i++)
                Place(finishers[rank], i, 24);
            // CheckWinner is called directly after all four tokens are placed on 24, so ranks are
            // recorded without any move.
            Game.CheckWinner();
            Assert.True(Find(colours[finishers[rank]] + "Badge" + badges[rank]).activeSelf);
        }
        Assert.True(Game.b_GameOver);
        Assert.Equal(rows, GameOverScript.Instance.WinnerTextList.Select(t => t.text));
        // Rank rows shown by player count: 1 and 4 for two, 1, 2 and 4 for three, all four for
        // four.
        int[] shownRanks = players == 2 ? new[] { 1, 4 } : players == 3 ? new[] { 1, 2, 4 } : new[] { 1, 2, 3, 4 };
        Assert.Equal(shownRanks, Enumerable.Range(1, 4).Where(r => Find("Rank" + r).activeSelf));
        if (players == 3)
            Assert.Equal(121f, ((RectTransform)Find("Winner2").transform).anchoredPosition.y);
    }

    [Fact]
    public void ComputerAI_PrefersACaptureToTheLeadToken_ButNoPieceOnASafeCell()
    {
        using var s = Match(2, 5, computer: true);
        Place(2, 0, 2);
        Place(2, 1, 10);
        // Blue stands on the cell that is index 5 on seat 2's path, which a 3 from 2 reaches,
        // while the green token at 10 leads.
        Place(0, 0, Path(0).IndexOf(Path(2)[5]));
        s.Roll(2, 3, 1f);
        // The AI takes the capture instead of moving the lead token: 2 to 5, 10 unchanged, blue
        // home and Player3_Record 1.
        Assert.Equal(new[] { 5, 10 }, Positions(2).Take(2));
        Assert.Equal(-1, Token(0, 0).TokenPositionValue);
        Assert.Equal(1, Game.Player3_Record);

        // The piece on the safe cell can't be taken, so the exact finish is chosen.
        using var t = Match(2, 5, computer: true);
        Place(2, 0, 1);
        // Index 4 on seat 2's path is a safe cell, so blue can't be taken; 21 plus 3 is exactly
        // 24, open with a record of 1.
        Place(0, 0, Path(0).IndexOf(Path(2)[4]));
        Place(2, 1, 21);
        Game.Player3_Record = 1;
        t.Roll(2, 3, 1f);
        Assert.Equal(new[] { 1, 24 }, Positions(2).Take(2));
    }

    [Fact]
    public void Names_NeedThreeLetters_AndPlayShowsWhenEveryFieldInPlayHasThem()
    {
        // With four players Player4 is in play, so a two-letter name there keeps the default and
        // hides Play.
        using var s = Menu().Do("tap Btn_LocalMode", "wait 0.5", "tap Btn_Players4", "tap Btn_Board5", "wait 0.5", "type Player4 Zo");
        Assert.Equal("Player4", PlayerPrefs.GetString("PLAYER4_NAME"));
        Assert.False(Find("Btn_Play").activeSelf);
        // With three players, a valid Player1 name shows Play, while the other fields keep
        // defaults such as Player2, which pass the three-letter rule.
        s.Do("tap Btn_Back", "wait 0.5", "tap Btn_Players3", "tap Btn_Board5", "wait 0.5", "type Player1 Ann");
        Assert.Equal("Ann", PlayerPrefs.GetString("PLAYER1_NAME"));
        Assert.True(Find("Btn_Play").activeSelf);
    }

    [Fact]
    public void AspectRatio_IsReducedByTheGreatestCommonDivisor()
    {
        // 1080 and 1920 share 120, giving 9:16; 720 and 1080 share 360, giving 2:3; 600 and 1024
        // share 8, giving 75:128.
        Assert.Equal(new Vector2(9, 16), AspectRatioScript.GetAspectRatio(1080, 1920));
        Assert.Equal(new Vector2(2, 3), AspectRatioScript.GetAspectRatio(720, 1080));
        Assert.Equal(new Vector2(75, 128), AspectRatioScript.GetAspectRatio(600, 1024));
    }

    [Theory]
    [InlineData(1080, 1920, 5.0f)]
    [InlineData(768, 1024, 3.7f)]
    [InlineData(1080, 1800, 4.6f)]
    [InlineData(600, 1024, 4.8f)]
    [InlineData(800, 1280, 4.5f)]
    public void Loader_PicksTheCameraSizeForTheScreensRatio(int width, int height, float size)
    {
        // No wait is run: the camera size is already set once the Session constructor has started
        // the player.
        using var s = new Session(width: width, height: height);
        Assert.Equal(size, Camera.main.orthographicSize);
    }
}
