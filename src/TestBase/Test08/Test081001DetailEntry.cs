/*
 * Holds one viscosity test row with two measured pairs, C and J, each made of a dynamic viscosity
 * and a time, and derives results from them. OnValueChangedCals runs a chain keyed by property
 * names. A change to a C or J input recomputes that side's kinematic viscosity as viscosity times
 * time, and a change to either kinematic value recomputes PKineVisc as their mean. A change to
 * PKineVisc calls the ColAvg callback. Each field has a plain property that only stores it and a P
 * property that also calls OnPropertyChanged.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test081001DetailEntry : BaseEntry
    {
        /// <summary>
        /// Not serialized, so a deserialized row has no callback until one is assigned again; the
        /// null check before calling it covers that case.
        /// </summary>
        [NonSerialized]
        public Action ColAvg;

        #region 参数属性
        private Int32 _testdata1id;
        /// <summary>
        /// 试验数据1键值
        /// </summary>
        public Int32 TestData1ID
        {
            get
            {
                return this._testdata1id;
            }
            set
            {
                this._testdata1id = value;
            }
        }

        private String _testserialid;
        /// <summary>
        /// 试验系统编号
        /// </summary>
        public String TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                this._testserialid = value;
            }
        }

        private String _operator;
        /// <summary>
        /// 操作员
        /// </summary>
        public String Operator
        {
            get
            {
                return this._operator;
            }
            set
            {
                this._operator = value;
            }
        }

        /// <summary>
        /// Defaults to the time the row is constructed.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        /// <summary>
        /// 试验时间
        /// </summary>
        public DateTime OperateTime
        {
            get
            {
                return this._operatetime;
            }
            set
            {
                this._operatetime = value;
            }
        }

        private Int32? _testserial;
        /// <summary>
        /// 试验顺序
        /// </summary>
        public Int32? TestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
            }
        }

        /// <summary>
        /// Input for the C side; only the PViscC setter raises the "PViscC" name that
        /// OnValueChangedCals reacts to, so writing ViscC directly does not produce that name.
        /// </summary>
        private Decimal? _viscc;
        /// <summary>
        /// 动态粘度C 
        /// </summary>
        public Decimal? ViscC
        {
            get
            {
                return this._viscc;
            }
            set
            {
                this._viscc = value;
            }
        }

        private Decimal? _viscj;
        /// <summary>
        /// 动态粘度J
        /// </summary>
        public Decimal? ViscJ
        {
            get
            {
                return this._viscj;
            }
            set
            {
                this._viscj = value;
            }
        }

        private Decimal? _timec;
        /// <summary>
        /// 时间C
        /// </summary>
        public Decimal? TimeC
        {
            get
            {
                return this._timec;
            }
            set
            {
                this._timec = value;
            }
        }

        private Decimal? _timej;
        /// <summary>
        /// 时间J
        /// </summary>
        public Decimal? TimeJ
        {
            get
            {
                return this._timej;
            }
            set
            {
                this._timej = value;
            }
        }

        private Decimal? _kineviscc;
        /// <summary>
        /// 运动粘度C
        /// </summary>
        public Decimal? KineViscC
        {
            get
            {
                return this._kineviscc;
            }
            set
            {
                this._kineviscc = value;
            }
        }

        private Decimal? _kineviscj;
        /// <summary>
        /// 运动粘度J
        /// </summary>
        public Decimal? KineViscJ
        {
            get
            {
                return this._kineviscj;
            }
            set
            {
                this._kineviscj = value;
            }
        }

        /// <summary>
        /// Mean of the two kinematic values, filled in by OnValueChangedCals; it is null whenever
        /// either side is missing.
        /// </summary>
        private Decimal? _kinevisc;
        /// <summary>
        /// 运动粘度
        /// </summary>
        public Decimal? KineVisc
        {
            get
            {
                return this._kinevisc;
            }
            set
            {
                this._kinevisc = value;
            }
        }

        private Int32 _upload = 0;
        /// <summary>
        /// 上传次数
        /// </summary>
        public Int32 Upload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
            }
        }

        private Int32 _download = 0;
        /// <summary>
        /// 下载次数
        /// </summary>
        public Int32 Download
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
            }
        }

        /// <summary>
        /// The P properties below share the fields above and call OnPropertyChanged with their own
        /// names; these are the names OnValueChangedCals compares against.
        /// </summary>
        public Int32 PTestData1ID
        {
            get
            {
                return this._testdata1id;
            }
            set
            {
                this._testdata1id = value;
                this.OnPropertyChanged("PTestData1ID");
            }
        }

        public String PTestSerialID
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

        public String POperator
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

        public Int32? PTestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                this._testserial = value;
                this.OnPropertyChanged("PTestSerial");
            }
        }

        public Decimal? PViscC
        {
            get
            {
                return this._viscc;
            }
            set
            {
                this._viscc = value;
                this.OnPropertyChanged("PViscC");
            }
        }

        public Decimal? PViscJ
        {
            get
            {
                return this._viscj;
            }
            set
            {
                this._viscj = value;
                this.OnPropertyChanged("PViscJ");
            }
        }

        public Decimal? PTimeC
        {
            get
            {
                return this._timec;
            }
            set
            {
                this._timec = value;
                this.OnPropertyChanged("PTimeC");
            }
        }

        public Decimal? PTimeJ
        {
            get
            {
                return this._timej;
            }
            set
            {
                this._timej = value;
                this.OnPropertyChanged("PTimeJ");
            }
        }

        public Decimal? PKineViscC
        {
            get
            {
                return this._kineviscc;
            }
            set
            {
                this._kineviscc = value;
                this.OnPropertyChanged("PKineViscC");
            }
        }

        public Decimal? PKineViscJ
        {
            get
            {
                return this._kineviscj;
            }
            set
            {
                this._kineviscj = value;
                this.OnPropertyChanged("PKineViscJ");
            }
        }

        public Decimal? PKineVisc
        {
            get
            {
                return this._kinevisc;
            }
            set
            {
                this._kinevisc = value;
                this.OnPropertyChanged("PKineVisc");
            }
        }

        public Int32 PUpload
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

        public Int32 PDownload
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

        #region 定义方法
        /// <summary>
        /// Each block handles one step of the chain and stores its result through a P setter, so
        /// the next step runs only when this method is invoked again with that setter's property
        /// name. Each name matches at most one block, so a single call performs at most one step.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PViscC" || propertyName == "PTimeC")
                {
                    // Both inputs are required; if either is null, the derived value is cleared
                    // rather than left stale. Example: PViscC 2.5 and PTimeC 4 give 2.5 × 4 = 10,
                    // stored after rounding with precision 1.
                    if (this.PViscC != null && this.PTimeC != null)
                    {
                        this.PKineViscC = DataConvert.RoundNumeric(GetKineVisc(this.PViscC.Value, this.PTimeC.Value), 1);

                    }else
                    this.PKineViscC = null;
                }
                if (propertyName == "PViscJ" || propertyName == "PTimeJ")
                {
                    if (this.PViscJ != null && this.PTimeJ != null)
                    {

                        // The J side follows the same rule and uses the same GetKineVisc formula.
                        this.PKineViscJ = DataConvert.RoundNumeric(GetKineVisc(this.PViscJ.Value, this.PTimeJ.Value), 1);
                    }else
                    this.PKineViscJ = null;
                }
                // Fires when either side's kinematic value is set, including when it is set to
                // null, which then clears PKineVisc.
                if (propertyName == "PKineViscC" || propertyName == "PKineViscJ")
                {
                    if (this.PKineViscC != null && this.PKineViscJ != null)
                    {
                        // The mean of the two sides is rounded with precision 1. Example: 10.0 and
                        // 10.4 give (10.0 + 10.4) / 2 = 10.2.
                        this.PKineVisc = DataConvert.RoundNumeric(GetVisc(this.PKineViscC.Value, this.PKineViscJ.Value), 1);
                    }else
                    this.PKineVisc = null;
                }
                if (propertyName == "PKineVisc")
                {
                    // The attached callback fires only for the PKineVisc name, that is, after the
                    // combined value has been set or cleared.
                    if (ColAvg != null)
                    {
                        ColAvg();
                    }
                }
               
            }
            catch (Exception ex)
            {
                // The error is logged with its message and stack trace and then thrown again, so
                // callers still see the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region 公式
        /// <summary>
        /// Computes one side's kinematic viscosity as the product of its dynamic viscosity and
        /// time; it is applied to unrounded inputs, and the caller does the rounding.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetKineVisc =
        (arg1, arg2) => arg1 * arg2;
        /// <summary>
        /// Arithmetic mean of the two side values.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetVisc =
       (arg1, arg2) => (arg1 + arg2) / 2;
        #endregion
    }
}
