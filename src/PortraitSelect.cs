/*
 * Holds the character-screen choices for four players: the type and portrait picked per player
 * number, plus a working copy of the game's player list and shuffle positions. ChangePlayerType
 * cycles types, allowing at most one player set to none and keeping at least one human; choosing
 * none removes that player from the working list. ReorderStart copies the working list into
 * GameManager and rebuilds the Shuffle position lists from the snapshots taken in Awake. Awake
 * fills both dictionaries for keys 0 to 3 before any lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PortraitSelect : MonoBehaviour {

    static PortraitSelect s_Instance = null;

    public static PortraitSelect instance {
        get {
            if (s_Instance == null) {
                s_Instance = FindObjectOfType(typeof(PortraitSelect)) as PortraitSelect;
            }
            return s_Instance;
        }
    }

    public Dictionary<int, PlayerTypes> SelectedPlayerTypes = new Dictionary<int, PlayerTypes>();
    public Dictionary<int, string> SelectedPlayerPortrait = new Dictionary<int, string>();

    public List<string> PortraitNames = new List<string>();
    public List<string> TypeNames = new List<string>();

    public GameObject Shuffle;

    public List<Player> TmpPlayerList;
    List<Transform> TmpPos1;
    List<Transform> TmpPos2;

    Player removedPlayer;

    Shuffle shufScript;

    Transform tmpFirstPlace, tmpSecondPlace;
    Vector3 tmpFirstRot;
    Vector3 tmpSecondRot;

    /// <summary>
    /// Player number currently set to none; 32, or any value above 5, means no player is.
    /// </summary>
    int currentlyInactivePlayer = 32;

    public enum PlayerTypes { Human, CpuEasy, CpuHard, None };
    /// <summary>
    /// Counts players whose type index is 0, which the code treats as human throughout.
    /// </summary>
    int humanPlayers;

    void Start() {
    }

    /// <summary>
    /// Starts one past pName's index, or at 0 if pName is last or not found, then walks forward
    /// with wrap-around to the first portrait no player holds. The player's own current portrait
    /// counts as taken, so a click always changes it. Example: names a to f, pName "b", players
    /// hold b, c, a, d: "c" and "d" are taken, so "e" is chosen.
    /// </summary>
    public string ChangePortrait(int pNumber, string pName) {
        int current = 0;        

        foreach (string name in PortraitNames) {
            current++;
            if (pName.Equals(name))
                break;
        }

        if (current > PortraitNames.Count - 1)
            current = 0;

        while (!checkIfPortraitAvailable(current)) {
            current++;

            if (current > PortraitNames.Count - 1)
                current = 0;
        }

        string picName = PortraitNames[current];

        SelectedPlayerPortrait[pNumber] = picName;

        return picName;
    }

    /// <summary>
    /// Advances the type index with wrap-around and keeps humanPlayers in step. Example: clicking
    /// the only human (index 0) drops humanPlayers to 0 and moves the index to 1, then the final
    /// check forces it back to 0, so the last human can't be changed. With four type names, the
    /// None set in Awake goes 3, 4, then wraps to 0.
    /// </summary>
    public string ChangePlayerType(int pNumber) {
        int current = (int)SelectedPlayerTypes[pNumber];

        if (current == 0)
            humanPlayers--;

        current++;
                
        if (current > TypeNames.Count - 1)
            current = 0;

        if(current == 0)
            humanPlayers++;

        // The new type may be none only when no other player is inactive, or this player is the
        // inactive one. Its portrait button is then disabled and its Player is taken out of the
        // working list by index. The list still holds all four in id order at that point, because
        // at most one is ever removed.
        if (currentlyInactivePlayer > 5 || currentlyInactivePlayer == pNumber) {
            if (TypeNames[current].Equals("none")) {                
                currentlyInactivePlayer = pNumber;

                foreach (UIButton b in GetComponentsInChildren<UIButton>()) {
                    if (b.transform.parent.name.Equals(pNumber.ToString()) && b.name.Equals("portrait")) {
                        b.isEnabled = false;
                    }
                }

                removedPlayer = TmpPlayerList[pNumber];
                                
                TmpPlayerList.Remove(removedPlayer);

            }else {
                // Any other type clears the inactive marker and re-enables the portrait; the
                // removed Player is put back, re-sorted by id, only if the list is short.
                currentlyInactivePlayer = 32;

                foreach (UIButton b in GetComponentsInChildren<UIButton>()) {
                    if (b.transform.parent.name.Equals(pNumber.ToString()) && b.name.Equals("portrait")) {
                        b.isEnabled = true;
                    }
                }
                
                if (TmpPlayerList.Count != 4) {
                    TmpPlayerList.Add(removedPlayer);
                    TmpPlayerList.Sort(delegate(Player x, Player y) {
                        return x.id.CompareTo(y.id);
                    });
                }
            }
        } else if(TypeNames[current].Equals("none")) {
            current = 0;
            humanPlayers++;
        }   

        if(humanPlayers < 1) {
            current = 0;
            humanPlayers++;
        }
        
        SelectedPlayerTypes[pNumber] = (PlayerTypes)current;

        return TypeNames[current];
    }

    /// <summary>
    /// Replaces GameManager's players with the working list, deactivating the old set first and
    /// activating the new one. The shuffle positions are restored from the Awake snapshots. With
    /// three players, the slot at the removed player's id is dropped from both lists, which are
    /// then re-sorted by name.
    /// </summary>
    public void ReorderStart() {
        foreach(Player p in GameManager.instance.Players) {
            p.gameObject.SetActive(false);
        }

        GameManager.instance.Players.Clear();

        foreach (Player player in TmpPlayerList) {
            GameManager.instance.Players.Add(player);
        }


        foreach (Player p in GameManager.instance.Players) {
            p.gameObject.SetActive(true);
        }

        GameManager.instance.playingPlayers = GameManager.instance.Players.Count;

        shufScript.firstPos.Clear();
        shufScript.secondPos.Clear();

        foreach (Transform t in TmpPos1) {
            shufScript.firstPos.Add(t);
        }

        foreach (Transform t in TmpPos2) {
            shufScript.secondPos.Add(t);
        }


        if(GameManager.instance.playingPlayers == 3) {
            tmpFirstPlace = shufScript.firstPos[removedPlayer.id];
            shufScript.firstPos.Remove(tmpFirstPlace);
            shufScript.firstPos.Sort(delegate(Transform x, Transform y) {
                return x.name.CompareTo(y.name);
            });

            tmpSecondPlace = shufScript.secondPos[removedPlayer.id];
            shufScript.secondPos.Remove(tmpSecondPlace);
            shufScript.secondPos.Sort(delegate(Transform x, Transform y) {
                return x.name.CompareTo(y.name);
            });                                                

        } else {

        }
    }

    /// <summary>
    /// Checks all four players' portraits, including the asking player's own.
    /// </summary>
    bool checkIfPortraitAvailable(int current) {
        for (int i = 0; i < 4; i++)
        {
            if (SelectedPlayerPortrait[i] == PortraitNames[current])
                return false;
        }

            return true;
    }

    /// <summary>
    /// Seeds each of the four players with type None and portrait PortraitNames[i], so
    /// PortraitNames needs at least four entries. It sorts the shuffle positions by name and
    /// snapshots them along with the game's players, so ReorderStart can rebuild from an unmodified
    /// copy.
    /// </summary>
    void Awake() {
        shufScript = Shuffle.GetComponent<Shuffle>();
        for (int i = 0; i < 4; i++)
        {
            SelectedPlayerTypes.Add(i, PlayerTypes.None);
            SelectedPlayerPortrait.Add(i, PortraitNames[i]);
        }

        shufScript.firstPos.Sort(delegate(Transform x, Transform y) {
            return x.name.CompareTo(y.name);
        });

        shufScript.secondPos.Sort(delegate(Transform x, Transform y) {
            return x.name.CompareTo(y.name);
        });

        TmpPlayerList = new List<Player>();

        foreach (Player p in GameManager.instance.Players) {
            TmpPlayerList.Add(p);
        }

        TmpPos1 = new List<Transform>();
        TmpPos2 = new List<Transform>();

        foreach (Transform p in shufScript.firstPos) {
            TmpPos1.Add(p);
        }

        foreach (Transform p in shufScript.secondPos) {
            TmpPos2.Add(p);
        }

        
    }
}
