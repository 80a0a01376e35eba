// Stand-in for Unity's script attributes: SerializeField, RequireComponent, AddComponentMenu.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored; Unity adds that component automatically.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
