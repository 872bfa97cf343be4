/*
 * Chain step that runs for During seconds of scaled or unscaled time and can tint a main image and
 * extra images along a gradient. Afterwards it restores the main image's starting color and
 * continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BelviNia;
using UnityEngine;
using UnityEngine.UI;
namespace People
{
    public class PeopleImage : PeopleBase
    {
        public Image target;
        [ArrayEx]
        public Image[] targetsEx;
        public bool realTime;
        public bool controlColor;
        public float During = 1;
        [ConditionHideBool("controlColor", false)]
        public Gradient processColor = new Gradient();
        public override void Enter()
        {
            base.Enter();
            StartCoroutine(Process());           
        }
        private IEnumerator Process()
        {
            var t = 0f;
            // Only the main image's color is saved and restored; images in targetsEx keep the last
            // gradient color.
            var sourceColor = target.color;
            while (t < During)
            {
                t += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
                // The delegate is recreated each frame so it reads the current t; with
                // controlColor off, it leaves every image unchanged.
                Action<Image> dealImage = image =>
                {
                    if (controlColor)
                    {
                        image.color = processColor.Evaluate(t / During);
                    }
                };
                dealImage(target);
                foreach (var image in targetsEx)
                {
                    dealImage(image);
                }
            }
            target.color = sourceColor;
            Exit();
        }
    }
}
