/*
 * Chain starter fired by 2D contacts. A collision, a trigger or both can be enabled, each with its
 * own tag that the other object must match.
 */
using UnityEngine;

namespace People
{
    /// <summary>
    /// 碰撞启动
    /// </summary>
    public class People_T_Physics2D : PeopleBase
    {
        public bool CollisionEnter;
        [ConditionHideBool("CollisionEnter", false)]
        public string CollisionTag;
        public bool TriggerEnter;
        [ConditionHideBool("TriggerEnter", false)]
        public string TriggerTag;
        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (!CollisionEnter)
            {
                return;
            }
            if (collision.gameObject.tag != CollisionTag)
            {
                return;
            }
            // Every matching contact starts the chain again, even if an earlier run has not
            // finished.
            Enter();
            Exit();
        }
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (!TriggerEnter)
            {
                return;
            }
            if (collision.tag != TriggerTag)
            {
                return;
            }
            Enter();
            Exit();
        }
    }
}
