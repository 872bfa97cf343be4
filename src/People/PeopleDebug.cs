/*
 * Chain step that logs its info text to the console and then continues the chain.
 */
using UnityEngine;

namespace People
{
    public class PeopleDebug : PeopleBase
    {
        [SerializeField]
        private string info;
        [ArrayEx]
        public Transform[] transforms;
        public override void Enter()
        {
            base.Enter();
            print(info);
            Exit();
        }
    }
}
