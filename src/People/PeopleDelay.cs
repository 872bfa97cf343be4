/*
 * Chain step that waits a random time, in scaled or real seconds, before handing control on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace People
{
    /// <summary>
    /// 延迟器
    /// </summary>
    public class PeopleDelay : PeopleBase
    {
        public bool realTime;
        public Vector2 randomRange;
        public override void Enter()
        {
            base.Enter();
            StartCoroutine(Process());
        }
        private IEnumerator Process()
        {
            // When x is below y the wait is random between them, e.g. (1, 3); otherwise x alone is
            // used, so (2, 2) waits 2 seconds.
            var time = randomRange.x < randomRange.y ? Random.Range(randomRange.x, randomRange.y) : randomRange.x;
            if (realTime)
            {
                yield return new WaitForSecondsRealtime(time);
            }
            else
            {
                yield return new WaitForSeconds(time);
            }
            Exit();
        }
    }
}
