using UnityEngine;

// A player's board: keeps the player's points and money and shows them on its labels.
public class Controller : MonoBehaviour
{
    public UILabel PointsLabel;
    public UILabel MoneyLabel;
    public GameObject MoneyPivot;
    public GameObject PlayerPanel;
    public UISprite aiCoin;

    private int points;
    private int money;

    public int Points
    {
        get { return points; }
        set
        {
            points = value;
            if (PointsLabel != null)
                PointsLabel.text = value.ToString();
        }
    }

    public int Money
    {
        get { return money; }
        set
        {
            money = value;
            if (MoneyLabel != null)
                MoneyLabel.text = value.ToString();
        }
    }
}
