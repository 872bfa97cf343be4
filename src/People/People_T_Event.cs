/*
 * Chain starter that runs from code, from an event or from the inspector's Launch menu; Exit hands
 * control to the next step.
 */
using UnityEngine;

namespace People
{
    /// <summary>
    /// 用于开始事件 ，启动这种进度系统
    /// </summary>
    public class People_T_Event : PeopleBase
    {
        [ContextMenu("Launch")]
        public void Launch()
        {
           Enter();
           Exit();
        }
    }
}
