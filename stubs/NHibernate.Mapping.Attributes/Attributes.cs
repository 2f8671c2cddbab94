// Stand-in for NHibernate.Mapping.Attributes, written for this project from its callers
// (the real library is not served by the package registry). Only the members the models use.
// The position argument of the constructors only orders elements in the real library; it is ignored here.
using System;

namespace NHibernate.Mapping.Attributes
{
    public enum FetchMode { Select, Join }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ClassAttribute : Attribute
    {
        public ClassAttribute() { }
        public ClassAttribute(int position) { }
        public string Table { get; set; }
        public Type NameType { get; set; }
        public bool Lazy { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class IdAttribute : Attribute
    {
        public IdAttribute() { }
        public IdAttribute(int position) { }
        public string Name { get; set; }
        public string Column { get; set; }
        public Type TypeType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GeneratorAttribute : Attribute
    {
        public GeneratorAttribute() { }
        public GeneratorAttribute(int position) { }
        public string Class { get; set; }
    }

    /// <summary>A parameter of the id's generator, e.g. the sequence name.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ParamAttribute : Attribute
    {
        public ParamAttribute() { }
        public ParamAttribute(int position) { }
        public string Name { get; set; }
        public string Content { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PropertyAttribute : Attribute
    {
        public PropertyAttribute() { }
        public PropertyAttribute(int position) { }
        public string Name { get; set; }
        public string Column { get; set; }
        public int Length { get; set; }
        public Type TypeType { get; set; }
        public bool Update { get; set; } = true;
        public bool Insert { get; set; } = true;
    }

    /// <summary>
    /// Unlike the real NHibernate.Mapping.Attributes attribute, which offers a Lazy setting, this
    /// one has none, so every many-to-one it maps is written with lazy false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ManyToOneAttribute : Attribute
    {
        public ManyToOneAttribute() { }
        public ManyToOneAttribute(int position) { }
        public string Name { get; set; }
        public string Column { get; set; }
        public Type ClassType { get; set; }
        public FetchMode Fetch { get; set; }
        public string Cascade { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class BagAttribute : Attribute
    {
        public BagAttribute() { }
        public BagAttribute(int position) { }
        public string Name { get; set; }
        public string Table { get; set; }
        public bool Inverse { get; set; }
        public string Cascade { get; set; }
        public bool Lazy { get; set; } = true;
        public string OrderBy { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class KeyAttribute : Attribute
    {
        public KeyAttribute() { }
        public KeyAttribute(int position) { }
        public string Column { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class OneToManyAttribute : Attribute
    {
        public OneToManyAttribute() { }
        public OneToManyAttribute(int position) { }
        public Type ClassType { get; set; }
    }
}
