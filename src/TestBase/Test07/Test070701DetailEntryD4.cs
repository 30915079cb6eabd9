/*
 * Holds one row of the D.4 table and recalculates its derived values as inputs arrive. The numeric
 * values, TestSerial and SpecType are each exposed twice on one backing field. The plain property
 * only stores. The P-prefixed property's setter, for m1, m2, m3, p, Rc and SpecType, calls
 * OnDetailPropertyChanged. That handler derives Pm4 as Pm1 − Pm2, Pm5 as Pm3 − Pm2, and PRc from
 * Pp and a size looked up in Test070701DetailEntryD3.DicSpecTypeD. It then raises AutoAssess when
 * PRc changes, invokes RefreshData and updates IsNullEntry, and setting Pp re-enters the handler
 * through the PRc setter before the outer call finishes.
 */
using Utlity;

namespace Entry.TestBase.Test07
{
    using System;
    using Utlity;
    using System.Linq;

    /// <summary>
    /// 需要进行自动计算的窗体，跳转逻辑自动由类生成
    /// </summary>


    //# M.D.Code:测10-7.3表D.4
    //# M.D.code:10-7.3表D.4
    [Serializable]
    public class Test070701DetailEntryD4 : BaseEntry
    {

        #region Fields

        /// <summary>
        /// Identifiers that have only plain properties; no recalculation reads or writes them.
        /// </summary>
        int _testdata1id;
        string _testserialid;
        int? _groupserial;
        int? _testserial;
        /// <summary>
        /// Each of _m1 to _m5, _h1, _h2, _p and _rc backs both a plain and a P-prefixed property,
        /// so writing through either changes the same value; CheckNull treats null as empty.
        /// </summary>
        decimal? _m1;
        decimal? _m2;
        decimal? _m3;
        decimal? _m4;
        decimal? _m5;
        decimal? _h1;
        decimal? _h2;
        decimal? _p;
        decimal? _rc;
        /// <summary>
        /// Read through both SpecType and PSpecType; its text chooses the rounding digits for Pm4
        /// and Pm5 and the size key GetRc looks up.
        /// </summary>
        string _spectype;
        /// <summary>
        /// Starts true in the constructor and is recomputed by CheckNull at the end of each handled
        /// change.
        /// </summary>
        private bool _isNullEntry;
        #endregion

        #region Properties
        /// <summary>
        /// Raised only from the handler's "PRc" branch; the backing field is excluded from
        /// serialization, so a deserialized entry has no handlers until they are attached again.
        /// </summary>
        [field: NonSerialized]
        public event Test070701EntryAutoAssess AutoAssess;
        /// <summary>
        /// The private setter means callers change this only indirectly, through CheckNull or
        /// SetNoNull.
        /// </summary>
        public bool IsNullEntry
        {
            get { return _isNullEntry; }
            private set { _isNullEntry = value; }
        }

        public int TestData1ID
        {
            get
            {
                return this._testdata1id;
            }
            set
            {
                _testdata1id = value;
            }
        }

        public string TestSerialID
        {
            get
            {
                return this._testserialid;
            }
            set
            {
                _testserialid = value;
            }
        }

        public int? GroupSerial
        {
            get
            {
                return this._groupserial;
            }
            set
            {
                _groupserial = value;
            }
        }

        public int? TestSerial
        {
            get
            {
                return this._testserial;
            }
            set
            {
                _testserial = value;
            }
        }

        /// <summary>
        /// The plain m1 to Rc properties store without recalculation, so values loaded through them
        /// leave Pm4, Pm5, PRc and IsNullEntry as they were.
        /// </summary>
        public decimal? m1
        {
            get
            {
                return this._m1;
            }
            set
            {
                _m1 = value;
            }
        }

        public decimal? m2
        {
            get
            {
                return this._m2;
            }
            set
            {
                _m2 = value;
            }
        }

        public decimal? m3
        {
            get
            {
                return this._m3;
            }
            set
            {
                _m3 = value;
            }
        }

        public decimal? m4
        {
            get
            {
                return this._m4;
            }
            set
            {
                _m4 = value;
            }
        }

        public decimal? m5
        {
            get
            {
                return this._m5;
            }
            set
            {
                _m5 = value;
            }
        }

