/*
 * Plays the end-of-game summary. AnimateEndGame clears the counters and fills one row per player
 * with a portrait and zeroed labels. It then waits and plays the camera's CameraEnd clip, and
 * after another wait starts counting each player's money and points up from zero. These stages run
 * in order because each is awaited with yield return StartCoroutine. The per-label counters
 * started by FillContent are not awaited, so they keep running after AnimateEndGame returns. The
 * slot lists are indexed by player position and need one entry per player, plus a fourth coin
 * entry when there are three players.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EndScreen : MonoBehaviour {

    public List<GameObject> PortraitToFill;
    public List<GameObject> CoinsToFill;
    public List<GameObject> PointsToFill;
    public GameObject Particles;
    public float TimeBeforeCameraAnimStarts = 1f;
    public float TimeBeforePointsCountStarts = 3f;
    public float NextPointAddDelay = 0.1f;
    public float CountTime = 1f;

	 
    public IEnumerator AnimateEndGame (List<Player> Players, Camera camera)
    {
        // Wallets of GameManager's players are refreshed with 0, not those of the Players
        // argument.
        foreach (Player p in GameManager.instance.Players) {
            p.Wallet.refresh (0);
        }
        ClearMe();
        yield return StartCoroutine(FillPortraits(0, Players));
        yield return StartCoroutine(AnimateCamera(TimeBeforeCameraAnimStarts, camera));
        yield return StartCoroutine(FillContent(TimeBeforePointsCountStarts, Players));
    }

    private void ClearMe()
    {
        foreach(GameObject coins in CoinsToFill){
            coins.SetActive(false);
        }
        foreach (GameObject points in PointsToFill)
        {
            points.SetActive(false);
        }
    }
    private IEnumerator AnimateCamera(float delay, Camera camera)
    {
        yield return new WaitForSeconds(delay);
        camera.animation.clip = camera.animation.GetClip("CameraEnd");
        camera.animation.Play();
        // Once the clip is playing, the camera gets an ApplyForceOnClick with fixed axis, drag,
        // direction and force settings.
        ApplyForceOnClick click = camera.gameObject.AddComponent<ApplyForceOnClick>();
        click.isSwitchedAxis = true;
        click.dragForce = 10f;
        click.direction = new Vector3(1f, 0.5f, 0f);
        click.force = 1000f;
    }

    private IEnumerator FillPortraits(float delay, List<Player> Players)
    {
        yield return new WaitForSeconds(delay);
        int current = 0;
        foreach (Player p in Players)
        {
            CoinsToFill[current].transform.parent.gameObject.SetActive(true);
            UISprite spr = PortraitToFill[current].GetComponent<UISprite>();
            spr.spriteName = p.Portrait.GetComponent<UISprite>().spriteName;
            CoinsToFill[current].GetComponent<UILabel>().text = "0";
            PointsToFill[current].GetComponent<UILabel>().text = "0";
            current++;
        }
        // With exactly three players, the fourth row (reached through its coin label's parent) is
        // hidden.
        if (current.Equals(3)) { 
            CoinsToFill[3].transform.parent.gameObject.SetActive(false);
        }
    }
    private IEnumerator FillContent(float delay, List<Player> Players)
    {
        yield return new WaitForSeconds(delay);
        int current = 0;
        foreach (Player p in Players)
        {
            // Starts are staggered: player i's coins begin after 0.25·i s and points after 0.5·i
            // s, so the third player (i = 2) starts at 0.5 s and 1 s.
            StartCoroutine(AddPoints(CoinsToFill[current], p.Money, 0.25f*current, CountTime));
            StartCoroutine(AddPoints(PointsToFill[current], p.Points, 0.5f*current, CountTime));
            current++;
        }
        if (current.Equals(3))
        {
            CoinsToFill[3].transform.parent.gameObject.SetActive(false);
        }
    }

    private IEnumerator AddPoints(GameObject target, float total, float delay, float countTime)
    {
        yield return new WaitForSeconds(delay);

		GameObject particle = Instantiate(Particles, target.transform.position, target.transform.rotation) as GameObject;
		// The particle copy is destroyed after 5 seconds.
		Destroy(particle, 5);
        target.SetActive(true);
        SoundsManager.Instance.PlaySound(SoundsManager.SoundName.MAIN_MENU_PIRATE_SHOOT, 1);

        float current = 0f;
        while (current < total)
        {
            // Each frame adds the share of total given by deltaTime/countTime, so counting takes
            // about countTime seconds. For example, total 200, countTime 1 and 0.02 s frames add 4
            // per frame over 50 frames. A total of zero or less skips the loop and the label stays
            // at 0.
            current += Time.deltaTime / countTime * total;
            if (current >= total) { 
                current = total;
            }
            target.GetComponent<UILabel>().text = Mathf.RoundToInt(current).ToString();

            yield return null;
        }
    }
}
