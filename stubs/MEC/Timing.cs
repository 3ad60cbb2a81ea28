// Stand-in for More Effective Coroutines (MovementEffects.Timing): tagged coroutines stepped by UnityEngine.EngineLoop.MecStep.
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
    public struct CoroutineHandle
    {
    }

    public class Timing : MonoBehaviour
    {
        class Routine
        {
            public IEnumerator<float> it;
            public string tag;
            public float wait;
            public bool dead;
        }

        static readonly List<Routine> _routines = new List<Routine>();

        static Timing()
        {
            EngineLoop.MecStep = Step;
            EngineLoop.ResetHooks += _routines.Clear;
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag)
        {
            Routine r = new Routine { it = coroutine, tag = tag };
            _routines.Add(r);
            Resume(r);
            return new CoroutineHandle();
        }

        public static int KillCoroutines(string tag)
        {
            int count = 0;
            foreach (Routine r in _routines)
            {
                if (!r.dead && r.tag == tag)
                {
                    r.dead = true;
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// This stub returns the delay itself, and Step counts it down by dt. In More Effective
        /// Coroutines, WaitForSeconds instead returns the current local time plus the delay.
        /// </summary>
        public static float WaitForSeconds(float waitTime)
        {
            return waitTime;
        }

        static void Resume(Routine r)
        {
            if (!r.it.MoveNext())
                r.dead = true;
            else
                r.wait = r.it.Current;
        }

        static void Step(float dt)
        {
            foreach (Routine r in _routines.ToArray())
            {
                if (r.dead)
                    continue;
                r.wait -= dt;
                if (r.wait <= 0.0001f)
                    Resume(r);
            }
            _routines.RemoveAll(r => r.dead);
        }
    }
}
