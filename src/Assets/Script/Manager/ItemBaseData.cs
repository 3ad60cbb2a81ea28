/// <summary>
/// Item bonus values. MGTeamManager shares the same instance that UserItemData holds.
/// </summary>
public class ItemBaseData
{
    public int _itemStartAutoManaPercent;
    public float _itemGameSpeed;
    public float _itemVictoryAddStone;
    public float _itemVictoryAddRes;
    public float _itemVictoryAddGoldPercent;
}
