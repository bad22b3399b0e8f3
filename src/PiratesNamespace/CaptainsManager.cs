/*
 * Tracks which player owns the captain of each card color and builds the action sequences that
 * award, charge for, pass and remove captains. processNewShipObtainedSeq is the entry point when a
 * player gains a ship: with no captain for that color it may grant one, otherwise the newcomer
 * pays the owner and ownership is re-checked through processCaptainPasses. Most changes and
 * amounts are computed inside SimpleAction lambdas, so they read counts and owners when the
 * sequence runs, not when it is built.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PiratesNamespace {
public class CaptainsManager
{
    /// <summary>
    /// Holds at most one owner per color; a present key means that color's captain is on the board.
    /// </summary>
    private Dictionary<CardColor, Player> captainsOwners;

    public CaptainsManager()
    {
        captainsOwners = new Dictionary<CardColor, Player>();
    }

    public ActionSequence processNewShipObtainedSeq(Ship s, Player p, bool fromBoarding, Player prevOwner)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();
            
        if (!captainsOwners.ContainsKey(s.color))
        {

            // A captain is granted only with at least two ships of the color and a strict lead:
            // with 2 ships against another player's 2, the captain stays in the center.
            if (p.countShipsInColor(s.color) >= 2)
            {
                bool captainStays = false;
                foreach (Player other in GameManager.instance.Players)
                {
                    if ((p != other) && (other.countShipsInColor(s.color) >= p.countShipsInColor(s.color)))
                    {
                        //The captain stays in the center of the board.
                        captainStays = true;
                        break;
                    }
                }

                if (!captainStays)
                {
                    seq.Add(this.giveNewCaptainSeq(p, s.color));
                    
                }
            }

        }
        else if (!(p).Equals(captainsOwners[s.color]) && captainsOwners.ContainsKey(s.color) && !((captainsOwners[s.color]).Equals(p)))
        {
            // Boarding a ship away from the current owner that leaves the new holder strictly
            // ahead adds a bonus of 1 to the payment.
            if (fromBoarding && prevOwner == captainsOwners[s.color] && p.countShipsInColor(s.color) > captainsOwners[s.color].countShipsInColor(s.color)) {
                seq.Add(this.processCaptainPaySeq(p, captainsOwners[s.color],captainsOwners[s.color].getCaptain(s.color), 1));
            } else {
                seq.Add(this.processCaptainPaySeq(p, captainsOwners[s.color],captainsOwners[s.color].getCaptain(s.color)));
            }
            
            // Ownership is re-evaluated after the payment, using ship counts read when that step
            // runs.
            seq.Add(this.processCaptainPasses(captainsOwners[s.color].getCaptain(s.color)));
        }

        return seq;
    }

	public ActionSequence processCaptainPasses(Captain c)
    {

		ActionSequence seq = GameManager.getInstance ().Builder.buildActionSequence ();

		SimpleAction sa = new SimpleAction ();

		sa.action += () => {

			int shipsHeld = captainsOwners [c.color].countShipsInColor (c.color);

			bool scndPlayerExists = false;
			foreach (Player p in GameManager.instance.Players) {
				// Looks for any player strictly ahead of the current owner; a tie with the owner
				// leaves the captain where it is.
				if (p.countShipsInColor (c.color) > shipsHeld) {
					scndPlayerExists = true;
					break;
				}
			}

			if (scndPlayerExists) {
				int ships = 0;
				int equalities = 0;
				Player highest = null;
				// Finds the highest count and how many players share it: counts 3, 3, 1 give
				// equalities 2 and the captain is destroyed, while 3, 2, 1 pass it to the player
				// with 3.
				foreach (Player p in GameManager.instance.Players) {
					if (p.countShipsInColor (c.color) > ships) {
						ships = p.countShipsInColor (c.color);
						highest = p;
						equalities = 1;
					}
					//Watch out if equalities>=2, the captain will loose...
					else if (p.countShipsInColor (c.color) == ships) {
						equalities++;
					}
				}

				if (equalities == 1) {
					seq.AddAsNext(this.passCaptainSeq(captainsOwners [c.color], highest, c));
				} else if (equalities > 1) {
					seq.AddAsNext(destroyCaptainSeq(c));
				}
			} else if (!scndPlayerExists && shipsHeld < 2) {
				seq.AddAsNext(destroyCaptainSeq(c));
			}
		};

		seq.Add (sa);

		return seq;
	}


    ActionSequence giveNewCaptainSeq(Player p, CardColor c)
    {
        // The captain object is created when the sequence is built, but recorded in captainsOwners
        // only when the add action runs.
        Captain capt = GameManager.getInstance().Builder.buildCaptain(c);
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

		SimpleAction add = new SimpleAction();
		add.action += () =>{
            GameManager.getInstance().debug("New captain[" + c + "] given to player " + p.id);
			// Dictionary.Add throws if the color already has an owner, so this sequence must only
			// run for a color without a captain.
			captainsOwners.Add (c, p);
            capt.transform.parent = GameManager.getInstance().Center.transform;
            capt.transform.localPosition = new Vector3(0, 0, -0.1f);
            capt.transform.localRotation = Quaternion.Euler(Vector3.zero);
            capt.transform.Rotate(90, 0, 0);
            capt.transform.localScale *= (float)1/2;
		};

		seq.Add (add);

		SimpleAction center = new SimpleAction ();
		center.action += () => {
			ITweenAction swap = new ITweenAction();
			swap.action+= () =>
			{
				CenterSwapAnimation anim = GameObject.Find ("SwapLogic").GetComponent<CenterSwapAnimation> ();
				anim.parentSequence = seq;
				anim.StartCoroutine (anim.Swap(capt.gameObject, true));
			};
			seq.AddAsNext(swap);
		};

		seq.Add (center);

		SimpleAction cleaner = new SimpleAction ();
		cleaner.action += () => {
			GameManager.getInstance().Center.Current =null;
		};

		seq.Add (cleaner);

		seq.Add (p.giveCaptainSequence (capt));
        return seq;
    }


    ActionSequence destroyCaptainSeq(Captain capt)
    {
		ActionSequence seq = GameManager.getInstance ().Builder.buildActionSequence ();
		// capt.owner is read when this sequence is built; the map entry and GameObject are removed
		// only in the last step, after the animation and the owner's loss sequence.
		seq.Add (new Destruction (
			capt,
			true,
			iTween.EaseType.spring,
			iTween.EaseType.easeInQuad,1));

		seq.Add (capt.owner.looseCaptainSequence(capt));

		SimpleAction remove = new SimpleAction ();
		remove.action += () => {
			this.captainsOwners.Remove (capt.color);
			GameObject.Destroy (capt.gameObject);
		};

		seq.Add (remove);
        return seq;
    }

	ActionSequence passCaptainSeq(Player giver, Player taker, Captain c)
    {
		ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

		SimpleAction change = new SimpleAction ();
		change.action += () => {
			GameManager.getInstance().debug("Captain["+c.color +"] given by player "+giver.id+" to player "+taker.id);
			// Ownership moves first, then any BlackBeard status is dropped and its child
			// BlackBeard object destroyed, so a passed captain no longer doubles payments.
			captainsOwners[c.color] = taker;
			if (c.isBlackBeard) {
				c.isBlackBeard= false;
				seq.AddAsNext(new Destruction (
						c.GetComponentInChildren<BlackBeard>(),
						false,
						iTween.EaseType.spring,
						iTween.EaseType.easeInQuad,1));
			}
		};

		seq.Add (change);
		
		seq.Add (taker.giveCaptainSequence (c));
		
        return seq;
    }

    ActionSequence processCaptainPaySeq(Player giver, Player taker, Captain captain, int bonus = 0)
    {
        ActionSequence seq = GameManager.getInstance().Builder.buildActionSequence();

		SimpleAction compute = new SimpleAction ();
		compute.action += () => {
			// Example: the taker holds 3 ships of the color, the boarding bonus is 1 and the
			// captain is BlackBeard, giving (3 + 1) * 2 = 8.
			int amount =taker.countShipsInColor(captain.color)+bonus;
			//if havier capt *2
			if(captain.isBlackBeard){
				amount *=2;
			}
			GameManager.getInstance().debug("Captain["+captain.color+"] makes player "+giver.id+" give player "+taker.id+" "+amount+"$");

			ActionSequence anim = GameManager.getInstance().Builder.buildActionSequence ();

			//will move the captain from his position to the relative position of the payed player
			GameObject payingPlace = new GameObject ();
			// Two empty GameObjects act as flight targets: the taker's paying place turned 90
			// degrees on X, and the captain's starting pose so it can fly back.
			GameObject captainPlace = new GameObject ();

			SimpleAction prepare = new SimpleAction ();
			prepare.action += () => {
				payingPlace.transform.position = GameManager.getInstance ().MainTable.payingPlaces[taker.id].transform.position;
				payingPlace.transform.rotation = GameManager.getInstance ().MainTable.payingPlaces[taker.id].transform.rotation;
				payingPlace.transform.Rotate (90, 0, 0);
				
				captainPlace.transform.position = captain.transform.position;
				captainPlace.transform.rotation = captain.transform.rotation;

				// Preview stays off while the captain moves and the payment plays, and the final
				// step turns it back on.
				captain.GetComponent<CaptainInteractions>().canPreview = false;
			};
			anim.Add (prepare);

			anim.Add (new ObjectFlow (captain.gameObject, payingPlace, iTween.EaseType.easeInOutExpo, 0.5f, 0f));
			anim.Add (giver.payPlayerSequence (amount, taker));
			anim.Add (new ObjectFlow (captain.gameObject, captainPlace, iTween.EaseType.easeInOutExpo, 0.5f, 0f));
			SimpleAction enablePreview = new SimpleAction();
			enablePreview.action += () => {
				captain.GetComponent<CaptainInteractions>().canPreview = true;
			};
			anim.Add(enablePreview);
			seq.AddAsNext(anim);
		};

		seq.Add (compute);

        return seq;
    }

}
}
