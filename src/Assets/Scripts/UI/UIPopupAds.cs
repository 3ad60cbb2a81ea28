/// <summary>
/// Adds nothing to UIPopup and uses only its base popup behaviour.
/// </summary>
public class UIPopupAds : UIPopup
{
}
