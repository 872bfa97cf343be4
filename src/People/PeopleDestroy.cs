/*
 * Chain step that destroys each listed object, either at end of frame or immediately, then
 * continues.
 */
using UnityEngine;

namespace People
{
    public class PeopleDestroy : PeopleBase
    {
        public bool Immediate;
        [SerializeField]
        [ArrayEx]
        private Object[] targets = new Object[1];
        public override void Enter()
        {
            base.Enter();
            // This reads the first entry, so the array needs at least one object.
            print(targets[0].name);
            foreach(var q in targets)
            {
                if (!Immediate)
                {
                    Destroy(q);
                }
                else
                {
                    DestroyImmediate(q);
                }
            }
            Exit();
        }
    }
}
