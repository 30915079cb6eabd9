/*
 * Holds one row of lime test readings together with the values derived from them, and recomputes
 * those values when a notifying property changes. Each value lives in one private field exposed
 * twice: a plain property that only stores it, and a P-prefixed property that stores it and then
 * calls OnPropertyChanged with its own P name. OnValueChangedCals takes such a name and recomputes
 * only the results that depend directly on it, writing them back through P properties. Results
 * chain from V1 and V2 to Tcao and Tmgo, from reading pairs to consumed volumes, from those to two
 * MgO percentages, and from the percentages to their average. Each link runs only when the method
 * is called with the name of the property just written.
 */
using System;
using System.Collections.Generic;
using Utlity;
namespace Entry.TestBase.Test07
{
    /// <summary>
    /// 07-04-02 石灰测试普通法 试验数据表体
    /// </summary>
    [Serializable]
    public class Test070402DetailEntry : BaseEntry
    {
        /// <summary>
        /// Backing field shared by TestData1ID and PTestData1ID. Writing through either changes
        /// both, but only the P form raises a change notification.
        /// </summary>
        private int _testdata1id;
        /// <summary>
        /// TestData1ID
        /// </summary>
        public int TestData1ID
        {
            get { return this._testdata1id; }
            set { this._testdata1id = value; }
        }

        /// <summary>
        /// Shared by TestSerialID and PTestSerialID; no calculation in this class reads it.
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// TestSerialID
        /// </summary>
        public string TestSerialID
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }

        private string _operator;
        /// <summary>
        /// Operator
        /// </summary>
        public string Operator
        {
            get { return this._operator; }
            set { this._operator = value; }
        }

        /// <summary>
        /// Defaults to the clock time when the entry is constructed, so a new row carries a time
        /// even if OperateTime is never set.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// OperateTime
        /// </summary>
        public DateTime OperateTime
        {
            get { return this._operatetime; }
            set { this._operatetime = value; }
        }

        /// <summary>
        /// No calculation in this class reads this value; PmSmpl only stores it and raises its
        /// notification.
        /// </summary>
        private decimal? _msmpl;
        /// <summary>
        /// mSmpl
        /// </summary>
        public decimal? mSmpl
        {
            get { return this._msmpl; }
            set { this._msmpl = value; }
        }

        /// <summary>
        /// V1 and V2 are the numerator and denominator of Tcao.
        /// </summary>
        private decimal? _v1;
        /// <summary>
        /// V1
        /// </summary>
        public decimal? V1
        {
            get { return this._v1; }
            set { this._v1 = value; }
        }

        private decimal? _v2;
        /// <summary>
        /// V2
        /// </summary>
        public decimal? V2
        {
            get { return this._v2; }
            set { this._v2 = value; }
        }

        /// <summary>
        /// Derived value: recomputed from V1 and V2 when PV1 or PV2 is set, and cleared to null
        /// when either is missing or V2 is zero.
        /// </summary>
        private decimal? _tcao;
        /// <summary>
        /// Tcao
        /// </summary>
        public decimal? Tcao
        {
            get { return this._tcao; }
            set { this._tcao = value; }
        }

        /// <summary>
        /// Derived as 0.72 times Tcao, and an input to both MgO percentages.
        /// </summary>
        private decimal? _tmgo;
        /// <summary>
        /// Tmgo
        /// </summary>
        public decimal? Tmgo
        {
            get { return this._tmgo; }
            set { this._tmgo = value; }
        }

        /// <summary>
        /// Mass divisor for the first MgO percentage; a zero or null value leaves PctMgOFst null.
        /// </summary>
        private decimal? _mlimefst;
        /// <summary>
        /// mLimeFst
        /// </summary>
        public decimal? mLimeFst
        {
            get { return this._mlimefst; }
            set { this._mlimefst = value; }
        }

        /// <summary>
        /// V5Fst and V6Fst are a pair whose absolute difference becomes V3Fst, so their order does
        /// not matter.
        /// </summary>
        private decimal? _v5fst;
        /// <summary>
        /// V5Fst
        /// </summary>
        public decimal? V5Fst
        {
            get { return this._v5fst; }
            set { this._v5fst = value; }
        }

