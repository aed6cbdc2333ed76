/*
 * Drives the game through Session the way a player would, with one xUnit fact per menu or match
 * feature, and checks what a player could see: named scene objects, panel scales, PlayerPrefs
 * values, the active scene and the printed log of sounds, ads, analytics and intents. Each test
 * opens its own Session, which starts the player program with a fresh prefs file unless a path is
 * passed in, and disposing it restores the console. Output reads the whole log, while Take returns
 * only what was printed since its last call, so a Take before an action isolates that action's
 * lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>One test a job of shared/jobs.md, started as a player starts it.</summary>
public class JobTests
{
    /// <summary>
    /// The tests read a panel's x scale as its open state: 1 when shown, 0 when hidden.
    /// </summary>
    static float ScaleX(string name) => Find(name).transform.localScale.x;

    /// <summary>
    /// Reads the string held by the Text component on the named object, the label a player would
    /// see.
    /// </summary>
    static string Text(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// Two launches share one prefs file, so the second must see what the first wrote: the chosen
    /// player count, and no second logo sound.
    /// </summary>
    [Fact]
    public void Splash_FitsTheCamera_WritesTheDefaultsOnce_PlaysTheLogoSound_AndOpensTheMenu()
    {
        // A Session given a path does not own the file and leaves it on dispose, so this test
        // makes a unique name itself and deletes the file at the end.
        string prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + System.Guid.NewGuid() + ".json");
        using (var s = new Session(width: 720, height: 1080, prefs: prefs))
        {
            // 4.0 is the expected camera size for a 720 by 1080 screen, whose ratio reduces to
            // 2:3.
            Assert.Equal(4.0f, Camera.main.orthographicSize);
            Assert.Equal(7, PlayerPrefs.GetInt("BOARD_SELECTED"));
            Assert.Equal(4, PlayerPrefs.GetInt("PLAYERS_SELECTED"));
            Assert.Equal("Player4", PlayerPrefs.GetString("PLAYER4_NAME"));
            // At 1.9 seconds the splash is still running: the loader scene is active and the logo
            // sound has already played.
            s.Do("wait 1.9");
            Assert.Contains("[sound] Safe_Sound", s.Output);
            Assert.Equal("LoaderScene", SceneManager.GetActiveScene().name);
            // Btn_Players2 stores PLAYERS_SELECTED as 2, the value the second launch must read
            // back from the file.
            s.Do("wait 0.2", "tap Btn_LocalMode", "wait 0.5", "tap Btn_Players2", "tap Btn_Sound");
            Assert.Equal("MainMenuScene", SceneManager.GetActiveScene().name);
        }
        // Default screen size, but the same file path, so PlayerPrefs opens with what the first
        // session saved.
        using (var s = new Session(prefs: prefs))
        {
            s.Do("wait 2.5");
            Assert.Equal(2, PlayerPrefs.GetInt("PLAYERS_SELECTED"));
            Assert.DoesNotContain("[sound] Safe_Sound", s.Output);
        }
        System.IO.File.Delete(prefs);
    }

    /// <summary>
    /// A fresh prefs file means the name panel is open after the splash and the shown name starts
    /// as Guest.
    /// </summary>
    [Fact]
    public void UserName_IsAskedOnTheFirstVisit_SavedOnOk_GuestWhenEmpty_AndShownAgainstTheComputer()
    {
        using var s = new Session().Do("wait 2.5");
        Assert.Equal(1f, ScaleX("Enter_Name_Panel"));
        Assert.Equal("Guest", Text("UserName"));
        // Typing sets InputField.text, which fires onValueChanged with the new value before OK
        // confirms it.
        s.Do("type Enter_Name_Field Alice", "tap Btn_NameOk", "wait 0.5");
        Assert.Equal(0f, ScaleX("Enter_Name_Panel"));
        Assert.Equal("Alice", Text("UserName"));
        s.Do("tap Btn_EditName", "wait 0.5");
        Assert.Equal("Alice", Find("Enter_Name_Field").GetComponent<InputField>().text);
        // With no word after the field name the field is emptied, and OK must then fall back to
        // Guest.
        s.Do("type Enter_Name_Field", "tap Btn_NameOk");
        Assert.Equal("Guest", Text("UserName"));
        s.Do("tap Btn_EditName", "wait 0.5", "type Enter_Name_Field Bob", "tap Btn_NameOk", "wait 0.5");
        // Bob must appear on the computer match's PlayerName label, so the saved name carries into
        // the match scene.
        s.Do("tap Btn_VsComputer", "wait 0.5", "tap Btn_CompPlayers2", "tap Btn_CompBoard7", "wait 0.1");
        Assert.Equal("Bob", Text("PlayerName"));
    }

    [Fact]
    public void InfoPanel_OpensAndCloses_AndTheBackKeyClosesIt_EvenWhenHeld()
    {
        using var s = Menu().Do("tap Btn_Info");
        Assert.True(Find("Info_Panel").activeSelf);
        s.Do("tap Btn_InfoBack");
        Assert.False(Find("Info_Panel").activeSelf);
        s.Do("tap Btn_Info", "key escape", "wait 0.5");
        Assert.False(Find("Info_Panel").activeSelf);
        Assert.Equal(0f, ScaleX("Quit_Game_Panel"));
        // Held down for half a second, Back still only closes the panel.
        s.Do("tap Btn_Info").Take();
        // Escape is pressed again before each one-frame wait of 0.0167 s to keep it held: EndFrame
        // copies held into heldBefore, so GetKeyDown is true only in the first of these 30 frames.
        // The quit panel must stay shut and no banner swap may be printed.
        for (int frame = 0; frame < 30; frame++)
            s.Do("key escape", "wait 0.0167");
        Assert.False(Find("Info_Panel").activeSelf);
        Assert.Equal(0f, ScaleX("Quit_Game_Panel"));
        Assert.DoesNotContain("Banner", s.Take());
    }

    [Fact]
    public void QuitDialog_OpensOnBack_SwapsTheBanners_ClosesOnBackOrNo_AndYesQuits()
    {
        using var s = Menu();
        // Discards the menu's startup log so that the next Take holds only the first Back press.
        s.Take();
        s.Do("key escape", "wait 0.5");
        Assert.Equal(Vector3.one, Find("Quit_Game_Panel").transform.localScale);
        // Order matters: the bottom banner is hidden before the medium rectangle is shown, and
        // closing does the reverse.
        Assert.Contains("[ads] Banner ad hidden\nShowRectBanner\n[ads] MediumRectangle ad shown", s.Take());
        s.Do("key escape", "wait 0.5");
        Assert.Equal(0f, ScaleX("Quit_Game_Panel"));
        Assert.Contains("[ads] MediumRectangle ad hidden\nShowBanner\n[ads] Banner ad shown", s.Take());
        s.Do("key escape", "wait 0.5", "tap Btn_QuitNo", "wait 0.5");
        Assert.Equal(0f, ScaleX("Quit_Game_Panel"));
        s.Do("key escape", "wait 0.5", "tap Btn_QuitYes");
        // Application.Quit prints a line and sets Engine.quitRequested; the session keeps running,
        // so the flag is what the test checks.
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Sound_OffMutesAllSevenAndStopsTheMusic_OnRestoresThem()
    {
        using var s = Menu();
        SoundHandler sound = SoundHandler.Instance;
        // All seven sources of the SoundHandler instance, each of which must follow the sound
        // switch.
        AudioSource[] all = { sound.BG_Sound, sound.Button_Sound, sound.Tween_Sound, sound.Winning_Sound, sound.Safe_Sound, sound.Dice_Sound, sound.Kill_Sound };
        s.Do("tap Btn_Sound");
        // SOUND stores 1 for off and 0 for on, as this assert and the one after Btn_SoundOn show.
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
        Assert.All(all, source => Assert.True(source.mute));
        Assert.False(sound.BG_Sound.isPlaying);
        s.Take();
        // These taps would play a button sound, so with the sound off no [sound] line may be
        // printed.
        s.Do("tap Btn_EditName", "wait 0.5", "tap Btn_NameOk");
        Assert.DoesNotContain("[sound]", s.Take());
        s.Do("tap Btn_SoundOn");
        Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
        Assert.All(all, source => Assert.False(source.mute));
        Assert.True(sound.BG_Sound.isPlaying);
        // Turning sound on must restart the background music and print exactly that one line, with
        // no button sound for the tap itself.
        Assert.Equal("[sound] BG_Sound\n", s.Take());
        s.Do("tap Btn_EditName");
        Assert.Equal("[sound] Button_Sound\n", s.Take());
    }

    [Fact]
    public void Share_SendsATextIntentThroughAChooser()
    {
        using var s = Menu().Do("tap Btn_Share", "wait 0.1");
        // The chooser wraps a SEND intent of type text/plain. Only the opening words of the
        // subject and text are compared, because both run on past the quoted part; the title is
        // matched whole.
        Assert.Contains("[android] startActivity {action android.intent.action.CHOOSER, android.intent.extra.INTENT = {action android.intent.action.SEND, type text/plain, android.intent.extra.SUBJECT = \"This is awesome Board Game", s.Output);
        Assert.Contains("android.intent.extra.TEXT = \"This is awesome Board Game", s.Output);
        Assert.Contains("android.intent.extra.TITLE = \"Share Via\"}", s.Output);
        Assert.Contains("[analytics] Share button pressed", s.Output);
    }

    [Fact]
    public void LocalSetUp_ChoosesPlayersAndBoard_ChecksTheNames_AndPlaysTheMatch()
    {
        using var s = Menu().Do("tap Btn_LocalMode", "wait 0.5");
        Assert.True(GameManager.Instance.VsLocalMode);
        Assert.False(GameManager.Instance.VsComputer);
        s.Do("tap Btn_Players3", "tap Btn_Board5", "wait 0.5");
        Assert.Equal(3, PlayerPrefs.GetInt("PLAYERS_SELECTED"));
        Assert.Equal(5, PlayerPrefs.GetInt("BOARD_SELECTED"));
        Assert.Equal(0f, ScaleX("P_BoardSelection"));
        Assert.Equal(1f, ScaleX("P_NameColorSelection"));
        // A two-letter name is refused: the stored name stays Player2 and Play stays hidden.
        s.Do("type Player2 Al");
        Assert.Equal("Player2", PlayerPrefs.GetString("PLAYER2_NAME"));
        Assert.False(Find("Btn_Play").activeSelf);
        s.Do("type Player2 Bob");
        Assert.Equal("Bob", PlayerPrefs.GetString("PLAYER2_NAME"));
        Assert.True(Find("Btn_Play").activeSelf);
        // Back returns to the board choice, swapping the two panels' scales.
        s.Do("tap Btn_Back", "wait 0.5");
        Assert.Equal(1f, ScaleX("P_BoardSelection"));
        Assert.Equal(0f, ScaleX("P_NameColorSelection"));
        // Player2 is emptied and Player3 gets two letters; later Play shows once Player3 has three
        // letters while Player2 is still empty, so a two-player game checks Player3 but not
        // Player2.
        s.Do("tap Btn_Players2", "tap Btn_Board7", "wait 0.5", "type Player2", "type Player3 Cy");
        Assert.False(Find("Btn_Play").activeSelf);
        s.Do("type Player3 Cyd");
        Assert.True(Find("Btn_Play").activeSelf);
        s.Do("tap Btn_Play", "wait 0.1");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        // A 7 by 7 board ends at 49; two players take seats 0 and 2 with four tokens each, while
        // seats 1 and 3 get none.
        Assert.Equal(49, Game.Winning_Position);
        Assert.Equal(new[] { 4, 0, 4, 0 }, new[] { 0, 1, 2, 3 }.Select(seat => Tokens(seat).Count));
    }

    [Fact]
    public void ComputerSetUp_ChoosesPlayersAndBoard_AndOpensTheMatch()
    {
        using var s = Menu().Do("tap Btn_VsComputer", "wait 0.5");
        Assert.True(GameManager.Instance.VsComputer);
        Assert.False(GameManager.Instance.VsLocalMode);
        s.Do("tap Btn_CompBoardBack", "wait 0.5");
        Assert.Equal(0f, ScaleX("P_CompBoardSelection"));
        // Choosing the board starts the computer match at once, with no names step, in the scene
        // VsComputer plus the board size; 5 by 5 ends at 25.
        s.Do("tap Btn_VsComputer", "wait 0.5", "tap Btn_CompPlayers4", "tap Btn_CompBoard5", "wait 0.1");
        Assert.Equal("VsComputer5", SceneManager.GetActiveScene().name);
        Assert.NotNull(ComputerAI.Instance);
        Assert.Equal(25, Game.Winning_Position);
        Assert.All(new[] { 0, 1, 2, 3 }, seat => Assert.Equal(4, Tokens(seat).Count));
        Assert.Contains("[analytics] Computer 5X5", s.Output);
    }

    [Fact]
    public void Dice_RollsOnATap_ShowsTheFace_HighlightsTheMoves_AndPassesWhenNoneIsLeft()
    {
        // With seed 4 the first roll is an 8; the dice is locked until the roll resolves.
        using var s = Match(2, 5, seed: 4).Do("tap Dice");
        Assert.Equal(8, GameController.i_DiceValue);
        Assert.False(Game.b_CanRollDice);
        s.Do("wait 0.45");
        // After 0.45 s the face sprite shows the value, with the face made opaque and the rolling
        // dice transparent.
        Assert.Equal("dice 8", Game.G_Dice.GetComponent<DiceAnimationScript>().Demo_Dice.sprite.name);
        Assert.Equal(1f, Find("Demo_Dice").GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0f, Find("Dice").GetComponent<SpriteRenderer>().color.a);
        s.Do("wait 0.3");
        // An 8 with every token home highlights all four (scale 0.4); a second later, with no tap,
        // one token has entered at path index 0 by itself.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Highlighted(0));
        s.Do("wait 1");
        Assert.Equal(new[] { -1, -1, -1, 0 }, Tokens(0).Select(t => t.GetComponent<TokenController>().TokenPositionValue));

        // With seed 1 the first roll is a 2 with every token home, so nothing can move: the turn
        // passes to seat 2, the dice is free again, its parent has moved and seat 2's blink is on.
        using var t = Match(2, 5, seed: 1).Do("tap Dice", "wait 1");
        Assert.Equal(2, GameController.i_DiceValue);
        Assert.Equal(2, Game.i_TurnNo);
        Assert.True(Game.b_CanRollDice);
        Assert.Equal(new Vector3(-1f, 1.8f, 0f), Game.G_Dice_Parent.transform.position);
        Assert.True(Game.green_Blink.activeSelf);
    }

    [Fact]
    public void MovingAToken_ATapOnAHighlightedTokenMovesItAndTokensShareTheCell()
    {
        // Two 8s in a row: the first enters a token by itself, the second leaves all four as
        // choices.
        using var s = Match(2, 5, seed: 4).Do("tap Dice", "wait 1.5", "tap Dice", "wait 1");
        Assert.Equal(new[] { 0, 1, 2, 3 }, Highlighted(0));
        // Only the first tap moves: BlueToken1 reaches the start cell and BlueToken2 stays home.
        s.Do("tap BlueToken1", "tap BlueToken2", "wait 1");
        Assert.Equal(0, Token(0, 1).TokenPositionValue);
        Assert.Equal(-1, Token(0, 2).TokenPositionValue);
        Transform start = Path(0)[0].transform;
        Assert.Equal(start, Tokens(0)[1].transform.parent);
        // Two tokens on one cell are put side by side at x +0.25 and -0.25.
        Assert.Equal(new Vector3(0.25f, 0f, 0f), start.GetChild(0).localPosition);
        Assert.Equal(new Vector3(-0.25f, 0f, 0f), start.GetChild(1).localPosition);
        // An 8 grants another roll, so the turn stays with seat 0 and the dice is free.
        Assert.Equal(0, Game.i_TurnNo);
        Assert.True(Game.b_CanRollDice);
    }

    [Fact]
    public void Finishing_ShowsCrowns_AndTheLastFinishEndsTheMatchWithTheGameOverPanel()
    {
        using var s = Match(2, 5);
        // Index 24 is the last cell of the 5 by 5 path. A record of 1 opens the centre, so the
        // roll of 4 finishes the token at 20, making three finished and three small crowns.
        Place(0, 0, 24);
        Place(0, 1, 24);
        Place(0, 2, 20);
        Place(0, 3, 23);
        Game.Player1_Record = 1;
        s.Roll(0, 4);
        CrownScript crowns = CrownScript.Instance;
        Assert.True(crowns.BlueCrown1.activeSelf && crowns.BlueCrown2.activeSelf && crowns.BlueCrown3.activeSelf);
        Assert.False(crowns.BlueCrown_Big.activeSelf);
        Assert.False(Game.b_GameOver);
        s.Take();
        // A 1 takes the token at 23 to 24, the last finish: the big crown replaces the small ones
        // and the two-player match ends.
        s.Roll(0, 1);
        Assert.True(crowns.BlueCrown_Big.activeSelf);
        Assert.True(Find("BlueBadge1st").activeSelf);
        Assert.False(crowns.BlueCrown1.activeSelf);
        Assert.True(Game.b_GameOver);
        Assert.Equal(1f, ScaleX("GameOverPanel"));
        Assert.Equal("Player1", Text("Winner1"));
        Assert.Equal("Player3", Text("Winner4"));
        // With two players only rank rows 1 and 4 show, and the loser's row 4 sits at y 50.
        Assert.False(Find("Rank2").activeSelf || Find("Rank3").activeSelf);
        Assert.Equal(50f, ((RectTransform)Find("Winner4").transform).anchoredPosition.y);
        Assert.Contains("[sound] Winning_Sound", s.Output);
        Assert.Contains("[ads] interstitial shown", s.Take());
    }

    [Fact]
    public void ComputerOpponent_RollsAndMovesByItself_AndDoesNothingAfterTheGameIsOver()
    {
        // After the human's first roll, computer seat 2 plays by itself; the loop waits up to 20
        // seconds in half-second steps for the turn to return to seat 0.
        using var s = Match(2, 5, computer: true).Do("tap Dice", "wait 1");
        Assert.Equal(2, Game.i_TurnNo);
        s.Take();
        for (int i = 0; i < 40 && Game.i_TurnNo != 0; i++)
            s.Do("wait 0.5");
        Assert.Equal(0, Game.i_TurnNo);
        Assert.Contains("GameController Dicevalue", s.Take());

        // Once b_GameOver is set, a roll for the computer seat must leave its token at 3 and the
        // turn on seat 2.
        Place(2, 0, 3);
        Game.b_GameOver = true;
        s.Roll(2, 1);
        Assert.Equal(3, Token(2, 0).TokenPositionValue);
        Assert.Equal(2, Game.i_TurnNo);
    }

    [Fact]
    public void Ads_TheBottomBannerShowsOnceLoaded_AndAFreshInterstitialLoadsAfterOneCloses()
    {
        using var s = new Session();
        // At launch the banner is hidden until it loads; a tenth of a second later it is shown.
        Assert.Contains("[ads] Banner ad hidden", s.Output);
        Assert.DoesNotContain("[ads] Banner ad shown", s.Output);
        s.Do("wait 0.1");
        Assert.Contains("[ads] Banner ad shown", s.Output);
        Assert.DoesNotContain("[ads] MediumRectangle ad shown", s.Output);
        s.Take();
        AdmobManager.Instance.ShowInterstitial();
        s.Do("wait 0.1");
        Assert.Contains("[ads] interstitial shown", s.Take());
        // The first interstitial has closed by now, so a second call must show a freshly loaded
        // one.
        s.Do("wait 0.1");
        AdmobManager.Instance.ShowInterstitial();
        Assert.Contains("[ads] interstitial shown", s.Take());
    }

    [Fact]
    public void Analytics_LogsTheScreens()
    {
        using var s = Match(2, 7).Do("wait 0.5");
        // Keeps each analytics line's text after its 12-character "[analytics] " prefix, in the
        // order printed.
        string[] screens = s.Output.Split('\n').Where(l => l.StartsWith("[analytics] ")).Select(l => l.Substring(12)).ToArray();
        Assert.Equal(new[] { "Banner Showed", "Game Started", "Name Edited", "LocalMode 7X7", "GameOver" }, screens);
    }

    [Fact]
    public void MenuDecoration_TurnsEveryFrame()
    {
        using var s = Menu();
        Transform icon = Find("Dice_Icon").transform;
        float z = icon.eulerAngles.z;
        s.Do("wait 0.0167");
        // One frame of 0.0167 s adds 2 degrees; 0.5 s at the fixed 60 frames a second is 30 more
        // frames, 62 degrees in all, taken modulo 360 to match eulerAngles and compared to 3
        // decimals.
        Assert.Equal((z + 2f) % 360f, icon.eulerAngles.z, 3);
        s.Do("wait 0.5");
        Assert.Equal((z + 62f) % 360f, icon.eulerAngles.z, 3);
    }
}
