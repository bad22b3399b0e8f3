/*
 * Shows a debug label with the build time, a commit number set in the inspector and an estimate of
 * texture memory. The estimate is computed once in Start from the Texture2D objects that
 * Resources.FindObjectsOfTypeAll returns at that moment, so textures loaded later are not counted.
 */
using UnityEngine;

public class GameVersion : MonoBehaviour
{
    private string releaseDate;
    public int buildCommit = 0;
    private long totalSize = 0;

    void Start()
    {
        releaseDate = BuildtimeInfo.DateTimeString();
        calcResources();
    }

    void OnGUI()
    {
        // Bytes become megabytes rounded to one decimal: 4194304 bytes gives 4 · 10 = 40, rounded,
        // then / 10 = 4.0 MB.
        GUI.Label(new Rect(250, 10, 650, 20), "Build time: " + releaseDate + "     Commit num: " + buildCommit + " VRAM " + (Mathf.Round(this.totalSize / 1024.0f / 1024.0f * 10.0f) / 10.0f) + " MB");
    }

    private void calcResources()
    {
        this.totalSize = 0;
        foreach (Texture2D texture in Resources.FindObjectsOfTypeAll(typeof(Texture2D)))
        {
            // Bytes per pixel by format, with compressed formats as fractions, such as 0.5 for 4
            // bits per pixel. Unlisted formats stay at 0 and add nothing, and they log a warning
            // if the texture has a name.
            float bpp_byte = 0;
            switch (texture.format)
            {
                case TextureFormat.ARGB32: bpp_byte = 4f; break;
                case TextureFormat.RGB24: bpp_byte = 3f; break;
                case TextureFormat.RGBA32: bpp_byte = 4f; break;
                case TextureFormat.RGB565: bpp_byte = 2f; break;
                case TextureFormat.RGBA4444: bpp_byte = 2f; break;
                case TextureFormat.Alpha8: bpp_byte = 1f; break;
                case TextureFormat.PVRTC_RGBA4: bpp_byte = 0.5f; break;
                case TextureFormat.ETC_RGB4: bpp_byte = 0.5f; break;
                case TextureFormat.PVRTC_RGB4: bpp_byte = 0.5f; break;
                case TextureFormat.PVRTC_RGBA2: bpp_byte = 0.25f; break;
                case TextureFormat.ARGB4444: bpp_byte = 2f; break;
                default:
                    if (!string.IsNullOrEmpty(texture.name))
                    {
                        Debug.LogWarning("Unsupported texture " + texture.name + " with format " + texture.format);
                    }
                    break;
            }
            // Only width × height × bytes per pixel is counted, and the int cast drops fractional
            // bytes; a 1024 × 1024 RGBA32 texture adds 4194304.
            float size = bpp_byte * texture.width * texture.height;
            totalSize += (int)size;
        }
    }
}
