/*
 * Copies property values between two objects by reflection. Both public methods feed Copy, which
 * gives each readable, non-indexed source property to the first settable, non-indexed target
 * property that the caller's match accepts. The Group variant also skips properties marked
 * IgnoreProperty on either side.
 */
using System;
using System.Reflection;

namespace Utlity
{
    /// <summary>
    /// 实体属性拷贝
    /// </summary>
    public static class EntityModelUtil
    {
        /// <summary>
        /// 把 source 中与 target 匹配的属性值（含 null）赋给 target
        /// </summary>
        public static void EntityToModel<T1, T2>(T1 source, T2 target, Func<PropertyInfo, PropertyInfo, bool> match)
        {
            Copy(source, target, match, false);
        }

        /// <summary>
        /// 同 EntityToModel，但跳过标记 [IgnoreProperty] 的属性
        /// </summary>
        public static void EntityToModelGroup<T1, T2>(T1 source, T2 target, Func<PropertyInfo, PropertyInfo, bool> match)
        {
            Copy(source, target, match, true);
        }

        private static void Copy(object source, object target, Func<PropertyInfo, PropertyInfo, bool> match, bool skipIgnored)
        {
            // Properties come from the runtime types, not T1 and T2, so a derived object
            // contributes its extra properties too.
            foreach (PropertyInfo p1 in source.GetType().GetProperties())
            {
                if (!p1.CanRead || p1.GetIndexParameters().Length > 0
                    || (skipIgnored && p1.IsDefined(typeof(IgnorePropertyAttribute), true)))
                {
                    continue;
                }
                foreach (PropertyInfo p2 in target.GetType().GetProperties())
                {
                    if (p2.GetSetMethod() == null || p2.GetIndexParameters().Length > 0
                        || (skipIgnored && p2.IsDefined(typeof(IgnorePropertyAttribute), true)) || !match(p1, p2))
                    {
                        continue;
                    }
                    // SetValue throws if the matched property types don't fit. The break means
                    // each source property fills at most one target property.
                    p2.SetValue(target, p1.GetValue(source, null), null);
                    break;
                }
            }
        }
    }
}
