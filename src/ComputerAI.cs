/*
 * Picks and starts one move for a computer-controlled side, using the shared state on
 * GameController.Instance: the turn number, the static dice value, the token lists, SafePositons,
 * Winning_Position and the G_Cells board. ComputerAIMovement runs a fixed chain of strategies.
 * Each one either moves one token, by copying the dice value into its i_TempDiceValueForMovement
 * and calling MoveCoins, or leaves b_MovementDone false so the next one runs; if none moves, the
 * turn is skipped. Turns 1, 2 and 3 use Token2List, Token3List and Token4List.
 * CalculateTokenCellPosition refreshes TokenCellNo values, then schedules the next computer roll
 * or skips a side that has won.
 */
using System;
using UnityEngine;

/// <summary>
/// Scene component reached through the static Instance. Apart from the per-call b_MovementDone flag
/// it holds no game state of its own, and it reads and writes everything else on
/// GameController.Instance and the TokenController components.
/// </summary>
public class ComputerAI : MonoBehaviour
{
	/// <summary>
	/// Set to false at the start of ComputerAIMovement and to true by whichever strategy calls
	/// MoveCoins. The caller checks it between strategies, so at most one token is moved per call.
	/// A strategy that moved a token without setting it would let a later strategy move a second
	/// token in the same turn.
	/// </summary>
	private bool b_MovementDone;

	/// <summary>
	/// Assigned in Awake, so it is null until this component has awoken; if more than one
	/// ComputerAI exists, the one that awoke last is the one used.
	/// </summary>
	public static ComputerAI Instance;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Entry point for one computer move; nothing happens while b_GameOver is set. The order of the
	/// calls below is the priority: KillTokenAI, leaving home, reaching Winning_Position exactly,
	/// landing on a safe value, the onSafeCell test and finally the furthest-advanced token. Every
	/// strategy reads the same i_DiceValue and moves at most one token.
	/// </summary>
	public void ComputerAIMovement()
	{
		if (!GameController.Instance.b_GameOver)
		{
			// Turn 0 passes this check when b_Player1Win is false, but every strategy below acts
			// only for turns 1 to 3. For turn 0 the chain therefore ends in Turn_Skip with no
			// move.
			if ((GameController.Instance.i_TurnNo == 0 && !GameController.Instance.b_Player1Win) || (GameController.Instance.i_TurnNo == 1 && !GameController.Instance.b_Player2Win) || (GameController.Instance.i_TurnNo == 2 && !GameController.Instance.b_Player3Win) || (GameController.Instance.i_TurnNo == 3 && !GameController.Instance.b_Player4Win))
			{
				// The field keeps its value from the previous call, so it must be reset here. If
				// it were left true, every step after KillTokenAI would be skipped, including
				// Turn_Skip.
				b_MovementDone = false;
				// KillTokenAI runs unconditionally. Every later step is guarded by the flag, so it
				// runs only when all earlier steps declined to move.
				KillTokenAI();
				if (!b_MovementDone)
				{
					// Only acts when the dice value is 8; see MoveOutOfHome.
					MoveOutOfHome();
				}
				if (!b_MovementDone)
				{
					// Needs an exact landing on Winning_Position and a Record value above zero.
					MoveToWinningPosition();
				}
				if (!b_MovementDone)
				{
					MoveToSafeToken();
				}
				if (!b_MovementDone)
				{
					// Only moves under the onSafeCell rule traced inside MoveUnsafeToken.
					MoveUnsafeToken();
				}
				if (!b_MovementDone)
				{
					// Last strategy: the token with the highest position among the eligible ones.
					MoveLeadToken();
				}
				if (!b_MovementDone)
				{
					// Reached only when every strategy left b_MovementDone false.
					GameController.Instance.Turn_Skip();
				}
			}
			else
			{
				// The side whose turn it is has already won, so it gets no move.
				GameController.Instance.Turn_Skip();
			}
		}
	}

