/*
 * Chain step that keeps a random selectCount of its Behaviours, then sets their enabled state.
 */
using UnityEngine;
namespace People
{
    public class PeopleObjectSelect : PeopleObject
    {
        public int selectCount = 1;//选择个数
        public override void Enter()
        {
            RandomSelect(ref targets, selectCount);
            base.Enter();
        }
    }
}
