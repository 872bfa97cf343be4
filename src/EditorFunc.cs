/*
 * ExampleAttribute stores one info string and can be put once on a class, struct, property or
 * field. EditorFunc is a component whose sample fields carry it.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class ExampleAttribute: PropertyAttribute {
    public string info;

    public ExampleAttribute(string input) {
        info = input;
    }

}

public class EditorFunc : MonoBehaviour {
    [Example("TryUse[ExampleAttribute1]")] public int exampleValue = 2;
    [Example("TryUse[ExampleAttribute2]")] public int exampleValue2 = 2;
    public ExampleProp propCustom;

    public int[] rList;
}
