public class BasicScoreHandler : Singleton<BasicScoreHandler>
{
    public int missionReward, headShoot, total;

    // Use this for initialization
    void Start()
    {

        missionReward = 0;
        headShoot = 0;
        total = 0;
    }

    /// <summary>
    /// Clears all three counters to zero, the same as Start does.
    /// </summary>
    public void restAllTemp()
    {
        missionReward = 0;
        headShoot = 0;
        total = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