        public decimal? h1
        {
            get
            {
                return this._h1;
            }
            set
            {
                _h1 = value;
            }
        }

        public decimal? h2
        {
            get
            {
                return this._h2;
            }
            set
            {
                _h2 = value;
            }
        }

        public decimal? p
        {
            get
            {
                return this._p;
            }
            set
            {
                _p = value;
            }
        }

        public decimal? Rc
        {
            get
            {
                return this._rc;
            }
            set
            {
                _rc = value;
            }
        }

        #region Fields
        /// <summary>
        /// Writes _testserial without any change handling.
        /// </summary>
        [IgnorePropertyAttribute]
        public int? PTestSerial
        {
            get { return _testserial; }
            set
            {

                _testserial = value;
            }
        }

        /// <summary>
        /// Changing Pm1 recomputes Pm4 before the handler refreshes and rechecks emptiness; Pm2
        /// feeds both Pm4 and Pm5, Pm3 feeds Pm5.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm1
        {
            get { return _m1; }
            set
            {

                _m1 = value;
                OnDetailPropertyChanged("Pm1");
            }
        }

        [IgnorePropertyAttribute]
        public decimal? Pm2
        {
            get { return _m2; }
            set
            {

                _m2 = value;
                OnDetailPropertyChanged("Pm2");
            }
        }

        [IgnorePropertyAttribute]
        public decimal? Pm3
        {
            get { return _m3; }
            set
            {

                _m3 = value;
                OnDetailPropertyChanged("Pm3");
            }
        }

        /// <summary>
        /// Pm4 and Pm5 are written by the handler, and their setters only store, so that write does
        /// not call the handler again.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pm4
        {
            get { return _m4; }
            set
            {
                _m4 = value;
            }
        }

        [IgnorePropertyAttribute]
        public decimal? Pm5
        {
            get { return _m5; }
            set
            {
                _m5 = value;
            }
        }

        /// <summary>
        /// Setting Ph1 or Ph2 does not run CheckNull, so IsNullEntry reflects them only after the
        /// next change that passes through OnDetailPropertyChanged.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Ph1
        {
            get { return _h1; }
            set
            {
                _h1 = value;
            }
        }

        [IgnorePropertyAttribute]
        public decimal? Ph2
        {
            get { return _h2; }
            set
            {

                _h2 = value;
            }
        }

        /// <summary>
        /// Setting Pp recomputes PRc, whose own setter runs the handler again with "PRc".
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? Pp
        {
            get { return _p; }
            set
            {

                _p = value;
                OnDetailPropertyChanged("Pp");
            }
        }

        /// <summary>
        /// Whether assigned by the handler or directly, this setter's handler call is what raises
        /// AutoAssess.
        /// </summary>
        [IgnorePropertyAttribute]
        public decimal? PRc
        {
            get { return _rc; }
            set
            {

                _rc = value;
                OnDetailPropertyChanged("PRc");
            }
        }

        /// <summary>
        /// 试件尺寸类型，如：大试件
        /// </summary>
        [IgnorePropertyAttribute]
        public String PSpecType
        {
            // Changing the size type reruns all three derivations, because it sets both the
            // rounding digits for Pm4 and Pm5 and the size GetRc divides by.
            get { return _spectype; }
            set
            {

                _spectype = value;
                OnDetailPropertyChanged("PSpecType");
            }
        }

        #endregion


        /// <summary>
        /// Plain counterpart of PSpecType; setting it does not recalculate anything.
        /// </summary>
        public string SpecType
        {
            get
            {
                return this._spectype;
            }
            set
            {
                _spectype = value;
            }
        }

