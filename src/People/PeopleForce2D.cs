/*
 * Chain step that gives every listed 2D rigidbody one impulse along a chosen direction, then
 * continues.
 */
using System.Collections.Generic;
using BelviNia;
using UnityEngine;

namespace People
{
    public class PeopleForce2D : PeopleBase
    {
        public float force;
        [Header("there Y axis as dir")]
        public Transform dir;
        [ArrayEx]
        public List<Rigidbody2D> targets = new List<Rigidbody2D>()
        {
            null
        };
        public override void Enter()
        {
            base.Enter();
            foreach(var r in targets)
            {
                // Uses dir's up axis, or this object's own up axis when dir is unset; e.g. force 5
                // along up (0, 1) adds (0, 5).
                r.AddForce((dir != null ? dir.up : transform.up) * force,ForceMode2D.Impulse);
            }
            Exit();
        }
    }
}
