/*
 * Step in a People chain that drives Animator parameters. For every listed Animator it fires each
 * configured trigger, then sets each configured bool, and it hands control to the next step in the
 * same call.
 */
using System;
using UnityEngine;

namespace People
{
    /// <summary>
    /// 人物动画器控制 参数控制
    /// </summary>
    public class PeopleAnimator : PeopleBase
    {
        [System.Serializable]
        public class AnimatorPara
        {
            public string name;
        }
        [System.Serializable]
        public class AnimatorParaTrigger : AnimatorPara
        {

        }
        [System.Serializable]
        public class AnimatorParaBool : AnimatorPara
        {
            public bool value;
        }
        /// <summary>
        /// Each entry's name must match a parameter on the Animator.
        /// </summary>
        public AnimatorParaTrigger[] animatorParaTriggers;
        public AnimatorParaBool[] animatorParaBools;
        [ArrayEx]
        public Animator[] animators = new Animator[1];

        public override void Enter()
        {
            base.Enter();
            foreach (var a in animators)
            {
                foreach (var o in animatorParaTriggers)
                {
                    a.SetTrigger(o.name);
                }
                foreach(var o in animatorParaBools)
                {
                    a.SetBool(o.name, o.value);
                }
            }
            // Continues immediately; any transitions the parameters cause play out on their own
            // afterwards.
            Exit();
        }
    }
}
