/*
 * Declares an attribute taking a type argument, which it discards without storing anything.
 */
using System;
using AOT;
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type)
    { }
}
