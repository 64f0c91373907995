// Stand-in for Unity's inspector and component attributes (markers only).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Discards the text that Unity keeps in header.
    /// </summary>
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }

    public sealed class HideInInspectorAttribute : Attribute { }

    public sealed class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string itemName) { } }
}
