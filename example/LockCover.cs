using UnityEngine;

// A lock image of the scene: while active it lies over everything its parent holds but itself, and takes their taps.
public class LockCover : MonoBehaviour
{
}
