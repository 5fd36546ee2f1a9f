// Stand-in for UnityScript.Lang: the dynamic Array of compiled UnityScript.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array(params object[] Items) : base(Items) { }
        public int length { get { return Count; } }
        public static implicit operator Array(System.Array Items) { var Made = new Array(); foreach (var Item in Items) Made.Add(Item); return Made; }
    }
}
