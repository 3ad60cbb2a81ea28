/// <summary>
/// Character whose only extra is switching its Spine animation to a looping Move.
/// </summary>
public class CONMinionHumanSword : CONCharacter
{
    public void StartMoveStatus()
    {
        changeAnimationWithBase("Move");
    }
}
