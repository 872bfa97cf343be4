/*
 * Chain step that runs for During seconds of scaled or unscaled time and can tint a camera's
 * background along a gradient meanwhile. Afterwards it restores the starting color and moves on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace People
{
    /// <summary>
    /// 控制相机
    /// </summary>
    public class PeopleCamera : PeopleBase
    {
        public Camera target;
        public bool realTime;
        public bool controlColor;
        public float During = 1;//作用持续时间时间
        [ConditionHideBool("controlColor", false)]
        public Gradient processColor = new Gradient();
        public override void Enter()
        {
            base.Enter();
            StartCoroutine(Process());
        }
        private IEnumerator Process()
        {
            var t = 0f;
            var sourceColor = target.backgroundColor;
            while (t < During)
            {
                t += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
                if (controlColor)
                {
                    // Example: with During 2 and 1 second elapsed, the gradient is evaluated at
                    // 0.5.
                    target.backgroundColor = processColor.Evaluate(t / During);
                }
            }
            // The background always returns to its starting color, so the tint lasts only while
            // the step runs.
            target.backgroundColor = sourceColor;
            Exit();
        }
    }
}
