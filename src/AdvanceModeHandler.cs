/// <summary>
/// Holds the gameplay screen's click listener, which registers itself in its Awake.
/// </summary>
public class AdvanceModeHandler : Singleton<AdvanceModeHandler>
{
    public GamePlayClickListener ref_gamePlayClickListener;
}
