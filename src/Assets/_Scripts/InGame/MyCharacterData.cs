/*
 * Computes a character's stats from its data rows. getCharDB loads the basic and growth rows by
 * name, and initData sets level, enhance level and kind. Attack and HP add growth for each level
 * above 1, then scale by an enhance rate chosen by kind.
 */
using GameDataEditor;

public class MyCharacterData
{
    public GDECharacterBasicData _basicDt;
    public GDECharacterGrowthData _growthDt;
    public ePrefabs _myKind;
    public int _myLv;
    public int _enhanceLv;

    public void getCharDB(string indexName)
    {
        _basicDt = DBLoader.GetCharacterBasicData(indexName);
        _growthDt = null;
        // The loop has no break, so if several growth rows share the name the last one wins; if
        // none matches, _growthDt stays null.
        for (int i = 0; i < DBLoader.characterGrowthDts.Count; i++)
        {
            if (DBLoader.characterGrowthDts[i].IndexName == indexName)
            {
                _growthDt = DBLoader.characterGrowthDts[i];
            }
        }
    }

    public void initData(int lv, int enhanceLv, int reinforce1Lv, int reinforce2Lv, ePrefabs kind = ePrefabs.None)
    {
        _myLv = lv;
        _enhanceLv = enhanceLv;
        _myKind = kind;
    }

    public void initEnhanceHp(int enhanceLv)
    {
        _enhanceLv = enhanceLv;
    }

    public float getAttackDamage()
    {
        // Example: Attack 10, growth 2 and level 5 give 10 + 2*4 = 18; with enhance level 3 and a
        // rate value of 0.1 the result is 18 * 1.3 = 23.4.
        return (_basicDt.Attack + (_growthDt.Attack * (_myLv - 1))) * getEnhanceRate();
    }

    public float getHP()
    {
        return (_basicDt.Hp + (_growthDt.Hp * (_myLv - 1))) * getEnhanceRate();
    }

    //강화 단계별 증가율 (성문, 미니언, 용병/타워)
    private float getEnhanceRate()
    {
        GDEExtraValueData ev = DBLoader.extraValDts[0];
        float val = ev.UnitEnhanceVal;
        if (_myKind == ePrefabs.BaseBlank)
        {
            val = ev.GateEnhanceVal;
        }
        else if (_myKind >= ePrefabs.MinionHumanBow && _myKind <= ePrefabs.MinionCatapult)
        {
            val = ev.MinionEnhanceVal;
        }
        return 1f + (_enhanceLv * val);
    }
}
