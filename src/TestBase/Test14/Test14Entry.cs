/*
 * Holds two test entries. Test140801Entry keeps a numbered detail list limited to MAX_DETAIL rows
 * and calls RefreshData after each row it adds. Test140501Entry keeps deflection statistics.
 * Assigning its StageList grows the detail list and gives each row its stage text. A change to
 * SpecificCoef or GuarRatioCoef runs AutoAccess and then RefreshData.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140801Entry : BaseEntry
    {
        /// <summary>
        /// Not serialized, so this is null after deserialization or after the parameterless
        /// constructor. AddNewRow checks for null before calling it.
        /// </summary>
        [NonSerialized]
        public Test140801EntryRefreshData RefreshData;

        #region private members
        private int? _testserial;
        private decimal? _avgcw;
        private List<Test140801DetailEntry> detailList;
        #endregion

        /// <summary>
        /// The detail list always exists, so AddNewRow can read its Count at once.
        /// </summary>
        public Test140801Entry()
        {
            detailList = new List<Test140801DetailEntry>();
        }

        public Test140801Entry(Test140801EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        #region public members
        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnPropertyChanged("TestSerial");
            }
        }

        public decimal? AvgCw
        {
            get { return _avgcw; }
            set
            {
                _avgcw = value;
                OnPropertyChanged("AvgCw");
            }
        }

        public List<Test140801DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
        #endregion

        /// <summary>
        /// 添加新行。
        /// </summary>
        public void AddNewRow()
        {
            // At MAX_DETAIL rows the call returns early, so no row is added and no refresh
            // happens.
            if (DetailList.Count >= MAX_DETAIL)
            {
                return;
            }

            Test140801DetailEntry detail = new Test140801DetailEntry();
            // PTestSerial counts from 1 using the row count before the add. With two rows already
            // present, the new row gets 3.
            detail.PTestSerial = detailList.Count + 1;
            DetailList.Add(detail);

            // The refresh runs only after a row was actually added.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
    }

    [Serializable]
    public class Test140501Entry : BaseEntry
    {
        /// <summary>
        /// Both callbacks are skipped by serialization. OnValueChangedCals calls them without a
        /// null check, so after deserialization or the parameterless constructor they must be set
        /// before that path runs.
        /// </summary>
        [NonSerialized]
        public Test140501EntryRefreshData RefreshData;
        /// <summary>
        /// AutoAccess is not serialized either, and OnValueChangedCals invokes it before
        /// RefreshData.
        /// </summary>
        [NonSerialized]
        public Action AutoAccess;

        #region private members
        private string _cartype;
        private string _dflctype;
        private decimal? _tcoef;
        private decimal? _avgdflc;
        private decimal? _s;
        private decimal? _cv;
        private decimal? _guarratiocoef;
        private decimal? _reprdflc;
        private int? _totalpoint;
        private decimal? _specificcoef;
        private int? _passpoint;
        private List<string> stageList;
        private List<Test140501DetailEntry> detailList;
        #endregion

        public Test140501Entry()
        {
            detailList = new List<Test140501DetailEntry>();
        }

        /// <summary>
        /// Passing both callbacks here is the only constructor path that sets them.
        /// </summary>
        public Test140501Entry(Test140501EntryRefreshData refreshData, Action autoAccess)
            : this()
        {
            this.RefreshData = refreshData;
            this.AutoAccess = autoAccess;
        }
        #region public members
        public string CarType
        {
            get { return _cartype; }
            set
            {
                _cartype = value;
                OnPropertyChanged("CarType");
            }
        }
        public string DflcType
        {
            get { return _dflctype; }
            set
            {
                _dflctype = value;
                OnPropertyChanged("DflcType");
            }
        }
        public decimal? TCoef
        {
            get { return _tcoef; }
            set
            {
                _tcoef = value;
                OnPropertyChanged("TCoef");
            }
        }
        public decimal? AvgDflc
        {
            get { return _avgdflc; }
            set
            {
                _avgdflc = value;
                OnPropertyChanged("AvgDflc");
            }
        }
        public decimal? S
        {
            get { return _s; }
            set
            {
                _s = value;
                OnPropertyChanged("S");
            }
        }
        public decimal? Cv
        {
            get { return _cv; }
            set
            {
                _cv = value;
                OnPropertyChanged("Cv");
            }
        }
        public decimal? GuarRatioCoef
        {
            get { return _guarratiocoef; }
            set
            {
                _guarratiocoef = value;
                OnPropertyChanged("GuarRatioCoef");
            }
        }
        public decimal? ReprDflc
        {
            get { return _reprdflc; }
            set
            {
                _reprdflc = value;
                OnPropertyChanged("ReprDflc");
            }
        }
        public int? TotalPoint
        {
            get { return _totalpoint; }
            set
            {
                _totalpoint = value;
                OnPropertyChanged("TotalPoint");
            }
        }
        public decimal? SpecificCoef
        {
            get { return _specificcoef; }
            set
            {
                _specificcoef = value;
                OnPropertyChanged("SpecificCoef");
            }
        }
        public int? PassPoint
        {
            get { return _passpoint; }
            set
            {
                _passpoint = value;
                OnPropertyChanged("PassPoint");
            }
        }
        /// <summary>
        /// Only assigning a new list runs SetDetails. Adding to or editing the stored list in place
        /// does not update the detail rows.
        /// </summary>
        public List<string> StageList
        {
            get { return stageList; }
            set
            {
                stageList = value;
                SetDetails(value);
            }
        }
        public List<Test140501DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
        #endregion

        /// <summary>
        /// Grows DetailList to the stage count and writes each stage into Stake, reusing existing
        /// rows and never removing any. For example, with 3 rows and 5 stages, rows 4 and 5 are
        /// added with TestSerial 4 and 5, and all five rows get a Stake. With 2 stages, row 3 keeps
        /// its old Stake.
        /// </summary>
        void SetDetails(List<string> stageList)
        {
            // Assigning null leaves the detail rows untouched and skips the refresh.
            if (stageList == null)
            {
                return;
            }
            for (int i = 0; i < stageList.Count; i++)
            {
                if (!(this.DetailList.Count > i))
                {
                    Test140501DetailEntry detail = new Test140501DetailEntry();
                    detail.TestSerial = i + 1;
                    this.DetailList.Add(detail);
                }
                this.DetailList[i].Stake = stageList[i];
            }
            // The refresh is skipped if RefreshData has not been set.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // Only these two property names trigger the callbacks. AutoAccess runs first, so
            // RefreshData sees whatever it computed.
            if (propertyName == "SpecificCoef" || propertyName == "GuarRatioCoef")
            {
                AutoAccess();
                RefreshData();
            }
        }

    }
}
