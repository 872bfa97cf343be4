/*
 * Starts the chain at Start, after every Awake has linked the steps.
 */
using UnityEngine;

namespace People
{
    /// <summary>
    /// 开始的时候就启动
    /// </summary>
    public class People_T_Start : PeopleBase
    {
        [ContextMenu("Start")]
        private void Start()
        {
            Enter();
            Exit();
        }
    }
}
