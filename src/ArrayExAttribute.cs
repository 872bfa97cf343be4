/*
 * Empty property attribute for fields; a field may carry it more than once.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class ArrayExAttribute : PropertyAttribute
{
    public ArrayExAttribute()
    {

    }
}
