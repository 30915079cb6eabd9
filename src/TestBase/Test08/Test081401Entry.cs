/*
 * Holds the results of an emulsified asphalt test and recomputes them from detail rows. Each DataN
 * list setter hooks every row's Calcs delegate to the matching MyCalc method, so a row can ask the
 * entry to recompute its section. Those methods read the rows, fill notifying result properties
 * such as EvapResi, SieveResi or Adhe, and share the inherited OverProofInfo, which whichever pair
 * check ran last overwrites. The numeric sections take two readings: if only one is present they
 * report it, if the gap is over a fixed limit they blank the result, and otherwise they average
 * the pair through GetAvgValue.
 */
using System;
using System.Collections.Generic;
using Utlity;
using System.Linq;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 乳化沥青 试验　 
    /// </summary> 
    [Serializable]
    public class Test081401Entry : BaseEntry
    {
        #region  外部参数

        /// <summary>
        /// Nine plain stored flags backed by the fields below; unlike the result properties they
        /// raise no change notification, and no calculation in this class reads them.
        /// </summary>
        public bool IsData1 { get { return this._isdata1; } set { this._isdata1 = value; } }
        public bool IsData2 { get { return this._isdata2; } set { this._isdata2 = value; } }
        public bool IsData3 { get { return this._isdata3; } set { this._isdata3 = value; } }
        public bool IsData4 { get { return this._isdata4; } set { this._isdata4 = value; } }
        public bool IsData5 { get { return this._isdata5; } set { this._isdata5 = value; } }
        public bool IsData6 { get { return this._isdata6; } set { this._isdata6 = value; } }
        public bool IsData7 { get { return this._isdata7; } set { this._isdata7 = value; } }
        public bool IsData8 { get { return this._isdata8; } set { this._isdata8 = value; } }
        public bool IsData9 { get { return this._isdata9; } set { this._isdata9 = value; } }

        private bool _isdata1 = false;
        private bool _isdata2 = false;
        private bool _isdata3 = false;
        private bool _isdata4 = false;
        private bool _isdata5 = false;
        private bool _isdata6 = false;
        private bool _isdata7 = false; 
        private bool _isdata8 = false;
        private bool _isdata9 = false;
        #endregion

        #region  页面查询条件

        /// <summary>
        /// Written by MyCalc_1. It is null when neither reading is present or when the two readings
        /// differ by more than 0.4.
        /// </summary>
        private decimal? _evapresi;
        /// <summary>
        /// 蒸发残留物含量
        /// </summary>
        public decimal? EvapResi { get { return _evapresi; } set { _evapresi = value; OnPropertyChanged("EvapResi"); } }
        /// <summary>
        /// Sets the precision of SieveResi: true gives 2 decimals and false gives 1. The rows' own
        /// mResi values are rounded to 2 decimals either way.
        /// </summary>
        private bool _isround = false;
        /// <summary>
        /// 是否选中　1.2
        /// </summary>
        /// <remarks>
        /// true 计算结果显示保留小数点两位
        /// false 计算结果显示保留小数点一位
        /// </remarks>
        public bool IsRound { get { return this._isround; } set { _isround = value; OnPropertyChanged("IsRound"); } }

        /// <summary>
        /// Sets the flag without raising OnPropertyChanged, so nothing is notified. MyCalc_2 sees
        /// the new value only the next time it runs.
        /// </summary>
        public void SetIsRound(bool value) { _isround=value; }

        /// <summary>
        /// Written by MyCalc_2 from the two mResi readings in Data2.
        /// </summary>
        private decimal? _sieveresi;
        /// <summary>
        /// 1000um筛上剩余量
        /// </summary>
        public decimal? SieveResi { get { return _sieveresi; } set { _sieveresi = value; OnPropertyChanged("SieveResi"); } }

        /// <summary>
        /// No calculation here writes this. Data3 gets no Calcs hook, so nothing in this class
        /// derives it.
        /// </summary>
        private string _chargeprop;
        /// <summary>
        /// 乳化剂电荷性质
        /// </summary>
        public string ChargeProp { get { return _chargeprop; } set { _chargeprop = value; OnPropertyChanged("ChargeProp"); } }

        /// <summary>
        /// MyCalc_4 matches this exactly against EMUL_ASPH_TYPE, and any other value leaves Adhe
        /// empty. OnValueChangedCals does not react to it, so changing it alone does not rerun
        /// MyCalc_4 here.
        /// </summary>
        private string _emulasphtype;
        /// <summary>
        /// 乳化沥青类型
        /// </summary>
        public string EmulAsphType { get { return _emulasphtype; } set { _emulasphtype = value; OnPropertyChanged("EmulAsphType"); } }

        /// <summary>
        /// Majority result of MyCalc_4: AREA_GREATER, AREA_LESS, or empty on a tie.
        /// </summary>
        private string _adhe;
        /// <summary>
        /// 黏附性 裹覆面积
        /// </summary>
        public string Adhe { get { return _adhe; } set { _adhe = value; OnPropertyChanged("Adhe"); } }

        /// <summary>
        /// StorTime and TRange are plain notifying strings; no method below computes them.
        /// </summary>
        private string _stortime;
        public string StorTime { get { return _stortime; } set { _stortime = value; OnPropertyChanged("StorTime"); } }

        private string _trange;
        public string TRange { get { return _trange; } set { _trange = value; OnPropertyChanged("TRange"); } }

        /// <summary>
        /// Written by MyCalc_5 with 0 decimals. It is blanked when the two Stab readings differ by
        /// more than 0.5.
        /// </summary>
        private decimal? _stabteststab;
        /// <summary>
        /// 1.17.1表描述现场稳定状况试验
        /// </summary>
        public decimal? StabTestStab { get { return _stabteststab; } set { _stabteststab = value; OnPropertyChanged("StabTestStab"); } }


        /// <summary>
        /// Same role as _isround, but for LowTSieveResi: true gives 2 decimals, false gives 1.
        /// OnValueChangedCals reruns MyCalc_6 when it receives this name.
        /// </summary>
        private bool _isroundlowt = false;
        /// <summary>
        /// 是否选中　 1.17.2 低温稳定项目
        /// </summary>
        /// <remarks>
        /// true 计算结果显示保留小数点两位
        /// false 计算结果显示保留小数点一位
        /// </remarks>
        public bool IsRoundLowT { get { return this._isroundlowt; } set { _isroundlowt = value; OnPropertyChanged("IsRoundLowT"); } }

        /// <summary>
        /// Sets the flag without notification. The change reaches LowTSieveResi only on the next
        /// run of MyCalc_6.
        /// </summary>
        public void SetIsRoundLowT(bool value) { _isroundlowt=value; }

        /// <summary>
        /// Written by MyCalc_6. Its sign then decides LowTStab.
        /// </summary>
        private decimal? _lowtsieveresi;
        /// <summary>
        /// 1000um筛上剩余量
        /// </summary>
        public decimal? LowTSieveResi { get { return _lowtsieveresi; } set { _lowtsieveresi = value; OnPropertyChanged("LowTSieveResi"); } }

        /// <summary>
        /// Set by MyCalc_6 to LOWT_STAB_1 when LowTSieveResi is positive and to LOWT_STAB_2 when it
        /// is exactly zero. It is empty otherwise.
        /// </summary>
        private string _lowtstab;
        /// <summary>
        /// 1.17.2 低温稳定
        /// </summary>
        public string LowTStab { get { return _lowtstab; } set { _lowtstab = value; OnPropertyChanged("LowTStab"); } }


        /// <summary>
        /// Written by MyCalc_7 with 1 decimal. It is blanked when the two ResiCont readings differ
        /// by more than 0.2.
        /// </summary>
        private decimal? _cementtestsieveresi;
        /// <summary>
        /// 1.17.3 与水泥拌和试验，850um筛余
        /// </summary>
        public decimal? CementTestSieveResi { get { return _cementtestsieveresi; } set { _cementtestsieveresi = value; OnPropertyChanged("CementTestSieveResi"); } }


        /// <summary>
        /// Set by MyCalc_8 to an entry of BREAK_SPEED, or empty when the two observations disagree.
        /// </summary>
        private string _breakemulspeed;
        /// <summary>
        /// 1.17.5 破乳速度
        /// </summary>
        public string BreakEmulSpeed { get { return _breakemulspeed; } set { _breakemulspeed = value; OnPropertyChanged("BreakEmulSpeed"); } }

        /// <summary>
        /// Always set together with BreakEmulSpeed, taking the same index from BREAK_SYMBOL.
        /// </summary>
        private string _breakemulspeedsymbol;
        /// <summary>
        /// 1.17.5 破乳速度隐藏按
        /// </summary>
        public string BreakEmulSpeedSymbol { get { return _breakemulspeedsymbol; } set { _breakemulspeedsymbol = value; OnPropertyChanged("BreakEmulSpeedSymbol"); } }

        /// <summary>
        /// 1.17.6 粗集料拌和试验
        /// </summary>
        public string RsltGravel { get { return _rsltgravel; } set { _rsltgravel = value; OnPropertyChanged("RsltGravel"); } }
        /// <summary>
        /// Backing field for RsltGravel. Like RsltConcrete, the value is only stored and announced;
        /// no calculation derives it.
        /// </summary>
        private string _rsltgravel;

        /// <summary>
        /// 1.17.6 细集料拌和试验
        /// </summary>
        public string RsltConcrete { get { return _rsltconcrete; } set { _rsltconcrete = value; OnPropertyChanged("RsltConcrete"); } }
        private string _rsltconcrete;

        #endregion

	
        /// <summary>
        /// 蒸发残留物含量 计算 数据
        /// </summary>
        private List<Test081401DetailEntry_1> data1;

        /// <summary>
        /// Assigning a list points every row's Calcs at MyCalc_1, so a change in a row can trigger
        /// recomputing EvapResi. The setter iterates at once, so assigning null throws, and rows
        /// added later get no hook. MyCalc_1 reads indexes 0 and 1, so the list needs at least two
        /// rows.
        /// </summary>
        public List<Test081401DetailEntry_1> Data1
        {
            get { return data1; }
            set
            {
                data1 = value;
                foreach (var item in data1)
                {
                    item.Calcs = new Test081401DetailEntry_1.MyCalc(this.MyCalc_1);
                }
            }
        }
        /// <summary>
        /// 1000μm筛上剩余量 计算 数据
        /// </summary>
        private List<Test081401DetailEntry_2> data2;

        /// <summary>
        /// Same wiring as Data1, but to MyCalc_2. MyCalc_2 reads rows 0 and 1 and also writes
        /// rounded mResi values back into them.
        /// </summary>
        public List<Test081401DetailEntry_2> Data2
        {
            get { return data2; }
          
            set
            {
                data2 = value;
                foreach (var item in data2)
                {
                    item.Calcs = new Test081401DetailEntry_2.MyCalc(this.MyCalc_2);
                }
            }
        }
        /// <summary>
        /// 乳化剂电荷性质 计算 数据
        /// </summary>
        private Test081401DetailEntry_3 data3;

        /// <summary>
        /// Unlike the other detail properties, this setter attaches no Calcs delegate, so these
        /// rows trigger no calculation.
        /// </summary>
        public Test081401DetailEntry_3 Data3
        {
            get { return data3; }
            set { data3 = value; }
        }
        /// <summary>
        /// 黏附性，裹覆面积 计算 数据
        /// </summary>
        private List<Test081401DetailEntry_4> data4;

        /// <summary>
        /// Hooks each row to MyCalc_4. That method counts over the whole list, so any number of
        /// rows works, including zero.
        /// </summary>
        public List<Test081401DetailEntry_4> Data4
        {
            get { return data4; }
            set
            {
                data4 = value;
                foreach (var item in data4)
                {
                    item.Calcs = new Test081401DetailEntry_4.MyCalc(this.MyCalc_4);
                }
            }
        }
        /// <summary>
        /// 表1.17.1描述现场稳定状况试验 计算 数据
        /// </summary>
        private List<Test081401DetailEntry_5> data5;

        /// <summary>
        /// Hooks each row to MyCalc_5, which needs at least two rows.
        /// </summary>
        public List<Test081401DetailEntry_5> Data5
        {
            get { return data5; }
            set
            {
                data5 = value;
                foreach (var item in data5)
                {
                    item.Calcs = new Test081401DetailEntry_5.MyCalc(this.MyCalc_5);
                }
            }
        }
        /// <summary>
        /// 低温稳定项目 计算 数据 1.17.2
        /// </summary>
        private List<Test081401DetailEntry_6> data6;

        /// <summary>
        /// Hooks each row to MyCalc_6, which needs two rows and rounds their mResi in place.
        /// </summary>
        public List<Test081401DetailEntry_6> Data6
        {
            get { return data6; }
            set
            {
                data6 = value;
                foreach (var item in data6)
                {
                    item.Calcs = new Test081401DetailEntry_6.MyCalc(this.MyCalc_6);
                }
            }
        }
        /// <summary>
        /// 与水泥拌和的稳定性试验 计算 数据
        /// </summary>
        private List<Test081401DetailEntry_7> data7;

        /// <summary>
        /// Hooks each row to MyCalc_7, which needs at least two rows.
        /// </summary>
        public List<Test081401DetailEntry_7> Data7
        {
            get { return data7; }
            set
            {
                data7 = value;
                foreach (var item in data7)
                {
                    item.Calcs = new Test081401DetailEntry_7.MyCalc(this.MyCalc_7);
                }
            }
        }
        /// <summary>
        /// 破乳速度
        /// </summary>
        private Test081401DetailEntry_8 data8;

        /// <summary>
        /// A single detail object rather than a list. Calcs is set on the assigned value directly,
        /// so assigning null throws.
        /// </summary>
        public Test081401DetailEntry_8 Data8
        {
            get { return data8; }
            set
            {
                data8 = value;
                this.data8.Calcs = new Test081401DetailEntry_8.MyCalc(this.MyCalc_8);
            }
        }

        #region   计算

        /// <summary>
        /// Runs the base handling first, then reacts to the two rounding flags. "IsRound" reruns
        /// MyCalc_2 and "IsRoundLowT" reruns MyCalc_6, so the shown result switches between 1 and 2
        /// decimals with no new readings. Other names get no extra work here.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "IsRound")
            {
                this.MyCalc_2();
            }
            if (propertyName == "IsRoundLowT")
            {
                this.MyCalc_6();
            }
        }

        /// <summary>
        /// 1.17乳化沥青 计算
        /// </summary>
        private void MyCalc_1()
        {
            // If a reading is missing, the one that is present is reported on its own, rounded to
            // 0 decimals. That path leaves OverProofInfo as it was.
            if (data1[0].AsphCont == null || data1[1].AsphCont == null)
            {
                if (data1[0].AsphCont != null)
                {
                    EvapResi = DataConvert.RoundNumeric((decimal)data1[0].AsphCont, 0);
                }
                else
                {
                    // The first reading is already null at this point, so this test only checks
                    // whether the second reading is present.
                    if (data1[0].AsphCont != null || data1[1].AsphCont != null)
                    {
                        EvapResi = DataConvert.RoundNumeric((decimal)data1[1].AsphCont, 0);
                    }
                    else
                    {
                        EvapResi = null;
                    }
                }
            }
            else
            {
                // Both readings are present. For example, 60.1 and 60.3 differ by 0.2, within 0.4,
                // so the message is cleared and the mean 60.2 rounds to 60. By contrast, 60.1 and
                // 60.6 differ by 0.5 and blank the result.
                decimal? difference = Math.Abs((decimal)data1[0].AsphCont - (decimal)data1[1].AsphCont);
                if (difference > 0.4m && difference != null)
                {
                    // The message goes to the shared OverProofInfo. The return skips averaging, so
                    // EvapResi stays null until the readings are corrected.
                    OverProofInfo = "两次试验结果差值＞0.4%，请重新试验！";
                    EvapResi = null;
                    return;
                }
                else
                {
                    OverProofInfo = string.Empty;
                }

                EvapResi = GetAvgValue(data1[0].AsphCont, data1[1].AsphCont, 0);
            }

        }


        /// <summary>
        /// 1.17.1 1000μm筛上剩余量 计算
        /// </summary>
        private void MyCalc_2()
        {
            // len is the precision of SieveResi, taken from _isround. The -1 start value is always
            // replaced by one of the two branches.
            int len = -1;
            decimal? difference;
            if (this._isround == true)// 2
            {
                len = 2;
                // Both branches round each row's mResi to 2 decimals and store it back in the row.
                // The only difference between them is the len they choose.
                if (data2[0].mResi != null)
                {
                    data2[0].mResi = DataConvert.RoundNumeric((decimal)data2[0].mResi, 2);
                }
                else
                {
                    data2[0].mResi = null;
                }

                if (data2[1].mResi != null)
                {
                    data2[1].mResi = DataConvert.RoundNumeric((decimal)data2[1].mResi, 2);
                }
                else
                {
                    data2[1].mResi = null;
                }
            }
            else                                // 1
            {
                len = 1;
                if (data2[0].mResi != null)
                {
                    data2[0].mResi = DataConvert.RoundNumeric((decimal)data2[0].mResi, 2);
                }
                else
                {
                    data2[0].mResi = null;
                }

                if (data2[1].mResi != null)
                {
                    data2[1].mResi = DataConvert.RoundNumeric((decimal)data2[1].mResi, 2);
                }
                else
                {
                    data2[1].mResi = null;
                }
            }
            
            // With one reading missing, the other is reported alone, rounded to len. When both are
            // missing the result is null.
            if (data2[0].mResi == null || data2[1].mResi == null)
            {
                if (data2[0].mResi != null)
                {
                    SieveResi = DataConvert.RoundNumeric((decimal)data2[0].mResi, len);
                }
                else
                {
                    if (data2[0].mResi != null || data2[1].mResi != null)
                    {
                        SieveResi = DataConvert.RoundNumeric((decimal)data2[1].mResi, len);
                    }
                    else
                    {
                        SieveResi = null;
                    }
                }
            }
            else
            {
                // For example, 0.12 and 0.14 differ by 0.02, within 0.03, so their mean 0.13 is
                // kept. It shows as 0.13 with len 2 and as 0.1 with len 1.
                difference = Math.Abs((decimal)data2[0].mResi - (decimal)data2[1].mResi);
                if (difference > 0.03m)
                {
                    OverProofInfo = "两次试验结果差值＞0.03%，请重新试验！";
                    SieveResi = null;
                    return;
                }
                else
                {
                    OverProofInfo = string.Empty;
                }

                SieveResi = GetAvgValue(data2[0].mResi, data2[1].mResi, len);
            }
            
        }

        /// <summary>
        /// 1.17.2 黏附性，裹覆面积 计算
        /// 阳离子乳化沥青 阴离子乳化沥青 非离子电荷乳化沥青
        /// </summary>
        private string[] EMUL_ASPH_TYPE = { "阳离子乳化沥青", "阴离子乳化沥青", "非离子电荷乳化沥青" };
        /// <summary>
        /// The row Area values are compared to these two strings by exact equality. Any other text
        /// counts toward neither side.
        /// </summary>
        private const string AREA_GREATER = "裹覆面积大于2/3";
        private const string AREA_LESS = "裹覆面积不足2/3";
        private void MyCalc_4()
        {
            // typeIndex is -1 when EmulAsphType is null or not one of the three listed types. In
            // that case both counts stay 0 and Adhe becomes empty.
            int typeIndex = Array.IndexOf(EMUL_ASPH_TYPE, EmulAsphType);
            int len1 = 0, len0 = 0;

            switch (typeIndex)
            {
                case -1:
                    break;
                case 0:
                    // For the first type in EMUL_ASPH_TYPE, every row in data4 is counted.
                    len1 = data4.Count(p => p.Area == AREA_GREATER);
                    len0 = data4.Count(p => p.Area == AREA_LESS);
                    break;
                case 1:
                case 2:
                    // For the other two types, only rows whose TestSerial is below 4 are counted.
                    // Rows with a null TestSerial are left out.
                    len1 = data4.Count(p => p.Area == AREA_GREATER && p.TestSerial <4&&p.TestSerial!=null);
                    len0 = data4.Count(p => p.Area == AREA_LESS && p.TestSerial < 4 && p.TestSerial != null);
                    break;
            }

            // Majority vote over the counted rows. For example, two rows at AREA_GREATER and one
            // at AREA_LESS give AREA_GREATER. A tie, including zero counted rows, gives an empty
            // string.
            if (len1 > len0)
            {
                Adhe = AREA_GREATER;
            }
            else if (len1 < len0)
            {
                Adhe = AREA_LESS;
            }
            else
            {
                Adhe = string.Empty;
            }

        }


        /// <summary>
        /// 1.17.1 现场稳定性
        /// </summary>
        private void MyCalc_5()
        {
            // Same pattern as MyCalc_1, applied to Stab with 0 decimals. A single present reading
            // is reported alone.
            if (data5[0].Stab == null || data5[1].Stab == null)
            {
                if (data5[0].Stab != null)
                {
                    StabTestStab = DataConvert.RoundNumeric((decimal)data5[0].Stab, 0);
                }
                else
                {
                    if (data5[0].Stab != null || data5[1].Stab != null)
                    {
                        StabTestStab = DataConvert.RoundNumeric((decimal)data5[1].Stab, 0);
                    }
                    else
                    {
                        StabTestStab = null;
                    }
                }
            }
            else
            {
                // For example, 80.0 and 80.4 are within 0.5 and average to 80.2, shown as 80. By
                // contrast, 80.0 and 80.6 set the message and blank StabTestStab.
                if (Math.Abs((decimal)data5[0].Stab - (decimal)data5[1].Stab) > 0.5m)
                {
                    OverProofInfo = "两次试验结果差值＞0.5%，请重新试验！";
                    StabTestStab = null;
                    return;
                }
                else
                {
                    OverProofInfo = string.Empty;
                }


                StabTestStab = GetAvgValue(data5[0].Stab, data5[1].Stab, 0);
            }
        }


        /// <summary>
        /// 1.17.2 低温稳定项目
        /// </summary>
        private void MyCalc_6()
        {
            // Mirrors MyCalc_2 for Data6 and _isroundlowt. It adds the LowTStab classification at
            // the end.
            int len = -1;
            if (this._isroundlowt == true)// 2
            {
                len = 2;
                if (data6[0].mResi != null)
                {
                    data6[0].mResi = DataConvert.RoundNumeric((decimal)data6[0].mResi, 2);
                }
                else
                {
                    data6[0].mResi = null;
                }

                if (data6[1].mResi != null)
                {
                    data6[1].mResi = DataConvert.RoundNumeric((decimal)data6[1].mResi, 2);
                }
                else
                {
                    data6[1].mResi = null;
                }
            }
            else                                // 1
            {
                len = 1;
                if (data6[0].mResi != null)
                {
                    data6[0].mResi = DataConvert.RoundNumeric((decimal)data6[0].mResi, 2);
                }
                else
                {
                    data6[0].mResi = null;
                }

                if (data6[1].mResi != null)
                {
                    data6[1].mResi = DataConvert.RoundNumeric((decimal)data6[1].mResi, 2);
                }
                else
                {
                    data6[1].mResi = null;
                }
            }

            if (data6[0].mResi == null || data6[1].mResi == null)
            {
                if (data6[0].mResi != null)
                {
                    LowTSieveResi = DataConvert.RoundNumeric((decimal)data6[0].mResi, len);
                }
                else
                {
                    if (data6[0].mResi != null || data6[1].mResi != null)
                    {
                        LowTSieveResi = DataConvert.RoundNumeric((decimal)data6[1].mResi, len);
                    }
                    else
                    {
                        LowTSieveResi = null;
                    }
                }
            }
            else
            {
                // When the gap exceeds 0.03, this returns before the classification below runs, so
                // LowTStab keeps its earlier value.
                if (Math.Abs((decimal)data6[0].mResi - (decimal)data6[1].mResi) > 0.03m )
                {
                    OverProofInfo = "两次试验结果差值＞0.03%，请重新试验！";
                    LowTSieveResi = null;
                    return;
                }
                else
                {
                    OverProofInfo = string.Empty;
                }

                LowTSieveResi = GetAvgValue(data6[0].mResi, data6[1].mResi, len);
            }

            // Classifies the result: any positive value gives LOWT_STAB_1, and exactly 0 gives
            // LOWT_STAB_2. A negative or null result gives an empty string.
            if (LowTSieveResi != null)
            {
                if (LowTSieveResi > 0)
                {
                    LowTStab = LOWT_STAB_1;
                }
                else
                {
                    if (LowTSieveResi == 0)
                    {
                        LowTStab = LOWT_STAB_2;
                    }
                    else
                    {
                        LowTStab = string.Empty;
                    }
                }
            }
            else
            {
                LowTStab = string.Empty;
            }

        }
        /// <summary>
        /// BREAK_SPEED and BREAK_SYMBOL are index-aligned with each other and with RESULT_A and
        /// RESULT_B, so one index picks the speed, its symbol and both expected observations.
        /// </summary>
        private string[] BREAK_SPEED = { "快裂", "中裂", "慢裂" };
        private string[] BREAK_SYMBOL = { "RS", "MS", "SS" };
        private const string LOWT_STAB_1 = "有颗粒或结块";
        private const string LOWT_STAB_2 = "无颗粒或结块";
        /// <summary>
        /// 1.17.3 与水泥拌和试验 计算 
        /// </summary>
        private void MyCalc_7()
        {
            // Same pattern as MyCalc_1, applied to ResiCont with 1 decimal and a limit of 0.2.
            if (data7[0].ResiCont == null || data7[1].ResiCont == null)
            {
                if (data7[0].ResiCont != null)
                {
                    CementTestSieveResi = DataConvert.RoundNumeric((decimal)data7[0].ResiCont, 1);
                }
                else
                {
                    if (data7[0].ResiCont != null || data7[1].ResiCont != null)
                    {
                        CementTestSieveResi = DataConvert.RoundNumeric((decimal)data7[1].ResiCont, 1);
                    }
                    else
                    {
                        CementTestSieveResi = null;
                    }
                }
            }
            else
            {
                // For example, 1.2 and 1.4 differ by 0.2, which is not over the limit, so the mean
                // 1.3 is kept. By contrast, 1.2 and 1.5 differ by 0.3 and blank the result.
                if (Math.Abs((decimal)data7[0].ResiCont - (decimal)data7[1].ResiCont) > 0.2m)
                {
                    OverProofInfo = "两次试验结果差值＞0.2%，请重新试验！";
                    CementTestSieveResi = null;
                    return;
                }
                else
                {
                    OverProofInfo = string.Empty;
                }

                CementTestSieveResi = GetAvgValue(data7[0].ResiCont, data7[1].ResiCont, 1);
            }
        }

        /// <summary>
        /// The third entry of RESULT_A is an empty string. So an empty RsltA together with the
        /// third RESULT_B text maps to index 2.
        /// </summary>
        private string[] RESULT_A = { "混合料呈松散状态，一部分矿料颗粒未裹覆沥青，沥青分布不够均匀，有些凝聚成固块", "混合料混合均匀", String.Empty };
        private string[] RESULT_B = { "乳液中的沥青拌和后立即凝聚成团块，不能拌和", "混合料呈松散状态，沥青分布不均，并可见凝聚的团块", "混合料呈糊状，沥青乳液分布均匀" };
        /// <summary>
        /// 1.17.5 破乳速度  计算
        /// </summary>
        private void MyCalc_8()
        {
            // Both observations must be present. Each is looked up by exact text in its own array.
            if (data8.RsltA != null && data8.RsltB != null)
            {
                int index = Array.IndexOf(RESULT_A, data8.RsltA);
                int indexb = Array.IndexOf(RESULT_B, data8.RsltB);
                // The result is taken only when both texts sit at the same index. For example,
                // RsltA equal to RESULT_A[1] and RsltB equal to RESULT_B[1] give BREAK_SPEED[1]
                // and "MS". Index 0 paired with index 2, or any text not in its array, gives empty
                // strings.
                if (index == indexb && index >= 0)
                {
                    BreakEmulSpeed = BREAK_SPEED[index];
                    BreakEmulSpeedSymbol = BREAK_SYMBOL[index];
                }
                else
                {
                    BreakEmulSpeed=string.Empty;
                    BreakEmulSpeedSymbol=string.Empty;
                }
            }
            else
            {
                // These assignments write the backing fields directly, so no OnPropertyChanged is
                // raised for the cleared values.
                _breakemulspeed = null;
                _breakemulspeedsymbol= null;
            }


        }

        /// <summary>
        /// 求两个decimal？的平均值
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private decimal? GetAvgValue(decimal? p1, decimal? p2, int len)
        {
            // Returns null if both inputs are null, the other value unrounded if one is null, and
            // otherwise the mean rounded to len decimals. In this class it is only called with
            // both inputs present, so the rounded mean is the path used.
            decimal? result;
            result = null;

            if (p1 == null)
            {
                if (p2 == null)
                {
                    result = null;
                }
                else
                {
                    result = p2;
                }

            }
            else
            {
                if (p2 == null)
                {
                    result = p1;
                }
                else
                {
                    result = DataConvert.RoundNumeric((decimal)((p1 + p2) / 2), len);
                }

            }

            return result;
        }

        #endregion
    }
}