	/// <summary>
	/// Moves the first token, in index order 0 to 3, whose target TokenPositionValue + i_DiceValue
	/// + 1 equals Winning_Position exactly, and only while the side's Record value is above zero.
	/// For example, with Winning_Position 57, a token at 50 and i_DiceValue 6 give 50 + 6 + 1 = 57
	/// and it moves. A token at 51 gives 58 and is not chosen here.
	/// </summary>
	private void MoveToWinningPosition()
	{
		// Only indexes 0 to 3 are read, so each token list needs at least four entries. The turn
		// test is repeated for every index.
		for (int i = 0; i < 4; i++)
		{
			if (GameController.Instance.i_TurnNo == 1)
			{
				// While Player2_Record is 0 or below, no token of this side is moved here, even
				// one that would land exactly on Winning_Position.
				if (GameController.Instance.Player2_Record > 0 && GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position)
				{
					// The dice value is copied onto the token before MoveCoins is called. Every
					// strategy in this class starts a move with this same two-step pattern.
					GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
					// break stops after the first match, so a later token that could also finish
					// waits for another turn.
					b_MovementDone = true;
					break;
				}
			}
			else if (GameController.Instance.i_TurnNo == 2)
			{
				// Turn 2 uses the same test with Token3List and Player3_Record.
				if (GameController.Instance.Player3_Record > 0 && GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position)
				{
					GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
					break;
				}
			}
			else if (GameController.Instance.i_TurnNo == 3 && GameController.Instance.Player4_Record > 0 && GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position)
			{
				// Turn 3 folds the turn, Record and target tests into the single else-if condition
				// above. The move itself matches the two branches before it.
				GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
				GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
				b_MovementDone = true;
				break;
			}
		}
	}

