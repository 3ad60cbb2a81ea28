/*
 * Starts the assigned particle system whenever playPtcl is called.
 */
using UnityEngine;

public class ParticlePlay : MonoBehaviour
{
    public ParticleSystem _particle;

    public void playPtcl()
    {
        _particle.Play();
    }
}
