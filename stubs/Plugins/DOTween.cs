// Stand-in for DOTween Pro's DOTweenAnimation (not served by any registry): a scale tween that plays
// forward from the object's starting scale to its end value, and backwards again, on unscaled time so
// that hints still open while the game is frozen.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue = Vector3.one;
        public float duration = 0.3f;
        [NonSerialized] Vector3 startValue;
        [NonSerialized] Vector3? target;

        void Awake()
        {
            startValue = transform.localScale;
        }

        public void DOPlayForward()
        {
            target = endValue;
        }

        public void DOPlayBackwards()
        {
            target = startValue;
        }

        public void DOPlay()
        {
            DOPlayForward();
        }

        void Update()
        {
            if (target.HasValue)
            {
                float step = Vector3.Distance(startValue, endValue) * Engine.FrameTime / duration;
                transform.localScale = Vector3.MoveTowards(transform.localScale, target.Value, step);
                if (transform.localScale.Equals(target.Value))
                {
                    target = null;
                }
            }
        }
    }
}
