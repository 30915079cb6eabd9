/*
 * Holds one row of wet density, moisture, dry density and compaction at left, middle and right
 * positions. Each value has two property names over the same field. The plain names only store the
 * value, so loading a row through them computes nothing. The P-prefixed names store the value and
 * then call OnValueChangedCals, which derives dry density per position from wet density and
 * moisture, and compaction per position from dry density and maximum dry density. Computed values
 * are assigned through P setters, so an edit cascades from dry density on to compaction. Missing
 * inputs or zero divisors set results to null.
 */
namespace Entry.TestBase.Test14
{
    using System;
    using Utlity;

    /// <summary>
    /// 含水率含水率含水率灌砂法灌砂法灌砂法
    /// </summary>
    [Serializable]
    public class Test140204DetailEntry : BaseEntry
    {
        /// <summary>
        /// Dry density from wet density (arg1) and moisture percent (arg2). For example, 2.20 and
        /// 10 give 2.20 / 1.10 = 2.00. Callers check first that the divisor is not zero.
        /// </summary>
        private Func<decimal, decimal, decimal> GetdDry =
            (arg1, arg2) => { return arg1 / (1 + 0.01M * arg2); };
        /// <summary>
        /// Compaction percent from dry density (arg1) and maximum dry density (arg2). For example,
        /// 2.00 and 2.10 give 95.238..., which the caller rounds to one place. Callers exclude a
        /// zero arg2.
        /// </summary>
        private Func<decimal, decimal, decimal> GetComp =
            (arg1, arg2) => { return arg1 * 100 / arg2; };


        #region Fields

        private int _testdata1id;

        private string _testserialid;

        private string _operator;

        /// <summary>
        /// Set to the current time when the object is built, unless a caller replaces it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;

        private int? _testserial;

        private string _stake;

        private decimal? _dwetleft;

        private decimal? _dwetmid;

        private decimal? _dwetright;

        private decimal? _wleft;

        private decimal? _wmid;

        private decimal? _wright;

        private decimal? _ddryleft;

        private decimal? _ddrymid;

        private decimal? _ddryright;

        private decimal? _compleft;

        private decimal? _compmid;

        private decimal? _compright;

        /// <summary>
        /// Both flags start at 0 and are changed only through their setters.
        /// </summary>
        private int _upload = 0;

