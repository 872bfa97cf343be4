/*
 * Step in a People chain that plays legacy Animation components. Each configured operation runs on
 * every listed Animation, playing either its default clip or the clip named in the operation.
 */
using UnityEngine;

namespace People
{
    /// <summary>
    /// 人物动画播放
    /// </summary>
    public class PeopleAnimation : PeopleBase
    {
        public enum Oper
        {
            Play,
            PlayByName
        }
        [System.Serializable]
        public class OperStr
        {
            public Oper oper;
            public string PlayByName;
        }
        /// <summary>
        /// Applied in array order to each Animation.
        /// </summary>
        public OperStr[] opers;
        [ArrayEx]
        public Animation[] animations = new Animation[1];

        public override void Enter()
        {
            base.Enter();
            foreach (var a in animations)
            {
                foreach (var o in opers)
                {
                    switch (o.oper)
                    {
                        case Oper.Play:
                            a.Play();
                            break;
                        case Oper.PlayByName:
                            a.Play(o.PlayByName);
                            break;
                    }
                }
            }
            // The chain moves on right away; it does not wait for the clips to finish.
            Exit();
        }
    }
}
