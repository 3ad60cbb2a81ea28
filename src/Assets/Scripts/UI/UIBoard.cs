/*
 * Base board whose RefreshTextColor does nothing unless a subclass overrides it.
 */
using UnityEngine;

public class UIBoard : MonoBehaviour
{
    public virtual void RefreshTextColor()
    {
    }
}
