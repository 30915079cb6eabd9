/*
 * Holds one detail row of a weight-based test and derives a percentage from four weights. Each
 * value has a plain accessor and a P-prefixed one over the same backing field, and only the
 * P-prefixed setter calls OnPropertyChanged with its own name. OnValueChangedCals, overriding the
 * BaseEntry hook, recomputes PPctWaxCont when any of the four weight names arrives. When the name
 * is PPctWaxCont, it invokes the ColAvg callback so an owner can recompute an average. The formula
 * itself lives in the shared static delegate GetPctWaxCont.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test080501DetailEntry : BaseEntry
    {
        #region field

        private int _testdata1id;
        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Set to the construction time until a loaded or edited value overwrites it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private int? _testserial;
        private decimal? _masph;
        private decimal? _mdistillate;
        private decimal? _mdistillatewax;
        private decimal? _mwax;
        private decimal? _pctwaxcont;

        /// <summary>
        /// Excluded from serialization, so a deserialized row has no callback until its owner
        /// assigns one again, which is why the call site checks for null.
        /// </summary>
        [NonSerialized]
        public Action ColAvg;

        private int _upload = 0;
        private int _download = 0;

        #endregion

        #region property

        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }
        public string Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }
        public DateTime OperateTime
        {
            get { return _operatetime; }
            set { _operatetime = value; }
        }
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }
        public decimal? mAsph
        {
            get { return _masph; }
            set { _masph = value; }
        }
        public decimal? mDistillate
        {
            get { return _mdistillate; }
            set { _mdistillate = value; }
        }
        public decimal? mDistillateWax
        {
            get { return _mdistillatewax; }
            set { _mdistillatewax = value; }
        }
        public decimal? mWax
        {
            get { return _mwax; }
            set { _mwax = value; }
        }
        public decimal? PctWaxCont
        {
            get { return _pctwaxcont; }
            set { _pctwaxcont = value; }
        }
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }

        /// <summary>
        /// These accessors share the backing fields above and differ only in calling
        /// OnPropertyChanged with the property's own name, the name that OnValueChangedCals
        /// compares against. Writing through a plain accessor instead changes the value with no
        /// notification.
        /// </summary>
        public int PTestData1ID { get { return _testdata1id; } set { _testdata1id = value; OnPropertyChanged("PTestData1ID"); } }
        public string PTestSerialID { get { return _testserialid; } set { _testserialid = value; OnPropertyChanged("PTestSerialID"); } }
        public string POperator { get { return _operator; } set { _operator = value; OnPropertyChanged("POperator"); } }
        public DateTime POperateTime { get { return _operatetime; } set { _operatetime = value; OnPropertyChanged("POperateTime"); } }
        public int? PTestSerial { get { return _testserial; } set { _testserial = value; OnPropertyChanged("PTestSerial"); } }
        public decimal? PmAsph { get { return _masph; } set { _masph = value; OnPropertyChanged("PmAsph"); } }
        public decimal? PmDistillate { get { return _mdistillate; } set { _mdistillate = value; OnPropertyChanged("PmDistillate"); } }
        public decimal? PmDistillateWax { get { return _mdistillatewax; } set { _mdistillatewax = value; OnPropertyChanged("PmDistillateWax"); } }
        public decimal? PmWax { get { return _mwax; } set { _mwax = value; OnPropertyChanged("PmWax"); } }
        public decimal? PPctWaxCont { get { return _pctwaxcont; } set { _pctwaxcont = value; OnPropertyChanged("PPctWaxCont"); } }
        public int PUpload { get { return _upload; } set { _upload = value; OnPropertyChanged("PUpload"); } }
        public int PDownload { get { return _download; } set { _download = value; OnPropertyChanged("PDownload"); } }

        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Any of the four weight names triggers a full recompute, so the result reflects
                // the current set of inputs rather than only the one that changed.
                if (propertyName == "PmAsph" || propertyName == "PmDistillate" || propertyName == "PmDistillateWax" || propertyName == "PmWax")
                {
                    // All four weights must be present and mAsph × mDistillateWax must be
                    // non-zero, because that product is the divisor. Otherwise the result is
                    // cleared to null rather than left stale.
                    if (this.PmAsph != null && this.PmDistillate != null && this.PmDistillateWax != null &&
                        this.PmWax != null && (this.PmAsph * this.PmDistillateWax) != 0)
                    {
                        // Arguments go in the delegate's order (distillate, wax, asphalt,
                        // distillate wax), not in declaration order. Example: 20, 1, 50, 2 gives
                        // 20 × 1 × 100 / (50 × 2) = 20, passed through RoundNumeric(1).
                        this.PPctWaxCont = GetPctWaxCont(this.PmDistillate.Value, this.PmWax.Value, this.PmAsph.Value, this.PmDistillateWax.Value).RoundNumeric(1);//函数计算
                    }
                    else
                    {
                        this.PPctWaxCont = null;
                    }
                }

                // This is the name the PPctWaxCont setter reports, including when that setter is
                // used in the block above.
                if (propertyName == "PPctWaxCont")
                {
                    if (this.ColAvg != null)
                    {
                        this.ColAvg();//触发平均值计算
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Public and static, so assigning a different delegate here changes the calculation for
        /// every instance. The caller must rule out a zero divisor, as OnValueChangedCals does, or
        /// decimal division throws DivideByZeroException.
        /// </summary>
        public static Func<decimal, decimal, decimal, decimal, decimal> GetPctWaxCont =
            (mDistillate, mWax, mAsph, mDistillateWax) =>
                (mDistillate * mWax * 100) / (mAsph * mDistillateWax);
    }
}
