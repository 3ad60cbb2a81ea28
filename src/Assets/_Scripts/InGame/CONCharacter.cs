/*
 * Character base that pairs a Spine skeleton with a MyCharacterData. Initialization loads the data
 * rows named after the kind and fills HP to full. Status changes play looping animations named
 * after the status.
 */
using Spine.Unity;
using UnityEngine;

public class CONCharacter : CONEntity
{
    public SkeletonAnimation _mySpine;
    public MyCharacterData _myCharDt;
    public float _myCurHP;
    public eCharacterStatus _myStatus;
    public CONEntity _myTarget;

    private void Awake()
    {
        _myCharDt = new MyCharacterData();
    }

    /// <summary>
    /// Plain init routes to initTower with both reinforce levels at zero.
    /// </summary>
    public override void initChar(int inLv, int inEnhanceLv = 0)
    {
        initTower(inLv, inEnhanceLv, 0, 0);
    }

    public void initTower(int lv, int enhanceLv, int reinforce1Lv, int reinforce2Lv)
    {
        base.initChar(lv, enhanceLv);
        // getCharDB must run before getHP, because getHP reads the rows it loads.
        _myCharDt.getCharDB(_myKind.ToString());
        _myCharDt.initData(lv, enhanceLv, reinforce1Lv, reinforce2Lv, _myKind);
        _myCurHP = _myCharDt.getHP();
    }

    public void changeSkin(string skinName)
    {
        _mySpine.initialSkinName = skinName;
        _mySpine.Initialize(true);
    }

    public void changeAnimationWithBase(string aniName)
    {
        _mySpine.AnimationName = aniName;
        _mySpine.loop = true;
    }

    public void clearTarget()
    {
        _myTarget = null;
    }

    public void setStatus(eCharacterStatus status)
    {
        _myStatus = status;
        // The animation name is the enum value's name, so the skeleton needs an animation for
        // every status that is set.
        changeAnimationWithBase(status.ToString());
    }
}
