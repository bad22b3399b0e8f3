/*
 * Tracks which how-to-play page is shown and drives the pager. Changes from the arrows
 * (ChangeOnePage), the dots (SetActivePage) or a page name (UpdateIndexes) update activePageIndex,
 * the highlighted dot and the arrow buttons. Pages are moved by adding momentum to the draggable
 * panel, not by setting its position. After each accepted click, LastTimeClicked blocks new clicks
 * for TimeToNextClick seconds. Other scripts reach this class through the lazily found static
 * instance.
 */
using System;
using UnityEngine;

public class HowToPlayManage : MonoBehaviour
{
    private static HowToPlayManage Instance;

    public GameObject[] Pages;
    public GameObject ArrowLeft;
    public GameObject ArrowRight;
    public GameObject Slider;
    public GameObject Grid;
    private int activePageIndex;
    public float MomentumValue = 0.34f;
    public float TimeToNextClick = 0.75f;
    public float LastTimeClicked;
    public static HowToPlayManage getInstance()
    {
        return instance;
    }

    // Use this for initialization
    void Start()
    {
        ManageArrows();
    }

    /// <summary>
    /// Reopening the tutorial on any page but the first snaps the panel back and resets the index,
    /// arrows and dot to page 0.
    /// </summary>
    void OnEnable()
    {
        //Go to first page
        if (activePageIndex != 0)
        {
            Slider.GetComponent<UIDraggablePanel>().ResetPosition();
            activePageIndex = 0;
            ManageArrows();
            SetActiveButton(activePageIndex);

        }
    }

    void OnDisable()
    {
    }
    public static HowToPlayManage instance
    {
        get
        {
            // Looks the object up in the scene on first use; it stays null if none exists.
            if (Instance == null)
                Instance = FindObjectOfType(typeof(HowToPlayManage)) as HowToPlayManage;

            return Instance;
        }
    }

    public void SetActivePage(int index)
    {
        if (LastTimeClicked < Time.realtimeSinceStartup)
        {

            // C# % keeps the sign: with 4 pages, 5 becomes 1 but -1 stays -1. ManageArrows
            // disables the arrow at each end, which keeps arrow steps inside the range.
            index %= Pages.Length;
            float step = (float)index / Pages.Length;
            float cellWidth = Grid.GetComponent<UIGrid>().cellWidth;
            // Momentum is proportional to the page distance and opposite in sign; going from page
            // 0 to 2 with MomentumValue 0.34 adds -0.68 on x.
            Vector3 momentum = Slider.GetComponent<UIDraggablePanel>().currentMomentum + new Vector3(MomentumValue * -(index - activePageIndex), 0, 0);
            Slider.GetComponent<UIDraggablePanel>().currentMomentum = momentum;
            activePageIndex = index;
            SetActiveButton(activePageIndex);
            // Sets the cooldown for the next accepted click, which HowToPlayButton.SetButtonImage
            // also checks.
            LastTimeClicked = Time.realtimeSinceStartup + TimeToNextClick;
            ManageArrows();
            SoundsManager.Instance.PlaySound(SoundsManager.SoundName.HOW_TO_PLAY, 1);
        }
    }

    private void ManageArrows()
    {
        Debug.Log("ACTIVE: " + activePageIndex);
        if (activePageIndex == 0)
        {
            ArrowLeft.GetComponent<UIButton>().isEnabled = false;
            ArrowRight.GetComponent<UIButton>().isEnabled = true;
        }
        else if (activePageIndex == Pages.Length - 1)
        {
            ArrowRight.GetComponent<UIButton>().isEnabled = false;
            ArrowLeft.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            ArrowLeft.GetComponent<UIButton>().isEnabled = true;
            ArrowRight.GetComponent<UIButton>().isEnabled = true;
        }
    }

    private void SetActiveButton(int index)
    {
        // Highlights the first button whose buttonNum matches; with no match nothing changes.
        foreach (HowToPlayButton btn in GetComponentsInChildren<HowToPlayButton>())
        {
            if (btn.buttonNum == index)
            {
                btn.SetButtonImage();
                return;
            }
        }
    }

    public void UpdateIndexes(string PageName)
    {
        // Page names must end in the 1-based page digit. Convert.ToInt32 on a char gives its
        // character code, and 49 is '1', so a name ending in '3' gives index 2.
        char c = PageName[PageName.Length - 1];
        activePageIndex = Convert.ToInt32(c) - 49;
        SetActiveButton(activePageIndex);
        ManageArrows();
    }

    public void ChangeOnePage(int direction)
    {
        // Only steps of exactly one page are accepted; other values are ignored.
        if (Mathf.Abs(direction) == 1)
        {
            int indexIntended = activePageIndex + direction;
            SetActivePage(indexIntended);
        }
        
    }

}
