/*
 * Computes apparent density from two runs, labelled standard method and substitute method. When
 * the two agree within 0.02 they are averaged, and the average is divided by a water density
 * looked up from the temperature to give the relative density. OnValueChangedCals drives this:
 * each branch keys on one property name, calls an Auto method or sets the average, and writes
 * P-properties whose setters pass their own names to OnPropertyChanged. OverProofInfo calls
 * OnValueChangedCals directly, so its message goes out through SetMsg. Plain-named properties
 * share the same fields but raise nothing.
 */
using System;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// Delegates and SetMsg's backing field are excluded from serialization, so they are null after
    /// deserialization and are null-checked before use.
    /// </summary>
    [Serializable]
    public class Test021703DetailEntry2 : BaseEntry
    {
        private const string TESTMETHOD1 = "标准法";
        private const string TESTMETHOD2 = "代用法";
        /// <summary>
        /// Assigned to OverProofInfo when the two densities differ by more than 0.02; the text asks
        /// for the test to be repeated.
        /// </summary>
        private const string AVG_MSG1 = "两次密度结果超差，请重新试验！";

        //输出 - 刷新数据委托
        [NonSerialized]
        public Test021703EntryRefreshData RefreshData;

        //输出 - 显示消息
        [NonSerialized]
        public Test021703EntryShowAvgMessage RefreshMsg;

        /// <summary>
        /// The field: target puts NonSerialized on the compiler-generated delegate field behind
        /// this event, since the attribute cannot go on an event itself.
        /// </summary>
        [field: NonSerialized]
        public event Test021703EntrySetStr SetMsg;

        private int _testdata2id;
        public int TestData2ID { get { return this._testdata2id; } set { this._testdata2id = value; } }

        private string _testserialid;
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }

        private decimal? _t;
        public decimal? T { get { return _t; } set { _t = value; } }

        private decimal? _dwater;
        public decimal? dWater { get { return _dwater; } set { _dwater = value; } }

        /// <summary>
        /// Suffix 1 is the standard-method run and suffix 2 the substitute-method run; each plain
        /// property shares its field with a P-prefixed twin, and only the twin notifies.
        /// </summary>
        private decimal? _mbefore1;
        public decimal? mBefore1 { get { return _mbefore1; } set { _mbefore1 = value; } }

        private decimal? _mafter1;
        public decimal? mAfter1 { get { return _mafter1; } set { _mafter1 = value; } }

        private decimal? _pycnbefore1;
        public decimal? PycnBefore1 { get { return _pycnbefore1; } set { _pycnbefore1 = value; } }

        private decimal? _pycnafter1;
        public decimal? PycnAfter1 { get { return _pycnafter1; } set { _pycnafter1 = value; } }

        private decimal? _dore1;
        public decimal? dOre1 { get { return _dore1; } set { _dore1 = value; } }

        private decimal? _mbefore2;
        public decimal? mBefore2 { get { return _mbefore2; } set { _mbefore2 = value; } }

        private decimal? _mafter2;
        public decimal? mAfter2 { get { return _mafter2; } set { _mafter2 = value; } }

        private decimal? _pycnbefore2;
        public decimal? PycnBefore2 { get { return _pycnbefore2; } set { _pycnbefore2 = value; } }

        private decimal? _pycnafter2;
        public decimal? PycnAfter2 { get { return _pycnafter2; } set { _pycnafter2 = value; } }

        private decimal? _dore2;
        public decimal? dOre2 { get { return _dore2; } set { _dore2 = value; } }

        private decimal? _doreavg;
        public decimal? dOreAvg { get { return _doreavg; } set { _doreavg = value; } }

        private decimal? _dorerelative;
        public decimal? dOreRelative { get { return _dorerelative; } set { _dorerelative = value; } }

        //温度
        public decimal? PT { get { return _t; } set { _t = value; OnPropertyChanged("PT"); } }

        //水密度
        public decimal? PdWater { get { return _dwater; } set { _dwater = value; OnPropertyChanged("PdWater"); } }

        //标准法 - 试样和试样瓶和玻璃平板和水的总质量
        public decimal? PmBefore1 { get { return _mbefore1; } set { _mbefore1 = value; OnPropertyChanged("PmBefore1"); } }

        //标准法 - 试样和试样瓶和玻璃平板和水及剩余试样的总质量
        public decimal? PmAfter1 { get { return _mafter1; } set { _mafter1 = value; OnPropertyChanged("PmAfter1"); } }

        //标准法 - 试验前比重瓶值
        public decimal? PPycnBefore1 { get { return _pycnbefore1; } set { _pycnbefore1 = value; OnPropertyChanged("PPycnBefore1"); } }

        //标准法 - 试验后比重瓶值
        public decimal? PPycnAfter1 { get { return _pycnafter1; } set { _pycnafter1 = value; OnPropertyChanged("PPycnAfter1"); } }

        //标准法 - 表观密度（单位：g/cm3）
        public decimal? PdOre1 { get { return _dore1; } set { _dore1 = value; OnPropertyChanged("PdOre1"); } }

        //代用法 - 试样和试样瓶和玻璃平板和水的总质量
        public decimal? PmBefore2 { get { return _mbefore2; } set { _mbefore2 = value; OnPropertyChanged("PmBefore2"); } }

        //代用法 - 试样和试样瓶和玻璃平板和水及剩余试样的总质量
        public decimal? PmAfter2 { get { return _mafter2; } set { _mafter2 = value; OnPropertyChanged("PmAfter2"); } }

        //代用法 - 试验前比重瓶值
        public decimal? PPycnBefore2 { get { return _pycnbefore2; } set { _pycnbefore2 = value; OnPropertyChanged("PPycnBefore2"); } }

        //代用法 - 试验后比重瓶值
        public decimal? PPycnAfter2 { get { return _pycnafter2; } set { _pycnafter2 = value; OnPropertyChanged("PPycnAfter2"); } }

        //代用法 - 表观密度（单位：g/cm3）
        public decimal? PdOre2 { get { return _dore2; } set { _dore2 = value; OnPropertyChanged("PdOre2"); } }

        //平均表观密度（g/cm3）
        public decimal? PdOreAvg { get { return _doreavg; } set { _doreavg = value; OnPropertyChanged("PdOreAvg"); } }

        //表观相对密度
        public decimal? PdOreRelative { get { return _dorerelative; } set { _dorerelative = value; } }

        //获取密度
        Func<decimal, decimal, decimal, decimal, decimal> GetdOre = (mb, ma, pa, pb) =>
        {
            // Called as (before mass, after mass, after reading, before reading): masses 150.0 and
            // 97.0 with readings 40.0 and 20.0 give 53.0 / 20.0 = 2.65.
            return (mb - ma) / (pa - pb);
        };

        //获取表观相对密度
        Func<decimal, decimal, decimal> GetdOreRelative = (doa, dw) =>
        {
            // 2.650 / 0.99705 gives about 2.6578 before rounding.
            return (doa / dw);
        };

        //超差 绝对差值大于0．02 平均值误差
        Func<decimal, bool> GetIsOverDiff = diff =>
        {
            // A difference of exactly 0.02 still counts as within tolerance.
            if (diff <= 0.02M)
                return false;
            else
                return true;
        };

        /// <summary>
        /// The setter calls OnValueChangedCals directly, so every assignment, even clearing to
        /// empty, is forwarded to SetMsg and triggers another RefreshData.
        /// </summary>
        private string _overProofInfo;
        public string OverProofInfo { get { return this._overProofInfo; } set { this._overProofInfo = value; OnValueChangedCals("OverProofInfo"); } }

        public Test021703DetailEntry2()
        {
        }

        //计算相关事件
        public override void OnValueChangedCals(string propertyName)
        {
            // RefreshData is called at the end of every call whatever the name, so a nested
            // OverProofInfo call refreshes once more before the outer call finishes.
            try
            {
                //自动计算水密度
                if (propertyName == "PT")
                {
                    AutodWater();
                }

                //自动计算表观相对密度
                if (propertyName == "PdWater" || propertyName == "PdOreAvg")
                {
                    AutodOreRelative();
                }

                //标准法表观密度
                if (propertyName == "PmBefore1" || propertyName == "PmAfter1" || propertyName == "PPycnBefore1" || propertyName == "PPycnAfter1")
                {
                    AutodOre1();
                }

                //代用法表观密度
                if (propertyName == "PmBefore2" || propertyName == "PmAfter2" || propertyName == "PPycnBefore2" || propertyName == "PPycnAfter2")
                {
                    AutodOre2();
                }

                //自动计算平均表观密度
                if (propertyName == "PdOre1" || propertyName == "PdOre2")
                {
                    // Clearing first sends an empty string to SetMsg, so a stale tolerance message
                    // is dropped whenever a density changes.
                    this.OverProofInfo = string.Empty;
                    if (this.PdOre1 != null && this.PdOre2 == null)
                    {
                        // With one result, the average is that result unchanged, already rounded
                        // to 3 digits in AutodOre.
                        this.PdOreAvg = this.PdOre1;
                    }
                    else if (this.PdOre1 == null && this.PdOre2 != null)
                    {
                        this.PdOreAvg = this.PdOre2;
                    }
                    else if (this.PdOre1 != null && this.PdOre2 != null)
                    {
                        // 2.651 and 2.664 differ by 0.013, so 2.6575 goes to RoundNumeric with 3;
                        // 2.650 and 2.675 differ by 0.025, so the average is cleared and the
                        // message set.
                        decimal diff = Math.Abs(this.PdOre1.Value - this.PdOre2.Value);

                        if (GetIsOverDiff(diff) == false)
                        {
                            this.PdOreAvg = Utlity.DataConvert.RoundNumeric((this.PdOre1.Value + this.PdOre2.Value) / 2, 3);
                        }
                        else
                        {
                            this.PdOreAvg = null;
                            this.OverProofInfo = AVG_MSG1;
                        }
                    }
                    else
                    {
                        this.PdOreAvg = null;
                    }
                }

                //展示错误消息
                if (propertyName == "OverProofInfo")
                {
                    if (SetMsg != null) SetMsg(this.OverProofInfo);
                }

                //刷新数据
                if (this.RefreshData != null)
                    RefreshData();
            }
            catch (Exception err)
            {
                // Logs message and stack trace, then rethrows so the caller still sees the
                // failure.
                Utlity.LogManage.GetInstance().WriteError(err.Message + "\n" + err.StackTrace);
                throw err;
            }
        }

        //自动计算水密度
        private void AutodWater()
        {
            if (PT.HasValue)
            {
                // A new cache object is created per lookup; GetSGwMap turns the temperature into a
                // water density or null, and a null result leaves PdWater null.
                Utlity.ISGwMapCache wat = new Utlity.CorrectCache010102();
                var newDwater = wat.GetSGwMap(PT.Value);
                if (newDwater.HasValue)
                {
                    this.PdWater = Utlity.DataConvert.RoundNumeric(newDwater.Value, 5);
                }
                else
                {
                    this.PdWater = null;
                }
            }
            else
            {
                this.PdWater = null;
            }
        }

        //自动计算表观相对密度
        private void AutodOreRelative()
        {
            // Water density must be present and non-zero to avoid division by zero; otherwise the
            // relative density is cleared.
            if (PdWater != null && PdOreAvg != null && PdWater != 0)
            {
                this.PdOreRelative = Utlity.DataConvert.RoundNumeric(GetdOreRelative(PdOreAvg.Value, PdWater.Value), 3);
            }
            else
            {
                this.PdOreRelative = null;
            }
        }

        //自动计算标准法表观密度
        private void AutodOre1()
        {
            // All four inputs must exist and the two pycnometer readings must differ, since their
            // difference is GetdOre's divisor; otherwise PdOre1 is cleared.
            if (PmBefore1 != null && PmAfter1 != null && PPycnBefore1 != null && PPycnAfter1 != null && PPycnAfter1 != PPycnBefore1)
            {
                this.PdOre1 = Utlity.DataConvert.RoundNumeric(GetdOre(PmBefore1.Value, PmAfter1.Value, PPycnAfter1.Value, PPycnBefore1.Value), 3);
            }
            else
            {
                this.PdOre1 = null;
            }
        }

        //自动计算代用法表观密度
        private void AutodOre2()
        {
            // Same guard and formula for the substitute-method run.
            if (PmBefore2 != null && PmAfter2 != null && PPycnBefore2 != null && PPycnAfter2 != null && PPycnAfter2 != PPycnBefore2)
            {
                this.PdOre2 = Utlity.DataConvert.RoundNumeric(GetdOre(PmBefore2.Value, PmAfter2.Value, PPycnAfter2.Value, PPycnBefore2.Value), 3);
            }
            else
            {
                this.PdOre2 = null;
            }
        }
    }
}
