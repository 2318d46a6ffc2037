// Stand-in for the Unity engine's script runtimes: the UnityScript.Lang members that the converted
// scripts call, and an empty Boo.Lang so that their `using Boo.Lang;` stands.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();

        public void Push(object item)
        {
            items.Add(item);
        }

        public int length { get { return items.Count; } }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(double number) { return (int)number; }
        public static int parseInt(string text) { return int.Parse(text); }
    }
}

namespace Boo.Lang
{
}
