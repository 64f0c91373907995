// Stand-in for Unity's inspector and component attributes (markers only).
using System;

namespace UnityEngine
{
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }

    public sealed class HideInInspectorAttribute : Attribute { }

    public sealed class ContextMenuAttribute : Attribute { public ContextMenuAttribute(string itemName) { } }

    public sealed class SerializeField : Attribute { }

    public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }

    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
