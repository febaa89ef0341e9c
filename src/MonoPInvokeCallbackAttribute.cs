/*
 * An attribute taking a Type argument; the constructor stores nothing.
 */
using UnityEngine;
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(Type type){}
}
