/*
 * Page dot for the how-to-play pager. Clicking asks HowToPlayManage to show page buttonNum, and
 * the sprite switches between the active and inactive dot images.
 */
using UnityEngine;

public class HowToPlayButton : MonoBehaviour
{
    public int buttonNum;
    public UISprite sprite;

    public void SetButtonImage()
    {
        // Acts only once the manager's click cooldown has passed. All sibling buttons under the
        // same parent, this one included, are set inactive, and then this one is set active; the
        // loop is gated on this button's own sprite.
        if (HowToPlayManage.instance.LastTimeClicked < Time.realtimeSinceStartup) { 
            HowToPlayButton[] buttons = transform.parent.GetComponentsInChildren<HowToPlayButton>();
            foreach (HowToPlayButton btn in buttons)
            {
                if (sprite){
                    btn.sprite.spriteName = "pag_inactiv";
                    btn.sprite.MarkAsChanged();
                }
            }
            sprite.spriteName = "pag_activ";
            sprite.MarkAsChanged();
        }
    }

    void OnClick()
    {
        
        // SetActivePage highlights the matching button itself and then pushes LastTimeClicked
        // ahead. The SetButtonImage call after it therefore normally finds the cooldown running
        // and does nothing.
        HowToPlayManage.instance.SetActivePage(buttonNum);
        SetButtonImage();
    }

    private void OnDisable() {
        if (buttonNum == 0) {
            sprite.spriteName = "pag_activ";
        } else{
            sprite.spriteName = "pag_inactiv";
        }
        sprite.MarkAsChanged();
    }
    /// <summary>
    /// Enabling or disabling resets the dots so button 0 shows active, matching the manager's reset
    /// to page 0 in its OnEnable.
    /// </summary>
    private void OnEnable() {
        if (buttonNum == 0) {
            sprite.spriteName = "pag_activ";
        } else{
            sprite.spriteName = "pag_inactiv";
        }
        sprite.MarkAsChanged();
    }

}
