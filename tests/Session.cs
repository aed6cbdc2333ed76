using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one global state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game on the player's scenes, with its own PlayerPrefs file and dice seed. What
/// the game prints (sounds, ads, analytics, the share) is kept for the test to read.
/// </summary>
sealed class Session : IDisposable
{
    static readonly TextWriter Console0 = Console.Out;
    readonly StringWriter output = new StringWriter();
    readonly bool ownPrefs;
    int taken;

    public readonly string Prefs;

    public Session(int seed = 1, int width = 1080, int height = 1920, string prefs = null)
    {
        ownPrefs = prefs == null;
        Prefs = prefs ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Console.SetOut(output);
        Player.Start(Prefs, width, height, seed);
    }

    /// <summary>The menu after the splash, its name panel closed with OK.</summary>
    public static Session Menu(int seed = 1) => new Session(seed).Do("wait 2.5", "tap Btn_NameOk", "wait 0.5");

    /// <summary>A match set up through the menu as a player sets it up.</summary>
    public static Session Match(int players, int board, bool computer = false, int seed = 1)
    {
        Session s = Menu(seed);
        if (computer)
            return s.Do("tap Btn_VsComputer", "wait 0.5", "tap Btn_CompPlayers" + players, "tap Btn_CompBoard" + board, "wait 0.5");
        return s.Do("tap Btn_LocalMode", "wait 0.5", "tap Btn_Players" + players, "tap Btn_Board" + board, "wait 0.5", "tap Btn_Play", "wait 0.5");
    }

    /// <summary>Runs player commands, one a line.</summary>
    public Session Do(params string[] commands)
    {
        foreach (string command in commands)
            Player.Execute(command);
        return this;
    }

    public string Output => output.ToString();

    /// <summary>What was printed since the last call.</summary>
    public string Take()
    {
        string all = Output;
        string news = all.Substring(taken);
        taken = all.Length;
        return news;
    }

    public static GameObject Find(string name) => Player.Find(name);

    public static GameController Game => GameController.Instance;

    public static List<GameObject> Tokens(int seat) =>
        new[] { Game.Token1List, Game.Token2List, Game.Token3List, Game.Token4List }[seat];

    public static List<GameObject> Path(int seat) =>
        new[] { Game.Token1CellList, Game.Token2CellList, Game.Token3CellList, Game.Token4CellList }[seat];

    public static TokenController Token(int seat, int i) => Tokens(seat)[i].GetComponent<TokenController>();

    /// <summary>Stands a token on its colour's path, where a move would have left it.</summary>
    public static void Place(int seat, int i, int index)
    {
        TokenController token = Token(seat, i);
        token.transform.SetParent(Path(seat)[index].transform);
        token.transform.localPosition = Vector3.zero;
        token.TokenPositionValue = index;
        token.TokenCellNo = Path(seat)[index].GetComponent<CellController>().CellUniqueID;
    }

    /// <summary>
    /// The seat's roll shows the value and the move filter runs, as after OnDiceClick's draw; then
    /// the game runs on for the given seconds.
    /// </summary>
    public Session Roll(int seat, int value, float seconds = 2f)
    {
        Game.i_TurnNo = seat;
        GameController.i_DiceValue = value;
        Game.gameObject.SendMessage("M_Home_Count");
        return Do("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>The seat's tokens left at scale 0.4, the ones that may move.</summary>
    public static int[] Highlighted(int seat) =>
        Enumerable.Range(0, 4).Where(i => Tokens(seat)[i].transform.localScale.x == 0.4f).ToArray();

    public void Dispose()
    {
        Console.SetOut(Console0);
        if (ownPrefs)
            File.Delete(Prefs);
    }
}
