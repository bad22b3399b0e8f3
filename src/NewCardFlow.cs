/*
 * Coroutine action that draws a card from the main deck and flies it over 0.3 seconds to the
 * table's next free card place. The place is chosen by the current card count. The card is added
 * to the table's list only after it has landed, so the index stays fixed during the flight. Timing
 * uses real time since startup, so it ignores Time.timeScale.
 */
using System.Collections;
using UnityEngine;

public class NewCardFlow : PiratesNamespace.CoroutineAction
{
    private const float card_angle_width = 30;

    Deck deck;
    Table table;
    bool firstTurn;

    public NewCardFlow(bool firstTurn)
    {
        this.firstTurn = firstTurn;
        this.time = 0.3f;
        deck = GameManager.getInstance().MainDeck;
        table = GameManager.getInstance().MainTable;
    }

    public override IEnumerator getCoroutine()
    {
        Card c = deck.createCardOnTop(firstTurn);
        c.initCard();
        GameObject place = table.cardPlaces[table.cards.Count];

        c.transform.parent = place.transform.parent;
        Vector3 startPos = c.transform.position;
        Vector3 endPos = place.transform.position;
        Quaternion startRot = c.transform.rotation;
        Quaternion endRot = place.transform.rotation;

        float t0 = Time.realtimeSinceStartup;
        float s = 0f;
        while (s < time)
        {
            float t = Mathf.Clamp01(s / time);
            // Set the card position
            float posx = Mathf.Lerp(startPos.x, endPos.x, t);
            float posy = Mathf.Lerp(startPos.y, endPos.y, t);
            float posz = Mathf.Lerp(startPos.z, endPos.z, t);
            c.transform.position = new Vector3(posx, posy, posz);

            // Set the card rotation
            float rotx = Mathf.LerpAngle(startRot.eulerAngles.x, endRot.eulerAngles.x, t);
            float roty = Mathf.LerpAngle(startRot.eulerAngles.y, endRot.eulerAngles.y, t);
            float rotz = Mathf.LerpAngle(startRot.eulerAngles.z, endRot.eulerAngles.z, t);
            c.transform.rotation = Quaternion.Euler(rotx, roty, rotz);

            yield return 0;
            s = Time.realtimeSinceStartup - t0;
        }

        

        // The loop ends before t reaches 1, so the final pose is set exactly here.
        c.transform.position = endPos;
        c.transform.rotation = endRot;

        table.cards.Add(c);


        parentSequence.notifyEnded(this);
    }
}
