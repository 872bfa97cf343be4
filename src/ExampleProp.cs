/*
 * Declares an empty serializable class that has no members.
 */
using System;

[Serializable] public class ExampleProp {
}
