/*
 * Declares an empty marker attribute; without AttributeUsage, C# allows it once on any target.
 */
using System;

namespace Entry
{
    /// <summary>
    /// 自定义：在相同比较中，忽略指定属性的判断
    /// 
    /// 使用于类的属性
    /// </summary>
    public class IgnoreEqualsPropertyAttribute : System.Attribute
    {
        public IgnoreEqualsPropertyAttribute()
        {
        }

       
    }

}
