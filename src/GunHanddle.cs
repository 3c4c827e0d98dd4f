using UnityEngine;

/// <summary>
/// The player's gun: fires a golden bullet at what lies under the crosshair, and toggles the
/// scope view.
/// </summary>
public class GunHanddle : MonoBehaviour
{
    public GameObject goldenBullet;
    public bool isZoomed;

    public void Shoot()
    {
        GameObject.Find("SoundHandler").GetComponent<GamePlaySoundHandler>().SoundToPlay("Fire");
        GunClipHandler clips = FindObjectOfType<GunClipHandler>();
        if (clips != null)
        {
            clips.decrementBulletClip();
        }
        // The same ray as FireByRaycast: through the centre of the view, where the crosshair sits.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            if (hit.transform.gameObject.name.Equals("face"))
            {
                Singleton<BasicScoreHandler>.Instance.headShoot++;
            }
            GameObject bullet = (GameObject)Instantiate(goldenBullet, Camera.main.transform.position, Camera.main.transform.rotation);
            golden_bullet_mover mover = bullet.GetComponent<golden_bullet_mover>();
            mover.target_point = hit.point;
            mover.target_object = hit.transform.gameObject;
        }
    }

    /// <summary>
    /// Each call switches between the normal view (60, the default) and the scope view.
    /// </summary>
    public void Zoom()
    {
        isZoomed = !isZoomed;
        Camera.main.fieldOfView = isZoomed ? GetComponent<FPSInputController>().scopeFieldOfView : 60f;
    }
}
