// Stand-in for Niobium Studios' Daily/Timed Rewards plug-in: a reward list and the claim event.
using System.Collections.Generic;
using UnityEngine;

namespace NiobiumStudios
{
    public class Reward
    {
        public string unit;
        public int reward;
    }

    public class TimedRewards : MonoBehaviour
    {
        public delegate void OnClaimPrize(int index);

        public static OnClaimPrize onClaimPrize;
        public static TimedRewards instance;

        public List<Reward> rewards = new List<Reward>();

        static TimedRewards()
        {
            EngineLoop.ResetHooks += () =>
            {
                // Clears the static instance and claim delegate on each EngineLoop reset.
                instance = null;
                onClaimPrize = null;
            };
        }

        void Awake()
        {
            instance = this;
        }

        public Reward GetReward(int index)
        {
            return rewards[index];
        }

        public void ClaimPrize(int index)
        {
            if (onClaimPrize != null)
                onClaimPrize(index);
        }
    }
}
