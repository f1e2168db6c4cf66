// Replacement of the Behavior Designer runtime: the task attributes (editor information only).
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TaskCategoryAttribute : Attribute
    {
        public readonly string category;
        public TaskCategoryAttribute(string category) { this.category = category; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskDescriptionAttribute : Attribute
    {
        public readonly string description;
        public TaskDescriptionAttribute(string description) { this.description = description; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskIconAttribute : Attribute
    {
        public readonly string iconPath;
        public TaskIconAttribute(string iconPath) { this.iconPath = iconPath; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class HelpURLAttribute : Attribute
    {
        public readonly string url;
        public HelpURLAttribute(string url) { this.url = url; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class ObjectDrawerAttribute : Attribute
    {
    }
}