        private decimal? _v6fst;
        /// <summary>
        /// V6Fst
        /// </summary>
        public decimal? V6Fst
        {
            get { return this._v6fst; }
            set { this._v6fst = value; }
        }

        /// <summary>
        /// Derived volume, rounded to one decimal place. V4Fst is derived the same way from V7Fst
        /// and V8Fst.
        /// </summary>
        private decimal? _v3fst;
        /// <summary>
        /// V3Fst
        /// </summary>
        public decimal? V3Fst
        {
            get { return this._v3fst; }
            set { this._v3fst = value; }
        }

        private decimal? _v7fst;
        /// <summary>
        /// V7Fst
        /// </summary>
        public decimal? V7Fst
        {
            get { return this._v7fst; }
            set { this._v7fst = value; }
        }

        private decimal? _v8fst;
        /// <summary>
        /// V8Fst
        /// </summary>
        public decimal? V8Fst
        {
            get { return this._v8fst; }
            set { this._v8fst = value; }
        }

        private decimal? _v4fst;
        /// <summary>
        /// V4Fst
        /// </summary>
        public decimal? V4Fst
        {
            get { return this._v4fst; }
            set { this._v4fst = value; }
        }

        /// <summary>
        /// Derived first percentage. It is cleared to null whenever Tmgo, V3Fst or V4Fst is
        /// missing, or mLimeFst is null or zero.
        /// </summary>
        private decimal? _pctmgofst;
        /// <summary>
        /// PctMgOFst
        /// </summary>
        public decimal? PctMgOFst
        {
            get { return this._pctmgofst; }
            set { this._pctmgofst = value; }
        }

        /// <summary>
        /// Second-run counterpart of mLimeFst, with the same zero and null rule for PctMgOSnd.
        /// </summary>
        private decimal? _mlimesnd;
        /// <summary>
        /// mLimeSnd
        /// </summary>
        public decimal? mLimeSnd
        {
            get { return this._mlimesnd; }
            set { this._mlimesnd = value; }
        }

        private decimal? _v5snd;
        /// <summary>
        /// V5Snd
        /// </summary>
        public decimal? V5Snd
        {
            get { return this._v5snd; }
            set { this._v5snd = value; }
        }

        private decimal? _v6snd;
        /// <summary>
        /// V6Snd
        /// </summary>
        public decimal? V6Snd
        {
            get { return this._v6snd; }
            set { this._v6snd = value; }
        }

        private decimal? _v3snd;
        /// <summary>
        /// V3Snd
        /// </summary>
        public decimal? V3Snd
        {
            get { return this._v3snd; }
            set { this._v3snd = value; }
        }

        private decimal? _v7snd;
        /// <summary>
        /// V7Snd
        /// </summary>
        public decimal? V7Snd
        {
            get { return this._v7snd; }
            set { this._v7snd = value; }
        }

        private decimal? _v8snd;
        /// <summary>
        /// V8Snd
        /// </summary>
        public decimal? V8Snd
        {
            get { return this._v8snd; }
            set { this._v8snd = value; }
        }

        private decimal? _v4snd;
        /// <summary>
        /// V4Snd
        /// </summary>
        public decimal? V4Snd
        {
            get { return this._v4snd; }
            set { this._v4snd = value; }
        }

        /// <summary>
        /// Derived second percentage, built by the same formula as PctMgOFst from the second-run
        /// values.
        /// </summary>
        private decimal? _pctmgosnd;
        /// <summary>
        /// PctMgOSnd
        /// </summary>
        public decimal? PctMgOSnd
        {
            get { return this._pctmgosnd; }
            set { this._pctmgosnd = value; }
        }

        /// <summary>
        /// Mean of the two percentages as returned by TestCalculate.GetAve, rounded to two places.
        /// It is null when GetAve returns null.
        /// </summary>
        private decimal? _avgpctmgo;
        /// <summary>
        /// AvgPctMgO
        /// </summary>
        public decimal? AvgPctMgO
        {
            get { return this._avgpctmgo; }
            set { this._avgpctmgo = value; }
        }

        /// <summary>
        /// Integer flag that starts at 0. Nothing in this class reads or changes it except its two
        /// properties.
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// 上传
        /// </summary>
        public int Upload
        {
            get { return this._upload; }
            set { this._upload = value; }
        }

