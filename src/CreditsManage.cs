/*
 * Keeps a credits list ordered by naming each child number.type, with the number 1000 plus its
 * position. AddLabel and RefreshLabels gather all descendant transforms, sort them by that prefix
 * through sortLabels and rewrite prefixes with RenameLabel; AddLabel also creates a text or sprite
 * entry and inserts it at the requested position before renumbering again. An attached UIGrid, if
 * present, then repositions its children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class CreditsManage : MonoBehaviour
{
    /// <summary>
    /// Orders transforms by the integer before the first dot in their name, e.g. 1002.NORMAL(Crew)
    /// sorts before 1010.SPRITE.
    /// </summary>
    class sortLabels : IComparer<Transform>
    {
        public int Compare(Transform a, Transform b)
        {
            return GetNumber(a.name).CompareTo(GetNumber(b.name));
        }
        /// <summary>
        /// Reads characters up to the first dot and converts them; a name without a dot counts as
        /// 0.
        /// </summary>
        int GetNumber(string item)
        {
            String number = string.Empty;
            for (int i = 0; i < item.Length; i++)
            {
                if (item[i] == '.')
                    return Convert.ToInt32(number);
                number += item[i];
            }
            return 0;
        }
    }

    public LabelType type;
    public enum LabelType
    {
        EMPTY,
        SEMIBOLD,
        NORMAL,
        SPRITE
    }
    public UIFont normalFont, semiboldFont;
    public int InsertIndex;
    public String additionalText = String.Empty;

    public void AddLabel(int index, LabelType lType, string additionalInfo = "")
    {
        List<Transform> children = new List<Transform>();
        // GetComponentsInChildren includes this object's own transform and nested descendants, so
        // the root is filtered out here.
        foreach (Transform child in this.GetComponentsInChildren<Transform>())
        {
            if (child != transform)
                children.Add(child);
        }
        children.Sort(new sortLabels());

        for (int i = 0; i < children.Count; i++)
            RenameLabel(children[i], i);

        GameObject newLabel = new GameObject();
        newLabel.transform.parent = this.gameObject.transform;
        newLabel.layer = newLabel.transform.parent.gameObject.layer;
        // Named with the target position so it already carries a prefix, e.g. index 2 with SPRITE
        // gives 1002.SPRITE.
        newLabel.name = ((index + 1000)).ToString() + "." + lType.ToString();
        switch (lType)
        {
            case LabelType.EMPTY:
                {
                    UILabel t = newLabel.AddComponent<UILabel>();
                    t.font = normalFont;
                    t.MarkAsChanged();
                    t.MakePixelPerfect();

                }
                break;
            case LabelType.NORMAL:
                {
                    UILabel t = newLabel.AddComponent<UILabel>();
                    t.font = normalFont;
                    t.name += "(" + additionalInfo + ")";
                    t.text = additionalInfo;
                    t.MarkAsChanged();
                    t.MakePixelPerfect();
                }
                break;
            case LabelType.SEMIBOLD:
                {
                    UILabel t = newLabel.AddComponent<UILabel>();
                    t.font = semiboldFont;
                    t.name += "(" + additionalInfo + ")";
                    t.text = additionalInfo; ;
                    t.MarkAsChanged();
                    t.MakePixelPerfect();
                }
                break;
            case LabelType.SPRITE:
                {
                    UISprite t = newLabel.AddComponent<UISprite>();
                    t.name += "(" + additionalInfo + ")";
                }
                break;
            default:
                break;
        }


        // An out-of-range index, including a negative one, appends the entry at the end instead.
        if (index < children.Count && index >= 0)
            children.Insert(index, newLabel.transform);
        else
            children.Add(newLabel.transform);


        // This pass shifts later entries up by one: inserting at 1 among 1000, 1001, 1002 turns
        // the old 1001 into 1002.
        for (int i = 0; i < children.Count; i++)
            RenameLabel(children[i], i);
        if (GetComponent<UIGrid>())
            GetComponent<UIGrid>().Reposition();

    }

    public void RemoveLabel(int index)
    {

    }

    public void RefreshLabels()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in this.GetComponentsInChildren<Transform>())
        {
            if (child != transform)
                children.Add(child);
        }
        children.Sort(new sortLabels());

        for (int i = 0; i < children.Count; i++)
            RenameLabel(children[i], i);

        if (GetComponent<UIGrid>())
            GetComponent<UIGrid>().Reposition();
    }

    public void RenameLabel(Transform labelTransform, int index)
    {
        // The 1000 offset keeps prefixes four digits wide for up to 9000 entries.
        index += 1000;
        String labelName = labelTransform.name;
        // Keeps the text after the first dot; a dotless name such as Title becomes 1003.Title, and
        // an empty name stays unchanged.
        for (int i = 0; i < labelName.Length; i++)
        {
            if (labelName[i] == '.')
            {
                labelTransform.name = index.ToString() + "." + labelName.Substring(i + 1);
                return;
            }
            labelTransform.name = index.ToString() + "." + labelName;
        }

    }

}
