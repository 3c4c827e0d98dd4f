using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// On a civilian's root: the civilian dies when shot or caught in a blast.
/// </summary>
public class CivilBehavior : MonoBehaviour
{
    public GameObject bloodOnGround;

    /// <summary>
    /// A walking civilian killed: the mission fails, once.
    /// </summary>
    public void CivilResponse(GameObject civil, GameObject rootObj)
    {
        dieCivil(civil, rootObj);
        GamePlayClickListener listener = FindObjectOfType<GamePlayClickListener>();
        listener.setKilledCount();
        listener.showGameoverUI();
    }

    /// <summary>
    /// The pointing enemy's hostage killed: the enemy's own death ends the mission.
    /// </summary>
    public void IdlecivilResponse(GameObject civil, GameObject rootObj)
    {
        dieCivil(civil, rootObj);
    }

    void dieCivil(GameObject civil, GameObject rootObj)
    {
        civil.tag = "Untagged";
        rootObj.tag = "Untagged";
        NavMeshAgent nav = rootObj.GetComponent<NavMeshAgent>();
        if (nav != null && nav.enabled)
        {
            nav.Stop(true);
            nav.speed = 0;
        }
        rootObj.GetComponent<Animator>().SetBool("canDie", true);
        GameObject.Find("SoundHandler").GetComponent<GamePlaySoundHandler>().SoundToPlay("civilDie");
        if (Constants.isBloodOn())
        {
            Instantiate(bloodOnGround, rootObj.transform.position, rootObj.transform.rotation);
        }
    }
}
