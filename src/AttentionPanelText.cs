/*
 * Fills three labels with the heading, title and description that DescriptionController returns
 * for MissionController's selected level. Awake first creates the description controller, or calls
 * its Start again if an instance exists, so that Start can read from it.
 */
using UnityEngine;

public class AttentionPanelText : MonoBehaviour
{
    public UILabel mainTitle;
    public UILabel title;
    public UILabel des;


    void Awake()
    {
        if (DescriptionController.Instance != null)
        {
            DescriptionController.Instance.Start();
        }
        else
        {
            DescriptionController.Instantiate();
        }
    }

    void Start()
    {
        textOnGamePlay();

    }

    void Update()
    {

    }

    void textOnGamePlay()
    {
        Debug.Log("found");
        DescriptionModel m = DescriptionController.Instance.getDescModel(MissionController.Instance.selectedLevel);
        mainTitle.text = m.heading;
        title.text = m.title;
        des.text = m.desc;

    }
}
