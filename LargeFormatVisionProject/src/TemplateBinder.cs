/*
 * Limits which types a binary deserializer may create from template data. BindToType resolves the
 * serialized names to a Type, and IsAllowed checks that Type recursively; anything refused throws
 * SerializationException. Arrays and List<T> are judged by their element type. Primitives, string,
 * object and ArrayList always pass, and other types pass only when their assembly's simple name is
 * listed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace LargeFormatVisionProject
{
    /// <summary>
    /// 模板文件(.ymtpl)、模板库文件和上位机传入的模板字节反序列化时只允许其中会出现的类型：
    /// 本程序各部分和HALCON的类、基本类型、字符串及它们的数组、ArrayList和List。
    /// 其它类型抛出SerializationException，文件不会创建任何别的对象。
    /// </summary>
    public sealed class TemplateBinder : SerializationBinder
    {
        static readonly string[] AllowedAssemblies = { "LargeFormatVisionProject", "RenveBex", "ShapeMatchTool", "halcondotnet" };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // A name that cannot be resolved gives null, which is refused like a disallowed type.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed in a template file: " + typeName);
            }
            return type;
        }

        static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                // Nested arrays recurse, e.g. int[][] checks int[], then int.
                return IsAllowed(type.GetElementType());
            }
            if (type.IsPrimitive || type == typeof(string) || type == typeof(object) || type == typeof(ArrayList))
            {
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsAllowed(type.GetGenericArguments()[0]);
            }
            // Exact, case-sensitive match on the simple assembly name, so a type from any assembly
            // not listed here is refused.
            return Array.IndexOf(AllowedAssemblies, type.Assembly.GetName().Name) >= 0;
        }
    }
}
