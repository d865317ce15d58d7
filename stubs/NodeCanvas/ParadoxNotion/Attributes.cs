// Stand-in for ParadoxNotion's Name and Category attributes: the name and menu category under which
// a task (or a task's field) is shown in the graph editor. They only mark.
using System;

namespace ParadoxNotion.Design
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field)]
    public sealed class NameAttribute : Attribute
    {
        public readonly string name;

        public NameAttribute(string a_name)
        {
            name = a_name;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CategoryAttribute : Attribute
    {
        public readonly string category;

        public CategoryAttribute(string a_category)
        {
            category = a_category;
        }
    }
}
