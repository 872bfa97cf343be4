/*
 * Chain step that invokes its UnityEvent listeners, then passes control to the next step.
 */
using UnityEngine;
using UnityEngine.Events;

namespace People
{
    /// <summary>
    /// 响应事件
    /// </summary>
    public class PeopleEvent : PeopleBase
    {
        public UnityEvent events;

        public override void Enter()
        {
            base.Enter();
            events.Invoke();
            Exit();
        }
    }
}
