/*
 * Chain step that switches the targets to enableState one at a time, optionally in shuffled order.
 * It spreads the switches evenly over ProcessTime, then continues.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace People
{
    public class PeopleGameObjectProcess : PeopleGameObject
    {
        public float ProcessTime;
        public bool randomOrder = true;
        public override void Enter()
        {
            StartCoroutine(Process());
        }
        private IEnumerator Process()
        {
            if (randomOrder) 
                targets = targets.OrderBy(q => Random.Range(0f, 10f)).ToList();
            // Example: ProcessTime 2 with 4 targets waits 0.5 seconds after each switch.
            var wait = ProcessTime / targets.Count;
            foreach(var item in targets)
            {
                item.SetActive(enableState);
                yield return new WaitForSeconds(wait);
            }
            Exit();
        }
    }
}
