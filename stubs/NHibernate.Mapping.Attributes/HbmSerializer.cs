// Stand-in for NHibernate.Mapping.Attributes, written for this project from its callers
// (the real library is not served by the package registry).
// Turns the mapping attributes of an assembly's public classes into one hbm XML document.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace NHibernate.Mapping.Attributes
{
    /// <summary>
    /// Unlike the real library, which is used through an instance such as HbmSerializer.Default
    /// whose Serialize(Assembly) returns a MemoryStream, this class is static and Serialize returns
    /// the mapping XML as a string.
    /// </summary>
    public static class HbmSerializer
    {
        private const string Ns = "urn:nhibernate-mapping-2.2";

        public static string Serialize(Assembly assembly)
        {
            var text = new StringWriter();
            var settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true };
            using (var w = XmlWriter.Create(text, settings))
            {
                w.WriteStartElement("hibernate-mapping", Ns);
                foreach (var type in assembly.GetExportedTypes())
                {
                    var cls = type.GetCustomAttribute<ClassAttribute>(false);
                    if (cls != null)
                        WriteClass(w, type, cls);
                }
                w.WriteEndElement();
            }
            return text.ToString();
        }

        private static void WriteClass(XmlWriter w, Type type, ClassAttribute cls)
        {
            w.WriteStartElement("class", Ns);
            w.WriteAttributeString("name", ClassName(cls.NameType ?? type));
            if (cls.Table != null)
                w.WriteAttributeString("table", cls.Table);
            w.WriteAttributeString("lazy", Bool(cls.Lazy));

            // Element order here ignores the position arguments the real serializer sorts by:
            // every id comes first, then each property's elements in declaration order, base class
            // before derived.
            var props = MappedProperties(type);
            foreach (var p in props)
            {
                var id = p.GetCustomAttribute<IdAttribute>();
                if (id == null)
                    continue;
                w.WriteStartElement("id", Ns);
                w.WriteAttributeString("name", id.Name ?? p.Name);
                if (id.Column != null)
                    w.WriteAttributeString("column", id.Column);
                if (id.TypeType != null)
                    w.WriteAttributeString("type", id.TypeType.Name);
                w.WriteStartElement("generator", Ns);
                w.WriteAttributeString("class", p.GetCustomAttribute<GeneratorAttribute>()?.Class ?? "assigned");
                var param = p.GetCustomAttribute<ParamAttribute>();
                if (param != null)
                {
                    w.WriteStartElement("param", Ns);
                    w.WriteAttributeString("name", param.Name);
                    w.WriteString(param.Content);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }

            foreach (var p in props)
            {
                var prop = p.GetCustomAttribute<PropertyAttribute>();
                if (prop != null)
                {
                    w.WriteStartElement("property", Ns);
                    w.WriteAttributeString("name", prop.Name ?? p.Name);
                    if (prop.Column != null)
                        w.WriteAttributeString("column", prop.Column);
                    if (prop.TypeType != null)
                        w.WriteAttributeString("type", prop.TypeType.Name);
                    if (prop.Length != 0)
                        w.WriteAttributeString("length", prop.Length.ToString());
                    if (!prop.Update)
                        w.WriteAttributeString("update", "false");
                    if (!prop.Insert)
                        w.WriteAttributeString("insert", "false");
                    w.WriteEndElement();
                }

                var m2o = p.GetCustomAttribute<ManyToOneAttribute>();
                if (m2o != null)
                {
                    w.WriteStartElement("many-to-one", Ns);
                    w.WriteAttributeString("name", m2o.Name ?? p.Name);
                    if (m2o.Column != null)
                        w.WriteAttributeString("column", m2o.Column);
                    w.WriteAttributeString("class", ClassName(m2o.ClassType ?? p.PropertyType));
                    w.WriteAttributeString("fetch", m2o.Fetch == FetchMode.Join ? "join" : "select");
                    // Always written as false, whatever the property wants, while the real
                    // serializer writes lazy only when it is set.
                    w.WriteAttributeString("lazy", "false");
                    if (m2o.Cascade != null)
                        w.WriteAttributeString("cascade", m2o.Cascade);
                    w.WriteEndElement();
                }

                var bag = p.GetCustomAttribute<BagAttribute>();
                if (bag != null)
                {
                    w.WriteStartElement("bag", Ns);
                    w.WriteAttributeString("name", bag.Name ?? p.Name);
                    if (bag.Table != null)
                        w.WriteAttributeString("table", bag.Table);
                    w.WriteAttributeString("inverse", Bool(bag.Inverse));
                    if (bag.Cascade != null)
                        w.WriteAttributeString("cascade", bag.Cascade);
                    w.WriteAttributeString("lazy", Bool(bag.Lazy));
                    if (bag.OrderBy != null)
                        w.WriteAttributeString("order-by", bag.OrderBy);
                    w.WriteStartElement("key", Ns);
                    w.WriteAttributeString("column", p.GetCustomAttribute<KeyAttribute>()?.Column);
                    w.WriteEndElement();
                    w.WriteStartElement("one-to-many", Ns);
                    w.WriteAttributeString("class", ClassName(p.GetCustomAttribute<OneToManyAttribute>()?.ClassType));
                    w.WriteEndElement();
                    w.WriteEndElement();
                }
            }
            w.WriteEndElement();
        }

        // Public properties of the class and of its unmapped base classes, base first, each in declaration order.
        private static List<PropertyInfo> MappedProperties(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t != type && t.IsDefined(typeof(ClassAttribute), false))
                    break;
                chain.Insert(0, t);
            }
            return chain
                .SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .OrderBy(p => p.MetadataToken))
                .ToList();
        }

        private static string ClassName(Type type)
        {
            return type.FullName + ", " + type.Assembly.GetName().Name;
        }

        private static string Bool(bool value)
        {
            return value ? "true" : "false";
        }
    }
}
