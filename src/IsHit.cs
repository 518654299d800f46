/// <summary>
/// Whatever the hero's punches, shots and beam can hurt: it takes damage and can die.
/// </summary>
public interface IsHit
{
    void _IsHit(int damage);
    void Death();
}
