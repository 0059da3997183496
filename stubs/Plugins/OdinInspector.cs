// Stands in for Sirenix Odin Inspector's editor attributes (they only shape the Inspector).
using System;

namespace Sirenix.OdinInspector
{
    public class LabelTextAttribute : Attribute
    {
        public LabelTextAttribute(string text) { }
    }

    public class ToggleGroupAttribute : Attribute
    {
        public ToggleGroupAttribute(string toggleMemberName, string groupTitle = null) { }
    }

    public class TableListAttribute : Attribute { }
}