        private int _download = 0;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Plain properties up to Download assign without notifying, so values loaded through them
        /// leave the computed fields exactly as stored.
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        /// <summary>
        /// 主键
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// 次数(第几次试验)
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// 桩号
        /// </summary>
        public string Stake
        {
            get { return _stake; }
            set { _stake = value; }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? dWetLeft
        {
            get { return _dwetleft; }
            set { _dwetleft = value; }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? dWetMid
        {
            get { return _dwetmid; }
            set { _dwetmid = value; }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? dWetRight
        {
            get { return _dwetright; }
            set { _dwetright = value; }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? wLeft
        {
            get { return _wleft; }
            set { _wleft = value; }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? wMid
        {
            get { return _wmid; }
            set { _wmid = value; }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? wRight
        {
            get { return _wright; }
            set { _wright = value; }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? dDryLeft
        {
            get { return _ddryleft; }
            set { _ddryleft = value; }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? dDryMid
        {
            get { return _ddrymid; }
            set { _ddrymid = value; }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? dDryRight
        {
            get { return _ddryright; }
            set { _ddryright = value; }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? CompLeft
        {
            get { return _compleft; }
            set { _compleft = value; }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? CompMid
        {
            get { return _compmid; }
            set { _compmid = value; }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? CompRight
        {
            get { return _compright; }
            set { _compright = value; }
        }

        /// <summary>
        /// 已接收上传
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        /// <summary>
        /// 已下载
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        #endregion Properties

        #region 属性扩展

        /// <summary>
        /// Same fields as the plain properties above, but each setter also passes its own P name to
        /// OnValueChangedCals. Only the wet-density, moisture, dry-density and maximum-dry-density
        /// names start a calculation.
        /// </summary>
        public int PTestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; OnValueChangedCals("PTestData1ID"); }
        }

        /// <summary>
        /// 主键
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; OnValueChangedCals("PTestSerialID"); }
        }

        /// <summary>
        /// 操作员
        /// </summary>
        public string POperator
        {
            get { return _operator; }
            set { _operator = value; OnValueChangedCals("POperator"); }
        }

        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime POperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; OnValueChangedCals("POperateTime"); }
        }

        /// <summary>
        /// 次数(第几次试验)
        /// </summary>
        public int? PTestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("PTestSerial"); }
        }

        /// <summary>
        /// 桩号
        /// </summary>
        public string PStake
        {
            get { return _stake; }
            set { _stake = value; OnValueChangedCals("PStake"); }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? PdWetLeft
        {
            get { return _dwetleft; }
            // Recomputes PdDryLeft, which in turn recomputes PCompLeft. The middle and right
            // wet-density and moisture setters follow the same pattern for their own position.
            set { _dwetleft = value; OnValueChangedCals("PdWetLeft"); }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? PdWetMid
        {
            get { return _dwetmid; }
            set { _dwetmid = value; OnValueChangedCals("PdWetMid"); }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? PdWetRight
        {
            get { return _dwetright; }
            set { _dwetright = value; OnValueChangedCals("PdWetRight"); }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? PwLeft
        {
            get { return _wleft; }
            set { _wleft = value; OnValueChangedCals("PwLeft"); }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? PwMid
        {
            get { return _wmid; }
            set { _wmid = value; OnValueChangedCals("PwMid"); }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? PwRight
        {
            get { return _wright; }
            set { _wright = value; OnValueChangedCals("PwRight"); }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? PdDryLeft
        {
            get { return _ddryleft; }
            // Assigned by the calculation, and also handled when set by hand: either way PCompLeft
            // is recomputed. The middle and right dry-density setters work the same way.
            set { _ddryleft = value; OnValueChangedCals("PdDryLeft"); }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? PdDryMid
        {
            get { return _ddrymid; }
            set { _ddrymid = value; OnValueChangedCals("PdDryMid"); }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? PdDryRight
        {
            get { return _ddryright; }
            set { _ddryright = value; OnValueChangedCals("PdDryRight"); }
        }

        /// <summary>
        /// 左
        /// </summary>
        public decimal? PCompLeft
        {
            get { return _compleft; }
            // End of the chain for this position: no branch handles the compaction names.
            set { _compleft = value; OnValueChangedCals("PCompLeft"); }
        }

        /// <summary>
        /// 中
        /// </summary>
        public decimal? PCompMid
        {
            get { return _compmid; }
            set { _compmid = value; OnValueChangedCals("PCompMid"); }
        }

        /// <summary>
        /// 右
        /// </summary>
        public decimal? PCompRight
        {
            get { return _compright; }
            set { _compright = value; OnValueChangedCals("PCompRight"); }
        }

        /// <summary>
        /// 最大干密度
        /// </summary>
        public decimal? dMaxDry
        {
            get { return _dmaxdry; }
            // Stores without notifying, so compaction values already set are not refreshed by this
            // setter.
            set { _dmaxdry = value; }
        }

        /// <summary>
        /// 最大干密度
        /// </summary>
        public decimal? PdMaxDry
        {
            get { return _dmaxdry; }
            // One change recomputes compaction at all three positions from the stored dry
            // densities.
            set { _dmaxdry = value; OnValueChangedCals("PdMaxDry"); }
        }

        /// <summary>
        /// 标准规范ID
        /// </summary>
        public int? SpecGroupID
        {
            get { return _specgroupid; }
            set { _specgroupid = value; }
        }

        /// <summary>
        /// 标准规范ID
        /// </summary>
        public int? PSpecGroupID
        {
            get { return _specgroupid; }
            // Notifies the base hook, but no branch in this class uses the specification group.
            set { _specgroupid = value; OnValueChangedCals("PSpecGroupID"); }
        }

        #endregion 属性扩展

        /// <summary>
        /// 最大干密度
        /// </summary>
        private decimal? _dmaxdry;

        /// <summary>
        /// 标准规范ID
        /// </summary>
        private int? _specgroupid;

        /// <summary>
        /// 开始属性改变
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            // The base hook runs first. Each block below then handles one input name and assigns
            // results through P setters, which re-enter this method with the result's name.
            base.OnValueChangedCals(propertyName);
            if ((propertyName == "PdWetLeft") || (propertyName == "PwLeft"))
            {
                // The divisor is zero only when moisture is -100, and that case yields null, as
                // does any missing input.
                if (PdWetLeft != null && PwLeft != null && ((0.01M * (decimal)PwLeft + 1) != 0))
                {
                    // Rounded to two places, and assigning through PdDryLeft re-enters this method
                    // to refresh PCompLeft.
                    PdDryLeft = Utlity.DataConvert.RoundNumeric((decimal)GetdDry((decimal)PdWetLeft, (decimal)PwLeft), 2);
                }
                else
                {
                    PdDryLeft = null;
                }
            }
            if ((propertyName == "PdWetMid") || (propertyName == "PwMid"))
            {
                if (PdWetMid != null && PwMid != null && ((0.01M * (decimal)PwMid + 1) != 0))
                {
                    // Middle position, with the same rule and rounding as the left.
                    PdDryMid = Utlity.DataConvert.RoundNumeric(GetdDry((decimal)PdWetMid, (decimal)PwMid), 2);
                }
                else
                {
                    PdDryMid = null;
                }

            }
            if ((propertyName == "PdWetRight") || (propertyName == "PwRight"))
            {
                if (PdWetRight != null && PwRight != null && ((0.01M * (decimal)PwRight + 1) != 0))
                {
                    // Right position, with the same rule and rounding as the left.
                    PdDryRight = Utlity.DataConvert.RoundNumeric(GetdDry((decimal)PdWetRight, (decimal)PwRight), 2);
                }
                else
                {
                    PdDryRight = null;
                }

            }
            // Matches PdMaxDry as well as this position's dry density, so a new maximum also
            // reaches the middle and right blocks below in the same call.
            if ((propertyName == "PdDryLeft") || (propertyName=="PdMaxDry"))
            {
                // A null or zero maximum dry density gives null rather than a division by zero.
                if (PdDryLeft != null && PdMaxDry != null && PdMaxDry != 0)
                {
                    // Rounded to one place, for example 95.238 becomes 95.2.
                    PCompLeft = Utlity.DataConvert.RoundNumeric(GetComp((decimal)PdDryLeft, (decimal)PdMaxDry), 1);
                }
                else
                {
                    PCompLeft = null;
                }
            }
            if ((propertyName == "PdDryMid") || (propertyName == "PdMaxDry"))
            {
                if (PdDryMid != null && PdMaxDry != null && PdMaxDry != 0)
                {
                    PCompMid = Utlity.DataConvert.RoundNumeric(GetComp((decimal)PdDryMid, (decimal)PdMaxDry), 1);
                }
                else
                {
                    PCompMid = null;
                }
            }
            if ((propertyName == "PdDryRight") || (propertyName == "PdMaxDry"))
            {
                if (PdDryRight != null && PdMaxDry != null && PdMaxDry != 0)
                {
                    PCompRight = Utlity.DataConvert.RoundNumeric(GetComp((decimal)PdDryRight, (decimal)PdMaxDry), 1);
                }
                else
                {
                    PCompRight = null;
                }
            }
        }

        /// <summary>
        /// True when the stake and all six wet-density and moisture inputs are empty. Computed dry
        /// densities, compaction and maximum dry density are not consulted.
        /// </summary>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(PStake) && PdWetLeft == null && PdWetMid == null && PdWetRight == null && PwLeft == null && PwMid == null && PwRight == null)
            {
                return true;
            }
            return false;
        }
    
    }
}
