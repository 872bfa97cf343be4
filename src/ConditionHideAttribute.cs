/*
 * Attributes that mark a field to be hidden in the inspector depending on another member named by
 * a string. Every attribute carries info text and an invert flag. The subclasses add, in turn, a
 * bool member name, an enum member name with a value string, or one parameter name with a check
 * string. The classes only store these values.
 */
using System;
using UnityEngine;

/// <summary>
/// AllowMultiple lets one field carry several conditions.
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class ConditionHideAttributeBase:PropertyAttribute {

    public string info;
    public bool invert;

    public ConditionHideAttributeBase(string info, bool invert) {
        this.info = info;
        this.invert = invert;
    }
}

public class ConditionHideBoolAttribute:ConditionHideAttributeBase {
    public string boolConditionName;

    public ConditionHideBoolAttribute(string boolConditionName, bool invert = false, string info = null) : base(info, invert) {
        this.boolConditionName = boolConditionName;
    }
}

public class ConditionHideEnumAttribute : ConditionHideAttributeBase {
    public string enumConditionName;
    public string enumConditionValue;

    public ConditionHideEnumAttribute(string enumConditionName, string enumConditionValue, bool invert = false, string info = null) : base(info, invert) {
        this.enumConditionName = enumConditionName;

        this.enumConditionValue = enumConditionValue;
    }
}

public class ConditionHide1ParaAttribute : ConditionHideAttributeBase {
    public string para1;
    public string check;

    public ConditionHide1ParaAttribute(string Float_Int_Para1, string check, bool invert = false, string info = null) : base(info, invert) {
        this.para1 = Float_Int_Para1;
        this.check = check;
    }
}
