using UnityEngine;

/// <summary>
/// How far the scope view zooms: from 40 degrees at slider value 0 to 10 at value 1.
/// </summary>
public class FPSInputController : MonoBehaviour
{
    public float scopeFieldOfView = 40f;

    public void IncreseSliderValue(float value)
    {
        scopeFieldOfView = 40f - 30f * value;
        if (GetComponent<GunHanddle>().isZoomed)
        {
            Camera.main.fieldOfView = scopeFieldOfView;
        }
    }
}
