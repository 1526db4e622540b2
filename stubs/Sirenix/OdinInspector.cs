// Stand-in for the Odin Inspector package: inspector attributes (markers only) and a scriptable
// object base class.
using System;

namespace Sirenix.OdinInspector
{
    public enum ButtonSizes
    {
        Small
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ButtonAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the name and size, while Odin's ButtonAttribute keeps them to label and
        /// size the inspector button.
        /// </summary>
        public ButtonAttribute(string name)
        {
        }

        public ButtonAttribute(string name, ButtonSizes size)
        {
        }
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
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ShowIfAttribute : Attribute
    {
        public ShowIfAttribute(string condition, object optionalValue)
        {
        }
    }

    public class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }
}
