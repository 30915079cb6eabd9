using System;

namespace Utlity
{
    /// <summary>
    /// 自定义：实体拷贝（EntityModelUtil.EntityToModelGroup）时忽略此属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IgnorePropertyAttribute : Attribute
    {
    }
}
