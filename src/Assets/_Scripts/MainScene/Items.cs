/*
 * Holds inventory item data: option records with their indices and values, and an Item whose table
 * row, rating and equipment category all come from its stored numbers.
 */
using System.Collections.Generic;

[System.Serializable]
public struct sItemOption
{
    public int _abilIdx;		// 접두사 Idx
    public int _suffixIdx;		// 접미사 Idx
    public int _etcIdx;//접미사 2인 경우 사용함.
    public float _value;		// 값

    /// <summary>
    /// Omitted arguments leave _etcIdx at -1 and the value at 0.
    /// </summary>
    public void SetOption(int abilIdx, int suffixIdx, int etcIdx = -1 , float value = 0)
    {
        _abilIdx = abilIdx;
        _suffixIdx = suffixIdx;
        _etcIdx = etcIdx;
        _value = value;
    }
}

[System.Serializable]
public class Item
{
    public int _iNo;
    public int _rating = 0;
    public bool _unknown = false;
    public int _idx = 0;
    public int _slotIdx;
    public int _open = 0;

    public List<sItemOption> _optionList = new List<sItemOption>();
    public bool _newIcon;
    public int _upgradeCnt = 0;

    public GameDataEditor.GDEItemData GetItemData()
    {
        return DBLoader.GetItemData(_iNo);
    }

    /// <summary>
    /// Because sItemOption is a struct, the new list holds copies of the options, so changing
    /// either item's list leaves the other unchanged.
    /// </summary>
    public void CopyItem(Item item)
    {
        _iNo = item._iNo;
        _rating = item._rating;
        _unknown = item._unknown;
        _idx = item._idx;
        _slotIdx = item._slotIdx;
        _newIcon = item._newIcon;
        _open = item._open;
        _optionList = new List<sItemOption>(item._optionList);
        _upgradeCnt = item._upgradeCnt;
    }

    /// <summary>
    /// Any rating above 4 is reported as Unique.
    /// </summary>
    public eRating GetRating()
    {
        if (_rating > 4)
        {
            return eRating.Unique;
        }
        return (eRating)this._rating;
    }

    /// <summary>
    /// Only the resource range includes its bounds (0 to 6). The other ranges exclude both ends, so
    /// ids such as 10000 or 10024 return None.
    /// </summary>
    public eEquipment GetEquipmentType()
    {
        // 재료아이템
        if (this._iNo >= 0 && this._iNo <= 6)
            return eEquipment.Res;

        // 무기
        if (this._iNo > 10000 && this._iNo < 10024)
            return eEquipment.Weapon;

        // 방어구
        if (this._iNo > 20000 && this._iNo < 20021)
            return eEquipment.Armory;

        // 악세사리
        if (this._iNo > 30000 && this._iNo < 30026)
            return eEquipment.Accessories;

        // 젬
        if (this._iNo > 50000 && this._iNo < 60000)
            return eEquipment.Gem;

        return eEquipment.None;
    }
}