        #endregion Properties
        #region Custom Methods
        /// <summary>
        /// Each difference takes the first argument minus the second: Getm4 gets (Pm1, Pm2) and
        /// Getm5 gets (Pm3, Pm2).
        /// </summary>
        Func<decimal, decimal, decimal> Getm4 = (arg1, arg2) => arg1 - arg2;
        Func<decimal, decimal, decimal> Getm5 = (arg1, arg2) => arg1 - arg2;
        /// <summary>
        /// 由荷重计算抗压强度
        /// </summary>
        Func<decimal, string, decimal?> GetRc = (arg1, arg2) =>
        {
            // A null, empty or unknown size type returns null, so PRc becomes null instead of the
            // dictionary lookup throwing.
            if (string.IsNullOrEmpty(arg2) || !(Test070701DetailEntryD3.DicSpecTypeD.Keys.Contains(arg2))) return null;
            int bsize = Test070701DetailEntryD3.DicSpecTypeD[arg2];
            // Divides the load by π·b²/4, the area of a circle of diameter bsize; e.g. bsize 100
            // gives about 7853.98, so arg1 78539.8 yields about 10.0. A zero bsize throws
            // DivideByZeroException, which the handler logs and rethrows.
            return arg1 / (3.14159265358979M * bsize * bsize / 4);
        };


        /// <summary>
        /// A new entry counts as empty until a handled change finds a non-null value.
        /// </summary>
        public Test070701DetailEntryD4()
        {
            IsNullEntry = true;
        }

        #endregion Custom Methods

        #region eventHandle
        /// <summary>
        /// Runs after the raising setter has stored its value, so the properties read here are
        /// current. The branches are independent: "PSpecType" enters the first three, while "PRc"
        /// only raises AutoAssess.
        /// </summary>
        void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "Pm1" || propertyName == "Pm2" || propertyName == "PSpecType")
                {
                    // The text "大试件" selects 2 for RoundNumeric, and any other text or null
                    // selects 1; e.g. Pm1 10.25 and Pm2 3.1 give 7.15, passed on with 2 or with 1.
                    int roundBit = this.PSpecType == "大试件" ? 2 : 1;
                    if (this.Pm1!=null&&this.Pm2!=null)
                    {
                        Pm4 = Utlity.DataConvert.RoundNumeric(Getm4(this.Pm1.Value, this.Pm2.Value), roundBit);
                    }
                    else
                    {
                        // A missing operand clears the result, so a difference from earlier inputs
                        // is not kept.
                        this.Pm4 = null;
                    }
                }
                if (propertyName == "Pm3" || propertyName == "Pm2" || propertyName == "PSpecType")
                {
                    int roundBit = this.PSpecType == "大试件" ? 2 : 1;

                    if (this.Pm3 != null && this.Pm2 != null)
                    {
                        Pm5 = Utlity.DataConvert.RoundNumeric(Getm5(this.Pm3.Value, this.Pm2.Value), roundBit);
                    }
                    else
                    {
                        this.Pm5 = null;
                    }
                }
                if (propertyName == "Pp" || propertyName == "PSpecType")
                {
                    if (Pp != null)
                    {
                        // GetRc is evaluated again for each use. A null result is stored as is;
                        // otherwise the value goes to RoundNumeric with 1 whatever the size type.
                        PRc = GetRc(this.Pp.Value, this.PSpecType) == null ? GetRc(this.Pp.Value, this.PSpecType) : Utlity.DataConvert.RoundNumeric(GetRc(this.Pp.Value, this.PSpecType).Value , 1);
                    }
                    else
                    {
                        PRc = null;
                    }
                }
                // Reached by the nested call from the PRc setter, whether PRc was set here or by a
                // caller.
                if (propertyName == "PRc")
                {
                    if (AutoAssess != null)
                        AutoAssess();
                }

                // When Pp starts the PRc chain, RefreshData and CheckNull run once in the nested
                // call and again here.
                if (RefreshData != null)
                {
                    RefreshData();
                }

                CheckNull();
            }
            catch (Exception e)
            {
                // Logs the message and stack trace, then rethrows so the setter that started the
                // change fails with the same exception.
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }

        /// <summary>
        /// Marks the entry empty only when every P-value except the size type and test serial is
        /// null.
        /// </summary>
        private void CheckNull()
        {
            if (Pm1 == null && Pm1 == null && Pm2 == null && Pm3 == null && Pm4 == null && Pm5 == null && Ph1 == null && Ph2 == null && Pp == null
                && PRc == null)
            {
                IsNullEntry = true;
            }
            else
            {
                IsNullEntry = false;
            }
        }

        /// <summary>
        /// Sets the flag to true; the next handled change recomputes it through CheckNull.
        /// </summary>
        public void SetNoNull()
        {
            IsNullEntry = true;
        }
        #endregion Event handle
    }

}
