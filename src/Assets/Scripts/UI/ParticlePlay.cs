using UnityEngine;

public class ParticlePlay : MonoBehaviour
{
    public ParticleSystem _particle;

    //다시 켜서 재생
    public void playPtcl()
    {
        _particle.gameObject.SetActive(false);
        _particle.gameObject.SetActive(true);
    }
}
