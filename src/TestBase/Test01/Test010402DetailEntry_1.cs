/*
 * Models a group of at most three detail rows and keeps three averages over them: expansion, dry
 * density and water content. Each average is exposed under two names that share one backing field.
 * AddNewRow numbers each new row, passes on this group's RefreshData and subscribes to the row's
 * three events. When a row raises one of them, the matching average is recomputed from the rows
 * that have a value and written through the P-prefixed property. CopyTo copies into a target of
 * the same type without clearing its rows first, so existing target rows and their event wiring
 * are reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Utlity;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010402DetailEntry_1 : DataSourceItem<Test010402DetailEntry_2>
    {
        /// <summary>
        /// 明细项的最大数量。
        /// </summary>
        public const int DEATIL_MAX_COUNT = 3;

        /// <summary>
        /// 初始化
        /// </summary>
        public Test010402DetailEntry_1()
        {
            DetailEntry = new List<Test010402DetailEntry_2>();
        }

        #region Public Members

        /// <summary>
        /// This field backs both AvgExpaRatio and PAvgExpaRatio. Setting either property changes
        /// both, but the change is announced only under the name of the property used.
        /// </summary>
        private decimal? _avgexparatio;

        /// <summary>
        /// 平均膨胀量。
        /// </summary>
        public decimal? AvgExpaRatio
        {
            get
            {
                return _avgexparatio;
            }
            set
            {
                _avgexparatio = value;
                OnPropertyChanged("AvgExpaRatio");
            }
        }

        /// <summary>
        /// Shared by dAvgDry and PdAvgDry in the same way as the expansion field above.
        /// </summary>
        private decimal? _davgdry;

        /// <summary>
        /// 平均干密度。
        /// </summary>
        public decimal? dAvgDry
        {
            get
            {
                return _davgdry;
            }
            set
            {
                _davgdry = value;
                OnPropertyChanged("dAvgDry");
            }
        }

        /// <summary>
        /// Shared by mAvgWater and PmAvgWater in the same way as the expansion field above.
        /// </summary>
        private decimal? _mavgwater;

        /// <summary>
        /// 平均含水量。
        /// </summary>
        public decimal? mAvgWater
        {
            get
            {
                return _mavgwater;
            }
            set
            {
                _mavgwater = value;
                OnPropertyChanged("mAvgWater");
            }
        }

        /// <summary>
        /// 平均膨胀量。
        /// </summary>
        public decimal? PAvgExpaRatio
        {
            // The auto-average methods write through this property, so OnPropertyChanged receives
            // "PAvgExpaRatio", not "AvgExpaRatio".
            get
            {
                return _avgexparatio;
            }
            set
            {
                _avgexparatio = value;
                OnPropertyChanged("PAvgExpaRatio");
            }
        }

        /// <summary>
        /// 平均干密度。
        /// </summary>
        public decimal? PdAvgDry
        {
            get
            {
                return _davgdry;
            }
            set
            {
                _davgdry = value;
                OnPropertyChanged("PdAvgDry");
            }
        }

        /// <summary>
        /// 平均含水量。
        /// </summary>
        public decimal? PmAvgWater
        {
            get
            {
                return _mavgwater;
            }
            set
            {
                _mavgwater = value;
                OnPropertyChanged("PmAvgWater");
            }
        }

        #endregion

        /// <summary>
        /// 自动计算平均膨胀量。
        /// </summary>
        private void AutoAvgExpaRatio()
        {
            // Rows with no ExpaRatio are skipped, so the average covers only filled rows. For
            // example, rows of 1.20, empty and 1.35 give the list [1.20, 1.35].
            List<decimal> list = DetailEntry.Where(item => item.ExpaRatio.HasValue).Select(item => item.ExpaRatio.Value).ToList();
            decimal? avg = TestCalculate.AutoAvg(list);
            // A value from TestCalculate.AutoAvg is rounded to 2 decimals. A null result is stored
            // as is and clears the average.
            this.PAvgExpaRatio = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 2) : avg;
        }

        /// <summary>
        /// 自动计算平均干密度。
        /// </summary>
        private void AutoAvgDry()
        {
            List<decimal> list = DetailEntry.Where(item => item.dDry.HasValue).Select(item => item.dDry.Value).ToList();
            decimal? avg = TestCalculate.AutoAvg(list);
            // Dry density is also rounded to 2 decimals, and a null average clears it.
            this.PdAvgDry = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 2) : avg;
        }

        /// <summary>
        /// 自动计算平均含水量。
        /// </summary>
        private void AutoAvgWater()
        {
            List<decimal> list = DetailEntry.Where(item => item.mWater.HasValue).Select(item => item.mWater.Value).ToList();
            decimal? avg = TestCalculate.AutoAvg(list);
            // Water content is rounded to 0 decimals, unlike the two other averages.
            this.PmAvgWater = avg.HasValue ? DataConvert.RoundNumeric(avg.Value, 0) : avg;
        }

        /// <summary>
        /// 拷贝至目标。
        /// </summary>
        /// <param name="target"></param>
        public override void CopyTo(DataSourceItem<Test010402DetailEntry_2> target)
        {
            // A target of this same type takes the path below. Any other target falls back to the
            // base copy, which clears and rebuilds the target's rows.
            if (target is Test010402DetailEntry_1)
            {
                Test010402DetailEntry_1 detail1 = target as Test010402DetailEntry_1;
                EntityModelUtil.EntityToModelGroup(this, detail1, delegate(PropertyInfo p1, PropertyInfo p2)
                {
                    return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; ;
                });
                // Unlike the base copy, the target's rows are not cleared. Existing rows keep
                // their AutoAvg handlers, and target rows beyond the source count are left as they
                // were.
                for (int i = 0; i < DetailEntry.Count; i++)
                {
                    if (!(detail1.DetailEntry.Count > i))
                    {
                        // New rows are made by this class's AddNewRow, so they get a test number,
                        // RefreshData and the average handlers.
                        detail1.AddNewRow();
                    }
                    EntityModelUtil.EntityToModelGroup(DetailEntry[i], detail1.DetailEntry[i], delegate(PropertyInfo p1, PropertyInfo p2)
                    {
                        return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; ;
                    });
                }
            }
            else
            {
                base.CopyTo(target);
            }
        }

        /// <summary>
        /// 添加新行。
        /// </summary>
        public override void AddNewRow()
        {
            // At DEATIL_MAX_COUNT (3) rows, further calls silently add nothing.
            if (DetailEntry.Count >= Test010402DetailEntry_1.DEATIL_MAX_COUNT)
            {
                return;
            }
            // TestTimes counts from 1 using the current size, so the rows are numbered 1, 2 and 3.
            Test010402DetailEntry_2 entry = new Test010402DetailEntry_2() { TestTimes = DetailEntry.Count + 1, RefreshData = this.RefreshData };
            // This wiring recomputes the group averages whenever the row raises these events. A
            // row put straight into DetailEntry with List.Add, instead of through AddNewRow, is
            // not wired.
            entry.AutoAvgExpaRatio += new Action(AutoAvgExpaRatio);
            entry.AutoAvgDry += new Action(AutoAvgDry);
            entry.AutoAvgWater += new Action(AutoAvgWater);
            DetailEntry.Add(entry);
        }
    }
}
