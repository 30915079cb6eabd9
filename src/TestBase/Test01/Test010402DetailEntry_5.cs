/*
 * Holds one group of sample rows as a nested list of up to DETAIL2_COUNT2 Test010402DetailEntry_4
 * rows. New rows are made only through AddNewRow, which hands the group's RefreshData callback
 * down to each row. CopyTo rebuilds another group's rows from this one, then copies the group's
 * own properties where name and type match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test01
{
    /// <summary>
    /// 液性、塑性时间的变化(新增明细列表)
    /// </summary>
    [Serializable]
    public class Test010402DetailEntry_5 : TestDetailGroupBase<Test010402DetailEntry_5>
    {
        public Test010402DetailEntry_5()
            : base()
        {
            // The list starts empty and non-null, which AddNewRow and CopyTo rely on when they
            // read its Count.
            DetailEntry = new List<Test010402DetailEntry_4>();
        }

        #region 属性

        /// <summary>
        /// 同组试样的序号
        /// </summary>
        private int? _groupserial;

        public int? GroupSerial
        {
            get { return this._groupserial; }
            set { this._groupserial = value; }
        }

        #endregion

        [NonSerialized()]
        public Action<bool> IsDirectChanged;

        /// <summary>
        /// Adds only error logging around the base recalculation; the exception is rethrown so
        /// callers still see it.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message +
                             "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void CopyTo(Test010402DetailEntry_5 target)
        {
            // Clearing first means each target row is a fresh one made by the target's AddNewRow,
            // so it carries the target's RefreshData rather than old values or callbacks.
            target.DetailEntry.Clear();
            for (int i = 0; i < DetailEntry.Count; i++)
            {
                if (target.DetailEntry.Count <= i)
                {
                    target.AddNewRow();
                }
                // Copies row i onto target row i only where both name and property type match; for
                // example, a decimal? property copies only onto a decimal? property of the same
                // name.
                EntityModelUtil.EntityToModelGroup<Test010402DetailEntry_4, Test010402DetailEntry_4>(DetailEntry[i], target.DetailEntry[i], (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
            }
            EntityModelUtil.EntityToModelGroup<Test010402DetailEntry_5, Test010402DetailEntry_5>(this, target, (p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; });
        }

        public const int DETAIL2_COUNT2 = 14;

        #region 集合

        private List<Test010402DetailEntry_4> detailEntry;

        [IgnoreProperty]
        public List<Test010402DetailEntry_4> DetailEntry
        {
            get { return this.detailEntry; }
            set { this.detailEntry = value; }
        }

        #endregion

        public void AddNewRow()
        {
            // Once the list holds 14 rows, the call returns without adding anything.
            if (!(DetailEntry.Count < DETAIL2_COUNT2))
            {
                return;
            }

            Test010402DetailEntry_4 entry = new Test010402DetailEntry_4();
            entry.RefreshData = RefreshData;
            DetailEntry.Add(entry);
        }
    }
}
