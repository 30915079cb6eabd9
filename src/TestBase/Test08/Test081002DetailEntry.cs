/*
 * Holds one detail row of a two-run oil viscosity test and derives its results whenever a
 * P-prefixed property changes. Every value lives in one private field exposed twice: a plain
 * property that only stores it, and a P-prefixed twin that also calls OnPropertyChanged with its
 * own name. OnValueChangedCals matches only those P names. Each run's time is divided by its
 * ViscMeter value through GetEnglerVisc to give that run's EnglerVisc. The two EnglerVisc values
 * are then checked against each other and combined into AvgEnglerVisc, with SetMsg used to show or
 * clear the out-of-tolerance message.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 油品运动粘度检测报告02内容Entry
    /// </summary>
    [Serializable]
    public class Test081002DetailEntry : BaseEntry
    {
        /// <summary>
        /// Passed to SetMsg when the two EnglerVisc results differ by more than 4% of the average
        /// that TestCalculate.GetAve returns for them.
        /// </summary>
        private const string MSG1 = "两次试验结果超差，请重新试验！";

        /// <summary>
        /// Marked NonSerialized, so neither the callback nor the object it points at is written out
        /// with the entry, and the field is null after deserialization.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;

        /// <summary>
        /// Receives string.Empty to clear the message at the start of each EnglerVisc check, and
        /// MSG1 when the check fails; every call is null-checked because the field may be unset or
        /// lost through serialization.
        /// </summary>
        [NonSerialized]
        public Action<string> SetMsg;

        /// <summary>
        /// The backing fields below are each shared by a plain property and its P-prefixed twin, so
        /// a value written through either one is read back through both.
        /// </summary>
        private int _testdata1id;
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private string _operator;
        /// <summary>
        /// 录入人员
        /// </summary>
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Starts as the time the entry object is created and keeps that value until OperateTime or
        /// POperateTime overwrites it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }

        /// <summary>
        /// Stored and exposed only; none of the calculations in this class read it.
        /// </summary>
        private decimal? _t;
        /// <summary>
        /// 试验温度
        /// </summary>
        public decimal? T
        {
            get { return _t; }
            set { _t = value; }
        }

        private decimal? _timespec1;
        /// <summary>
        /// 时间(秒)1
        /// </summary>
        public decimal? TimeSpec1
        {
            get { return _timespec1; }
            set { _timespec1 = value; }
        }

        /// <summary>
        /// Divisor for the first run's EnglerVisc; a null or zero value leaves PEnglerVisc1 null
        /// instead of dividing.
        /// </summary>
        private decimal? _viscmeter1;
        /// <summary>
        /// 运动粘度(cm2s-1)1
        /// </summary>
        public decimal? ViscMeter1
        {
            get { return _viscmeter1; }
            set { _viscmeter1 = value; }
        }

        private decimal? _englervisc1;
        /// <summary>
        /// 运动粘度(恩氏)1
        /// </summary>
        public decimal? EnglerVisc1
        {
            get { return _englervisc1; }
            set { _englervisc1 = value; }
        }

        private decimal? _timespec2;
        /// <summary>
        /// 时间(秒)2
        /// </summary>
        public decimal? TimeSpec2
        {
            get { return _timespec2; }
            set { _timespec2 = value; }
        }

        private decimal? _viscmeter2;
        /// <summary>
        /// 运动粘度(cm2s-1)2
        /// </summary>
        public decimal? ViscMeter2
        {
            get { return _viscmeter2; }
            set { _viscmeter2 = value; }
        }

        private decimal? _englervisc2;
        /// <summary>
        /// 运动粘度(恩氏)2
        /// </summary>
        public decimal? EnglerVisc2
        {
            get { return _englervisc2; }
            set { _englervisc2 = value; }
        }

        /// <summary>
        /// Set by OnValueChangedCals to one of three things: the rounded average of both runs when
        /// they agree, the single available run when only one exists, or null otherwise.
        /// </summary>
        private decimal? _avgenglervisc;
        /// <summary>
        /// 报告值(恩氏度)
        /// </summary>
        public decimal? AvgEnglerVisc
        {
            get { return _avgenglervisc; }
            set { _avgenglervisc = value; }
        }

        /// <summary>
        /// Upload and Download start at 0 and are only stored and exposed here.
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }

        private int _download = 0;
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// The P-prefixed twins write the same fields as the plain properties above and then raise
        /// OnPropertyChanged with their own names, which are the names OnValueChangedCals reacts
        /// to.
        /// </summary>
        public int PTestData1ID
        {
            get { return _testdata1id; }
            set
            {
                _testdata1id = value;
                this.OnPropertyChanged("PTestData1ID");
            }
        }

        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                this.OnPropertyChanged("PTestSerialID");
            }
        }

        /// <summary>
        /// 录入人员
        /// </summary>
        public string POperator
        {
            get { return _operator; }
            set
            {
                _operator = value;
                this.OnPropertyChanged("POperator");
            }
        }

        public DateTime POperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
                this.OnPropertyChanged("POperateTime");
            }
        }

        /// <summary>
        /// 试验温度
        /// </summary>
        public decimal? PT
        {
            get { return _t; }
            set
            {
                _t = value;
                this.OnPropertyChanged("PT");
            }
        }

        /// <summary>
        /// 时间(秒)1
        /// </summary>
        public decimal? PTimeSpec1
        {
            get { return _timespec1; }
            set
            {
                _timespec1 = value;
                this.OnPropertyChanged("PTimeSpec1");
            }
        }

        /// <summary>
        /// 运动粘度(cm2s-1)1
        /// </summary>
        public decimal? PViscMeter1
        {
            get { return _viscmeter1; }
            set
            {
                _viscmeter1 = value;
                this.OnPropertyChanged("PViscMeter1");
            }
        }

        /// <summary>
        /// 运动粘度(恩氏)1
        /// </summary>
        public decimal? PEnglerVisc1
        {
            // A change arriving under this name is handled by the EnglerVisc check in
            // OnValueChangedCals, and a later PTimeSpec1 or PViscMeter1 change overwrites any
            // value written here by hand.
            get { return _englervisc1; }
            set
            {
                _englervisc1 = value;
                this.OnPropertyChanged("PEnglerVisc1");
            }
        }

        /// <summary>
        /// 时间(秒)2
        /// </summary>
        public decimal? PTimeSpec2
        {
            get { return _timespec2; }
            set
            {
                _timespec2 = value;
                this.OnPropertyChanged("PTimeSpec2");
            }
        }

        /// <summary>
        /// 运动粘度(cm2s-1)2
        /// </summary>
        public decimal? PViscMeter2
        {
            get { return _viscmeter2; }
            set
            {
                _viscmeter2 = value;
                this.OnPropertyChanged("PViscMeter2");
            }
        }

        /// <summary>
        /// 运动粘度(恩氏)2
        /// </summary>
        public decimal? PEnglerVisc2
        {
            get { return _englervisc2; }
            set
            {
                _englervisc2 = value;
                this.OnPropertyChanged("PEnglerVisc2");
            }
        }

        /// <summary>
        /// 报告值(恩氏度)
        /// </summary>
        public decimal? PAvgEnglerVisc
        {
            // OnValueChangedCals overwrites this on every PEnglerVisc1 or PEnglerVisc2
            // recalculation, so a value written here by hand lasts only until the next one.
            get { return _avgenglervisc; }
            set
            {
                _avgenglervisc = value;
                this.OnPropertyChanged("PAvgEnglerVisc");
            }
        }

        public int PUpload
        {
            get { return _upload; }
            set
            {
                _upload = value;
                this.OnPropertyChanged("PUpload");
            }
        }

        public int PDownload
        {
            get { return _download; }
            set
            {
                _download = value;
                this.OnPropertyChanged("PDownload");
            }
        }

        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                this.OnPropertyChanged("PTestSerial");
            }
        }

        /// <summary>
        /// 恩氏转化率
        /// </summary>
        public static Func<decimal, decimal, decimal> GetEnglerVisc = (arg1, arg2) =>
        {
            // Divides the first argument by the second; for example, 102 over 51 gives 2. It is
            // static, so one delegate serves every instance. It does no zero check itself and
            // leaves that to its callers in OnValueChangedCals.
            return arg1 / arg2;
        };

        /// <summary>
        /// Runs the base handling first, then only the blocks whose listed names match
        /// propertyName. Any exception from the base call or from the blocks is logged and
        /// rethrown.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PTimeSpec1" || propertyName == "PViscMeter1")
                {
                    // Both inputs must be present and the divisor nonzero; for example, PTimeSpec1
                    // = 102 and PViscMeter1 = 51 give 102 / 51 = 2, which is passed with 3 as
                    // digits to DataConvert.RoundNumeric.
                    if (this.PTimeSpec1 != null && this.PViscMeter1 != null && (this.PViscMeter1 != 0))
                    {
                        this.PEnglerVisc1 = DataConvert.RoundNumeric(GetEnglerVisc(this.PTimeSpec1.Value, this.PViscMeter1.Value), 3);
                    }
                    else
                    {
                        // Clearing the result when an input is missing or zero keeps a stale
                        // EnglerVisc from surviving an edit that removed its inputs.
                        this.PEnglerVisc1 = null;
                    }
                }

                // The same rule applies to the second run, writing PEnglerVisc2 from PTimeSpec2
                // and PViscMeter2.
                if (propertyName == "PTimeSpec2" || propertyName == "PViscMeter2")
                {
                    if (this.PTimeSpec2 != null && this.PViscMeter2 != null && (this.PViscMeter2 != 0))
                    {
                        this.PEnglerVisc2 = DataConvert.RoundNumeric(GetEnglerVisc(this.PTimeSpec2.Value, this.PViscMeter2.Value), 3);
                    }
                    else
                    {
                        this.PEnglerVisc2 = null;
                    }
                }

                if (propertyName == "PEnglerVisc1" || propertyName == "PEnglerVisc2")
                {
                    if (SetMsg != null)
                    {
                        // Clears any earlier warning first, so a message only remains when this
                        // check fails again.
                        SetMsg(string.Empty);
                    }
                    if (this.PEnglerVisc1 != null && this.PEnglerVisc2 != null)
                    {
                        List<decimal?> valueList = new List<decimal?>();
                        valueList.Add(this.PEnglerVisc1);
                        valueList.Add(this.PEnglerVisc2);
                        // Both values go into a list for TestCalculate.GetAve, and the absolute
                        // difference between them is then compared against 4% of that average.
                        decimal? ave = TestCalculate.GetAve(valueList);

                        decimal diff = Math.Abs(this.PEnglerVisc1.Value - this.PEnglerVisc2.Value);
                        // The comparison is strict: if GetAve returns 2.000 the limit is 0.08, so
                        // results of 1.96 and 2.04 (a difference of 0.08) pass, while 1.95 and
                        // 2.05 (a difference of 0.10) fail.
                        if (diff > ave * (decimal)0.04)
                        {
                            if (SetMsg != null)
                            {
                                SetMsg(MSG1);
                            }
                            // A failed check clears the reported value, so no average of two
                            // disagreeing runs is kept.
                            this.PAvgEnglerVisc = null;
                        }
                        else
                        {
                            this.PAvgEnglerVisc = DataConvert.RoundNumeric(ave.Value, 3);
                        }
                    }
                    else
                    {
                        // With only one run present no tolerance check is possible, so that run's
                        // value is reported after rounding; with neither run present, the report
                        // is cleared.
                        if (this.PEnglerVisc1 != null)
                        {
                            this.PAvgEnglerVisc = DataConvert.RoundNumeric(this.PEnglerVisc1.Value, 3);
                        }
                        else
                            if (this.PEnglerVisc2 != null)
                            {
                                this.PAvgEnglerVisc = DataConvert.RoundNumeric(this.PEnglerVisc2.Value, 3);
                            }
                            else
                            {
                                this.PAvgEnglerVisc = null;
                            }
                    }
                }
            }
            catch (Exception ex)
            {

                // The error is written through LogManage together with its stack trace and then
                // rethrown, so the caller still sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);

                throw ex;
            }
        }

    }
}
