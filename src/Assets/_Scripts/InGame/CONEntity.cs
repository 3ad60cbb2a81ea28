/*
 * Base for in-game entities. It holds kind, team, level and enhance level, with thin wrappers to
 * show, hide and move its GameObject; initChar is virtual so characters can extend it.
 */
using UnityEngine;

public class CONEntity : MonoBehaviour
{
    public ePrefabs _myKind;
    public eTeam _myTeam;
    public int _myLv;
    public int _myEnhanceLv;

    public Transform _myTransform { get { return transform; } }

    public void setActive(bool bActive)
    {
        gameObject.SetActive(bActive);
    }

    public void setPosition(Vector3 pos)
    {
        transform.position = pos;
    }

    public virtual void initChar(int inLv, int inEnhanceLv = 0)
    {
        _myLv = inLv;
        _myEnhanceLv = inEnhanceLv;
    }
}
