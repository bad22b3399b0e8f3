// Stand-in for NGUI's UIAtlas (UI toolkit, 2.x-era API): any name is a blank sprite of that name.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public class Sprite
    {
        public string name;
    }

    public Sprite GetSprite(string name)
    {
        return new Sprite { name = name };
    }
}
