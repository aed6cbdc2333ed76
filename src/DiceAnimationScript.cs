/*
 * Forwards clicks on this object to GameController and, once an animation completes, hides
 * GameController's dice sprite and shows a demo sprite with the face for the rolled value;
 * DiceImageOn reverses that swap.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class DiceAnimationScript : MonoBehaviour
{
    public List<Sprite> diceImageList; //USED TO SHOW DICE IMAGES AFTER ANIMATION COMPLETE

    public bool b_Can_Position_Change;

    public SpriteRenderer Demo_Dice;


    public static DiceAnimationScript Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void OnMouseDown()
    {
        GameController.Instance.OnDiceClick();
    }

    public void OnAnimationComplete()
    {      
        // Alpha zero hides the GameController dice without disabling it, so DiceImageOn can show
        // it again.
        GameController.Instance.G_Dice.transform.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0);
        Demo_Dice.color=new Color(1,1,1,1);

        if(GameController.i_DiceValue==1)
        {
            Demo_Dice.sprite = diceImageList[0];
        }


        if (GameController.i_DiceValue == 2)
        {
            Demo_Dice.sprite = diceImageList[1];
        }


        if (GameController.i_DiceValue == 3)
        {
            Demo_Dice.sprite = diceImageList[2];
        }


        if (GameController.i_DiceValue == 4)
        {
            Demo_Dice.sprite = diceImageList[3];
        }


        // A value of 8 takes the fifth sprite; any value other than 1 to 4 or 8 leaves the
        // previous face in place.
        if (GameController.i_DiceValue == 8)
        {
            Demo_Dice.sprite = diceImageList[4];
        }

    }

    public void DiceImageOn()
    {
        GameController.Instance.G_Dice.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
       Demo_Dice.color = new Color(1, 1, 1, 0);
    }
}
