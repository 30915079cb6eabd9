/*
 * Holds one reading of a test: Visc and TimeInterval, with DynaVisc derived as their product
 * rounded to 1 place. It also stores a serial, an operator, a time, and the Upload and Download
 * counters. Each value has a plain property and a P-prefixed one over the same field, and only the
 * P setters call OnPropertyChanged. OnValueChangedCals recomputes DynaVisc when called with PVisc
 * or PTimeInterval. It calls ColAvg when called with PDynaVisc, so the owner is told once DynaVisc
 * is reported changed.
 */
using System;

namespace Entry.TestBase.Test08
{
    using Utlity;

    [Serializable]
    public class Test080701DetailEntry : BaseEntry
    {
        /// <summary>
        /// Callback with no arguments, invoked when OnValueChangedCals is called with "PDynaVisc".
        /// It is NonSerialized, so it is null after deserialization.
        /// </summary>
        [NonSerialized]
        public Action ColAvg;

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
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        /// <summary>
        /// Defaults to the local time at construction, not at save.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        private decimal? _visc;
        public decimal? Visc
        {
            get { return _visc; }
            set { _visc = value; }
        }
        private decimal? _timeinterval;
        public decimal? TimeInterval
        {
            get { return _timeinterval; }
            set { _timeinterval = value; }
        }
        private decimal? _dynavisc;
        public decimal? DynaVisc
        {
            get { return _dynavisc; }
            set { _dynavisc = value; }
        }

        /// <summary>
        /// Both counters start at 0. Upload and PUpload share this field, and Download and
        /// PDownload share the next one.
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

        /// <summary>
        /// The P properties mirror the plain ones over the same fields and add OnPropertyChanged
        /// with their own names.
        /// </summary>
        public int PTestData1ID
        {
            get { return _testdata1id; }
            set
            {
                _testdata1id = value;
                OnPropertyChanged("PTestData1ID");
            }
        }
        public string PTestSerialID
        {
            get { return _testserialid; }
            set
            {
                _testserialid = value;
                OnPropertyChanged("PTestSerialID");
            }
        }
        public string POperator
        {
            get { return _operator; }
            set
            {
                _operator = value;
                OnPropertyChanged("POperator");
            }
        }
        public DateTime POperateTime
        {
            get { return _operatetime; }
            set
            {
                _operatetime = value;
                OnPropertyChanged("POperateTime");
            }
        }
        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnPropertyChanged("PTestSerial");
            }
        }
        public decimal? PVisc
        {
            get { return _visc; }
            set
            {
                _visc = value;
                OnPropertyChanged("PVisc");
            }
        }
        public decimal? PTimeInterval
        {
            get { return _timeinterval; }
            set
            {
                _timeinterval = value;
                OnPropertyChanged("PTimeInterval");
            }
        }
        public decimal? PDynaVisc
        {
            get { return _dynavisc; }
            set
            {
                _dynavisc = value;
                OnPropertyChanged("PDynaVisc");
            }
        }
        public int PUpload
        {
            get { return _upload; }
            set { _upload = value; OnPropertyChanged("PUpload"); }
        }
        public int PDownload
        {
            get { return _download; }
            set { _download = value; OnPropertyChanged("PDownload"); }
        }

        /// <summary>
        /// Does not call base.OnValueChangedCals, and ignores names other than the three below.
        /// Exceptions are logged with their stack trace and thrown again.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PVisc" || propertyName == "PTimeInterval")
                {
                    // Both inputs are needed; if either is null, DynaVisc is cleared. Visc = 2.5
                    // and TimeInterval = 40 give 100.0. No zero check is needed because nothing is
                    // divided.
                    if (this.PVisc != null && this.PTimeInterval != null)
                    {
                        this.PDynaVisc = DataConvert.RoundNumeric(GetDynaVisc(this.PVisc.Value, this.PTimeInterval.Value), 1);
                    }
                    else
                    {
                        this.PDynaVisc = null;
                    }
                }

                // ColAvg fires only for this name. If it is null, the ?.Invoke call skips it.
                if (propertyName == "PDynaVisc")
                {
                    this.ColAvg?.Invoke();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// This is a public static field rather than a method, so it can be reassigned, and a new
        /// delegate then applies to every instance.
        /// </summary>
        public static Func<decimal, decimal, decimal> GetDynaVisc =
            (arg1, arg2) =>
            {
                return arg1 * arg2;
            };
    }
}
