/*
 * Chain step that sets every listed GameObject active or inactive according to enableState, then
 * continues; subclasses reuse targets and enableState.
 */
using System.Collections.Generic;
using UnityEngine;

namespace People
{
    public class PeopleGameObject : PeopleBase
    {
        public bool enableState;//赋予的状态
        [ArrayEx]
        public List<GameObject> targets = new List<GameObject>() { null };//操作对象
        public override void Enter()
        {
            base.Enter();
            foreach (var t in targets)
            {
                t.SetActive(enableState);
            }
            Exit();
        }
    }
}
