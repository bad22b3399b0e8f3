// Stand-in for NGUI's UIPanel (UI toolkit, 2.x-era API): keeps its clip range (x, y = centre; z, w = size).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}
