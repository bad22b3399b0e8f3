/*
 * Lets a player cycle portraits: each click asks PortraitSelect for the next free portrait after
 * the one shown and displays it.
 */
using UnityEngine;

public class PlayerPortrait : MonoBehaviour {
    public int PlayerNumber;

    UISprite sprite;

    void Start() {
        // The parent object's name must be the player's number, since Convert.ToInt32 throws on
        // any other text. Start also calls Change once, so the sprite moves to a free portrait.
        PlayerNumber = System.Convert.ToInt32(transform.parent.name);
        sprite = GetComponentInChildren<UISprite>();
        Change();
    }

    void OnClick() {
        Change();
    }

    void Change() {
        string nextSprite = PortraitSelect.instance.ChangePortrait(PlayerNumber, sprite.spriteName);
        sprite.spriteName = nextSprite;
    }
}
