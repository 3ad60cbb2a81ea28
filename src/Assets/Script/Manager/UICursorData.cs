/// <summary>
/// Static record of the tower or hero currently picked, plus the picked tower's index.
/// </summary>
public static class UICursorData
{
    public static ePrefabs _pickTowerName;
    public static ePrefabs _pickHeroName;
    public static int _pickTowerIdx;
}
