// Stand-in for Unity's attributes: SerializeField, Header, Tooltip, CreateAssetMenu, ExecuteInEditMode.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a private field as serialized (copied by Instantiate, read and written by JsonUtility).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// An inspector header above a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>The header text.</summary>
        public readonly string header;

        /// <summary>Creates the header.</summary>
        public HeaderAttribute(string a_header)
        {
            header = a_header;
        }
    }

    /// <summary>
    /// An inspector tooltip of a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        /// <summary>The tooltip text.</summary>
        public readonly string tooltip;

        /// <summary>Creates the tooltip.</summary>
        public TooltipAttribute(string a_tooltip)
        {
            tooltip = a_tooltip;
        }
    }

    /// <summary>
    /// Editor menu entry that creates an asset of the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        /// <summary>Default file name.</summary>
        public string fileName { get; set; }
        /// <summary>Menu path.</summary>
        public string menuName { get; set; }
        /// <summary>Menu position.</summary>
        public int order { get; set; }
    }

    /// <summary>
    /// The script also runs in the editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
