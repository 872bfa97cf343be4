/*
 * Base of a chain of steps on one GameObject. At wake, each enabled step links to the next enabled
 * step in component order; Enter runs a step and Exit hands control to that link.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace People
{
    public abstract class PeopleBase : MonoBehaviour
    {
        /// <summary>
        /// Example: enabled A, disabled B and enabled C give A.Next = C and leave C.Next null.
        /// </summary>
        private PeopleBase Next;
        private void Awake()
        {
            var peoples = GetComponents<PeopleBase>()
                .Where(q => q.enabled == true)
                .ToArray();
            for (int i = 0; i < peoples.Length; i++)
            {
                if(peoples[i] == this)
                {
                    if(i + 1 < peoples.Length)
                    {
                        Next = peoples[i + 1];
                    }
                    break;
                }
            }
        }
        private void Start()
        {

        }
        /// <summary>
        /// 进入进展
        /// </summary>
        public virtual void Enter()
        {
            
        }
        /// <summary>
        /// 进度结束
        /// </summary>
        protected virtual void Exit()
        {
            if(Next != null)
            {
                Next.Enter();
            }
        }
        /// <summary>
        /// Picks selectCount distinct items by removing each pick from the pool, then replaces the
        /// caller's list with the picks; selectCount must not exceed the list's count.
        /// </summary>
        protected void RandomSelect<T>(ref List<T> tar,int selectCount)
        {
            var buff = new List<T>();
            for (int i = 0; i < selectCount; i++)
            {
                var index = Random.Range(0, tar.Count);
                buff.Add(tar[index]);
                tar.RemoveAt(index);
            }
            tar = buff;
        }
    }
}
