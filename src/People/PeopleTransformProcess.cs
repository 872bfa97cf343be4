/*
 * Chain step that shuffles the targets' positions among themselves for RandomCount rounds, within
 * StillTime seconds in total. Each round reads the current positions, deals them out in random
 * order, and slides every target toward its new spot. When the round's wait ends, all targets snap
 * to their spots; after the last round the chain continues.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace People
{
    /// <summary>
    /// 交换位置
    /// </summary>
    public class PeopleTransformProcess : PeopleBase
    {
        public bool RealTime = false;
        [ArrayEx]
        public Transform[] targets = new Transform[1];
        public float StillTime = 5;
        public int RandomCount = 10;

        public override void Enter()
        {
            base.Enter();
            StartCoroutine(Process());
        }
        private IEnumerator Process()
        {
            // Example: StillTime 5 and RandomCount 10 give ten rounds of 0.5 seconds each.
            var wait = StillTime / RandomCount;
            for (int i = 0; i < RandomCount; i++)
            {
                var coroutines = new List<Coroutine>();
                // Positions are read fresh each round, so each shuffle starts from where the
                // previous round snapped the targets.
                var positions = targets.Select(q => q.position).ToArray();
                positions = positions.OrderBy(q => Random.Range(0f, 10f)).ToArray();
                for (int j = 0; j < positions.Length; j++)
                {
                    var c = StartCoroutine(moveTarget(targets[j], positions[j], wait));
                    
                    coroutines.Add(c);
                }
                if (RealTime)
                {
                    yield return new WaitForSecondsRealtime(wait);
                }
                else
                {
                    yield return new WaitForSeconds(wait);
                }
                // Movers are stopped after each round's wait, and the targets set on their goals.
                foreach (var c in coroutines)
                {
                    StopCoroutine(c);
                }
                coroutines.Clear();
                for (int j = 0; j < positions.Length; j++)
                {
                    targets[j].position = positions[j];
                }
            }
            Exit();
        }
        /// <summary>
        /// Lerps from the position held at start to posB over the given seconds; it can be stopped
        /// early, which is why the caller snaps the targets afterwards.
        /// </summary>
        private IEnumerator moveTarget(Transform tar,Vector3 posB,float during)
        {
            var t = 0f;
            var posA = tar.position;
            while (t < during)
            {
                yield return null;
                t += RealTime ? Time.unscaledDeltaTime : Time.deltaTime;
                tar.position = Vector3.Lerp(posA, posB, t / during);
            }
        }
    }
}
