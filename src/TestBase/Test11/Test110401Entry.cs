/*
 * Holds the header of a test record together with its list of detail rows, and keeps three shared
 * header values in step with those rows. As in the other entries, plain accessors write the
 * backing fields silently, while the P-prefixed ones also call OnPropertyChanged. AddNewRow builds
 * rows numbered from the current list size and seeds them with the header's SampleType,
 * SteelQuantity and Favg. OnValueChangedCals then pushes later changes of those three values into
 * every existing row. The RefreshData callback given to the constructor is handed to each row that
 * AddNewRow creates.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test11
{
    /// <summary>
    /// 拉拔抗滑试验监理抽检记录表Entity
    /// </summary>
    [Serializable]
    public class Test110401Entry : BaseEntry
    {
        #region field

        private string _testserialid;
        private string _operator;
        /// <summary>
        /// Set to the construction time until a caller overwrites it.
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        private DateTime? _testdate;
        private string _maindevice;
        private string _judgementbasis;
        private string _conclusion;
        private string _remark;
        private string _samplecode;
        private string _sampledesc;
        private decimal? _reprquantity;
        private string _unit;
        private string _manufacturer;
        private string _smplplace;
        private string _projpos;
        private string _sampletype;
        private string _steelspcf;
        private int? _steelquantity;
        private string _jackmodel;
        private decimal? _favg;
        private int _upload = 0;
        private int _download = 0;
        /// <summary>
        /// Replaceable wholesale through the DetailEntry setter. A null list makes AddNewRow and
        /// the propagation loops throw.
        /// </summary>
        private List<Test110401DetailEntry> detailEntry;

        #endregion

        /// <summary>
        /// Every construction path runs through here, so the list exists before any row is added.
        /// </summary>
        public Test110401Entry()
        {
            detailEntry = new List<Test110401DetailEntry>();
        }

        /// <summary>
        /// Chains to the default constructor so the list exists before the callback is stored.
        /// </summary>
        public Test110401Entry(Action refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        #region property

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

        public DateTime? TestDate
        {
            get { return _testdate; }
            set { _testdate = value; }
        }

        public string MainDevice
        {
            get { return _maindevice; }
            set { _maindevice = value; }
        }

        public string JudgementBasis
        {
            get { return _judgementbasis; }
            set { _judgementbasis = value; }
        }

        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; }
        }

        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        public string SampleCode
        {
            get { return _samplecode; }
            set { _samplecode = value; }
        }

        public string SampleDesc
        {
            get { return _sampledesc; }
            set { _sampledesc = value; }
        }

        public decimal? ReprQuantity
        {
            get { return _reprquantity; }
            set { _reprquantity = value; }
        }

        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }

        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; }
        }

        public string ProjPos
        {
            get { return _projpos; }
            set { _projpos = value; }
        }

        public string SampleType
        {
            get { return _sampletype; }
            set { _sampletype = value; }
        }

        public string SteelSpcf
        {
            get { return _steelspcf; }
            set { _steelspcf = value; }
        }

        public int? SteelQuantity
        {
            get { return _steelquantity; }
            set { _steelquantity = value; }
        }

        public string JackModel
        {
            get { return _jackmodel; }
            set { _jackmodel = value; }
        }

        public decimal? Favg
        {
            get { return _favg; }
            set { _favg = value; }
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

        #endregion

        #region 页面绑定

        /// <summary>
        /// Page-binding accessors: each writes the same field as its plain counterpart and reports
        /// its own P-prefixed name, which is the name OnValueChangedCals compares against.
        /// </summary>
        public string PTestSerialID { get { return _testserialid; } set { _testserialid = value; OnPropertyChanged("PTestSerialID"); } }
        public string POperator { get { return _operator; } set { _operator = value; OnPropertyChanged("POperator"); } }
        public DateTime POperateTime { get { return _operatetime; } set { _operatetime = value; OnPropertyChanged("POperateTime"); } }
        public DateTime? PTestDate { get { return _testdate; } set { _testdate = value; OnPropertyChanged("PTestDate"); } }
        public string PMainDevice { get { return _maindevice; } set { _maindevice = value; OnPropertyChanged("PMainDevice"); } }
        public string PJudgementBasis { get { return _judgementbasis; } set { _judgementbasis = value; OnPropertyChanged("PJudgementBasis"); } }
        public string PConclusion { get { return _conclusion; } set { _conclusion = value; OnPropertyChanged("PConclusion"); } }
        public string PRemark { get { return _remark; } set { _remark = value; OnPropertyChanged("PRemark"); } }
        public string PSampleCode { get { return _samplecode; } set { _samplecode = value; OnPropertyChanged("PSampleCode"); } }
        public string PSampleDesc { get { return _sampledesc; } set { _sampledesc = value; OnPropertyChanged("PSampleDesc"); } }
        public decimal? PReprQuantity { get { return _reprquantity; } set { _reprquantity = value; OnPropertyChanged("PReprQuantity"); } }
        public string PUnit { get { return _unit; } set { _unit = value; OnPropertyChanged("PUnit"); } }
        public string PManufacturer { get { return _manufacturer; } set { _manufacturer = value; OnPropertyChanged("PManufacturer"); } }
        public string PSmplPlace { get { return _smplplace; } set { _smplplace = value; OnPropertyChanged("PSmplPlace"); } }
        public string PProjPos { get { return _projpos; } set { _projpos = value; OnPropertyChanged("PProjPos"); } }
        public string PSampleType { get { return _sampletype; } set { _sampletype = value; OnPropertyChanged("PSampleType"); } }
        public string PSteelSpcf { get { return _steelspcf; } set { _steelspcf = value; OnPropertyChanged("PSteelSpcf"); } }
        public int? PSteelQuantity { get { return _steelquantity; } set { _steelquantity = value; OnPropertyChanged("PSteelQuantity"); } }
        public string PJackModel { get { return _jackmodel; } set { _jackmodel = value; OnPropertyChanged("PJackModel"); } }
        public decimal? PFavg { get { return _favg; } set { _favg = value; OnPropertyChanged("PFavg"); } }
        public int PUpload { get { return _upload; } set { _upload = value; OnPropertyChanged("PUpload"); } }
        public int PDownload { get { return _download; } set { _download = value; OnPropertyChanged("PDownload"); } }
        /// <summary>
        /// Returns the live list rather than a copy, so rows added to it directly skip the
        /// numbering and seeding done by AddNewRow.
        /// </summary>
        public List<Test110401DetailEntry> DetailEntry { get { return detailEntry; } set { detailEntry = value; } }

        #endregion

        public void AddNewRow()
        {
            // At MAX_DETAIL rows the call does nothing, with no error and no refresh.
            if (DetailEntry.Count >= MAX_DETAIL)
            {
                return;
            }

            Test110401DetailEntry newone = new Test110401DetailEntry();
            // Numbering is one-based from the current count, so with two rows present the new row
            // gets TestSerial 3. It must be assigned before Add, while Count still excludes the
            // new row.
            newone.TestSerial = DetailEntry.Count + 1;
            // Seeded through plain setters, so the new row raises no change notifications while it
            // is being built. Later header changes reach it through OnValueChangedCals.
            newone.SampleType = this.SampleType;
            newone.SteelQuantity = this.SteelQuantity;
            newone.Favg = this.Favg;
            // The row receives the delegate the header holds at this moment. Assigning a different
            // header callback later does not change rows already created.
            newone.RefreshData = this.RefreshData;
            DetailEntry.Add(newone);

            // Runs only when a row was actually added, and only after it is in the list.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        #region callback

        /// <summary>
        /// Each of the three header names is checked on its own, and other names are ignored.
        /// Values are pushed through the rows' P-prefixed setters, so each row raises its own
        /// notifications, unlike the silent seeding in AddNewRow.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if (propertyName == "PSampleType")
                {
                    foreach (var nullEntry in DetailEntry)
                    {
                        // Every existing row is overwritten, including any row whose value had
                        // been changed individually.
                        nullEntry.PSampleType = this.PSampleType;
                    }
                }

                if (propertyName == "PSteelQuantity")
                {
                    foreach (var nullEntry in DetailEntry)
                    {
                        nullEntry.PSteelQuantity = this.PSteelQuantity;
                    }
                }

                if (propertyName == "PFavg")
                {
                    foreach (var nullEntry in DetailEntry)
                    {
                        nullEntry.PFavg = this.PFavg;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs and rethrows, so an exception from one row stops the loop and leaves the
                // later rows with their old values.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        #endregion
    }
}
