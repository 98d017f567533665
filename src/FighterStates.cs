/// <summary>
/// The fighter states that FighterStateBehavior copies onto Fighter and FighterSP.
/// </summary>
public enum FighterStates
{
    IDLE,
    ATTACK,
    DEFEND,
    TAKEHIT,
    TAKEGRAPPLE,
    DEAD,
    CELEBRATE
}
