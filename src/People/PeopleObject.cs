/*
 * Chain step that enables or disables every listed Behaviour according to enableState, then
 * continues; the select subclass narrows the list first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace People
{
    public class PeopleObject : PeopleBase
    {
        public bool enableState;//赋予的状态
        [ArrayEx]
        public List<Behaviour> targets = new List<Behaviour>() { null };//操作对象
        public override void Enter()
        {
            base.Enter();
            foreach (var t in targets)
            {
                t.enabled = enableState;
            }
            Exit();
        }
    }
}