	/// <summary>
	/// Moves the first token, by index, whose target TokenPositionValue + i_DiceValue + 1 is a
	/// value in SafePositons. Tokens at -1 and targets equal to Winning_Position are skipped.
	/// Tokens form the outer loop and safe values the inner loop, so token 0 landing on any safe
	/// value wins over token 1. For example, if SafePositons holds 9, a token at 5 with i_DiceValue
	/// 3 gives 5 + 3 + 1 = 9 and moves. An empty SafePositons list never moves anything.
	/// </summary>
	private void MoveToSafeToken()
	{
		for (int i = 0; i < 4; i++)
		{
			if (GameController.Instance.i_TurnNo == 1)
			{
				for (int j = 0; j < GameController.Instance.SafePositons.Count; j++)
				{
					// The -1 test keeps tokens still at home out. The inner loop reads the same
					// token each time and only changes the safe value it compares against.
					if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1 && GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.SafePositons[j] && GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 != GameController.Instance.Winning_Position)
					{
						GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						// return ends the whole method, not only the inner loop, so no further
						// token is considered.
						return;
					}
				}
			}
			else if (GameController.Instance.i_TurnNo == 2)
			{
				for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
				{
					if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1 && GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.SafePositons[k] && GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 != GameController.Instance.Winning_Position)
					{
						GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						return;
					}
				}
			}
			else
			{
				// Any turn other than 1, 2 or 3 skips every index, so turn 0 never moves here.
				if (GameController.Instance.i_TurnNo != 3)
				{
					continue;
				}
				for (int l = 0; l < GameController.Instance.SafePositons.Count; l++)
				{
					if (GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1 && GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.SafePositons[l] && GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 != GameController.Instance.Winning_Position)
					{
						GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// Looks at the same tokens as MoveToSafeToken, but compares the current position plus 1,
	/// without the dice value, against each SafePositons entry. Tokens at -1, and tokens whose
	/// target equals Winning_Position, are skipped for every safe entry. When a token is chosen, it
	/// still moves by the full dice value.
	/// </summary>
	private void MoveUnsafeToken()
	{
		// Set once before all loops and only ever changed to false. Traced: the first token that
		// is not skipped is compared with SafePositons[0]. If its position plus 1 equals that
		// entry, it moves. Otherwise onSafeCell becomes false and nothing later in this call can
		// move. For example, with SafePositons[0] of 9, a first eligible token at 8 moves; at 7
		// the method ends without a move.
		bool onSafeCell = true;
		for (int i = 0; i < 4; i++)
		{
			if (GameController.Instance.i_TurnNo == 1)
			{
				for (int j = 0; j < GameController.Instance.SafePositons.Count; j++)
				{
					// The skip test depends only on the token, so it repeats for every safe entry.
					// Its continue advances j, not i.
					if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position || GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
					{
						continue;
					}
					if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + 1 != GameController.Instance.SafePositons[j])
					{
						onSafeCell = false;
					}
					// Checked after each comparison, so a token moves only while no earlier
					// comparison in this call has failed.
					if (onSafeCell)
					{
						GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						return;
					}
				}
			}
			else if (GameController.Instance.i_TurnNo == 2)
			{
				// Turn 2 follows the same steps with Token3List.
				for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
				{
					if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position || GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
					{
						continue;
					}
					if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + 1 != GameController.Instance.SafePositons[k])
					{
						onSafeCell = false;
					}
					if (onSafeCell)
					{
						GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						return;
					}
				}
			}
			else
			{
				if (GameController.Instance.i_TurnNo != 3)
				{
					continue;
				}
				// Turn 3 follows the same steps with Token4List.
				for (int l = 0; l < GameController.Instance.SafePositons.Count; l++)
				{
					if (GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position || GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
					{
						continue;
					}
					if (GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + 1 != GameController.Instance.SafePositons[l])
					{
						onSafeCell = false;
					}
					if (onSafeCell)
					{
						GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// For the side to move, looks for a token whose landing cell on G_Cells already has a child
	/// object whose name lacks this side's string: RedToken for turn 1, GreenToken for turn 2,
	/// YellowToken for turn 3. That token moves unless its target TokenPositionValue + i_DiceValue
	/// + 1 is in SafePositons. The landing cell comes from TokenCellNo, which in this class is
	/// written only by CalculateTokenCellPosition. The first matching token in index order moves,
	/// and the method returns.
	/// </summary>
	private void KillTokenAI()
	{
		// KillToken1 marks entry in the log. KillToken2 is logged only when no move was made,
		// because every move returns first.
		Debug.Log("KillToken1");
		for (int i = 0; i < 4; i++)
		{
			// Turn 1 branch: the token must not be at -1, and its target must not pass
			// Winning_Position. For example, with Winning_Position 57, a token at 52 and
			// i_DiceValue 5 gives 58 and is skipped.
			if (GameController.Instance.i_TurnNo == 1 && GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1 && GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 <= GameController.Instance.Winning_Position)
			{
				// Splits on TokenCellNo. For whole numbers, below Winning_Position - 2 and above
				// Winning_Position - 3 together cover every value, so the else-if below is taken
				// whenever this test fails. The offsets are 2 and 3 here, 4 and 5 for turn 2, and
				// 6 and 7 for turn 3.
				if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo < GameController.Instance.Winning_Position - 2)
				{
					// The landing cell is G_Cells child TokenCellNo + i_DiceValue - 1; for
					// example, TokenCellNo 20 with i_DiceValue 3 reads child 22. The childCount
					// test means an empty landing cell never triggers a move.
					if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue < GameController.Instance.Winning_Position && GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount > 0)
					{
						for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount; j++)
						{
							// Children whose name contains RedToken are passed over. Any other
							// child is enough to go on to the safe test.
							if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.GetChild(j).name.Contains("RedToken"))
							{
								continue;
							}
							// The test inside does not use k, so this loop repeats one check
							// SafePositons.Count times. With an empty SafePositons list no move
							// happens. Otherwise, the move depends only on whether the target is
							// absent from the list.
							for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
							{
								// Contains checks the target position formula shared with the
								// other strategies, not the cell number used to find the landing
								// cell.
								if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
								{
									GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
									GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
									b_MovementDone = true;
									return;
								}
							}
						}
					}
				}
				else if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo > GameController.Instance.Winning_Position - 3)
				{
					// In this branch, a landing cell number still below Winning_Position uses the
					// same TokenCellNo lookup as the branch above.
					if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue < GameController.Instance.Winning_Position)
					{
						if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount > 0)
						{
							for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount; j++)
							{
								if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.GetChild(j).name.Contains("RedToken"))
								{
									continue;
								}
								for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
								{
									if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
									{
										GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
										GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
										b_MovementDone = true;
										return;
									}
								}
							}
						}
					}
					else if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 2).transform.childCount > 0)
					{
						// Runs when TokenCellNo + i_DiceValue reaches Winning_Position. The
						// landing cell index then comes from TokenPositionValue instead, as
						// TokenPositionValue + i_DiceValue - 2 for turn 1; for example, 40 and 5
						// read child 43. Turn 2 subtracts 4 and turn 3 subtracts 6.
						for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 2).transform.childCount; j++)
						{
							if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 2).transform.GetChild(j).name.Contains("RedToken"))
							{
								continue;
							}
							for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
							{
								if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
								{
									GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
									GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
									b_MovementDone = true;
									return;
								}
							}
						}
					}
				}
			}
			// Turn 2 branch: the same tests as turn 1, using Token3List, GreenToken, and offsets 4
			// and 5 for the split.
			if (GameController.Instance.i_TurnNo == 2 && GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue != -1 && GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 <= GameController.Instance.Winning_Position)
			{
				if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo < GameController.Instance.Winning_Position - 4)
				{
					if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue < GameController.Instance.Winning_Position && GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount > 0)
					{
						for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount; j++)
						{
							// Turn 2 passes over children whose name contains GreenToken.
							if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.GetChild(j).name.Contains("GreenToken"))
							{
								continue;
							}
							for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
							{
								if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
								{
									GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
									GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
									b_MovementDone = true;
									return;
								}
							}
						}
					}
				}
				else if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo > GameController.Instance.Winning_Position - 5)
				{
					// As for turn 1, a landing cell number below Winning_Position uses the
					// TokenCellNo lookup.
					if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue < GameController.Instance.Winning_Position)
					{
						if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount > 0)
						{
							for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount; j++)
							{
								if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.GetChild(j).name.Contains("GreenToken"))
								{
									continue;
								}
								for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
								{
									if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
									{
										GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
										GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
										b_MovementDone = true;
										return;
									}
								}
							}
						}
					}
					else if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 4).transform.childCount > 0)
					{
						// Turn 2 falls back to child TokenPositionValue + i_DiceValue - 4; for
						// example, 40 and 5 read child 41.
						for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 4).transform.childCount; j++)
						{
							if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 4).transform.GetChild(j).name.Contains("GreenToken"))
							{
								continue;
							}
							for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
							{
								if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
								{
									GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
									GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().MoveCoins();
									b_MovementDone = true;
									return;
								}
							}
						}
					}
				}
			}
			// Turn 3 is written with early continue statements instead of nested ifs. A token at
			// -1, or one whose target passes Winning_Position, goes straight to the next index.
			// For turns 1 and 2 this test also ends the iteration after their branch above found
			// no move.
			if (GameController.Instance.i_TurnNo != 3 || GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1 || GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 > GameController.Instance.Winning_Position)
			{
				continue;
			}
			// Same split as the other turns, with offsets 6 and 7.
			if (GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo < GameController.Instance.Winning_Position - 6)
			{
				if (GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue < GameController.Instance.Winning_Position && GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount > 0)
				{
					for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount; j++)
					{
						// Turn 3 passes over children whose name contains YellowToken.
						if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.GetChild(j).name.Contains("YellowToken"))
						{
							continue;
						}
						for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
						{
							if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
							{
								GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
								GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
								b_MovementDone = true;
								return;
							}
						}
					}
				}
			}
			else
			{
				// The test above already covers every value below Winning_Position - 6, so for
				// whole-number cell numbers this continue is never taken.
				if (!(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo > GameController.Instance.Winning_Position - 7))
				{
					continue;
				}
				if (GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue < GameController.Instance.Winning_Position)
				{
					if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount > 0)
					{
						for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.childCount; j++)
						{
							if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo + GameController.i_DiceValue - 1).transform.GetChild(j).name.Contains("YellowToken"))
							{
								continue;
							}
							for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
							{
								if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
								{
									GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
									GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
									b_MovementDone = true;
									return;
								}
							}
						}
					}
					// When the TokenCellNo lookup finds no move, go to the next token without
					// trying the TokenPositionValue lookup below.
					continue;
				}
				// Otherwise the landing cell is child TokenPositionValue + i_DiceValue - 6, and an
				// empty one ends this token's check.
				if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 6).transform.childCount <= 0)
				{
					continue;
				}
				for (int j = 0; j < GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 6).transform.childCount; j++)
				{
					if (GameController.Instance.G_Cells.transform.GetChild(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue - 6).transform.GetChild(j).name.Contains("YellowToken"))
					{
						continue;
					}
					for (int k = 0; k < GameController.Instance.SafePositons.Count; k++)
					{
						if (!GameController.Instance.SafePositons.Contains(GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1))
						{
							GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
							GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().MoveCoins();
							b_MovementDone = true;
							return;
						}
					}
				}
			}
		}
		// Reached only when no token was moved.
		Debug.Log("KillToken2");
	}

	/// <summary>
	/// Brings one token out of home, only when i_DiceValue is exactly 8; any other value returns
	/// with no move. It picks the first token in list order whose TokenPositionValue is -1. Unlike
	/// the other strategies, it loops up to the list Count instead of a fixed 4.
	/// </summary>
	private void MoveOutOfHome()
	{
		if (GameController.i_DiceValue == 8)
		{
			if (GameController.Instance.i_TurnNo == 1)
			{
				// Returns without a move unless the home count is above 1, or is exactly 1 while
				// Player2_Record is above 1. For example, a home count of 2 goes ahead, a count of
				// 1 with Record 1 returns, and a count of 0 always returns.
				if (GameController.Instance.i_P2_Home_Count <= 1 && (GameController.Instance.i_P2_Home_Count != 1 || GameController.Instance.Player2_Record <= 1))
				{
					return;
				}
				for (int i = 0; i < GameController.Instance.Token2List.Count; i++)
				{
					// -1 marks a token in home. If no token holds -1, the loop ends with
					// b_MovementDone still false, whatever the home count said.
					if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue == -1)
					{
						GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						break;
					}
				}
			}
			else if (GameController.Instance.i_TurnNo == 2)
			{
				// Turn 2 applies the same home-count rule with i_P3_Home_Count and Player3_Record.
				if (GameController.Instance.i_P3_Home_Count <= 1 && (GameController.Instance.i_P3_Home_Count != 1 || GameController.Instance.Player3_Record <= 1))
				{
					return;
				}
				for (int j = 0; j < GameController.Instance.Token3List.Count; j++)
				{
					if (GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenPositionValue == -1)
					{
						GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						break;
					}
				}
			}
			else if (GameController.Instance.i_TurnNo == 3 && (GameController.Instance.i_P4_Home_Count > 1 || (GameController.Instance.i_P4_Home_Count == 1 && GameController.Instance.Player4_Record > 1)))
			{
				// Turn 3 writes the same home-count rule as one positive condition instead of an
				// early return.
				for (int k = 0; k < GameController.Instance.Token4List.Count; k++)
				{
					if (GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().TokenPositionValue == -1)
					{
						GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
						GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().MoveCoins();
						b_MovementDone = true;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Among the eligible tokens, it picks the one with the highest TokenPositionValue. Ties go to
	/// the lowest index, because each test uses &gt;= and earlier branches are checked first.
	/// For example, positions 12, -1, 30, 30 pick index 2.
	/// </summary>
	private void MoveLeadToken()
	{
		// position0 to position3 hold the positions of tokens 0 to 3, and -1 marks a token that is
		// not eligible. Only indexes 0 to 3 are read, whatever the list Count is.
		int position0 = -1;
		int position1 = -1;
		int position2 = -1;
		int position3 = -1;
		if (GameController.Instance.i_TurnNo == 1)
		{
			for (int i = 0; i < GameController.Instance.Token2List.Count; i++)
			{
				// A token counts only if its localScale.x is above 0.38 and its target does not
				// pass Winning_Position. A token at -1 stores the same value as the ineligible
				// marker, so tokens in home are never picked here.
				if (GameController.Instance.Token2List[i].transform.localScale.x > 0.38f && GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 <= GameController.Instance.Winning_Position)
				{
					if (i == 0)
					{
						position0 = GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue;
					}
					if (i == 1)
					{
						position1 = GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue;
					}
					if (i == 2)
					{
						position2 = GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue;
					}
					if (i == 3)
					{
						position3 = GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue;
					}
				}
			}
			// Only the chosen token is tried. If its move test below fails, no other token is
			// moved, and b_MovementDone stays false.
			if (position0 != -1 && position0 >= position1 && position0 >= position2 && position0 >= position3)
			{
				// Moves if the target is below Winning_Position, or equals it while Player2_Record
				// is above zero. For example, with Winning_Position 57, a chosen token at 50 and
				// i_DiceValue 6 gives 57. With Player2_Record at 0 nothing moves, and the caller
				// skips the turn.
				if (GameController.Instance.Token2List[0].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token2List[0].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player2_Record > 0))
				{
					GameController.Instance.Token2List[0].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token2List[0].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
				}
			}
			else if (position1 != -1 && position1 >= position0 && position1 >= position2 && position1 >= position3)
			{
				if (GameController.Instance.Token2List[1].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token2List[1].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player2_Record > 0))
				{
					GameController.Instance.Token2List[1].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token2List[1].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
				}
			}
			else if (position2 != -1 && position2 >= position0 && position2 >= position1 && position2 >= position3)
			{
				if (GameController.Instance.Token2List[2].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token2List[2].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player2_Record > 0))
				{
					GameController.Instance.Token2List[2].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token2List[2].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
				}
			}
			else if (position3 != -1 && position3 >= position0 && position3 >= position1 && position3 >= position2)
			{
				if (GameController.Instance.Token2List[3].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token2List[3].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player2_Record > 0))
				{
					GameController.Instance.Token2List[3].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token2List[3].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
				}
			}
		}
		// This is not an else-if, but at most one turn block matches, because each tests a
		// different turn value. The position values therefore still start at -1 here.
		if (GameController.Instance.i_TurnNo == 2)
		{
			for (int j = 0; j < GameController.Instance.Token3List.Count; j++)
			{
				// Same eligibility rule as for turn 1, read from Token3List.
				if (GameController.Instance.Token3List[j].transform.localScale.x > 0.38f && GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 <= GameController.Instance.Winning_Position)
				{
					if (j == 0)
					{
						position0 = GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenPositionValue;
					}
					if (j == 1)
					{
						position1 = GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenPositionValue;
					}
					if (j == 2)
					{
						position2 = GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenPositionValue;
					}
					if (j == 3)
					{
						position3 = GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenPositionValue;
					}
				}
			}
			if (position0 != -1 && position0 >= position1 && position0 >= position2 && position0 >= position3)
			{
				if (GameController.Instance.Token3List[0].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token3List[0].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player3_Record > 0))
				{
					GameController.Instance.Token3List[0].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token3List[0].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
				}
			}
			else if (position1 != -1 && position1 >= position0 && position1 >= position2 && position1 >= position3)
			{
				if (GameController.Instance.Token3List[1].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token3List[1].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player3_Record > 0))
				{
					GameController.Instance.Token3List[1].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token3List[1].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
				}
			}
			else if (position2 != -1 && position2 >= position0 && position2 >= position1 && position2 >= position3)
			{
				if (GameController.Instance.Token3List[2].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token3List[2].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player3_Record > 0))
				{
					GameController.Instance.Token3List[2].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
					GameController.Instance.Token3List[2].transform.GetComponent<TokenController>().MoveCoins();
					b_MovementDone = true;
				}
			}
			else if (position3 != -1 && position3 >= position0 && position3 >= position1 && position3 >= position2 && (GameController.Instance.Token3List[3].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token3List[3].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player3_Record > 0)))
			{
				// For index 3 the move test is part of the else-if condition. The result is the
				// same, because no branch follows it.
				GameController.Instance.Token3List[3].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
				GameController.Instance.Token3List[3].transform.GetComponent<TokenController>().MoveCoins();
				b_MovementDone = true;
			}
		}
		// Turns other than 3 end here, after their own block has run.
		if (GameController.Instance.i_TurnNo != 3)
		{
			return;
		}
		// Same eligibility rule, read from Token4List.
		for (int k = 0; k < GameController.Instance.Token4List.Count; k++)
		{
			if (GameController.Instance.Token4List[k].transform.localScale.x > 0.38f && GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 <= GameController.Instance.Winning_Position)
			{
				if (k == 0)
				{
					position0 = GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().TokenPositionValue;
				}
				if (k == 1)
				{
					position1 = GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().TokenPositionValue;
				}
				if (k == 2)
				{
					position2 = GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().TokenPositionValue;
				}
				if (k == 3)
				{
					position3 = GameController.Instance.Token4List[k].transform.GetComponent<TokenController>().TokenPositionValue;
				}
			}
		}
		// Same selection and move rule as above, using Token4List and Player4_Record.
		if (position0 != -1 && position0 >= position1 && position0 >= position2 && position0 >= position3)
		{
			if (GameController.Instance.Token4List[0].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token4List[0].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player4_Record > 0))
			{
				GameController.Instance.Token4List[0].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
				GameController.Instance.Token4List[0].transform.GetComponent<TokenController>().MoveCoins();
				b_MovementDone = true;
			}
		}
		else if (position1 != -1 && position1 >= position0 && position1 >= position2 && position1 >= position3)
		{
			if (GameController.Instance.Token4List[1].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token4List[1].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player4_Record > 0))
			{
				GameController.Instance.Token4List[1].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
				GameController.Instance.Token4List[1].transform.GetComponent<TokenController>().MoveCoins();
				b_MovementDone = true;
			}
		}
		else if (position2 != -1 && position2 >= position0 && position2 >= position1 && position2 >= position3)
		{
			if (GameController.Instance.Token4List[2].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token4List[2].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player4_Record > 0))
			{
				GameController.Instance.Token4List[2].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
				GameController.Instance.Token4List[2].transform.GetComponent<TokenController>().MoveCoins();
				b_MovementDone = true;
			}
		}
		else if (position3 != -1 && position3 >= position0 && position3 >= position1 && position3 >= position2 && (GameController.Instance.Token4List[3].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 < GameController.Instance.Winning_Position || (GameController.Instance.Token4List[3].transform.GetComponent<TokenController>().TokenPositionValue + GameController.i_DiceValue + 1 == GameController.Instance.Winning_Position && GameController.Instance.Player4_Record > 0)))
		{
			// Turn 3 index 3, with the move test folded into the else-if as for turn 2.
			GameController.Instance.Token4List[3].transform.GetComponent<TokenController>().i_TempDiceValueForMovement = GameController.i_DiceValue;
			GameController.Instance.Token4List[3].transform.GetComponent<TokenController>().MoveCoins();
			b_MovementDone = true;
		}
	}

	/// <summary>
	/// Copies each on-board token's parent CellController.CellUniqueID into TokenCellNo, which
	/// KillTokenAI later uses to find landing cells, then hands control to the next computer roll.
	/// Which lists are refreshed depends on the PLAYERS_SELECTED preference. With 4, Token1List to
	/// Token4List are refreshed; with 3, the first three lists; with 2, Token1List and Token3List.
	/// Any other value, including the 0 that GetInt returns for a missing key, refreshes none but
	/// still runs the turn step.
	/// </summary>
	public void CalculateTokenCellPosition()
	{
		if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 4)
		{
			for (int i = 0; i < 4; i++)
			{
				// Tokens at -1 are skipped and keep their previous TokenCellNo. Every other token
				// needs a parent with a CellController, or reading CellUniqueID throws. Indexes 0
				// to 3 are read, so each list needs four entries.
				if (GameController.Instance.Token1List[i].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token1List[i].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token1List[i].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
				if (GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token2List[i].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token2List[i].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
				if (GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token3List[i].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token3List[i].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
				if (GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token4List[i].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token4List[i].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
			}
		}
		// Three players leave Token4List untouched.
		if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 3)
		{
			for (int j = 0; j < 4; j++)
			{
				if (GameController.Instance.Token1List[j].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token1List[j].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token1List[j].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
				if (GameController.Instance.Token2List[j].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token2List[j].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token2List[j].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
				if (GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token3List[j].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token3List[j].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
			}
		}
		// Two players refresh Token1List and Token3List, not Token2List.
		if (PlayerPrefs.GetInt("PLAYERS_SELECTED") == 2)
		{
			for (int k = 0; k < 4; k++)
			{
				if (GameController.Instance.Token1List[k].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token1List[k].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token1List[k].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
				if (GameController.Instance.Token3List[k].transform.GetComponent<TokenController>().TokenPositionValue >= 0)
				{
					GameController.Instance.Token3List[k].transform.GetComponent<TokenController>().TokenCellNo = GameController.Instance.Token3List[k].transform.parent.transform.GetComponent<CellController>().CellUniqueID;
				}
			}
		}
		// Turn 0 stops here after the refresh. Only turns 1 to 3 lead to a scheduled roll or a
		// SkipWinner call.
		if (GameController.Instance.i_TurnNo != 0)
		{
			if ((GameController.Instance.i_TurnNo == 1 && !GameController.Instance.b_Player2Win) || (GameController.Instance.i_TurnNo == 2 && !GameController.Instance.b_Player3Win) || (GameController.Instance.i_TurnNo == 3 && !GameController.Instance.b_Player4Win))
			{
				// Invoke finds InvokeComputerRollDice by its name string, so renaming that method
				// breaks this call without a compile error. The roll starts after a one-second
				// delay.
				Invoke("InvokeComputerRollDice", 1f);
			}
			else
			{
				// The side to move has already won, so SkipWinner is called instead of scheduling
				// a roll.
				GameController.Instance.SkipWinner();
			}
		}
	}

	/// <summary>
	/// Parameterless wrapper on this component, so that Invoke can reach
	/// GameController.Instance.ComputerRollDice by name after the delay.
	/// </summary>
	private void InvokeComputerRollDice()
	{
		GameController.Instance.ComputerRollDice();
	}
}
