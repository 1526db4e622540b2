// Stand-in for the Odin Inspector package: inspector attributes (markers only) and a scriptable
// object base class.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes
    {
        Small,
        Medium,
        Large,
        Gigantic
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
        public ButtonAttribute()
        {
        }

        public ButtonAttribute(string name)
        {
            Name = name;
        }

        public ButtonAttribute(ButtonSizes size)
        {
            Size = size;
        }

        public ButtonAttribute(string name, ButtonSizes size)
        {
            Name = name;
            Size = size;
        }

        public string Name { get; private set; }
        public ButtonSizes Size { get; private set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DisableInEditorModeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DisableInPlayModeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TitleGroupAttribute : Attribute
    {
        public TitleGroupAttribute(string title)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition)
        {
            Condition = condition;
        }

        public ShowIfAttribute(string condition, object optionalValue)
        {
            Condition = condition;
            Value = optionalValue;
        }

        public string Condition { get; private set; }
        public object Value { get; private set; }
    }

    public class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }
}
