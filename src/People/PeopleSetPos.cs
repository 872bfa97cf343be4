/*
 * Chain step that moves this object onto targetPos along the chosen axes only, then continues.
 */
using UnityEngine;

namespace People
{
    public class PeopleSetPos : PeopleBase
    {
        public Transform targetPos;
        public bool x = true;
        public bool y = true;
        public bool z = true;
        public override void Enter()
        {
            base.Enter();
            var p = transform.position;
            // Example: with x and y on and z off, the object keeps its current z.
            if (x) p.x = targetPos.position.x;
            if (y) p.y = targetPos.position.y;
            if (z) p.z = targetPos.position.z;
            transform.position = p;
            Exit();
        }
    }
}
