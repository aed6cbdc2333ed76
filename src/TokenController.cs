using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Sits on each token. TokenPositionValue is -1 at home, else the token's index on its colour's
/// cell list. MoveCoins walks the token i_TempDiceValueForMovement cells, one at a time, settles
/// the landing cell (finish, safe cell or capture) and then hands the turn on.
/// </summary>
public class TokenController : MonoBehaviour
{
    public int TokenPositionValue = -1;
    public int i_TempDiceValueForMovement;
    public int Token_Home_Position;
    public int TokenCellNo;

    public bool b_OnSafePosion, b_Temp_Killed, b_TokenKilled;

    int i_StepsLeft;

    public static TokenController Instance;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// A person moves a token that is highlighted for this roll, on their own turn, while nothing
    /// else moves.
    /// </summary>
    private void OnMouseDown()
    {
        int seat = Seat();
        bool person = GameManager.Instance.VsLocalMode || (GameManager.Instance.VsComputer && seat == 0);
        if (transform.localScale.x == 0.4f && seat == GameController.Instance.i_TurnNo && person && !GameController.Instance.b_IsTokenMoving)
        {
            i_TempDiceValueForMovement = GameController.i_DiceValue;
            MoveCoins();
        }
    }

    public void MoveCoins()
    {
        Instance = this;
        GameController.Instance.b_IsTokenMoving = true;
        // Nothing else of this seat may move on this roll.
        foreach (GameObject token in Tokens(Seat()))
        {
            token.transform.localScale = new Vector2(0.3f, 0.3f);
            token.transform.GetChild(0).gameObject.SetActive(false);
        }
        // A token leaves home on an 8, onto the first cell of its path.
        i_StepsLeft = TokenPositionValue == -1 ? 1 : i_TempDiceValueForMovement;
        MoveOneCell();
    }

    void MoveOneCell()
    {
        GameObject cell = Path(Seat())[TokenPositionValue + 1];
        transform.DOMove(cell.transform.position, 0.15f).OnComplete(() =>
        {
            TokenPositionValue++;
            transform.SetParent(cell.transform);
            PlaySound(SoundHandler.Instance.Tween_Sound);
            i_StepsLeft--;
            if (i_StepsLeft > 0)
            {
                MoveOneCell();
            }
            else
            {
                OnLanded();
            }
        });
    }

    void OnLanded()
    {
        int seat = Seat();
        if (TokenPositionValue == GameController.Instance.Winning_Position - 1)
        {
            PlaySound(SoundHandler.Instance.Winning_Sound);
            GameController.Instance.CheckWinner();
        }
        else if (GameController.Instance.SafePositons.Contains(TokenPositionValue + 1))
        {
            b_OnSafePosion = true;
            PlaySound(SoundHandler.Instance.Safe_Sound);
        }
        else
        {
            Transform cell = transform.parent;
            for (int i = cell.childCount - 1; i >= 0; i--)
            {
                TokenController other = cell.GetChild(i).GetComponent<TokenController>();
                if (other.Seat() != seat)
                {
                    other.SendHome();
                    AddRecord(seat);
                    b_TokenKilled = true;
                    b_Temp_Killed = true;
                }
            }
            if (b_TokenKilled)
            {
                PlaySound(SoundHandler.Instance.Kill_Sound);
            }
        }

        // A 4, an 8 or a capture rolls again. Otherwise Turn_Skip passes the turn: MoveCoins left
        // none of this seat's tokens highlighted.
        if (i_TempDiceValueForMovement == 4 || i_TempDiceValueForMovement == 8 || b_TokenKilled)
        {
            b_OnSafePosion = false;
            GameController.Instance.b_IsTokenMoving = false;
            GameController.Instance.b_CanRollDice = true;
            b_Temp_Killed = false;
            b_TokenKilled = false;
            GameController.Instance.SkipWinner();
        }
        else
        {
            GameController.Instance.Turn_Skip();
        }
    }

    /// <summary>
    /// Back to this colour's home object, at the slot that CreateTokens gave the token.
    /// </summary>
    void SendHome()
    {
        Vector2[] slots = { new Vector2(0.4f, 0.6f), new Vector2(-0.4f, 0.6f), new Vector2(0.4f, -0.2f), new Vector2(-0.4f, -0.2f) };
        GameObject[] homes = { GameController.Instance.G_BlueTokens, GameController.Instance.G_RedTokens, GameController.Instance.G_GreenTokens, GameController.Instance.G_YellowTokens };
        transform.SetParent(homes[Seat()].transform);
        transform.localPosition = slots[Token_Home_Position - 1];
        transform.localScale = new Vector2(0.3f, 0.3f);
        TokenPositionValue = -1;
    }

    void AddRecord(int seat)
    {
        if (seat == 0) { GameController.Instance.Player1_Record++; }
        if (seat == 1) { GameController.Instance.Player2_Record++; }
        if (seat == 2) { GameController.Instance.Player3_Record++; }
        if (seat == 3) { GameController.Instance.Player4_Record++; }
    }

    /// <summary>
    /// 0 blue, 1 red, 2 green, 3 yellow: the token list that holds this token.
    /// </summary>
    int Seat()
    {
        for (int seat = 0; seat < 4; seat++)
        {
            if (Tokens(seat).Contains(gameObject))
            {
                return seat;
            }
        }
        return -1;
    }

    List<GameObject> Tokens(int seat)
    {
        GameController gc = GameController.Instance;
        return seat == 0 ? gc.Token1List : seat == 1 ? gc.Token2List : seat == 2 ? gc.Token3List : gc.Token4List;
    }

    List<GameObject> Path(int seat)
    {
        GameController gc = GameController.Instance;
        return seat == 0 ? gc.Token1CellList : seat == 1 ? gc.Token2CellList : seat == 2 ? gc.Token3CellList : gc.Token4CellList;
    }

    void PlaySound(AudioSource source)
    {
        // SOUND 0 is on; when it is off every source is muted as well.
        if (PlayerPrefs.GetInt("SOUND") == 0)
        {
            source.Play();
        }
    }
}
