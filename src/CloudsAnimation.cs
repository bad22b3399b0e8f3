using UnityEngine;

public class CloudsAnimation : MonoBehaviour {

    public Vector3 afterResetPosition; //to make the increment smooth coming back
    private bool turnOn = false; //used to make gap between moves, so not all moves will be one after another
    private TweenPosition posTweener;
    private int counter = 0; //again to make gap between moves

    public void ResetCloud()
    {
        if (!posTweener)
        {
            posTweener = GetComponent<TweenPosition>();
        }
        posTweener.style = UITweener.Style.Loop;
        posTweener.from = afterResetPosition;
        turnOn = true;
    }

    void Update()
    {
        if (turnOn)
        {
            counter++;
            if (counter >= 10) //gap between moves
            {
                posTweener.enabled = true;
                turnOn = false;
                counter = 0;
                enabled = false;
            }
        }
    }
}
