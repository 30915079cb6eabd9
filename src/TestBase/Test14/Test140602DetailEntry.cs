/*
 * Holds one row of a three-measurement depth test and recomputes derived values as inputs change.
 * Each reading has two property views over the same field: the plain one only stores, and the
 * P-prefixed one also calls the overridden OnValueChangedCals with its own name. That method works
 * as a dependency chain. Raw readings yield a per-measurement Davg, Davg with L50 yields a
 * per-measurement depth through GetStruDepth, and the depths yield the average and its display
 * text. Each result is assigned through its own P setter, so one input change cascades down the
 * chain by nested calls.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 14规范-构造深度检测_检测数据
    /// </summary>
    [Serializable()]
    public class Test140602DetailEntry : BaseEntry
    {
        /// <summary>
        /// Row identity and audit fields. Each is shared with its P-prefixed twin below, so writing
        /// either property changes both.
        /// </summary>
        private Int32 _testdata1id;
        private String _testserialid;
        private String _operator;
        private DateTime _operatetime = DateTime.Now;
        private Nullable<Int32> _testserial;
        private String _stake;
        /// <summary>
        /// Each measurement has a HoriDist value, two readings, their rounded average and a derived
        /// depth. The first set's readings are named L1/L2, while the second and third sets use
        /// D1/D2.
        /// </summary>
        private Nullable<Decimal> _horidist1st;
        private Nullable<Decimal> _l1_1st;
        private Nullable<Decimal> _l2_1st;
        private Nullable<Decimal> _davg1st;
        private Nullable<Decimal> _strudepth1st;
        private Nullable<Decimal> _horidist2nd;
        private Nullable<Decimal> _d1_2nd;
        private Nullable<Decimal> _d2_2nd;
        private Nullable<Decimal> _davg2nd;
        private Nullable<Decimal> _strudepth2nd;
        private Nullable<Decimal> _horidist3rd;
        private Nullable<Decimal> _d1_3rd;
        private Nullable<Decimal> _d2_3rd;
        private Nullable<Decimal> _davg3rd;
        private Nullable<Decimal> _strudepth3rd;
        /// <summary>
        /// _avgstrudepth and its memo are outputs of OnValueChangedCals. The memo holds display
        /// text rather than a number, so values under 0.2 can be shown as a bound.
        /// </summary>
        private Nullable<Decimal> _avgstrudepth;
        private String _avgstrudepthmemo;
        /// <summary>
        /// L50 is the one value shared by all three depth formulas, so changing it through PL50
        /// recomputes the depth of every measurement.
        /// </summary>
        private Nullable<Decimal> _l50;
        //以下属性由cs代码填写,无需客户端填充
        private Int32 _upload = 0;
        /// <summary>
        /// Upload and Download start at 0 and are only stored here; nothing in this class changes
        /// them.
        /// </summary>
        private Int32 _download = 0;
        //请以P开头的属性为客户端UI绑定专用而添加，不做持久化处理
        public Int32 TestData1ID
        {
            get { return this._testdata1id; }
            set { this._testdata1id = value; }
        }
        public String TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }
        public String Operator
        {
            get { return this._operator; }
            set { this._operator = value; }
        }
        public DateTime OperateTime
        {
            get { return this._operatetime; }
            set { this._operatetime = value; }
        }
        public Nullable<Int32> TestSerial
        {
            get { return this._testserial; }
            set { this._testserial = value; }
        }
        public String Stake
        {
            get { return this._stake; }
            set { this._stake = value; }
        }
        public Nullable<Decimal> HoriDist1st
        {
            get { return this._horidist1st; }
            set { this._horidist1st = value; }
        }
        public Nullable<Decimal> L1_1st
        {
            get { return this._l1_1st; }
            set { this._l1_1st = value; }
        }
        public Nullable<Decimal> L2_1st
        {
            get { return this._l2_1st; }
            set { this._l2_1st = value; }
        }
        public Nullable<Decimal> Davg1st
        {
            get { return this._davg1st; }
            set { this._davg1st = value; }
        }
        public Nullable<Decimal> StruDepth1st
        {
            get { return this._strudepth1st; }
            set { this._strudepth1st = value; }
        }
        public Nullable<Decimal> HoriDist2nd
        {
            get { return this._horidist2nd; }
            set { this._horidist2nd = value; }
        }
        public Nullable<Decimal> D1_2nd
        {
            get { return this._d1_2nd; }
            set { this._d1_2nd = value; }
        }
        public Nullable<Decimal> D2_2nd
        {
            get { return this._d2_2nd; }
            set { this._d2_2nd = value; }
        }
        public Nullable<Decimal> Davg2nd
        {
            get { return this._davg2nd; }
            set { this._davg2nd = value; }
        }
        public Nullable<Decimal> StruDepth2nd
        {
            get { return this._strudepth2nd; }
            set { this._strudepth2nd = value; }
        }
        public Nullable<Decimal> HoriDist3rd
        {
            get { return this._horidist3rd; }
            set { this._horidist3rd = value; }
        }
        public Nullable<Decimal> D1_3rd
        {
            get { return this._d1_3rd; }
            set { this._d1_3rd = value; }
        }
        public Nullable<Decimal> D2_3rd
        {
            get { return this._d2_3rd; }
            set { this._d2_3rd = value; }
        }
        public Nullable<Decimal> Davg3rd
        {
            get { return this._davg3rd; }
            set { this._davg3rd = value; }
        }
        public Nullable<Decimal> StruDepth3rd
        {
            get { return this._strudepth3rd; }
            set { this._strudepth3rd = value; }
        }
        public Nullable<Decimal> AvgStruDepth
        {
            get { return this._avgstrudepth; }
            set { this._avgstrudepth = value; }
        }
        public String AvgStruDepthMemo
        {
            get { return this._avgstrudepthmemo; }
            set { this._avgstrudepthmemo = value; }
        }
        public Int32 Upload
        {
            get { return this._upload; }
            set { this._upload = value; }
        }
        public Int32 Download
        {
            get { return this._download; }
            set { this._download = value; }
        }
        /// <summary>
        /// P properties write the same backing fields as the plain ones. Only these trigger
        /// recalculation, so loading data through the plain setters leaves derived fields exactly
        /// as stored.
        /// </summary>
        public Int32 PTestData1ID
        {
            get { return this._testdata1id; }
            set { this._testdata1id = value; OnValueChangedCals("PTestData1ID"); }
        }
        public String PTestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; OnValueChangedCals("PTestSerialID"); }
        }
        public Nullable<Int32> PTestSerial
        {
            get { return this._testserial; }
            set { this._testserial = value; OnValueChangedCals("PTestSerial"); }
        }
        public String PStake
        {
            get { return this._stake; }
            set { this._stake = value; OnValueChangedCals("PStake"); }
        }
        public Nullable<Decimal> PHoriDist1st
        {
            get { return this._horidist1st; }
            set { this._horidist1st = value; OnValueChangedCals("PHoriDist1st"); }
        }
        public Nullable<Decimal> PL1_1st
        {
            get { return this._l1_1st; }
            set { this._l1_1st = value; OnValueChangedCals("PL1_1st"); }
        }
        public Nullable<Decimal> PL2_1st
        {
            get { return this._l2_1st; }
            set { this._l2_1st = value; OnValueChangedCals("PL2_1st"); }
        }
        public Nullable<Decimal> PDavg1st
        {
            get { return this._davg1st; }
            set { this._davg1st = value; OnValueChangedCals("PDavg1st"); }
        }
        public Nullable<Decimal> PStruDepth1st
        {
            get { return this._strudepth1st; }
            set { this._strudepth1st = value; OnValueChangedCals("PStruDepth1st"); }
        }
        public Nullable<Decimal> PHoriDist2nd
        {
            get { return this._horidist2nd; }
            set { this._horidist2nd = value; OnValueChangedCals("PHoriDist2nd"); }
        }
        public Nullable<Decimal> PD1_2nd
        {
            get { return this._d1_2nd; }
            set { this._d1_2nd = value; OnValueChangedCals("PD1_2nd"); }
        }
        public Nullable<Decimal> PD2_2nd
        {
            get { return this._d2_2nd; }
            set { this._d2_2nd = value; OnValueChangedCals("PD2_2nd"); }
        }
        public Nullable<Decimal> PDavg2nd
        {
            get { return this._davg2nd; }
            set { this._davg2nd = value; OnValueChangedCals("PDavg2nd"); }
        }
        public Nullable<Decimal> PStruDepth2nd
        {
            get { return this._strudepth2nd; }
            set { this._strudepth2nd = value; OnValueChangedCals("PStruDepth2nd"); }
        }
        public Nullable<Decimal> PHoriDist3rd
        {
            get { return this._horidist3rd; }
            set { this._horidist3rd = value; OnValueChangedCals("PHoriDist3rd"); }
        }
        public Nullable<Decimal> PD1_3rd
        {
            get { return this._d1_3rd; }
            set { this._d1_3rd = value; OnValueChangedCals("PD1_3rd"); }
        }
        public Nullable<Decimal> PD2_3rd
        {
            get { return this._d2_3rd; }
            set { this._d2_3rd = value; OnValueChangedCals("PD2_3rd"); }
        }
        public Nullable<Decimal> PDavg3rd
        {
            get { return this._davg3rd; }
            set { this._davg3rd = value; OnValueChangedCals("PDavg3rd"); }
        }
        public Nullable<Decimal> PStruDepth3rd
        {
            get { return this._strudepth3rd; }
            set { this._strudepth3rd = value; OnValueChangedCals("PStruDepth3rd"); }
        }
        public Nullable<Decimal> PAvgStruDepth
        {
            get { return this._avgstrudepth; }
            set { this._avgstrudepth = value; OnValueChangedCals("PAvgStruDepth"); }
        }
        public String PAvgStruDepthMemo
        {
            get { return this._avgstrudepthmemo; }
            set { this._avgstrudepthmemo = value; OnValueChangedCals("PAvgStruDepthMemo"); }
        }
        public Nullable<Decimal> L50
        {
            get { return this._l50; }
            set { this._l50 = value; }
        }
        public Nullable<Decimal> PL50
        {
            get { return this._l50; }
            set { this._l50 = value; OnValueChangedCals("PL50"); }
        }

        //实现逻辑计算
        public override void OnValueChangedCals(string propertyName)
        {
            // Calls the base handler first for every name, before any local recalculation.
            base.OnValueChangedCals(propertyName);

            List<decimal> datas = null;
            // These blocks are independent ifs, not else-ifs, so a name such as PL50 runs all
            // three depth blocks in turn. Each branch reads the current property values, not the
            // argument.
            if (propertyName == "PL1_1st" || propertyName == "PL2_1st")
            {
                datas = new List<decimal>();
                // Only non-null readings are added, so a blank reading is left out of the list
                // instead of counting as zero.
                if (PL1_1st != null) datas.Add(PL1_1st.Value);
                if (PL2_1st != null) datas.Add(PL2_1st.Value);
                // The result is rounded to zero decimals and assigned through PDavg1st. That
                // setter re-enters this method with PDavg1st, which triggers the first depth block
                // below.
                PDavg1st = TestCalculate.AutoAvg(datas).Value.RoundNumeric(0);
            }
            // The second and third measurements repeat the first one's pattern with D1/D2
            // readings. Each Davg setter re-enters this method and triggers only its own depth
            // block.
            if (propertyName == "PD1_2nd" || propertyName == "PD2_2nd")
            {
                datas = new List<decimal>();
                if (PD1_2nd != null) datas.Add(PD1_2nd.Value);
                if (PD2_2nd != null) datas.Add(PD2_2nd.Value);
                PDavg2nd = TestCalculate.AutoAvg(datas).Value.RoundNumeric(0);
            }
            if (propertyName == "PD1_3rd" || propertyName == "PD2_3rd")
            {
                datas = new List<decimal>();
                if (PD1_3rd != null) datas.Add(PD1_3rd.Value);
                if (PD2_3rd != null) datas.Add(PD2_3rd.Value);
                PDavg3rd = TestCalculate.AutoAvg(datas).Value.RoundNumeric(0);
            }
            if (propertyName == "PL50" || propertyName == "PDavg1st")
            {
                // The product test guards the division inside GetStruDepth, whose divisor is L50
                // times Davg. A null or zero input clears the depth instead of leaving a stale
                // one.
                if (PL50 != null && PDavg1st != null && PL50 * PDavg1st != 0)
                    PStruDepth1st = GetStruDepth(PL50.Value, PDavg1st.Value).RoundNumeric(1);
                else
                    PStruDepth1st = null;
            }
            if (propertyName == "PL50" || propertyName == "PDavg2nd")
            {
                if (PL50 != null && PDavg2nd != null && PL50 * PDavg2nd != 0)
                    PStruDepth2nd = GetStruDepth(PL50.Value, PDavg2nd.Value).RoundNumeric(1);
                else
                    PStruDepth2nd = null;
            }
            if (propertyName == "PL50" || propertyName == "PDavg3rd")
            {
                if (PL50 != null && PDavg3rd != null && PL50 * PDavg3rd != 0)
                    PStruDepth3rd = GetStruDepth(PL50.Value, PDavg3rd.Value).RoundNumeric(1);
                else
                    PStruDepth3rd = null;
            }
            // Reached through nested calls from the depth setters. A PL50 change sets all three
            // depths, so this average is recomputed three times, and only the last pass reflects
            // all three new depths.
            if (propertyName == "PStruDepth1st" || propertyName == "PStruDepth2nd" || propertyName == "PStruDepth3rd")
            {
                datas = new List<decimal>();
                // All three depths are gathered, not just the one named, so a cleared depth drops
                // out of the average instead of keeping its old value.
                if (PStruDepth1st != null) datas.Add(PStruDepth1st.Value);
                if (PStruDepth2nd != null) datas.Add(PStruDepth2nd.Value);
                if (PStruDepth3rd != null) datas.Add(PStruDepth3rd.Value);
                //求平均值，结果保留1位小数
                if (datas.Count > 0)
                    PAvgStruDepth = TestCalculate.AutoAvg(datas).Value.RoundNumeric(1);
                else
                    PAvgStruDepth = null;
                //对特殊值赋值文本信息
                if (PAvgStruDepth != null)
                {
                    // PAvgStruDepth is read back after the assignment above, so this test sees the
                    // freshly rounded value. For example, 0.15 gets the fixed text. A negative
                    // average, which arises when Davg exceeds L50, is also below 0.2 and gets the
                    // same text.
                    if (PAvgStruDepth < 0.2M)//对＜0.2mm值特殊赋值
                    {
                        // Setting the memo, like setting the average, re-enters this method with a
                        // name that no branch matches, which ends the chain.
                        PAvgStruDepthMemo = "＜0.2mm";
                    }
                    else
                    {
                        // Otherwise the memo is the nullable decimal's ToString, so its digits and
                        // separator follow the decimal's stored scale and the current culture.
                        PAvgStruDepthMemo = PAvgStruDepth.ToString();
                    }
                }
                else
                {
                    // When there is no depth at all, both the average and the memo stay null.
                    PAvgStruDepthMemo = null;
                }
            }
        }

        /// <summary>
        /// 检测是否是空行
        /// </summary>
        /// <returns>true=是空行;false=不是空行</returns>
        public Boolean CheckIsNull()
        {
            // Only the stake and the input readings are checked. Derived fields, TestSerial and
            // L50 are ignored, so a row that holds only computed values still counts as empty.
            if (string.IsNullOrEmpty(PStake) && PHoriDist1st == null && PL1_1st == null && PL2_1st == null &&
                PHoriDist2nd == null && PD1_2nd == null && PD2_2nd == null &&
                PHoriDist3rd == null && PD1_3rd == null && PD2_3rd == null)
                return true;
            return false;
        }
        /// <summary>
        /// Computes depth from L50 (arg1) and Davg (arg2) as (L50 - Davg) * 1000 / (L50 * Davg).
        /// For example, 250 and 200 give 50 * 1000 / 50000 = 1.0 before rounding to one decimal. A
        /// Davg above L50 gives a negative result.
        /// </summary>
        Func<decimal, decimal, decimal> GetStruDepth = (arg1, arg2) => (arg1 - arg2) * 1000 / (arg1 * arg2);
        Func<decimal, decimal, decimal> GetComp = (arg1, arg2) => arg1 * 100 / arg2;
    }
}
