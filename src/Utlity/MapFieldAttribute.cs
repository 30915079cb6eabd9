/*
 * Attribute for properties that takes a column name and a type name.
 */
using System;

namespace Utlity
{
    /// <summary>
    /// 自定义：属性对应的数据库字段名及类型
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MapFieldAttribute : Attribute
    {
        public MapFieldAttribute(string column, string typeName)
        {
        }
    }
}
