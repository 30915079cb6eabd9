/*
 * Computes a combined grading for a sieve analysis from two tables. Detail1 holds one row per
 * sieve, with a max and a min standard value, their median and the combined result Grad. Detail2
 * holds one row per material, with accumulated values per sieve (AccSieveResi1, AccSieveResi2, and
 * so on) and a proportion PctMtrl. Assigning either list hooks each row's BindData callback:
 * Detail1 rows call BindData1, and Detail2 rows call BindData2, which recomputes every Detail1
 * row. Detail2 must be assigned before any Detail1 row computes, because each computation reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Utlity;

namespace Entry.TestBase
{
    /// <summary>
    /// 表T0501-01-2	集料筛分
    /// </summary>
    [Serializable]
    public class TestGradationBase : BaseEntry
    {
        /// <summary>
        /// Has the same name as BaseEntry's Action RefreshData and hides it: a TestGradationBase
        /// reference sees this field and a BaseEntry reference sees the other. It is NonSerialized,
        /// so a clone starts without it.
        /// </summary>
        [NonSerialized]
        public TestGradRefreshData RefreshData;

        public TestGradationBase() { }

        public TestGradationBase(TestGradRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }
        private string _mixturename;
        private string _gradationtype;
        private int _mtrlnum;
        private decimal? _totalpctmtrl;
        private List<TestGradDetailEntry_1> detail1;
        private List<TestGradDetailEntry_2> detail2;
        /// <summary>
        /// 筛孔Key
        /// </summary>
        private Dictionary<string, List<TestGradDetailEntry_1>> gradType;

        /// <summary>
        /// Keyed by GradationType values; OnValueChangedCals looks up the current type here, so a
        /// missing key or a null dictionary throws there.
        /// </summary>
        public Dictionary<string, List<TestGradDetailEntry_1>> GradType
        {
            get { return gradType; }
            set { gradType = value; }
        }

        /// <summary>
        /// 混合料名称
        /// </summary>
        public string MixtureName
        {
            get { return _mixturename; }
            set
            {
                _mixturename = value;
                OnPropertyChanged("MixtureName");
            }
        }
        /// <summary>
        /// 级配类型
        /// </summary>
        public string GradationType
        {
            get { return _gradationtype; }
            set
            {
                _gradationtype = value;
                OnPropertyChanged("GradationType");
            }
        }
        /// <summary>
        /// 集料种类多少
        /// </summary>
        public int MtrlNum
        {
            get { return _mtrlnum; }
            set
            {
                _mtrlnum = value;
                OnPropertyChanged("MtrlNum");
            }
        }
        public decimal? TotalPctMtrl
        {
            get { return _totalpctmtrl; }
            set
            {
                _totalpctmtrl = value;
                OnPropertyChanged("TotalPctMtrl");
            }
        }
        /// <summary>
        /// 表1数据
        /// </summary>
        public List<TestGradDetailEntry_1> Detail1
        {
            get { return detail1; }
            set
            {
                detail1 = value;
                // The list must not be null, because RefDetail1 enumerates it; assigning it hooks
                // the rows but computes nothing yet.
                RefDetail1();
            }
        }
        /// <summary>
        /// 表2数据
        /// </summary>
        public List<TestGradDetailEntry_2> Detail2
        {
            get { return detail2; }
            set
            {
                detail2 = value;
                // The list must not be null; assigning it only wires the rows, and Detail1 is
                // recomputed when a row calls back.
                InitDetail2();
            }
        }
        /// <summary>
        /// 初始化表二数据
        /// </summary>
        private void InitDetail2()
        {
            foreach (TestGradDetailEntry_2 detail in detail2)
            {
                detail.BindData = BindData2;
            }
        }

        private void RefDetail1()
        {
            foreach (TestGradDetailEntry_1 detail in detail1)
            {
                detail.BindData = new TestGradDetailEntry_1.TestGradDetailEntryEventHandle(BindData1);
            }
        }

        /// <summary>
        /// 表一计算中值和合成级配实际通过筛孔重量百分数X
        /// </summary>
        /// <param name="detail"></param>
        private void BindData1(TestGradDetailEntry_1 detail)
        {
            int index;
            // Rows missing either standard value are left untouched, including their previous
            // Grad.
            if (detail.MaxStdAccSieveResi != null && detail.MinStdAccSieveResi != null)
            {
                // The median of the two values, to one decimal: 95 and 100 give 97.5.
                detail.MediumValue = Utlity.DataConvert.RoundNumeric((detail.MaxStdAccSieveResi.Value + detail.MinStdAccSieveResi.Value) / 2, 1);
                // Grad is summed afresh over the materials on every pass.
                detail.Grad = null;
                // Sieve serial n reads property AccSieveResi(n+1) on each material, so serial 0
                // reads AccSieveResi1; SieveHoleSerial must be set and the named property must
                // exist, or the lookup throws.
                index = detail.SieveHoleSerial.Value + 1;
                Type type = typeof(TestGradDetailEntry_2);
                for (int i = 0; i < detail2.Count; i++)
                {
                    PropertyInfo prop = type.GetProperty("AccSieveResi" + index);
                    decimal? Value = (decimal?)prop.GetValue(detail2[i], null);
                    // Materials missing either value are skipped. For example, 95.0 × 0.6 and 40.0
                    // × 0.4 give 57.0 + 16.0, so Grad is 73.0; if no material has both values,
                    // Grad stays null.
                    if (Value != null && detail2[i].PctMtrl != null)
                    {
                        var v = Utlity.DataConvert.RoundNumeric(Value.Value * detail2[i].PctMtrl.Value, 1);
                        // A null rounded product clears the running sum, and later materials start
                        // it again from their own product.
                        if (v == null)
                        {
                            detail.Grad = null;
                        }
                        else
                        {
                            // The first material starts the sum, the others add to it.
                            detail.Grad = (detail.Grad ?? 0) + v.Value;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 表二改变时重算表一各筛孔的合成级配
        /// </summary>
        private void BindData2()
        {
            // Every sieve row is recomputed, because one material row feeds all of them.
            foreach (TestGradDetailEntry_1 detail in detail1)
            {
                BindData1(detail);
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Reached only through OnPropertyChanged, which calls this hook only while a
            // PropertyChanged handler is subscribed, so setting GradationType with no handler
            // applies no template.
            if (propertyName == "GradationType")
            {
                var d1 = GradType[_gradationtype];
                // Template row i pairs with detail1 row i, so detail1 needs at least as many rows
                // as the template. The matcher pairs properties of the same name and type, and
                // each row is recomputed right after.
                for (int i = 0; i < d1.Count; i++)
                {
                    EntityModelUtil.EntityToModel<TestGradDetailEntry_1, TestGradDetailEntry_1>(d1[i], detail1[i],
                        (p1, p2) => p1.Name == p2.Name && p1.PropertyType == p2.PropertyType);
                    BindData1(detail1[i]);
                }
            }
        }
    }
}
