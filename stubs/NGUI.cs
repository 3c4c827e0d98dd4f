// Stand-in for NGUI: labels, sprites, sliders and textures only hold their values; TweenPosition moves
// its transform's localPosition. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName;
}

public class UISlider : MonoBehaviour
{
    float current;

    /// <summary>Kept within 0..1.</summary>
    public float value { get => current; set => current = Mathf.Clamp01(value); }
}

public class UITexture : MonoBehaviour { }

/// <summary>Moves localPosition from `from` to `to` (or back) over duration seconds of unscaled time.</summary>
public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;
    public float duration = 1;
    float progress = -1;
    bool forward;

    public void Play(bool forward)
    {
        this.forward = forward;
        progress = 0;
        transform.localPosition = forward ? from : to;
    }

    void Update()
    {
        if (progress < 0) return;
        progress = duration > 0 ? Mathf.Clamp01(progress + Time.unscaledDeltaTime / duration) : 1;
        transform.localPosition = forward ? Vector3.Lerp(from, to, progress) : Vector3.Lerp(to, from, progress);
        if (progress >= 1) progress = -1;
    }
}
