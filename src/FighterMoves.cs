/// <summary>
/// The moves a fighter can hit with; each has its DamagePoints.
/// </summary>
public enum FighterMoves
{
    SMALLPUNCH,
    BIGPUNCH,
    SMALLKICK,
    BIGKICK,
    LEGSWEEP,
    GUNSHOT
}
