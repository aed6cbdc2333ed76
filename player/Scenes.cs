/*
 * Builds every scene in code. Register gives Engine six scene names, four of which share
 * MatchScene with a board size and a vs-computer flag. Each builder makes objects through Add,
 * UiObject, Panel, Button and Hidden, stores them in the public fields that the scripts read, and
 * hooks buttons to script methods. MatchScene lays out the board from one spiral path made by
 * BluePath plus three quarter-turned copies, so all four colours walk the same cells, each
 * starting from its own side.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The six scenes of shared/scenes.md, built in code where Unity would load scene files, with the
/// Inspector fields that the scripts read wired as there. Art is a blank placeholder sprite.
/// </summary>
public static class Scenes
{
    static readonly string[] Colours = { "Blue", "Red", "Green", "Yellow" };

    public static void Register()
    {
        Engine.RegisterScene("LoaderScene", LoaderScene);
        Engine.RegisterScene("MainMenuScene", MainMenuScene);
        Engine.RegisterScene("GameScene", () => MatchScene(7, false));
        Engine.RegisterScene("GameScene5", () => MatchScene(5, false));
        Engine.RegisterScene("VsComputer7", () => MatchScene(7, true));
        Engine.RegisterScene("VsComputer5", () => MatchScene(5, true));
    }

    static void LoaderScene()
    {
        MainCamera();
        Add<Loader>("Loader", null);
        Animator logo = Add<Animator>("Logo", null);
        logo.gameObject.AddComponent<Start_Logo_Sound>();
        logo.AddClip("Logo", 1f, (1f, "Game_On_Sound"));
        logo.defaultClip = "Logo";
        Add<GameManager>("GameManager", null);
        SoundHandler sound = Add<SoundHandler>("SoundHandler", null);
        sound.BG_Sound = Add<AudioSource>("BG_Sound", sound.transform);
        sound.BG_Sound.loop = true;
        sound.BG_Sound.playOnAwake = true;
        sound.Button_Sound = Add<AudioSource>("Button_Sound", sound.transform);
        sound.Tween_Sound = Add<AudioSource>("Tween_Sound", sound.transform);
        sound.Winning_Sound = Add<AudioSource>("Winning_Sound", sound.transform);
        sound.Safe_Sound = Add<AudioSource>("Safe_Sound", sound.transform);
        sound.Dice_Sound = Add<AudioSource>("Dice_Sound", sound.transform);
        sound.Kill_Sound = Add<AudioSource>("Kill_Sound", sound.transform);
        Add<AdmobManager>("AdmobManager", null);
        AnalyticsManager analytics = Add<AnalyticsManager>("AnalyticsManager", null);
        analytics.googleAnalytics = analytics.gameObject.AddComponent<GoogleAnalyticsV4>();
    }

    static void MainMenuScene()
    {
        MainCamera();
        MainMenu menu = Add<MainMenu>("MainMenu", null);
        Transform root = menu.transform;
        Share_Script share = root.gameObject.AddComponent<Share_Script>();
        menu.UserName = Add<Text>("UserName", root);
        Button("Btn_LocalMode", root, menu.OnClickLocalMode);
        Button("Btn_VsComputer", root, menu.OnClickVsComputer);
        Button("Btn_EditName", root, menu.Name_Edit_Pressed);
        Button("Btn_Info", root, menu.Info_Button_Preessed);
        Button("Btn_Share", root, share.OnAndroidTextSharingClick_UP_Share);
        // The lambdas read SoundHandler.Instance at click time, so they reach the handler made in
        // LoaderScene.
        menu.Btn_Sound = Button("Btn_Sound", root, () => SoundHandler.Instance.MuteAll());
        Button("Btn_SoundOn", root, () => SoundHandler.Instance.UnMuteAll());
        Add<Rotate_Shot_Button>("Dice_Icon", root).objStartRotationZ = 2f;

        menu.Enter_Name_Panel = Panel("Enter_Name_Panel", root);
        menu.Enter_Name_Field = Add<InputField>("Enter_Name_Field", menu.Enter_Name_Panel.transform);
        Button("Btn_NameOk", menu.Enter_Name_Panel.transform, menu.Enter_Name_Function);

        menu.Info_Panel = Panel("Info_Panel", root);
        // Unlike the other panels, Info_Panel is closed by deactivation at full scale, so OnScreen
        // hides it through activeInHierarchy.
        menu.Info_Panel.transform.localScale = Vector3.one;
        menu.Info_Panel.SetActive(false);
        Button("Btn_InfoBack", menu.Info_Panel.transform, menu.Info_Back_Button_Preessed);

        menu.Quit_Game_Panel = Panel("Quit_Game_Panel", root);
        Button("Btn_QuitYes", menu.Quit_Game_Panel.transform, menu.Quit_Yes);
        Button("Btn_QuitNo", menu.Quit_Game_Panel.transform, menu.Quit_No);

        // The prefixes keep the names apart, Btn_Players2 here and Btn_CompPlayers2 in the
        // computer panel, which matters because Player.Find returns the first object of a name.
        menu.P_BoardSelection = BoardPanel("P_BoardSelection", "Btn_", root, menu);
        menu.P_CompBoardSelection = BoardPanel("P_CompBoardSelection", "Btn_Comp", root, menu);

        menu.P_NameColorSelection = Panel("P_NameColorSelection", root);
        Transform names = menu.P_NameColorSelection.transform;
        SelectNameAndColorScript select = names.gameObject.AddComponent<SelectNameAndColorScript>();
        InputManager input = names.gameObject.AddComponent<InputManager>();
        InputField[] fields = new InputField[4];
        for (int i = 0; i < 4; i++)
        {
            // player is a fresh copy on each pass; a lambda reading i would see 4, its value after
            // the loop, so every field would report 5. The typed text itself is ignored.
            int player = i + 1;
            fields[i] = Add<InputField>("Player" + player, names);
            fields[i].onValueChanged.AddListener(text => input.OnValueChange(player));
        }
        input.Player1 = fields[0];
        input.Player2 = fields[1];
        input.Player3 = fields[2];
        input.Player4 = fields[3];
        select.P1_TextField = fields[0].gameObject;
        select.P2_TextField = fields[1].gameObject;
        select.P3_TextField = fields[2].gameObject;
        select.P4_TextField = fields[3].gameObject;
        select.Blue_Dot = UiObject("Blue_Dot", names);
        select.Red_Dot = UiObject("Red_Dot", names);
        select.Green_Dot = UiObject("Green_Dot", names);
        select.Yellow_Dot = UiObject("Yellow_Dot", names);
        select.Btn_Play = Button("Btn_Play", names, select.OnClickPlay);
        Button("Btn_Back", names, select.OnClickBack);
    }

    static GameObject BoardPanel(string name, string prefix, Transform root, MainMenu menu)
    {
        GameObject panel = Panel(name, root);
        for (int players = 2; players <= 4; players++)
        {
            // Copied for the same reason: each button must keep its own count of 2, 3 or 4.
            int count = players;
            Button(prefix + "Players" + players, panel.transform, () => menu.OnClickPlayers(count));
        }
        Button(prefix + "Board5", panel.transform, () => menu.OnClickBoard(5));
        Button(prefix + "Board7", panel.transform, () => menu.OnClickBoard(7));
        Button(prefix + "BoardBack", panel.transform, menu.OnClickBoardBack);
        return panel;
    }

    /// <summary>GameScene (7x7), GameScene5, VsComputer7 and VsComputer5.</summary>
    static void MatchScene(int size, bool vsComputer)
    {
        MainCamera();
        GameController gc = Add<GameController>("GameController", null);
        CrownScript crowns = gc.gameObject.AddComponent<CrownScript>();

        // Cells are children of G_Cells in the order of seat 1's path; the paths of the other
        // seats are the blue one turned a quarter anticlockwise per seat.
        gc.G_Cells = new GameObject("G_Cells");
        // (x, y) to (-y, x) is a quarter turn anticlockwise, so blue's start (0, -half) becomes
        // red's (half, 0), then green's (0, half) and yellow's (-half, 0), the sides the homes sit
        // on.
        List<(int x, int y)>[] paths = new List<(int x, int y)>[4];
        paths[0] = BluePath(size / 2);
        for (int seat = 1; seat < 4; seat++)
            paths[seat] = paths[seat - 1].Select(p => (-p.y, p.x)).ToList();
        var cells = new Dictionary<(int x, int y), GameObject>();
        // Cells are made and numbered along paths[1], so CellUniqueID 1 is the cell at (half, 0).
        // A quarter turn maps the square onto itself, so every path holds the same points and the
        // lookups below always find them.
        foreach ((int x, int y) p in paths[1])
        {
            CellController cell = Add<CellController>("Cell" + (cells.Count + 1), gc.G_Cells.transform);
            cell.CellUniqueID = cells.Count + 1;
            cell.transform.localPosition = new Vector2(p.x, p.y);
            cells[p] = cell.gameObject;
        }
        gc.Token1CellList = paths[0].Select(p => cells[p]).ToList();
        gc.Token2CellList = paths[1].Select(p => cells[p]).ToList();
        gc.Token3CellList = paths[2].Select(p => cells[p]).ToList();
        gc.Token4CellList = paths[3].Select(p => cells[p]).ToList();
        // These are 1-based places on a path, which TokenController compares with
        // TokenPositionValue + 1, and they fall on the four starting cells. On the 7 board, blue's
        // place 7 is (3, 0), red's start, and 13 and 19 are green's and yellow's starts; the outer
        // ring has 24 cells there and 16 on the 5 board.
        gc.SafePositons = size == 5 ? new List<int> { 1, 5, 9, 13 } : new List<int> { 1, 7, 13, 19 };

        // Homes below, right of, above and left of the board, with their lock, turn blink and crowns.
        float away = size / 2 + 1.5f;
        // size / 2 is integer division, so homes stand 4.5 units from the centre on the 7 board,
        // whose outer ring is at 3, and 3.5 units on the 5 board.
        Vector2[] homePositions = { new Vector2(0, -away), new Vector2(away, 0), new Vector2(0, away), new Vector2(-away, 0) };
        GameObject[] homes = new GameObject[4];
        for (int seat = 0; seat < 4; seat++)
        {
            string colour = Colours[seat];
            homes[seat] = new GameObject("G_" + colour + "Tokens");
            homes[seat].transform.position = homePositions[seat];
            Transform home = homes[seat].transform;
            // Fields are found by name, such as blue_Home_Lock, blue_Blink, G_BlueTokenPrefab and
            // BlueCrown1 to BlueCrown4; if a class has no public field of that name, GetField
            // returns null and SetValue throws.
            typeof(GameController).GetField(colour.ToLower() + "_Home_Lock").SetValue(gc, Hidden(colour.ToLower() + "_Home_Lock", home, "lock"));
            typeof(GameController).GetField(colour.ToLower() + "_Blink").SetValue(gc, Hidden(colour.ToLower() + "_Blink", home, "turn glow"));
            typeof(GameController).GetField("G_" + colour + "TokenPrefab").SetValue(gc, TokenPrefab(colour));
            for (int i = 1; i <= 4; i++)
                typeof(CrownScript).GetField(colour + "Crown" + i).SetValue(crowns, Hidden(colour + "Crown" + i, home, "small crown"));
            GameObject big = Hidden(colour + "Crown_Big", home, "big crown");
            string[] ranks = { "1st", "2nd", "3rd" };
            // The rank badges hang under the big crown, which starts inactive, so they stay unseen
            // along with it.
            foreach (string rank in ranks)
                Hidden(colour + "Badge" + rank, big.transform, rank + " badge");
            typeof(CrownScript).GetField(colour + "Crown_Big").SetValue(crowns, big);
        }
        gc.G_BlueTokens = homes[0];
        gc.G_RedTokens = homes[1];
        gc.G_GreenTokens = homes[2];
        gc.G_YellowTokens = homes[3];

        // The dice: the animated one and the face shown once its 0.4 s clip is over.
        gc.G_Dice_Parent = new GameObject("G_Dice_Parent");
        SpriteRenderer dice = Add<SpriteRenderer>("Dice", gc.G_Dice_Parent.transform);
        dice.sprite = new Sprite("dice");
        gc.G_Dice = dice.gameObject;
        DiceAnimationScript diceScript = gc.G_Dice.AddComponent<DiceAnimationScript>();
        diceScript.b_Can_Position_Change = true;
        // There is one sprite per face, named "dice " plus the number, for faces 1, 2, 3, 4 and 8;
        // Demo_Dice starts on face 1 at alpha 0, so Player.Show does not name its sprite.
        diceScript.diceImageList = new[] { 1, 2, 3, 4, 8 }.Select(face => new Sprite("dice " + face)).ToList();
        Animator diceAnimator = gc.G_Dice.AddComponent<Animator>();
        // DiceImageOn is tied to 0 s and OnAnimationComplete to 0.4 s, the end of the clip.
        diceAnimator.AddClip("DiceAnim", 0.4f, (0f, "DiceImageOn"), (0.4f, "OnAnimationComplete"));
        diceScript.Demo_Dice = Add<SpriteRenderer>("Demo_Dice", gc.G_Dice_Parent.transform);
        diceScript.Demo_Dice.sprite = diceScript.diceImageList[0];
        diceScript.Demo_Dice.color = new Color(1, 1, 1, 0);

        gc.txt_TurnNo = Add<Text>("txt_TurnNo", null);
        gc.txt_TurnNo.text = "Player : 1";

        gc.GameOverPanel = Panel("GameOverPanel", null);
        GameOverScript over = gc.GameOverPanel.AddComponent<GameOverScript>();
        over.WinnerTextList = new List<Text>();
        over.WinnerFrontTextList = new List<Text>();
        string[] rows = { "1st", "2nd", "3rd", "4th" };
        for (int i = 0; i < 4; i++)
        {
            // Text is a UnityEngine.UI type, so Add gives these objects a RectTransform and the
            // casts below hold; the rows run from y 240 down to 60 in steps of 60.
            Text front = Add<Text>("Rank" + (i + 1), gc.GameOverPanel.transform);
            front.text = rows[i];
            ((RectTransform)front.transform).anchoredPosition = new Vector2(-200, 240 - 60 * i);
            over.WinnerFrontTextList.Add(front);
            Text winner = Add<Text>("Winner" + (i + 1), gc.GameOverPanel.transform);
            ((RectTransform)winner.transform).anchoredPosition = new Vector2(0, 240 - 60 * i);
            over.WinnerTextList.Add(winner);
        }

        // Only the vs-computer scenes get the ComputerAI object and a Name_Script label with its
        // own Text in blue's home.
        if (vsComputer)
        {
            Add<ComputerAI>("ComputerAI", null);
            Name_Script label = Add<Name_Script>("PlayerName", homes[0].transform);
            label.UserName = label.gameObject.AddComponent<Text>();
        }
    }

    /// <summary>
    /// Blue starts at the middle of the bottom row and runs anticlockwise round the outer ring, then
    /// steps up into the next ring and runs round it the other way, and so on to the centre.
    /// </summary>
    static List<(int x, int y)> BluePath(int half)
    {
        // Ring r holds 8r cells, so half 3 gives 24 + 16 + 8 + 1 = 49 points for the 7 board and
        // half 2 gives 25, covering each cell of the square once.
        var path = new List<(int x, int y)>();
        (int x, int y) p = (0, -half);
        bool anticlockwise = true;
        for (int r = half; r > 0; r--)
        {
            for (int i = 0; i < 8 * r; i++)
            {
                path.Add(p);
                // The last cell of a ring gets no Next. On the 5 board, ring 2 ends at (-1, -2),
                // left of the start, and the step up lands on (-1, -1), the first cell of ring 1.
                if (i < 8 * r - 1)
                    p = Next(p, r, anticlockwise);
            }
            p = (p.x, p.y + 1);
            // Inner rings alternate direction: ring 1 of the 5 board runs (-1, -1), (-1, 0), (-1,
            // 1), (0, 1), (1, 1), (1, 0), (1, -1), (0, -1), and the centre comes last.
            anticlockwise = !anticlockwise;
        }
        path.Add((0, 0));
        return path;
    }

    static (int x, int y) Next((int x, int y) p, int r, bool anticlockwise)
    {
        // The tests are ordered so that a corner takes the turn: going anticlockwise at (r, -r),
        // the bottom-edge test fails and the step goes up.
        if (anticlockwise)
        {
            if (p.y == -r && p.x < r) return (p.x + 1, p.y);
            if (p.x == r && p.y < r) return (p.x, p.y + 1);
            if (p.y == r && p.x > -r) return (p.x - 1, p.y);
            return (p.x, p.y - 1);
        }
        if (p.y == -r && p.x > -r) return (p.x - 1, p.y);
        if (p.x == -r && p.y < r) return (p.x, p.y + 1);
        if (p.y == r && p.x < r) return (p.x + 1, p.y);
        return (p.x, p.y - 1);
    }

    /// <summary>A token prefab: a template outside the scene, cloned by CreateTokens.</summary>
    static GameObject TokenPrefab(string colour)
    {
        // Tokens are built at 0.3, the size TokenController restores after a move, and it only
        // accepts taps at 0.4. Highlight must stay the first child, since MoveCoins hides
        // GetChild(0).
        GameObject token = Engine.Template(colour + "Token");
        token.transform.localScale = new Vector2(0.3f, 0.3f);
        token.AddComponent<SpriteRenderer>().sprite = new Sprite(colour.ToLower() + " token");
        token.AddComponent<TokenController>();
        Hidden("Highlight", token.transform, "highlight");
        return token;
    }

    static void MainCamera() => Add<Camera>("Main Camera", null).orthographicSize = 5f;

    static T Add<T>(string name, Transform parent) where T : Component
    {
        // Components from UnityEngine.UI, such as Text, Button and InputField, get an object with
        // a RectTransform; SpriteRenderer, Camera and the scripts get a plain one.
        return UiObject(name, parent, typeof(T).Namespace == "UnityEngine.UI").AddComponent<T>();
    }

    static GameObject UiObject(string name, Transform parent, bool ui = true)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent);
        // Each new object starts at its parent's origin, or at the world origin when it has no
        // parent.
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>A UI panel that starts closed, at scale 0.</summary>
    static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = UiObject(name, parent);
        // Scale 0 makes Player.OnScreen and Player.Show treat the panel as closed while it stays
        // active.
        panel.transform.localScale = Vector3.zero;
        return panel;
    }

    static GameObject Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button.gameObject;
    }

    /// <summary>An inactive object with a placeholder sprite.</summary>
    static GameObject Hidden(string name, Transform parent, string art)
    {
        SpriteRenderer renderer = Add<SpriteRenderer>(name, parent);
        renderer.sprite = new Sprite(art);
        renderer.gameObject.SetActive(false);
        return renderer.gameObject;
    }
}
