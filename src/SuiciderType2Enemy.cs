/// <summary>
/// The second kind of bomber behaves as the first.
/// </summary>
public class SuiciderType2Enemy : SuiciderEnemy
{
}