        private int _download = 0;
        /// <summary>
        /// 下载
        /// </summary>
        public int Download
        {
            get { return this._download; }
            set { this._download = value; }
        }

        /// <summary>
        /// Has no P-prefixed counterpart, so it never raises a change notification and takes no
        /// part in recalculation.
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// TestSerial
        /// </summary>
        public int? TestSerial
        {
            get { return this._testserial; }
            set { this._testserial = value; }
        }

        #region 扩展属性

        /// <summary>
        /// TestData1ID
        /// </summary>		
        public int PTestData1ID
        {
            get
            {
                return this._testdata1id;
            }
            set
            {
                // The field is assigned before the notification, so anything reacting to it reads
                // the new value. There is no equality check, so setting the same value still
                // notifies.
                this._testdata1id = value;
                this.OnPropertyChanged("PTestData1ID");
            }
        }
        /// <summary>
        /// TestSerialID
        /// </summary>		
        public string PTestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
                this.OnPropertyChanged("PTestSerialID");
            }
        }
        /// <summary>
        /// Operator
        /// </summary>		
        public string POperator
        {
            get
            {
                return this._operator;
            }
            set
            {
                this._operator = value;
                this.OnPropertyChanged("POperator");
            }
        }
        /// <summary>
        /// OperateTime
        /// </summary>		
        public DateTime POperateTime
        {
            get
            {
                return this._operatetime;
            }
            set
            {
                this._operatetime = value;
                this.OnPropertyChanged("POperateTime");
            }
        }
        /// <summary>
        /// mSmpl
        /// </summary>		
        public decimal? PmSmpl
        {
            get
            {
                return this._msmpl;
            }
            set
            {
                this._msmpl = value;
                this.OnPropertyChanged("PmSmpl");
            }
        }
        /// <summary>
        /// V1
        /// </summary>		
        public decimal? PV1
        {
            get
            {
                return this._v1;
            }
            set
            {
                this._v1 = value;
                // Raising "PV1" is what lets OnValueChangedCals recompute Tcao. Setting V1 instead
                // stores the value without any recalculation.
                this.OnPropertyChanged("PV1");
            }
        }
        /// <summary>
        /// V2
        /// </summary>		
        public decimal? PV2
        {
            get
            {
                return this._v2;
            }
            set
            {
                this._v2 = value;
                this.OnPropertyChanged("PV2");
            }
        }
        /// <summary>
        /// Tcao
        /// </summary>		
        public decimal? PTcao
        {
            get
            {
                return this._tcao;
            }
            set
            {
                this._tcao = value;
                // "PTcao" is the name OnValueChangedCals reacts to when it moves on to Tmgo.
                this.OnPropertyChanged("PTcao");
            }
        }
        /// <summary>
        /// Tmgo
        /// </summary>		
        public decimal? PTmgo
        {
            get
            {
                return this._tmgo;
            }
            set
            {
                this._tmgo = value;
                // "PTmgo" is listed by both MgO percentage blocks, so one change to Tmgo
                // recomputes both runs.
                this.OnPropertyChanged("PTmgo");
            }
        }
        /// <summary>
        /// mLimeFst
        /// </summary>		
        public decimal? PmLimeFst
        {
            get
            {
                return this._mlimefst;
            }
            set
            {
                this._mlimefst = value;
                this.OnPropertyChanged("PmLimeFst");
            }
        }
        /// <summary>
        /// V5Fst
        /// </summary>		
        public decimal? PV5Fst
        {
            get
            {
                return this._v5fst;
            }
            set
            {
                this._v5fst = value;
                this.OnPropertyChanged("PV5Fst");
            }
        }
        /// <summary>
        /// V6Fst
        /// </summary>		
        public decimal? PV6Fst
        {
            get
            {
                return this._v6fst;
            }
            set
            {
                this._v6fst = value;
                this.OnPropertyChanged("PV6Fst");
            }
        }
        /// <summary>
        /// V3Fst
        /// </summary>		
        public decimal? PV3Fst
        {
            get
            {
                return this._v3fst;
            }
            set
            {
                this._v3fst = value;
                // Usually written by the volume block. Its name then triggers the first-run
                // percentage.
                this.OnPropertyChanged("PV3Fst");
            }
        }
        /// <summary>
        /// V7Fst
        /// </summary>		
        public decimal? PV7Fst
        {
            get
            {
                return this._v7fst;
            }
            set
            {
                this._v7fst = value;
                this.OnPropertyChanged("PV7Fst");
            }
        }
        /// <summary>
        /// V8Fst
        /// </summary>		
        public decimal? PV8Fst
        {
            get
            {
                return this._v8fst;
            }
            set
            {
                this._v8fst = value;
                this.OnPropertyChanged("PV8Fst");
            }
        }
        /// <summary>
        /// V4Fst
        /// </summary>		
        public decimal? PV4Fst
        {
            get
            {
                return this._v4fst;
            }
            set
            {
                this._v4fst = value;
                this.OnPropertyChanged("PV4Fst");
            }
        }
        /// <summary>
        /// PctMgOFst
        /// </summary>		
        public decimal? PPctMgOFst
        {
            get
            {
                return this._pctmgofst;
            }
            set
            {
                this._pctmgofst = value;
                // "PPctMgOFst" is one of the two names the average block reacts to.
                this.OnPropertyChanged("PPctMgOFst");
            }
        }
        /// <summary>
        /// mLimeSnd
        /// </summary>		
        public decimal? PmLimeSnd
        {
            get
            {
                return this._mlimesnd;
            }
            set
            {
                this._mlimesnd = value;
                this.OnPropertyChanged("PmLimeSnd");
            }
        }
        /// <summary>
        /// V5Snd
        /// </summary>		
        public decimal? PV5Snd
        {
            get
            {
                return this._v5snd;
            }
            set
            {
                this._v5snd = value;
                this.OnPropertyChanged("PV5Snd");
            }
        }
        /// <summary>
        /// V6Snd
        /// </summary>		
        public decimal? PV6Snd
        {
            get
            {
                return this._v6snd;
            }
            set
            {
                this._v6snd = value;
                this.OnPropertyChanged("PV6Snd");
            }
        }
        /// <summary>
        /// V3Snd
        /// </summary>		
        public decimal? PV3Snd
        {
            get
            {
                return this._v3snd;
            }
            set
            {
                this._v3snd = value;
                this.OnPropertyChanged("PV3Snd");
            }
        }
        /// <summary>
        /// V7Snd
        /// </summary>		
        public decimal? PV7Snd
        {
            get
            {
                return this._v7snd;
            }
            set
            {
                this._v7snd = value;
                this.OnPropertyChanged("PV7Snd");
            }
        }
        /// <summary>
        /// V8Snd
        /// </summary>		
        public decimal? PV8Snd
        {
            get
            {
                return this._v8snd;
            }
            set
            {
                this._v8snd = value;
                this.OnPropertyChanged("PV8Snd");
            }
        }
        /// <summary>
        /// V4Snd
        /// </summary>		
        public decimal? PV4Snd
        {
            get
            {
                return this._v4snd;
            }
            set
            {
                this._v4snd = value;
                this.OnPropertyChanged("PV4Snd");
            }
        }
        /// <summary>
        /// PctMgOSnd
        /// </summary>		
        public decimal? PPctMgOSnd
        {
            get
            {
                return this._pctmgosnd;
            }
            set
            {
                this._pctmgosnd = value;
                this.OnPropertyChanged("PPctMgOSnd");
            }
        }
        /// <summary>
        /// AvgPctMgO
        /// </summary>		
        public decimal? PAvgPctMgO
        {
            get
            {
                return this._avgpctmgo;
            }
            set
            {
                this._avgpctmgo = value;
                // End of the chain: no block in OnValueChangedCals reacts to "PAvgPctMgO".
                this.OnPropertyChanged("PAvgPctMgO");
            }
        }
        /// <summary>
        /// 上传
        /// </summary>		
        public int PUpload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
                this.OnPropertyChanged("PUpload");
            }
        }
        /// <summary>
        /// 下载
        /// </summary>		
        public int PDownload
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
                this.OnPropertyChanged("PDownload");
            }
        }
        #endregion

        /// <summary>
        /// All nullable decimals start null, Upload and Download start at 0, and OperateTime starts
        /// at the construction time.
        /// </summary>
        public Test070402DetailEntry()
        {
        }
        #region IValueChanged 成员

        /// <summary>
        /// Each if block tests propertyName on its own. One call runs more than one block only when
        /// a name is listed in several blocks, as PTmgo is for both percentages. Results are
        /// written through P properties, but later blocks in the same call still compare against
        /// the original name. Downstream results therefore change only when this method is called
        /// again with the name of the result just written.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            // Any exception from a calculation or a setter is logged and then rethrown to the
            // caller.
            try
            {
                // 计算Tcao = V1 / V2
                if (propertyName == "PV1" || propertyName == "PV2")
                {
                    // The zero test keeps GetTcao from dividing by zero; in that case the result
                    // is cleared instead. Example: V1 = 10 and V2 = 4 give 2.5, kept to three
                    // places.
                    if (this.PV1 != null && this.PV2 != null && this.PV2.Value != 0)
                        this.PTcao = DataConvert.RoundNumeric(GetTcao(this.PV1.Value, this.PV2.Value), 3);
                    else
                        this.PTcao = null;
                }
                // 计算Tmgo = 0.72 * Tcao
                if (propertyName == "PTcao")
                {
                    // Example: Tcao 2.5 gives Tmgo 0.72 × 2.5 = 1.8. Clearing Tcao clears Tmgo as
                    // well.
                    if (this.PTcao != null)
                        this.PTmgo = DataConvert.RoundNumeric(GetTmgo(this.PTcao.Value), 3);
                    else
                        this.PTmgo = null;
                }
                // 计算滴定液消耗体积 mL(第一次)
                if (propertyName == "PV5Fst" || propertyName == "PV6Fst")
                {
                    // Example: V5Fst 12.3 and V6Fst 20.1 give |12.3 − 20.1| = 7.8, and swapping
                    // the two gives the same. The result is rounded to one place.
                    if (this.PV5Fst != null && this.PV6Fst != null)
                        this.PV3Fst = DataConvert.RoundNumeric(GetV(this.PV5Fst.Value, this.PV6Fst.Value), 1);
                    else
                        this.PV3Fst = null;
                }
                // 计算滴定液消耗体积 mL(第二次)
                if (propertyName == "PV5Snd" || propertyName == "PV6Snd")
                {
                    // Same rule for the second run: V3Snd is cleared if either reading is removed.
                    if (this.PV5Snd != null && this.PV6Snd != null)
                        this.PV3Snd = DataConvert.RoundNumeric(GetV(this.PV5Snd.Value, this.PV6Snd.Value), 1);
                    else
                        this.PV3Snd = null;
                }
                // 计算滴定液消耗体积 mL(第一次 乙)
                if (propertyName == "PV7Fst" || propertyName == "PV8Fst")
                {
                    // V4Fst comes from the V7Fst and V8Fst pair, with the same absolute difference
                    // and one-place rounding.
                    if (this.PV7Fst != null && this.PV8Fst != null)
                        this.PV4Fst = DataConvert.RoundNumeric(GetV(this.PV7Fst.Value, this.PV8Fst.Value), 1);
                    else
                        this.PV4Fst = null;
                }
                // 计算滴定液消耗体积 mL(第二次 乙)
                if (propertyName == "PV7Snd" || propertyName == "PV8Snd")
                {
                    // V4Snd is the second-run counterpart, computed from V7Snd and V8Snd.
                    if (this.PV7Snd != null && this.PV8Snd != null)
                        this.PV4Snd = DataConvert.RoundNumeric(GetV(this.PV7Snd.Value, this.PV8Snd.Value), 1);
                    else
                        this.PV4Snd = null;
                }
                // 计算MgO含量(第一次)
                if (propertyName == "PV3Fst" || propertyName == "PV4Fst" || propertyName == "PTmgo" || propertyName == "PmLimeFst")
                {
                    // Zero mass is excluded because GetctMgFst divides by mLimeFst times 1000. For
                    // a null mass the lifted "!= 0" test is true, so the following null test is
                    // the one that rejects it.
                    if (this.PmLimeFst != 0 && this.PmLimeFst != null && this.PV3Fst != null && this.PV4Fst != null && this.PTmgo != null)
                    {
                        // Example: Tmgo 1.8, V3Fst 7.8, V4Fst 5.3 and mLimeFst 0.5 give 1.8 × 2.5
                        // × 10 / 500 × 100 = 9.00. V3 − V4 is signed, so a V3 below V4 yields a
                        // negative percentage.
                        this.PPctMgOFst = DataConvert.RoundNumeric(GetctMgFst(this.PTmgo.Value, this.PV3Fst.Value, this.PV4Fst.Value, this.PmLimeFst.Value), 2);
                    }
                    else
                    {
                        // Writing null still raises "PPctMgOFst", the name the average block
                        // reacts to.
                        this.PPctMgOFst = null;
                    }
                }
                // 计算MgO含量(第二次)
                if (propertyName == "PV3Snd" || propertyName == "PV4Snd" || propertyName == "PTmgo" || propertyName == "PmLimeSnd")
                {
                    // This test repeats the first-run guard for the second-run mass and volumes. A
                    // zero mLimeSnd is excluded for the same division reason.
                    if (this.PmLimeSnd != 0 && this.PmLimeSnd != null && this.PV3Snd != null && this.PV4Snd != null && this.PTmgo != null)
                    {
                        // Uses the same delegate as the first run, fed with the second-run volumes
                        // and mass but the same Tmgo.
                        this.PPctMgOSnd = DataConvert.RoundNumeric(GetctMgFst(this.PTmgo.Value, this.PV3Snd.Value, this.PV4Snd.Value, this.PmLimeSnd.Value), 2);
                    }
                    else
                    {
                        // Clearing still notifies under "PPctMgOSnd", so the average can be
                        // recomputed from what remains.
                        this.PPctMgOSnd = null;
                    }
                }
                // 计算平均值
                if (propertyName == "PPctMgOFst" || propertyName == "PPctMgOSnd")
                {
                    // Both percentages are passed even when one or both are null. How nulls affect
                    // the mean is decided inside GetAve.
                    List<decimal?> list = new List<decimal?>();
                    list.Add(this.PPctMgOFst);
                    list.Add(this.PPctMgOSnd);
                    decimal? ave = Utlity.TestCalculate.GetAve(list);
                    // A null average is stored as null rather than rounded, since RoundNumeric is
                    // only given a concrete value.
                    if (ave == null)
                        this.PAvgPctMgO = null;
                    else
                        this.PAvgPctMgO = DataConvert.RoundNumeric(ave.Value, 2);
                }
            }
            catch (Exception err)
            {
                // Message and stack trace are written together in one error entry before the
                // exception leaves this method.
                LogManage.GetInstance().WriteError(err.Message + "\n" + err.StackTrace);
                // Rethrowing means the caller of the P setter still sees the failure after it has
                // been logged.
                throw err;
            }
        }
        #endregion
        #region 计算体积
        /// <summary>
        /// 计算Tcao = arg1 / arg2
        /// </summary>
        public static Func<decimal, decimal, decimal> GetTcao = (arg1, arg2) =>
            {
                // There is no zero check here. Callers must ensure arg2 is non-zero, as the V2
                // guard does, because decimal division by zero throws DivideByZeroException.
                return arg1 / arg2;
            };

        /// <summary>
        /// 计算Tmgo = 0.72 * Tcao
        /// </summary>
        public static Func<decimal, decimal> GetTmgo = (arg1) =>
            {
                // Example: 2.5 gives 1.8. These delegates are static and not readonly, so
                // assigning a new one changes the calculation for every instance.
                return 0.72M * arg1;
            };

        /// <summary>
        /// 计算滴定液消耗体积 mL
        /// </summary>
        public static Func<decimal, decimal, decimal> GetV = (arg1, arg2) =>
            {
                // Absolute difference: entering two readings in either order gives the same
                // volume, and equal readings give 0.
                return Math.Abs(arg1 - arg2);
            };

        /// <summary>
        /// 计算MgO含量
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetctMgFst = (arg1, arg2, arg3, arg4) =>
        {
            // arg1 is Tmgo, arg2 and arg3 are the two volumes, and arg4 is the mass. The steps run
            // left to right: multiply by the volume difference, multiply by 10, divide by arg4 ×
            // 1000, then multiply by 100. With arg4 = 0 the division throws.
            return arg1 * (arg2 - arg3) * 10 / (arg4 * 1000) * 100;
        };
        #endregion
    }
}
