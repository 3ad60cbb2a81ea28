/*
 * Adds boss helpers to a character: refilling HP to its data value and mirroring the sprite to
 * face by team.
 */
using UnityEngine;

public class CONBoss : CONCharacter
{
    public void restoreMyHp()
    {
        _myCurHP = _myCharDt.getHP();
    }

    //Team2 기지는 왼쪽을 바라봄
    public void checkMyDirection()
    {
        transform.localScale = new Vector3(_myTeam == eTeam.Team2 ? -1f : 1f, 1f, 1f);
    }
}
