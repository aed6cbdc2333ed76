/*
 * Runs the turns of a board game for two to four seats on a 5x5 or 7x7 board. Start sets the
 * camera size and Winning_Position from PlayerPrefs and spawns the tokens. A roll, from
 * OnDiceClick for humans or ComputerRollDice for AI seats, draws from DiceValues. Chained Invoke
 * calls then run M_Home_Count and ScaleTokens, which mark movable tokens by scaling them to 0.4
 * and the rest to 0.3. Automatic_Movement or ComputerAI moves a marked token, and Turn_Skip passes
 * the turn when none is marked. SkipWinner, InvokeCellNo and InvokeChangePosition hand over the
 * turn, and CheckWinner and CheckGameOver record finishers and end the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// G_Dice carries the Animator whose "DiceAnim" state plays on every accepted roll.
    /// G_Dice_Parent is the object Update moves to the current seat's corner of the board.
    /// </summary>
    public GameObject G_Dice, G_Dice_Parent;

    /// <summary>
    /// SkipWinner rewrites this label as "Player : " plus the seat index + 1, so seat 2 shows as
    /// Player : 3 even in a two-player game.
    /// </summary>
    public Text txt_TurnNo;

    /// <summary>
    /// Seat whose turn it is: 0 is blue (Token1List), 1 red, 2 green and 3 yellow. Three players
    /// use seats 0 to 2, and two players use seats 0 and 2. Every branch that advances the turn
    /// keeps to those sets.
    /// </summary>
    public int i_TurnNo;

    /// <summary>
    /// Each prefab needs a TokenController, a SpriteRenderer and a first child used as the
    /// highlight marker, because the methods below fetch all three from every spawned token.
    /// </summary>
    public GameObject G_GreenTokenPrefab, G_BlueTokenPrefab, G_RedTokenPrefab, G_YellowTokenPrefab;

    /// <summary>
    /// Containers that CreateTokens parents each color's tokens to. The home slot offsets are local
    /// to these.
    /// </summary>
    public GameObject G_GreenTokens, G_BlueTokens, G_RedTokens, G_YellowTokens;

    /// <summary>
    /// Parent of the board cells. Tokens on the board are children of cells, and
    /// CheckCellChildCount spreads a cell's token children so they don't overlap.
    /// </summary>
    public GameObject G_Cells;

    /// <summary>
    /// Last accepted roll. It is static so other classes can read it. ScaleTokens and
    /// Automatic_Movement read it, and it is handed to a token's i_TempDiceValueForMovement before
    /// MoveCoins.
    /// </summary>
    public static int i_DiceValue;

    /// <summary>
    /// Previous accepted roll. It is updated only when a draw is kept, and it is compared when
    /// deciding whether a 4 or 8 continues a streak.
    /// </summary>
    int i_LastDiceValue;

    /// <summary>
    /// Length of the current run of accepted 4s and 8s. One field is shared by every seat, so a run
    /// carries from one seat's roll into the next seat's roll. A draw that would make it 3 is
    /// rejected and redrawn.
    /// </summary>
    int i_IdenticalDiceValueCount;

    /// <summary>
    /// Die faces, filled in Start as 1, 2, 3, 4 and 8. A roll picks one of the five with equal
    /// chance, so an 8 comes up on about one roll in five.
    /// </summary>
    public List<int> DiceValues = new List<int>();

    //TokenCurrentPostion
    public List<GameObject> Token1CellList = new List<GameObject>();
    public List<int> SafePositons = new List<int>();
    /// <summary>
    /// Like Token1CellList, each list maps a path index to a cell for one seat. InvokeCellNo
    /// parents a token under entry TokenPositionValue, so a list needs an entry for every index up
    /// to Winning_Position - 1.
    /// </summary>
    public List<GameObject> Token2CellList = new List<GameObject>();
    public List<GameObject> Token3CellList = new List<GameObject>();
    public List<GameObject> Token4CellList = new List<GameObject>();


    /// <summary>
    /// Tokens per seat in creation order, where index i sits in home slot i + 1. Lists for seats
    /// not in play stay empty, and the fixed four-step loops below only touch the lists of seats in
    /// play.
    /// </summary>
    public List<GameObject> Token1List = new List<GameObject>();
    public List<GameObject> Token2List = new List<GameObject>();
    public List<GameObject> Token3List = new List<GameObject>();
    public List<GameObject> Token4List = new List<GameObject>();

    /// <summary>
    /// Per-seat values that act as gates. A move landing exactly on the last path index is refused
    /// while the value is 0. Moving the last home token out on an 8 needs a value of at least 2.
    /// Start resets them to 0.
    /// </summary>
    public int Player1_Record, Player2_Record, Player3_Record, Player4_Record;

    /// <summary>
    /// Tokens of each seat still at home (TokenPositionValue -1). M_Home_Count recounts them after
    /// every roll, and ScaleTokens, Automatic_Movement and the home-lock display in Update read
    /// them.
    /// </summary>
    public int i_P1_Home_Count, i_P2_Home_Count, i_P3_Home_Count, i_P4_Home_Count;

    /// <summary>
    /// While this is set, OnDiceClick ignores clicks. Turn_Skip and SkipWinner clear it when they
    /// hand the turn on.
    /// </summary>
    public bool b_IsTokenMoving;

    /// <summary>
    /// OnDiceClick clears this before a human roll so repeated clicks can't roll twice. Turn_Skip
    /// and SkipWinner set it again when the turn passes.
    /// </summary>
    public bool b_CanRollDice;

    public GameObject G_P1Lock, G_P2Lock, G_P3Lock, G_P4Lock;

    public Sprite Img_Lock, Img_Unlock;

    /// <summary>
    /// Names of finished seats in finishing order. The list index is the place, with 0 meaning
    /// first, and CheckGameOver uses it to choose a crown badge.
    /// </summary>
    public List<string> WinnerList = new List<string>();

    /// <summary>
    /// Set once a seat has all four tokens on the last path index. CheckWinner stops counting such
    /// a seat, and SkipWinner passes over its turns.
    /// </summary>
    public bool b_Player1Win, b_Player2Win, b_Player3Win, b_Player4Win;

    /// <summary>
    /// Set by CheckGameOver once only one seat in play is left unfinished.
    /// </summary>
    public bool b_GameOver;

    /// <summary>
    /// Path length: 25 on the 5x5 board and 49 on the 7x7 board, so the last path index is 24 or
    /// 48. Start leaves the serialized value in place for any other BOARD_SELECTED value.
    /// </summary>
    public int Winning_Position;

    /// <summary>
    /// Stays hidden until CheckGameOver tweens its scale to 1.
    /// </summary>
    public GameObject GameOverPanel;

    /// <summary>
    /// Check_Eight_Increament raises a seat's counter before each roll the seat makes with all four
    /// tokens at home. The roll that brings it to 4 is forced to 8 and resets it to 0, while a
    /// randomly drawn 8 leaves it unchanged.
    /// </summary>
    public int p1_Eight_Increament_Value, p2_Eight_Increament_Value, p3_Eight_Increament_Value, p4_Eight_Increament_Value;

    /// <summary>
    /// Turn indicators, one per color. Update shows only the current seat's indicator, at the
    /// moment the dice is moved to that seat.
    /// </summary>
    public GameObject blue_Blink, red_Blink, green_Blink, yellow_Blink;

    /// <summary>
    /// Update shows these while a seat has exactly one token at home and a record under 2. That is
    /// the same case in which ScaleTokens refuses to bring that token out on an 8.
    /// </summary>
    public GameObject blue_Home_Lock, red_Home_Lock, green_Home_Lock, yellow_Home_Lock;

    /// <summary>
    /// Singleton reference assigned in Awake, so other components can reach this controller from
    /// their Start onwards.
    /// </summary>
    public static GameController Instance;
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

        // BOARD_SELECTED (5 or 7) picks the board. Each branch compares the ratio pair that
        // AspectRatioScript returns for the screen against fixed width:height pairs and picks an
        // orthographic camera size. It then sets Winning_Position and logs an analytics screen
        // name that depends on the active scene.
        if (PlayerPrefs.GetInt("BOARD_SELECTED") == 5)
        {
            if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(2f, 3f))//6:9
            {
                Camera.main.orthographicSize = 3.6f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(75, 128f))//6.25:10.66
            {
                Camera.main.orthographicSize = 4.1f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(77f, 137f))//6.16:10.96
            {
                Camera.main.orthographicSize = 4.2f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(3f, 4f))//6:8
            {
                Camera.main.orthographicSize = 3.2f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(3f, 5))//5.4:9
            {
                Camera.main.orthographicSize = 4f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(5f, 8f))//5.62:9
            {
                Camera.main.orthographicSize = 3.8f;
            }
            else
            {
                // Any ratio not listed gets the default size 5.
                Camera.main.orthographicSize = 5f;
            }

            // 25 cells on a 5x5 grid, so tokens finish on index 24.
            Winning_Position = 25;

            // The analytics label is chosen by exact scene name, so a scene with any other name
            // logs no screen here.
            if (SceneManager.GetActiveScene().name == "VsComputer5")
            {
                AnalyticsManager.Instance.LogScreen("Computer 5X5");
            }
            if (SceneManager.GetActiveScene().name == "GameScene5")
            {
                AnalyticsManager.Instance.LogScreen("LocalMode 5X5");
            }
        }
        else if (PlayerPrefs.GetInt("BOARD_SELECTED") == 7)
        {


            // For the same screen ratio the 7x7 board gets a larger orthographic size than the 5x5
            // board, for example 4.3 instead of 3.6 at 2:3.
            if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(2f, 3f))//6:9
            {
                Camera.main.orthographicSize = 4.3f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(18f, 37f))//9:18.5
            {
                Camera.main.orthographicSize = 6f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(1f, 2f))//9:18
            {
                Camera.main.orthographicSize = 6f;
            }
            else if (AspectRatioScript.GetAspectRatio(Screen.width, Screen.height) == new Vector2(3f, 4f))//6:8
            {
                Camera.main.orthographicSize = 4f;
            }
            else
            {
                Camera.main.orthographicSize = 5f;
            }
            // 49 cells on a 7x7 grid, so tokens finish on index 48.
            Winning_Position = 49;


            if (SceneManager.GetActiveScene().name == "VsComputer7")
            {
                AnalyticsManager.Instance.LogScreen("Computer 7X7");
            }
            if (SceneManager.GetActiveScene().name == "GameScene")
            {
                AnalyticsManager.Instance.LogScreen("LocalMode 7X7");
            }
        }


        // Faces are added in this order, so index 4 of Random.Range(0, 5) is the 8 that lets a
        // home token leave.
        DiceValues.Add(1);
        DiceValues.Add(2);
        DiceValues.Add(3);
        DiceValues.Add(4);
        DiceValues.Add(8);

        // Per-game state is reset before CreateTokens fills the token lists that the later methods
        // read.
        p1_Eight_Increament_Value = 0; p2_Eight_Increament_Value = 0; p3_Eight_Increament_Value = 0; p4_Eight_Increament_Value = 0;
        b_Player1Win = false;
        b_Player2Win = false;
        b_Player3Win = false;
        b_Player4Win = false;
        b_GameOver = false;

        // Update also reads the token lists every frame. It first runs after Start, so the lists
        // are filled by then.
        CreateTokens();

        // Seat 0 (blue) opens every game and may roll at once.
        i_TurnNo = 0;
        b_CanRollDice = true;

        Player1_Record = 0;
        Player2_Record = 0;
        Player3_Record = 0;
        Player4_Record = 0;

        //Sound
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            // A SOUND value of 0 means sound on, and any other value mutes all sources.
            SoundHandler.Instance.UnMuteAll();
        }
        else
        {
            SoundHandler.Instance.MuteAll();
        }
        // Background music is stopped during play whatever the mute setting is.
        SoundHandler.Instance.BG_Sound.Stop();
    }

    /// <summary>
    /// Entry point for a human roll. It ignores clicks while a roll is pending or a token is
    /// moving. It updates the seat's eight counter, then draws a face or a forced 8, redrawing
    /// while the 4/8 streak would reach 3. It plays the dice animation and schedules M_Home_Count
    /// to mark the movable tokens.
    /// </summary>
    public void OnDiceClick()
    {
        if (b_CanRollDice && !b_IsTokenMoving)
        {
            // Against the computer only seat 0 rolls by click. Seats 1 to 3 roll through
            // ComputerRollDice.
            if ((GameManager.Instance.VsComputer && i_TurnNo == 0) || GameManager.Instance.VsLocalMode)
            {
                // Cleared first, so another click during the animation and the delayed steps is
                // ignored.
                b_CanRollDice = false;
                SoundHandler.Instance.Dice_Sound.Play();

                // This must run before the draw, because it may raise this seat's counter to 4,
                // which forces the 8 in this same roll.
                Check_Eight_Increament();

                // Each pass draws one value. Passes repeat while the streak count is 3 or more,
                // and a rejected value changes neither i_LastDiceValue nor i_DiceValue.
                do
                {
                    int randomInt = 0;

                    if (i_TurnNo == 0)
                    {
                        if (p1_Eight_Increament_Value < 4)
                        {
                            // Random.Range with int arguments excludes the upper bound, so the
                            // index runs from 0 to 4 and every face is equally likely.
                            randomInt = DiceValues[UnityEngine.Random.Range(0, 5)];
                        }
                        else
                        {
                            // An 8 is the only roll ScaleTokens lets a home token use. The counter
                            // restarts at 0 after the forced value.
                            randomInt = 8;
                            p1_Eight_Increament_Value = 0;
                        }
                    }
                    if (i_TurnNo == 1)
                    {
                        if (p2_Eight_Increament_Value < 4)
                        {
                            // Seats 1 to 3 follow the same rule with their own counters, and only
                            // the block that matches i_TurnNo runs.
                            randomInt = DiceValues[UnityEngine.Random.Range(0, 5)];
                        }
                        else
                        {
                            randomInt = 8;
                            p2_Eight_Increament_Value = 0;
                        }
                    }
                    if (i_TurnNo == 2)
                    {
                        if (p3_Eight_Increament_Value < 4)
                        {
                            randomInt = DiceValues[UnityEngine.Random.Range(0, 5)];
                        }
                        else
                        {
                            randomInt = 8;
                            p3_Eight_Increament_Value = 0;
                        }
                    }
                    if (i_TurnNo == 3)
                    {
                        if (p4_Eight_Increament_Value < 4)
                        {
                            randomInt = DiceValues[UnityEngine.Random.Range(0, 5)];
                        }
                        else
                        {
                            randomInt = 8;
                            p4_Eight_Increament_Value = 0;
                        }
                    }
                    // Every 4 or 8 lengthens the streak, whether or not the previous value was
                    // one, and any 1, 2 or 3 ends it. Example: an accepted 8 and then a 4 give a
                    // count of 2. A following 8 makes 3 and is rejected. A redraw of 2 resets the
                    // count to 0 and is kept.
                    if ((randomInt == 8 || randomInt == 4) && (i_LastDiceValue == 8 || i_LastDiceValue == 4))
                    {
                        i_IdenticalDiceValueCount = i_IdenticalDiceValueCount + 1;
                    }
                    else if (randomInt != 8 && randomInt != 4)
                    {
                        i_IdenticalDiceValueCount = 0;
                    }
                    else if (randomInt == 8 || randomInt == 4)
                    {
                        i_IdenticalDiceValueCount = i_IdenticalDiceValueCount + 1;
                    }

                    // Only a draw that keeps the streak under 3 becomes the roll and starts the
                    // dice animation.
                    if (i_IdenticalDiceValueCount < 3)
                    {
                        i_LastDiceValue = randomInt;
                        i_DiceValue = randomInt;
                        G_Dice.transform.GetComponent<Animator>().Play("DiceAnim");
                    }
                } while (i_IdenticalDiceValueCount >= 3);

                // The turn continues in M_Home_Count 0.5 s later, and i_DiceValue already holds
                // the kept roll by then.
                Invoke("M_Home_Count", 0.5f);
            }
        }

    }

    /// <summary>
    /// Counts the current seat's tokens at home (TokenPositionValue -1). The count can reach 4 only
    /// on the last pass, so the seat's counter rises by exactly one per call when all four tokens
    /// are home and is unchanged otherwise. Example: a seat with every token home rolls 1, 3, 2 and
    /// the counter reaches 3. Its next roll lifts it to 4, and that roll is forced to 8.
    /// </summary>
    void Check_Eight_Increament()
    {
        int homeCount = 0;
        for (int i = 0; i < 4; i++)
        {
            if (i_TurnNo == 0)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homeCount++;
                }

                if (homeCount == 4)
                {
                    p1_Eight_Increament_Value++;
                }
            }
            if (i_TurnNo == 1)
            {
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homeCount++;
                }

                if (homeCount == 4)
                {
                    p2_Eight_Increament_Value++;
                }
            }
            if (i_TurnNo == 2)
            {
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homeCount++;
                }

                if (homeCount == 4)
                {
                    p3_Eight_Increament_Value++;
                }
            }
            if (i_TurnNo == 3)
            {
                if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homeCount++;
                }

                if (homeCount == 4)
                {
                    p4_Eight_Increament_Value++;
                }
            }

        } // for loop 
    }

    /// <summary>
    /// Roll for the computer seats 1 to 3, with the same counter, forced-8 and streak rules as
    /// OnDiceClick, and calls for seat 0 are ignored. The streak fields are shared with
    /// OnDiceClick, so a run of 4s and 8s begun by the human carries into the computer's roll. The
    /// turn then continues through M_Home_Count after 0.5 s.
    /// </summary>
    public void ComputerRollDice()
    {
        if (i_TurnNo != 0)
        {
            SoundHandler.Instance.Dice_Sound.Play();
            // Runs before the draw, as in OnDiceClick, so a counter that reaches 4 forces the 8 in
            // this same roll.
            Check_Eight_Increament();

            do
            {
                int randomInt = 0;

                if (i_TurnNo == 1)
                {
                    if (p2_Eight_Increament_Value < 4)
                    {
                        randomInt = DiceValues[UnityEngine.Random.Range(0, 5)];
                    }
                    else
                    {
                        randomInt = 8;
                        p2_Eight_Increament_Value = 0;
                    }
                }
                if (i_TurnNo == 2)
                {
                    if (p3_Eight_Increament_Value < 4)
                    {
                        randomInt = DiceValues[UnityEngine.Random.Range(0, 5)];
                    }
                    else
                    {
                        randomInt = 8;
                        p3_Eight_Increament_Value = 0;
                    }
                }
                if (i_TurnNo == 3)
                {
                    if (p4_Eight_Increament_Value < 4)
                    {
                        randomInt = DiceValues[UnityEngine.Random.Range(0, 5)];
                    }
                    else
                    {
                        randomInt = 8;
                        p4_Eight_Increament_Value = 0;
                    }
                }
                // Same streak rule as OnDiceClick: any 4 or 8 adds one and any other value resets
                // the count to 0.
                if ((randomInt == 8 || randomInt == 4) && (i_LastDiceValue == 8 || i_LastDiceValue == 4))
                {
                    i_IdenticalDiceValueCount = i_IdenticalDiceValueCount + 1;
                }
                else if (randomInt != 8 && randomInt != 4)
                {
                    i_IdenticalDiceValueCount = 0;
                }
                else if (randomInt == 8 || randomInt == 4)
                {
                    i_IdenticalDiceValueCount = i_IdenticalDiceValueCount + 1;
                }

                if (i_IdenticalDiceValueCount < 3)
                {
                    i_LastDiceValue = randomInt;
                    i_DiceValue = randomInt;
                    G_Dice.transform.GetComponent<Animator>().Play("DiceAnim");
                }
            } while (i_IdenticalDiceValueCount >= 3);

            if (i_TurnNo == 1 || i_TurnNo == 2 || i_TurnNo == 3)
            {
                Invoke("M_Home_Count", 0.5f);
            }

            Debug.Log("GameController Dicevalue  :  " + i_DiceValue);
        }

    }

    /// <summary>
    /// First marking pass after a roll. It zeroes and recounts every seat's home tokens. It also
    /// tweens each of the current seat's tokens below Winning_Position to scale 0.4 over 0.2 s and
    /// shows its highlight child. ScaleTokens then shrinks back any token that cannot use the roll.
    /// </summary>
    void M_Home_Count()
    {
        i_P1_Home_Count = 0; i_P2_Home_Count = 0; i_P3_Home_Count = 0; i_P4_Home_Count = 0;
        for (int i = 0; i < Token1List.Count; i++)
        {
            // Finished tokens are marked here too. ScaleTokens shrinks them, because any roll
            // added to Winning_Position - 1 overshoots.
            if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue < Winning_Position && i_TurnNo == 0)
            {
                Token1List[i].transform.DOScale(new Vector2(0.4f, 0.4f), 0.2f);
                Token1List[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
            {
                i_P1_Home_Count = i_P1_Home_Count + 1;
            }
        }
        // These loops run over Count, so seats not in play have empty lists and their home counts
        // stay 0, which keeps their home locks hidden in Update.
        for (int i = 0; i < Token2List.Count; i++)
        {

            if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue < Winning_Position && i_TurnNo == 1)
            {
                Token2List[i].transform.DOScale(new Vector2(0.4f, 0.4f), 0.2f);
                Token2List[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
            {
                i_P2_Home_Count = i_P2_Home_Count + 1;
            }
        }
        for (int i = 0; i < Token3List.Count; i++)
        {

            if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue < Winning_Position && i_TurnNo == 2)
            {
                Token3List[i].transform.DOScale(new Vector2(0.4f, 0.4f), 0.2f);
                Token3List[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
            {
                i_P3_Home_Count = i_P3_Home_Count + 1;
            }
        }
        for (int i = 0; i < Token4List.Count; i++)
        {
            if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue < Winning_Position && i_TurnNo == 3)
            {
                Token4List[i].transform.DOScale(new Vector2(0.4f, 0.4f), 0.2f);
                Token4List[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
            {
                i_P4_Home_Count = i_P4_Home_Count + 1;
            }
        }

        ScaleTokens();

    }

    /// <summary>
    /// Narrows the marks for the current seat with four rules, each shrinking a token back to 0.3
    /// and hiding its highlight. A home token needs an 8. A move past the last index is refused.
    /// Landing exactly on the last index needs a nonzero record. The last home token can't leave on
    /// an 8 while the record is under 2. The rules only remove marks, so their order doesn't
    /// matter. The method then schedules the mover.
    /// </summary>
    void ScaleTokens()
    {
        for (int i = 0; i < 4; i++)
        {
            if (i_TurnNo == 0)
            {
                //predict
                if (i_DiceValue != 8 && Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    // First rule: a home token cannot use any roll but 8.
                    Token1List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token1List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                // Example on 7x7, where the last index is 48: a token at 44 rolling 8 gives 52,
                // which is over 48, so it is refused. Rolling 4 gives exactly 48 and falls to the
                // next rule. A home token at -1 rolling 8 gives 7 and passes.
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue > Winning_Position - 1)
                {
                    Token1List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token1List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                // Exact landing on the last index is allowed only once Player1_Record is nonzero.
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue == Winning_Position - 1 && Player1_Record == 0)
                {
                    Token1List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token1List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                // With one token left at home, an 8 cannot bring it out until the record reaches
                // 2. Update shows the matching home lock in that state.
                if (i_DiceValue == 8 && Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1 && i_P1_Home_Count == 1 && Player1_Record < 2)
                {
                    Token1List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token1List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            else if (i_TurnNo == 1)
            {
                //predict
                if (i_DiceValue != 8 && Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    // Seats 1 to 3 repeat the same four rules with their own token list, record
                    // and home count.
                    Token2List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token2List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue > Winning_Position - 1)
                {
                    Token2List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token2List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue == Winning_Position - 1 && Player2_Record == 0)
                {
                    Token2List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token2List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (i_DiceValue == 8 && Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1 && i_P2_Home_Count == 1 && Player2_Record < 2)
                {
                    Token2List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token2List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            else if (i_TurnNo == 2)
            {
                //predict
                if (i_DiceValue != 8 && Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    Token3List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token3List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue > Winning_Position - 1)
                {
                    Token3List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token3List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue == Winning_Position - 1 && Player3_Record == 0)
                {
                    Token3List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token3List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (i_DiceValue == 8 && Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1 && i_P3_Home_Count == 1 && Player3_Record < 2)
                {
                    Token3List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token3List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            else if (i_TurnNo == 3)
            {
                //predict
                if (i_DiceValue != 8 && Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    Token4List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token4List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue > Winning_Position - 1)
                {
                    Token4List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token4List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + i_DiceValue == Winning_Position - 1 && Player4_Record == 0)
                {
                    Token4List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token4List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
                if (i_DiceValue == 8 && Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1 && i_P4_Home_Count == 1 && Player4_Record < 2)
                {
                    Token4List[i].transform.DOScale(new Vector2(0.3f, 0.3f), 0.2f);
                    Token4List[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
        // Human seats (every seat in local mode, seat 0 against the computer) go to
        // Automatic_Movement at 0.3 s, with Turn_Skip at 0.21 s. Computer seats go to ComputerAI
        // at 0.3 s. Both delays come after the 0.2 s scale tweens, so the later scale checks run
        // once those tweens have had time to finish.
        if (GameManager.Instance.VsLocalMode || i_TurnNo == 0)
        {
            Invoke("Automatic_Movement", 0.3f);
            // Turn_Skip runs before the mover. If it finds no marked token it passes the turn and
            // cancels the pending Automatic_Movement.
            Invoke("Turn_Skip", 0.21f);
        }
        else
        {
            Invoke("InvokeComputerAIMovement", 0.3f);
        }

    }

    /// <summary>
    /// Named wrapper, so the AI move can be scheduled with Invoke, which takes a method name on
    /// this component.
    /// </summary>
    void InvokeComputerAIMovement()
    {
        ComputerAI.Instance.ComputerAIMovement();
    }

    /// <summary>
    /// Moves a token without a tap when the choice is forced. On an 8 with all four tokens home,
    /// the token at index 3 is moved. Otherwise it counts tokens still at scale 0.4. A single
    /// marked token is moved. Several are handled only on an 8 when their number equals the home
    /// count, and then the first marked token in list order goes. If nothing is marked, or other
    /// cases remain, nothing moves here.
    /// </summary>
    public void Automatic_Movement()
    {
        int homecount = 0;
        // homecount can only reach 4 on the last pass, so the token at index 3 is the one moved
        // out.
        for (int i = 0; i < 4; i++)
        {
            if (i_TurnNo == 0)
            {
                if (i_DiceValue == 8 && Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homecount++;
                }
                if (homecount == 4)
                {
                    Token1List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                    Token1List[i].transform.GetComponent<TokenController>().MoveCoins();
                }
            }
            else if (i_TurnNo == 1)
            {
                if (i_DiceValue == 8 && Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homecount++;
                }
                if (homecount == 4)
                {
                    Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                    Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
                }
            }
            else if (i_TurnNo == 2)
            {
                if (i_DiceValue == 8 && Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homecount++;
                }
                if (homecount == 4)
                {
                    Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                    Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
                }
            }
            else if (i_TurnNo == 3)
            {
                if (i_DiceValue == 8 && Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
                {
                    homecount++;
                }
                if (homecount == 4)
                {
                    Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                    Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
                }
            }
        }
        // Reached when the roll isn't an 8 or a token is already out. homecount is reused as the
        // number of tokens that ScaleTokens left at 0.4.
        if (homecount < 4)
        {
            homecount = 0;
            if (i_TurnNo == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Exact comparison with 0.4: only tokens whose tween ended at the marked scale
                    // are counted.
                    if (Token1List[i].transform.localScale.x == 0.4f)
                    {
                        homecount++;
                    }
                }
                //after 8(Home 1 count) only 1 token will move Condition
                if (homecount == 1)
                {
                    // The loop visits all four tokens, but only one has scale 0.4, so MoveCoins
                    // runs once.
                    for (int i = 0; i < 4; i++)
                    {
                        if (Token1List[i].transform.localScale.x == 0.4f)
                        {
                            Token1List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                            Token1List[i].transform.GetComponent<TokenController>().MoveCoins();
                        }
                    }
                }
                else if (homecount == i_P1_Home_Count && i_DiceValue == 8)
                {
                    // Example: two tokens are home and two are out but refused for overshooting,
                    // and the roll is 8. Two are marked and the home count is 2, so the
                    // lower-index home token leaves.
                    if ((Player1_Record == 2 && homecount == 1) || homecount > 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (Token1List[i].transform.localScale.x == 0.4f)
                            {
                                Token1List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                                Token1List[i].transform.GetComponent<TokenController>().MoveCoins();
                                // Returning here stops after the first move, so only one token
                                // moves per roll.
                                return;
                            }
                        }
                    }
                }
            }
            // Seat 1 exists only with three or four players, seat 2 with two or more, and seat 3
            // with four. A seat outside its player count gets no automatic move.
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") >= 3 && i_TurnNo == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token2List[i].transform.localScale.x == 0.4f)
                    {
                        homecount++;
                    }
                }
                //after 8(Home 1 count) only 1 token will move Condition
                if (homecount == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (Token2List[i].transform.localScale.x == 0.4f)
                        {
                            Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                            Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
                        }
                    }
                }
                else if (homecount == i_P2_Home_Count && i_DiceValue == 8)
                {
                    if ((Player2_Record == 2 && homecount == 1) || homecount > 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (Token2List[i].transform.localScale.x == 0.4f)
                            {
                                Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                                Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
                                return;
                            }
                        }
                    }
                }
            }
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") >= 2 && i_TurnNo == 2)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token3List[i].transform.localScale.x == 0.4f)
                    {
                        homecount++;
                    }
                }
                //after 8(Home 1 count) only 1 token will move Condition
                if (homecount == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (Token3List[i].transform.localScale.x == 0.4f)
                        {
                            Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                            Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
                        }
                    }
                }
                else if (homecount == i_P3_Home_Count && i_DiceValue == 8)
                {
                    if ((Player3_Record == 2 && homecount == 1) || homecount > 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (Token3List[i].transform.localScale.x == 0.4f)
                            {
                                Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                                Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
                                return;
                            }
                        }
                    }
                }
            }
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4 && i_TurnNo == 3)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token4List[i].transform.localScale.x == 0.4f)
                    {
                        homecount++;
                    }
                }
                //after 8(Home 1 count) only 1 token will move Condition
                if (homecount == 1)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        if (Token4List[i].transform.localScale.x == 0.4f)
                        {
                            Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                            Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
                        }
                    }
                }
                else if (homecount == i_P4_Home_Count && i_DiceValue == 8)
                {
                    if ((Player4_Record == 2 && homecount == 1) || homecount > 1)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            if (Token4List[i].transform.localScale.x == 0.4f)
                            {
                                Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = i_DiceValue;
                                Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
                                return;
                            }
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Passes the turn when the current seat has no marked token, that is, when all four are under
    /// scale 0.39. The seat advances 0→1→2→3→0 with four players, 0→1→2→0 with three, and between 0
    /// and 2 with two. Flags are then reset, and SkipWinner skips finished seats and carries on the
    /// hand-over. If any token is marked, this method does nothing.
    /// </summary>
    public void Turn_Skip()
    {
        //skip stop
        int unhighlightedCount = 0;
        for (int i = 0; i < 4; i++)
        {
            if (i_TurnNo == 0)
            {
                // 0.39 lies between the two marking scales, so a token at 0.3 counts as unmarked
                // without an exact float match.
                if (Token1List[i].transform.localScale.x < 0.39f)
                {
                    unhighlightedCount++;
                }
            }
            if (i_TurnNo == 1)
            {
                if (Token2List[i].transform.localScale.x < 0.39f)
                {
                    unhighlightedCount++;
                }
            }
            if (i_TurnNo == 2)
            {
                if (Token3List[i].transform.localScale.x < 0.39f)
                {
                    unhighlightedCount++;
                }
            }
            if (i_TurnNo == 3)
            {
                if (Token4List[i].transform.localScale.x < 0.39f)
                {
                    unhighlightedCount++;
                }
            }
        }
        if (unhighlightedCount == 4)
        {
            // The three PLAYERS_SELECTED checks exclude each other, so the turn advances exactly
            // once.
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
            {
                if (i_TurnNo < 3)
                {
                    i_TurnNo = i_TurnNo + 1;
                }
                else
                {
                    i_TurnNo = 0;
                }
            }
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
            {
                if (i_TurnNo < 2)
                {
                    i_TurnNo = i_TurnNo + 1;
                }
                else
                {
                    i_TurnNo = 0;
                }
            }
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
            {
                // Two players use seats 0 and 2, so the turn toggles between them and seat 1 never
                // plays.
                if (i_TurnNo == 0)
                {
                    i_TurnNo = 2;
                }
                else
                {
                    i_TurnNo = 0;
                }
            }
            // The mover queued for this roll must not move the next seat's tokens.
            CancelInvoke("Automatic_Movement");
            TokenController.Instance.b_OnSafePosion = false;//safeposition
            // Clearing the move flag and setting the roll flag lets OnDiceClick accept the next
            // seat's click.
            b_IsTokenMoving = false;
            b_CanRollDice = true;
            TokenController.Instance.b_Temp_Killed = false;
            TokenController.Instance.b_TokenKilled = false;
            // Runs after the turn has advanced, so it checks the new seat for an earlier win.
            SkipWinner();
        }
    }

    /// <summary>
    /// Spawns four tokens of every color at (100, 100), then parents and lists only the colors in
    /// play: blue and green in every game, red with three or four players, and yellow with four.
    /// Index i goes to home slot i + 1 at a fixed local offset: slot 1 at (0.4, 0.6), slot 2 at
    /// (-0.4, 0.6), slot 3 at (0.4, -0.2) and slot 4 at (-0.4, -0.2).
    /// </summary>
    void CreateTokens()
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject blueToken = Instantiate(G_BlueTokenPrefab, new Vector3(100f, 100f, 0f), Quaternion.identity);
            GameObject redToken = Instantiate(G_RedTokenPrefab, new Vector3(100f, 100f, 0f), Quaternion.identity);
            GameObject greenToken = Instantiate(G_GreenTokenPrefab, new Vector3(100f, 100f, 0f), Quaternion.identity);
            GameObject yellowToken = Instantiate(G_YellowTokenPrefab, new Vector3(100f, 100f, 0f), Quaternion.identity);

            // Parenting happens before the local position is set, so the slot offsets below are
            // relative to the color's container.
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4 || PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
            {
                redToken.transform.SetParent(G_RedTokens.transform);
                Token2List.Add(redToken);
                redToken.name = "RedToken" + i;
            }
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
            {

                yellowToken.transform.SetParent(G_YellowTokens.transform);
                Token4List.Add(yellowToken);
                yellowToken.name = "YellowToken" + i;
            }

            // Blue and green are added for every player count, so a two-player game is blue
            // against green.
            blueToken.transform.SetParent(G_BlueTokens.transform);
            Token1List.Add(blueToken);
            blueToken.name = "BlueToken" + i;

            greenToken.transform.SetParent(G_GreenTokens.transform);
            Token3List.Add(greenToken);
            greenToken.name = "GreenToken" + i;
            if (i == 0)
            {
                blueToken.transform.localPosition = new Vector2(0.4f, 0.6f);
                greenToken.transform.localPosition = new Vector2(0.4f, 0.6f);
                // Token_Home_Position stores the slot number (1 to 4) on the token's
                // TokenController.
                blueToken.transform.GetComponent<TokenController>().Token_Home_Position = 1;
                greenToken.transform.GetComponent<TokenController>().Token_Home_Position = 1;

                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4 || PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
                {
                    redToken.transform.localPosition = new Vector2(0.4f, 0.6f);
                    redToken.transform.GetComponent<TokenController>().Token_Home_Position = 1;
                }
                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
                {
                    yellowToken.transform.localPosition = new Vector2(0.4f, 0.6f);
                    yellowToken.transform.GetComponent<TokenController>().Token_Home_Position = 1;
                }
            }
            if (i == 1)
            {
                blueToken.transform.localPosition = new Vector2(-0.4f, 0.6f);
                greenToken.transform.localPosition = new Vector2(-0.4f, 0.6f);
                blueToken.transform.GetComponent<TokenController>().Token_Home_Position = 2;
                greenToken.transform.GetComponent<TokenController>().Token_Home_Position = 2;
                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4 || PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
                {
                    redToken.transform.localPosition = new Vector2(-0.4f, 0.6f);
                    redToken.transform.GetComponent<TokenController>().Token_Home_Position = 2;
                }
                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
                {
                    yellowToken.transform.localPosition = new Vector2(-0.4f, 0.6f);
                    yellowToken.transform.GetComponent<TokenController>().Token_Home_Position = 2;
                }
            }
            if (i == 2)
            {
                blueToken.transform.localPosition = new Vector2(0.4f, -0.2f);
                greenToken.transform.localPosition = new Vector2(0.4f, -0.2f);
                blueToken.transform.GetComponent<TokenController>().Token_Home_Position = 3;
                greenToken.transform.GetComponent<TokenController>().Token_Home_Position = 3;
                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4 || PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
                {
                    redToken.transform.localPosition = new Vector2(0.4f, -0.2f);
                    redToken.transform.GetComponent<TokenController>().Token_Home_Position = 3;
                }
                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
                {
                    yellowToken.transform.localPosition = new Vector2(0.4f, -0.2f);
                    yellowToken.transform.GetComponent<TokenController>().Token_Home_Position = 3;
                }
            }
            if (i == 3)
            {
                blueToken.transform.localPosition = new Vector2(-0.4f, -0.2f);
                greenToken.transform.localPosition = new Vector2(-0.4f, -0.2f);
                blueToken.transform.GetComponent<TokenController>().Token_Home_Position = 4;
                greenToken.transform.GetComponent<TokenController>().Token_Home_Position = 4;
                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4 || PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
                {
                    redToken.transform.localPosition = new Vector2(-0.4f, -0.2f);
                    redToken.transform.GetComponent<TokenController>().Token_Home_Position = 4;
                }
                if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
                {
                    yellowToken.transform.localPosition = new Vector2(-0.4f, -0.2f);
                    yellowToken.transform.GetComponent<TokenController>().Token_Home_Position = 4;
                }
            }
        }
    }

    /// <summary>
    /// Per-frame view state. The current seat's tokens draw above the others, and each seat's home
    /// lock follows its home count and record. When DiceAnimationScript raises
    /// b_Can_Position_Change, the current seat's blink is shown and the dice moves to that seat's
    /// corner.
    /// </summary>
    void Update()
    {
        // Sorting order is 4 for the current seat and 3 for the rest, so the tokens about to move
        // draw on top where they share a cell.
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
        {
            if (i_TurnNo == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token2List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token4List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
            else if (i_TurnNo == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token2List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token4List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
            else if (i_TurnNo == 2)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token2List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token4List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
            else if (i_TurnNo == 3)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token4List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token2List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            // With three players seat 3 is not in play, so Token4List, which is empty, is not
            // indexed.
            if (i_TurnNo == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token2List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
            else if (i_TurnNo == 1)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token2List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
            else if (i_TurnNo == 2)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token2List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            // With two players only seats 0 and 2 take turns, so only their lists are touched.
            if (i_TurnNo == 0)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }

            else if (i_TurnNo == 2)
            {
                for (int i = 0; i < 4; i++)
                {
                    Token3List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 4;
                    Token1List[i].transform.GetComponent<SpriteRenderer>().sortingOrder = 3;
                }
            }
        }

        // Same condition as the fourth rule in ScaleTokens, so the lock shows exactly when an 8
        // can't free the last home token.
        if (i_P1_Home_Count == 1 && Player1_Record < 2)
        {
            blue_Home_Lock.SetActive(true);
        }
        else
        {
            blue_Home_Lock.SetActive(false);
        }
        if (i_P2_Home_Count == 1 && Player2_Record < 2)
        {
            red_Home_Lock.SetActive(true);
        }
        else
        {
            red_Home_Lock.SetActive(false);
        }
        if (i_P3_Home_Count == 1 && Player3_Record < 2)
        {
            green_Home_Lock.SetActive(true);
        }
        else
        {
            green_Home_Lock.SetActive(false);
        }
        if (i_P4_Home_Count == 1 && Player4_Record < 2)
        {
            yellow_Home_Lock.SetActive(true);
        }
        else
        {
            yellow_Home_Lock.SetActive(false);
        }

        // InvokeChangePosition raises this flag at the end of a hand-over. It is cleared below
        // once the dice has moved, so the move happens once per turn change.
        if (DiceAnimationScript.Instance.b_Can_Position_Change)
        {
            if (i_TurnNo == 0)
            {
                // Only one blink is on at a time, the one for the current seat.
                blue_Blink.SetActive(true);
                red_Blink.SetActive(false);
                green_Blink.SetActive(false);
                yellow_Blink.SetActive(false);
            }

            if (i_TurnNo == 1)
            {

                blue_Blink.SetActive(false);
                red_Blink.SetActive(true);
                green_Blink.SetActive(false);
                yellow_Blink.SetActive(false);
            }

            if (i_TurnNo == 2)
            {
                blue_Blink.SetActive(false);
                red_Blink.SetActive(false);
                green_Blink.SetActive(true);
                yellow_Blink.SetActive(false);
            }

            if (i_TurnNo == 3)
            {

                blue_Blink.SetActive(false);
                red_Blink.SetActive(false);
                green_Blink.SetActive(false);
                yellow_Blink.SetActive(true);
            }

            // Dice positions for seats 1 to 3 are seat 0's position rotated 90° counterclockwise
            // each time: (1.05, -2.3) becomes (2.3, 1.05), then (-1.05, 2.3), then (-2.3, -1.05).
            if (PlayerPrefs.GetInt("BOARD_SELECTED") == 7)
            {
                if (i_TurnNo == 0)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(1.05f, -2.3f);
                }
                if (i_TurnNo == 1)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(2.3f, 1.05f);
                }
                if (i_TurnNo == 2)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(-1.05f, 2.3f);
                }
                if (i_TurnNo == 3)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(-2.3f, -1.05f);
                }
            }

            // The 5x5 board uses the same rotation starting from (1, -1.8), which is closer to the
            // origin than on 7x7.
            if (PlayerPrefs.GetInt("BOARD_SELECTED") == 5)
            {
                if (i_TurnNo == 0)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(1f, -1.8f);
                }
                if (i_TurnNo == 1)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(1.8f, 1f);
                }
                if (i_TurnNo == 2)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(-1f, 1.8f);
                }
                if (i_TurnNo == 3)
                {
                    DiceAnimationScript.Instance.b_Can_Position_Change = false;
                    G_Dice_Parent.transform.position = new Vector2(-1.8f, -1f);
                }
            }
        }

    }

    /// <summary>
    /// Shows a small crown for each token on the last path index, choosing the crown by the token's
    /// list index, for the seats in play. A color's small crowns are left alone once its big crown
    /// is showing. CheckWinner calls this first and hides the small crowns when a seat finishes.
    /// </summary>
    public void CheckCrown()
    {
        for (int i = 0; i < 4; i++)
        {
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.BlueCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.BlueCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.BlueCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.BlueCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.BlueCrown4.SetActive(true); }
                }
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.RedCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.RedCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.RedCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.RedCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.RedCrown4.SetActive(true); }
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.GreenCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.GreenCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.GreenCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.GreenCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.GreenCrown4.SetActive(true); }
                }
                if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.YellowCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.YellowCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.YellowCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.YellowCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.YellowCrown4.SetActive(true); }
                }
            }
            // Three players use blue, red and green, and two players use blue and green.
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.BlueCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.BlueCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.BlueCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.BlueCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.BlueCrown4.SetActive(true); }
                }
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.RedCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.RedCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.RedCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.RedCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.RedCrown4.SetActive(true); }
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.GreenCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.GreenCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.GreenCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.GreenCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.GreenCrown4.SetActive(true); }
                }
            }
            if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.BlueCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.BlueCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.BlueCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.BlueCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.BlueCrown4.SetActive(true); }
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1 && !CrownScript.Instance.GreenCrown_Big.activeSelf)
                {
                    if (i == 0) { CrownScript.Instance.GreenCrown1.SetActive(true); }
                    if (i == 1) { CrownScript.Instance.GreenCrown2.SetActive(true); }
                    if (i == 2) { CrownScript.Instance.GreenCrown3.SetActive(true); }
                    if (i == 3) { CrownScript.Instance.GreenCrown4.SetActive(true); }
                }
            }
        }
    }

    /// <summary>
    /// After CheckCrown, counts each unfinished seat's tokens on index Winning_Position - 1. A seat
    /// with all four there is marked won, gets its big crown with the small crowns hidden, and has
    /// its name appended to WinnerList. CheckGameOver then sets the place badges and may end the
    /// game.
    /// </summary>
    public void CheckWinner()
    {
        CheckCrown();

        //Check Winner
        int player1WinCount = 0;
        int player2WinCount = 0;
        int player3WinCount = 0;
        int player4WinCount = 0;


        // Seats that have already won are not counted, so their count stays 0 and a winner is
        // appended only once however often this runs.
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
        {
            if (!b_Player1Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player1WinCount++;
                    }
                }
            }
            if (!b_Player2Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player2WinCount++;
                    }
                }
            }
            if (!b_Player3Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player3WinCount++;
                    }
                }
            }
            if (!b_Player4Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player4WinCount++;
                    }
                }
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            if (!b_Player1Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player1WinCount++;
                    }
                }
            }
            if (!b_Player2Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player2WinCount++;
                    }
                }
            }
            if (!b_Player3Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player3WinCount++;
                    }
                }
            }


        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            if (!b_Player1Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player1WinCount++;
                    }
                }
            }

            if (!b_Player3Win)
            {
                for (int i = 0; i < 4; i++)
                {
                    if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                    {
                        player3WinCount++;
                    }
                }
            }
        }

        // Seats are checked in order 0 to 3, so seats finishing in the same call are ranked in
        // seat order.
        if (player1WinCount == 4)
        {
            if (!b_Player1Win)
            {
                b_Player1Win = true;
            }
            CrownScript.Instance.BlueCrown_Big.SetActive(true);
            CrownScript.Instance.BlueCrown1.SetActive(false);
            CrownScript.Instance.BlueCrown2.SetActive(false);
            CrownScript.Instance.BlueCrown3.SetActive(false);
            CrownScript.Instance.BlueCrown4.SetActive(false);
            // Local mode uses the name saved for each seat. Against the computer, seat 0 uses the
            // saved user name.
            if (GameManager.Instance.VsLocalMode)
            {
                WinnerList.Add(PlayerPrefs.GetString("PLAYER1_NAME"));
            }
            else if (GameManager.Instance.VsComputer)
            {
                WinnerList.Add(PlayerPrefs.GetString("User_Name_String"));
            }
        }
        if (player2WinCount == 4)
        {
            if (!b_Player2Win)
            {
                b_Player2Win = true;
            }
            CrownScript.Instance.RedCrown_Big.SetActive(true);
            CrownScript.Instance.RedCrown1.SetActive(false);
            CrownScript.Instance.RedCrown2.SetActive(false);
            CrownScript.Instance.RedCrown3.SetActive(false);
            CrownScript.Instance.RedCrown4.SetActive(false);
            if (GameManager.Instance.VsLocalMode)
            {
                WinnerList.Add(PlayerPrefs.GetString("PLAYER2_NAME"));
            }
            else if (GameManager.Instance.VsComputer)
            {
                // Against the computer, seat 1 is "Computer1" and seat 2 "Computer2".
                WinnerList.Add("Computer1");
            }
        }
        if (player3WinCount == 4)
        {
            if (!b_Player3Win)
            {
                b_Player3Win = true;
            }
            CrownScript.Instance.GreenCrown_Big.SetActive(true);
            CrownScript.Instance.GreenCrown1.SetActive(false);
            CrownScript.Instance.GreenCrown2.SetActive(false);
            CrownScript.Instance.GreenCrown3.SetActive(false);
            CrownScript.Instance.GreenCrown4.SetActive(false);
            if (GameManager.Instance.VsLocalMode)
            {
                WinnerList.Add(PlayerPrefs.GetString("PLAYER3_NAME"));
            }
            else if (GameManager.Instance.VsComputer)
            {
                // Computer names follow seat order, so seat 3 below is Computer3.
                WinnerList.Add("Computer2");
            }
        }
        if (player4WinCount == 4)
        {
            if (!b_Player4Win)
            {
                b_Player4Win = true;
            }
            CrownScript.Instance.YellowCrown_Big.SetActive(true);
            CrownScript.Instance.YellowCrown1.SetActive(false);
            CrownScript.Instance.YellowCrown2.SetActive(false);
            CrownScript.Instance.YellowCrown3.SetActive(false);
            CrownScript.Instance.YellowCrown4.SetActive(false);
            if (GameManager.Instance.VsLocalMode)
            {
                WinnerList.Add(PlayerPrefs.GetString("PLAYER4_NAME"));
            }
            else if (GameManager.Instance.VsComputer)
            {
                WinnerList.Add("Computer3");
            }
        }
        CheckGameOver();
    }

    /// <summary>
    /// Places finishers and ends the game once one seat is left. For each WinnerList entry it finds
    /// the color by name and shows child 0, 1 or 2 of that color's big crown for first, second or
    /// third place. In each case it hides the other two.
    /// </summary>
    void CheckGameOver()
    {
        for (int i = 0; i < WinnerList.Count; i++)
        {
            // Seats are found by name, so each check accepts either the local-mode name or the
            // computer-mode name that CheckWinner appends for that seat.
            if (WinnerList[i] == PlayerPrefs.GetString("PLAYER1_NAME") || WinnerList[i] == PlayerPrefs.GetString("User_Name_String"))
            {
                // Only one of the three place children stays active, matching the entry's index in
                // WinnerList.
                if (i == 0)
                {
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(0).gameObject.SetActive(true);
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(2).gameObject.SetActive(false);


                }
                else if (i == 1)
                {
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(1).gameObject.SetActive(true);
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(2).gameObject.SetActive(false);

                }
                else if (i == 2)
                {
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(2).gameObject.SetActive(true);
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.BlueCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            if (WinnerList[i] == PlayerPrefs.GetString("PLAYER2_NAME") || WinnerList[i] == "Computer1")
            {
                if (i == 0)
                {
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(0).gameObject.SetActive(true);
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(2).gameObject.SetActive(false);


                }
                else if (i == 1)
                {
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(1).gameObject.SetActive(true);
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(2).gameObject.SetActive(false);

                }
                else if (i == 2)
                {
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(2).gameObject.SetActive(true);
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.RedCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                }
            }

            if (WinnerList[i] == PlayerPrefs.GetString("PLAYER3_NAME") || WinnerList[i] == "Computer2")
            {
                if (i == 0)
                {
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(0).gameObject.SetActive(true);
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(2).gameObject.SetActive(false);


                }
                else if (i == 1)
                {
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(1).gameObject.SetActive(true);
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(2).gameObject.SetActive(false);

                }
                else if (i == 2)
                {
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(2).gameObject.SetActive(true);
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.GreenCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                }

            }
            if (WinnerList[i] == PlayerPrefs.GetString("PLAYER4_NAME") || WinnerList[i] == "Computer3")
            {
                if (i == 0)
                {
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(0).gameObject.SetActive(true);
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(2).gameObject.SetActive(false);


                }
                else if (i == 1)
                {
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(1).gameObject.SetActive(true);
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(2).gameObject.SetActive(false);

                }
                else if (i == 2)
                {
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(2).gameObject.SetActive(true);
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(1).gameObject.SetActive(false);
                    CrownScript.Instance.YellowCrown_Big.transform.GetChild(0).gameObject.SetActive(false);
                }

            }
        }

        // The game ends when the winners number one fewer than the players: 3 of 4, 2 of 3 or 1 of
        // 2.
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
        {
            if (WinnerList.Count == 3)
            {
                b_GameOver = true;
                // Winners fill result rows from 0 onward in finishing order.
                for (int i = 0; i < WinnerList.Count; i++)
                {
                    GameOverScript.Instance.WinnerTextList[i].text = WinnerList[i];
                }
                // Three of the four seats have won here, so exactly one of these blocks writes the
                // last seat's name into row 3.
                if (!b_Player1Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER1_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("User_Name_String");
                    }
                }
                if (!b_Player2Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER2_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = "Computer1";
                    }
                }
                if (!b_Player3Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER3_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = "Computer2";
                    }
                }
                if (!b_Player4Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER4_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = "Computer3";
                    }
                }
                // The panel is revealed by tweening its scale to 1 over 0.3 s, and then an
                // interstitial ad is requested.
                GameOverPanel.transform.DOScale(new Vector2(1f, 1f), 0.3f);
                AdmobManager.Instance.ShowInterstitial();
            }
        }


        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            // A three-player game ends with two finishers, and the one seat left goes into row 3.
            if (WinnerList.Count == 2)
            {
                b_GameOver = true;

                for (int i = 0; i < WinnerList.Count; i++)
                {
                    GameOverScript.Instance.WinnerTextList[i].text = WinnerList[i];
                }
                if (!b_Player1Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER1_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("User_Name_String");
                    }
                }
                if (!b_Player2Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER2_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = "Computer1";
                    }
                }
                if (!b_Player3Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER3_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = "Computer2";
                    }
                }

                GameOverPanel.transform.DOScale(new Vector2(1f, 1f), 0.3f);
                AdmobManager.Instance.ShowInterstitial();
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            // A two-player game ends with the first finisher, and the other seat goes into row 3.
            if (WinnerList.Count == 1)
            {
                b_GameOver = true;
                for (int i = 0; i < WinnerList.Count; i++)
                {
                    GameOverScript.Instance.WinnerTextList[i].text = WinnerList[i];
                }
                if (!b_Player1Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER1_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("User_Name_String");
                    }
                }

                if (!b_Player3Win)
                {
                    if (GameManager.Instance.VsLocalMode)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = PlayerPrefs.GetString("PLAYER3_NAME");
                    }
                    else if (GameManager.Instance.VsComputer)
                    {
                        GameOverScript.Instance.WinnerTextList[3].text = "Computer2";
                    }
                }

                GameOverPanel.transform.DOScale(new Vector2(1f, 1f), 0.3f);
                AdmobManager.Instance.ShowInterstitial();
            }
        }
    }

    /// <summary>
    /// Lays out tokens that share a cell. For each child of G_Cells except the last, it offsets the
    /// cell's token children by 0.25: one sits centred, two side by side, and three or four on the
    /// corners of a square. Tokens on the last path index are skipped there and get a per-color
    /// offset of 0.275 instead. Cells with more than four children are left as they are.
    /// </summary>
    public void CheckCellChildCount()
    {
        for (int i = 0; i < G_Cells.transform.childCount - 1; i++)
        {
            if (G_Cells.transform.GetChild(i).transform.childCount == 1)
            {
                // TokenPositionValue + 1 < Winning_Position excludes only tokens on the last
                // index, which the block below positions.
                if (G_Cells.transform.GetChild(i).transform.GetChild(0).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(0).transform.localPosition = new Vector2(0f, 0f);
                }
            }
            else if (G_Cells.transform.GetChild(i).transform.childCount == 2)
            {
                if (G_Cells.transform.GetChild(i).transform.GetChild(0).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    // With two tokens, child 0 goes 0.25 to the right and child 1 0.25 to the
                    // left.
                    G_Cells.transform.GetChild(i).transform.GetChild(0).transform.localPosition = new Vector2(0.25f, 0f);
                }
                if (G_Cells.transform.GetChild(i).transform.GetChild(1).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(1).transform.localPosition = new Vector2(-0.25f, 0f);
                }
            }
            else if (G_Cells.transform.GetChild(i).transform.childCount == 3)
            {
                if (G_Cells.transform.GetChild(i).transform.GetChild(0).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    // With three tokens, three corners of the square are used and the fourth
                    // corner, (-0.25, 0.25), stays free.
                    G_Cells.transform.GetChild(i).transform.GetChild(0).transform.localPosition = new Vector2(0.25f, -0.25f);
                }
                if (G_Cells.transform.GetChild(i).transform.GetChild(1).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(1).transform.localPosition = new Vector2(-0.25f, -0.25f);
                }
                if (G_Cells.transform.GetChild(i).transform.GetChild(2).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(2).transform.localPosition = new Vector2(0.25f, 0.25f);
                }
            }
            else if (G_Cells.transform.GetChild(i).transform.childCount == 4)
            {
                if (G_Cells.transform.GetChild(i).transform.GetChild(0).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(0).transform.localPosition = new Vector2(0.25f, -0.25f);
                }
                if (G_Cells.transform.GetChild(i).transform.GetChild(1).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(1).transform.localPosition = new Vector2(-0.25f, -0.25f);
                }
                if (G_Cells.transform.GetChild(i).transform.GetChild(2).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(2).transform.localPosition = new Vector2(0.25f, 0.25f);
                }
                if (G_Cells.transform.GetChild(i).transform.GetChild(3).transform.GetComponent<TokenController>().TokenPositionValue + 1 < Winning_Position)
                {
                    G_Cells.transform.GetChild(i).transform.GetChild(3).transform.localPosition = new Vector2(-0.25f, 0.25f);
                }
            }
        }

        // Finished tokens are moved 0.275 from their parent's origin: blue down, red right, green
        // up and yellow left, so each color gets a different side.
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
        {
            //to set tokens in home position
            for (int i = 0; i < 4; i++)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token1List[i].transform.localPosition = new Vector2(0f, -0.275f);
                }
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token2List[i].transform.localPosition = new Vector2(0.275f, 0f);
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token3List[i].transform.localPosition = new Vector2(0f, 0.275f);
                }
                if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token4List[i].transform.localPosition = new Vector2(-0.275f, 0f);
                }
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            //to set tokens in home position
            for (int i = 0; i < 4; i++)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token1List[i].transform.localPosition = new Vector2(0f, -0.275f);
                }
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token2List[i].transform.localPosition = new Vector2(0.275f, 0f);
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token3List[i].transform.localPosition = new Vector2(0f, 0.275f);
                }
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            //to set tokens in home position
            for (int i = 0; i < 4; i++)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token1List[i].transform.localPosition = new Vector2(0f, -0.275f);
                }
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == Winning_Position - 1)
                {
                    Token3List[i].transform.localPosition = new Vector2(0f, 0.275f);
                }
            }
        }
    }

    /// <summary>
    /// Keeps passing the turn while the current seat has already won. Each time it resets every
    /// present token to scale 0.3, resets the roll flags and the turn label, and calls itself until
    /// a seat that hasn't won comes up. InvokeCellNo then continues the hand-over. Example with
    /// four players where seats 1 and 2 have won and the turn has just moved to 1: it advances to 2
    /// and then 3, and seat 3 proceeds.
    /// </summary>
    public void SkipWinner()
    {
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
        {
            // Advances in the same seat order as Turn_Skip for each player count.
            if ((i_TurnNo == 0 && b_Player1Win) || (i_TurnNo == 1 && b_Player2Win) || (i_TurnNo == 2 && b_Player3Win) || (i_TurnNo == 3 && b_Player4Win))
            {
                if (i_TurnNo < 3)
                {
                    i_TurnNo = i_TurnNo + 1;
                }
                else
                {
                    i_TurnNo = 0;
                }
                for (int i = 0; i < 4; i++)
                {
                    // Scale is set directly, without a tween, so no token keeps a 0.4 mark into
                    // the next seat's turn.
                    Token1List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                    Token2List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                    Token3List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                    Token4List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                }

                TokenController.Instance.b_OnSafePosion = false;//safeposition
                b_IsTokenMoving = false;
                b_CanRollDice = true;
                TokenController.Instance.b_TokenKilled = false;
                TokenController.Instance.b_Temp_Killed = false;
                txt_TurnNo.text = ("Player : " + (i_TurnNo + 1));
                SkipWinner();
                return;
            }
        }

        else if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            if ((i_TurnNo == 0 && b_Player1Win) || (i_TurnNo == 1 && b_Player2Win) || (i_TurnNo == 2 && b_Player3Win))
            {
                if (i_TurnNo < 2)
                {
                    i_TurnNo = i_TurnNo + 1;
                }
                else
                {
                    i_TurnNo = 0;
                }
                for (int i = 0; i < 4; i++)
                {
                    Token1List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                    Token2List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                    Token3List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                }
                TokenController.Instance.b_OnSafePosion = false;//safeposition
                b_IsTokenMoving = false;
                b_CanRollDice = true;
                TokenController.Instance.b_TokenKilled = false;
                TokenController.Instance.b_Temp_Killed = false;
                txt_TurnNo.text = ("Player : " + (i_TurnNo + 1));
                SkipWinner();
                return;
            }
        }
        else if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            if ((i_TurnNo == 0 && b_Player1Win) || (i_TurnNo == 2 && b_Player3Win))
            {
                if (i_TurnNo == 0)
                {
                    i_TurnNo = 2;
                }
                else
                {
                    i_TurnNo = 0;
                }
                for (int i = 0; i < 4; i++)
                {
                    Token1List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                    Token3List[i].transform.localScale = new Vector2(0.3f, 0.3f);
                }
                TokenController.Instance.b_OnSafePosion = false;//safeposition
                b_IsTokenMoving = false;
                b_CanRollDice = true;
                TokenController.Instance.b_TokenKilled = false;
                TokenController.Instance.b_Temp_Killed = false;
                txt_TurnNo.text = ("Player : " + (i_TurnNo + 1));
                SkipWinner();
                return;
            }
        }
        InvokeCellNo();
    }

    /// <summary>
    /// For the seat whose turn it now is, re-parents each token that has left home under the cell
    /// for its position in that seat's cell list. Against the computer it then calls
    /// ComputerAI.CalculateTokenCellPosition. After 0.1 s, InvokeChangePosition finishes the
    /// hand-over.
    /// </summary>
    void InvokeCellNo()
    {
        for (int i = 0; i < 4; i++)
        {
            if (i_TurnNo == 0)
            {
                if (Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1)
                {
                    // Home tokens (-1) are skipped and stay under their color container. Example:
                    // a red token at 10 moves under Token2CellList[10].
                    Token1List[i].transform.SetParent(Token1CellList[Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue].transform);
                }
            }
            else if (i_TurnNo == 1)
            {
                if (Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1)
                {
                    Token2List[i].transform.SetParent(Token2CellList[Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue].transform);
                }
            }
            else if (i_TurnNo == 2)
            {
                if (Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1)
                {
                    Token3List[i].transform.SetParent(Token3CellList[Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue].transform);
                }
            }
            else if (i_TurnNo == 3)
            {
                if (Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1)
                {
                    Token4List[i].transform.SetParent(Token4CellList[Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue].transform);
                }
            }

        }
        if (GameManager.Instance.VsComputer)
        {
            ComputerAI.Instance.CalculateTokenCellPosition();
        }
        Invoke("InvokeChangePosition", 0.1f);
    }

    /// <summary>
    /// Last step of a hand-over. It hides the highlight child of every token in play and raises
    /// b_Can_Position_Change, so the next Update shows the blink and moves the dice to the new
    /// seat. It then lays out shared cells with CheckCellChildCount.
    /// </summary>
    void InvokeChangePosition()
    {
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
        {
            for (int i = 0; i < 4; i++)
            {
                Token1List[i].transform.GetChild(0).gameObject.SetActive(false);
                Token2List[i].transform.GetChild(0).gameObject.SetActive(false);
                Token3List[i].transform.GetChild(0).gameObject.SetActive(false);
                Token4List[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
        {
            for (int i = 0; i < 4; i++)
            {
                Token1List[i].transform.GetChild(0).gameObject.SetActive(false);
                Token2List[i].transform.GetChild(0).gameObject.SetActive(false);
                Token3List[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
        {
            for (int i = 0; i < 4; i++)
            {
                Token1List[i].transform.GetChild(0).gameObject.SetActive(false);
                Token3List[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        // Update reads and clears this flag, so the dice moves once for this turn.
        DiceAnimationScript.Instance.b_Can_Position_Change = true;
        CheckCellChildCount();
    }
}
