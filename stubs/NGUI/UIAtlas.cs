// Stand-in for NGUI's UIAtlas (UI toolkit, 2.x-era API): a named sprite list; an unknown name is added as a blank sprite.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    [System.Serializable]
    public class Sprite
    {
        public string name;
    }

    public List<Sprite> spriteList = new List<Sprite>();

    public Sprite GetSprite(string name)
    {
        Sprite s = spriteList.Find(x => x.name == name);
        if (s == null) spriteList.Add(s = new Sprite { name = name });
        return s;
    }
}
