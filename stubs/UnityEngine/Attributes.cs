// Stand-in for Unity's inspector attributes SerializeField, HideInInspector and Header.
using System;

namespace UnityEngine
{
    /// <summary>A non-public field that scenes and copies carry.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    /// <summary>Carried but not shown (SceneFiller leaves it alone).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }
}
