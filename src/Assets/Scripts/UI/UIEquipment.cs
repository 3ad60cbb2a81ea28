using UnityEngine;

public class UIEquipment : MonoBehaviour
{
    public void UpdateEquipment()
    {
        throw new System.NotImplementedException();
    }
}
