/// <summary>
/// Animator state names of the models.
/// </summary>
public class ANIMSTATES
{
    public enum Infantry { RUNNING, WALKING, FIRE, DEATH, ATTACK }
}
