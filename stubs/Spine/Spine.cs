// Stand-in for the Spine runtime (Spine, Spine.Unity): renderers hold what the scripts set; no skeleton is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public class Event
    {
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public int initializedCount;

        /// <summary>
        /// Only counts calls here, whereas Spine's Initialize builds the skeleton from
        /// skeletonDataAsset.
        /// </summary>
        public void Initialize(bool overwrite)
        {
            initializedCount++;
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        public bool loop;
        public string AnimationName { get; set; }
    }

    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string initialSkinName;
        public string startingAnimation;
        public bool startingLoop;
        public int initializedCount;

        public void Initialize(bool overwrite)
        {
            initializedCount++;
        }
    }
}
