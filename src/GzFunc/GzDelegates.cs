/*
 * Declares callback shapes: parameterless, a sender with an int tag or object data, and a
 * string-to-string lookup.
 */
using UnityEngine;

namespace GzFunc{
	public delegate void GzCallbackFunc();
	public delegate void GzCallbackFuncN(GameObject sender, int tag);
	public delegate void GzCallbackFuncND(GameObject sender, System.Object data);
	public delegate string GzLocalized(string key);
}
