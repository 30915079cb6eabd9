/*
 * Models a group row: a nullable group number plus a list of detail rows of type T, where T must
 * derive from TestDetailGroupBase<T> and have a parameterless constructor. CopyTo copies group
 * properties whose name and type match, then rebuilds the target's rows through the target's own
 * AddNewRow. A subclass that overrides AddNewRow therefore decides how copied rows are created.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Utlity;

namespace Entry.TestBase
{
    /// <summary>
    /// 数据源项。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class DataSourceItem<T> : BaseEntry where T : TestDetailGroupBase<T>, new()
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public DataSourceItem()
        {
            // Creating the list here lets AddNewRow and CopyTo use it without a null check.
            this.DetailEntry = new List<T>();
        }

        private int? _groupserial;

        private List<T> detailEntry;

        /// <summary>
        /// 组号。
        /// </summary>
        public int? GroupSerial
        {
            get { return _groupserial; }
            set { _groupserial = value; }
        }

        /// <summary>
        /// 明细项。
        /// </summary>
        [IgnorePropertyAttribute]
        public List<T> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        /// <summary>
        /// 拷贝至目标。
        /// </summary>
        /// <param name="target"></param>
        public virtual void CopyTo(DataSourceItem<T> target)
        {
            Utlity.EntityModelUtil.EntityToModelGroup(this, target, delegate(PropertyInfo p1, PropertyInfo p2) 
            {
                return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; ;
            });
            // After the clear, the count check below is true on every pass. Each source row
            // therefore causes one AddNewRow call, and the copy into index i expects that call to
            // have added a row.
            target.DetailEntry.Clear();
            for (int i = 0; i < DetailEntry.Count; i++)
            {
                if (!(target.DetailEntry.Count > i))
                {
                    target.AddNewRow();
                }
                // Each detail row is copied property by property into the target row at the same
                // index, using the same name-and-type match as the group copy.
                Utlity.EntityModelUtil.EntityToModelGroup(DetailEntry[i], target.DetailEntry[i], delegate(PropertyInfo p1, PropertyInfo p2)
                {
                    return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; ;
                });
            }
        }

        /// <summary>
        /// 添加新行。
        /// </summary>
        public virtual void AddNewRow()
        {
            DetailEntry.Add(new T());
        }
    }
}
