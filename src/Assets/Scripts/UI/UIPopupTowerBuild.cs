/// <summary>
/// A UIPopup with no members of its own beyond the base behaviour.
/// </summary>
public class UIPopupTowerBuild : UIPopup
{
}
