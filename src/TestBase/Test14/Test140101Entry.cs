/*
 * Keeps header statistics over a list of detail rows of measured depth and hands shared values
 * down to those rows. Setting TestSerialID, PDesignDepth or StageList pushes values into the rows.
 * AutoAssess gathers every non-null ActualDepth and derives the mean, S, Cv and a representative
 * value, in that order; the representative value also depends on the chosen guarantee ratio.
 * Changing PGuarRatio re-runs only the representative-value step, using the stored mean and S.
 * After most changes the optional RefreshData callback is invoked so a bound page can redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test140101Entry : BaseEntry
    {
        /// <summary>
        /// These are the three guarantee-ratio texts offered by GuarRatioList, and AutoReprValue
        /// matches PGuarRatio against exactly these strings.
        /// </summary>
        private const string GUARD_RATIO_VALUE_90 = "90%";
        private const string GUARD_RATIO_VALUE_95 = "95%";
        private const string GUARD_RATIO_VALUE_99 = "99%";

        /// <summary>
        /// Marked NonSerialized, so after deserialization the callback is null and every guarded
        /// refresh call is skipped until it is set again. AddNewRow also copies it into each new
        /// row.
        /// </summary>
        [NonSerialized]
        public Test140101EntryRefreshData RefreshData;

        public Test140101Entry()
        {
            // The row list is created here. InitDetailTestSerialID, SetDetailPDesignDepth,
            // SetDetails, AutoAssess, AddNewRow and RemoveNullRow all use DetailEntry without a
            // null check, so assigning null to it later makes them throw.
            this.detailEntry = new List<Test140101DetailEntry>();
        }

        public Test140101Entry(Test140101EntryRefreshData refreshData)
            : this()
        {
            this.RefreshData = refreshData;
        }

        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            // Fills the ID only into rows whose TestSerialID is still null or empty; rows that
            // already carry an ID keep it.
            set { _testserialid = value; this.InitDetailTestSerialID(); }
        }

        private bool _testmethod = false;
        public bool TestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }

        private decimal? _permitdevi;
        public decimal? PermitDevi
        {
            get { return _permitdevi; }
            set { _permitdevi = value; }
        }

        private string _guarratio;
        public string GuarRatio
        {
            get { return _guarratio; }
            set { _guarratio = value; }
        }

        private decimal? _avgvalue;
        public decimal? AvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }

        private decimal? _s;
        public decimal? S
        {
            get { return _s; }
            set { _s = value; }
        }

        private decimal? _cv;
        public decimal? Cv
        {
            get { return _cv; }
            set { _cv = value; }
        }

        private decimal? _reprvalue;
        public decimal? ReprValue
        {
            get { return _reprvalue; }
            set { _reprvalue = value; }
        }

        private decimal? _designdepth;
        public decimal? DesignDepth
        {
            get { return _designdepth; }
            set { _designdepth = value; }
        }

        /// <summary>
        /// Built lazily on first read, with the three ratio texts in ascending order. Later reads
        /// return the same list instance, so edits made by a caller persist.
        /// </summary>
        private List<string> guarRatioList;
        public List<string> GuarRatioList
        {
            get
            {
                if (this.guarRatioList == null)
                {
                    this.guarRatioList = new List<string>();
                    this.guarRatioList.Add(GUARD_RATIO_VALUE_90);
                    this.guarRatioList.Add(GUARD_RATIO_VALUE_95);
                    this.guarRatioList.Add(GUARD_RATIO_VALUE_99);
                }
                return this.guarRatioList;
            }
        }

        public bool PTestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }

        public decimal? PPermitDevi
        {
            get { return _permitdevi; }
            set { _permitdevi = value; }
        }

        public string PGuarRatio
        {
            get { return _guarratio; }
            // Unlike the other P setters in this class, this one triggers a recalculation of the
            // representative value.
            set { _guarratio = value; this.OnDetailPropertyChanged("PGuarRatio"); }
        }

        public decimal? PAvgValue
        {
            get { return _avgvalue; }
            set { _avgvalue = value; }
        }

        public decimal? PS
        {
            get { return _s; }
            set { _s = value; }
        }

        public decimal? PCv
        {
            get { return _cv; }
            set { _cv = value; }
        }

        public decimal? PReprValue
        {
            get { return _reprvalue; }
            set { _reprvalue = value; }
        }

        public decimal? PDesignDepth
        {
            get { return _designdepth; }
            // Copies the new depth into the PDesignDepth of every existing row; rows added later
            // get it from AddNewRow.
            set { _designdepth = value; this.SetDetailPDesignDepth(); }
        }

        /// <summary>
        /// Method form of the PDesignDepth setter, with the same push to every row.
        /// </summary>
        public void SetPDesignDepth(decimal? value)
        {
            this.PDesignDepth = value;
        }

        private List<string> stageList;
        public List<string> StageList
        {
            get { return stageList; }
            set
            {
                stageList = value;
                // The list is stored before SetDetails runs, and a null list is stored without
                // touching the rows.
                this.SetDetails(value);
            }
        }

        private List<Test140101DetailEntry> detailEntry;
        public List<Test140101DetailEntry> DetailEntry
        {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private void InitDetailTestSerialID()
        {
            try
            {
                foreach (var item in this.detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = this.TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PGuarRatio")
                {
                    // With no rows, or with no row holding an ActualDepth, the representative
                    // value is cleared rather than computed from an empty sample.
                    if (this.DetailEntry != null)
                    {
                        // Uses row ActualDepth values, the same list AutoAssess feeds to
                        // AutoReprValue.
                        List<decimal> actuarlDepthList = this.DetailEntry.Where(item => item.ActualDepth != null).Select(item => item.ActualDepth.Value).ToList();
                        if (actuarlDepthList.Count > 0)
                        {
                            // Reuses PAvgValue and PS as last stored by AutoAssess. They are not
                            // recomputed here, so they can lag behind edited depths.
                            this.AutoReprValue(actuarlDepthList);
                        }
                        else
                        {
                            this.PReprValue = null;
                        }
                    }
                    else
                    {
                        this.PReprValue = null;
                    };
                }

                //通知页面刷新数据
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void SetDetailPDesignDepth()
        {
            try
            {
                foreach (var item in this.DetailEntry)
                {
                    item.PDesignDepth = this.PDesignDepth;
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void SetDetails(List<string> stageList)
        {
            try
            {
                if (stageList == null)
                {
                    return;
                }
                // Stage i goes to row i, and rows are added when the list is shorter. For example,
                // 3 rows and 5 stages adds rows with TestSerial 4 and 5 and overwrites the stakes
                // of rows 1 to 3. Rows past the stage count are left as they are.
                for (int i = 0; i < stageList.Count; i++)
                {
                    if (i >= this.DetailEntry.Count)
                    {
                        // AddNewRow calls RefreshData itself, so the callback can fire once per
                        // added row plus once at the end.
                        this.AddNewRow();
                    }
                    this.DetailEntry[i].PStake = stageList[i];
                }

                //通知页面刷新数据
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// 自动评定
        /// </summary>
        /// <returns></returns>
        public void AutoAssess()
        {
            try
            {
                // OverProofInfo is cleared on every run, including when no depth is present.
                this.OverProofInfo = string.Empty;
                // Rows with a null ActualDepth are skipped, so the sample size the statistics see
                // counts only filled rows.
                List<decimal> actuarlDepthList = this.DetailEntry.Where(item => item.ActualDepth != null).Select(item => item.ActualDepth.Value).ToList();
                if (actuarlDepthList.Count > 0)
                {
                    decimal? avgValue = TestCalculate.AutoAvg(actuarlDepthList);
                    this.PAvgValue = avgValue == null ? avgValue : DataConvert.RoundNumeric(avgValue.Value, 1);

                    // S is computed from the already rounded mean, and Cv below uses the rounded S
                    // and mean, so each step is rounded before it feeds the next.
                    decimal? s = TestCalculate.AutoS(actuarlDepthList, this.PAvgValue);
                    this.PS = s == null ? s : DataConvert.RoundNumeric(s.Value, 2);

                    decimal? cv = TestCalculate.AutoCv(this.PS, this.PAvgValue);
                    this.PCv = cv == null ? cv : DataConvert.RoundNumeric(cv.Value, 2);

                    // The representative value uses list.Count, the number of non-null depths,
                    // together with the rounded mean and S just stored.
                    this.AutoReprValue(actuarlDepthList);
                }
                else
                {
                    // With no depths, all four results are cleared together.
                    this.PAvgValue = null;
                    this.PS = null;
                    this.PCv = null;
                    this.PReprValue = null;
                }

                //通知页面刷新数据
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void AutoReprValue(List<decimal> list)
        {
            // Any PGuarRatio other than the three texts, including null, leaves the type as
            // GuarRatioType.None.
            Utlity.GuarRatioType type = GuarRatioType.None;
            if (this.PGuarRatio == GUARD_RATIO_VALUE_90)
            {
                type = GuarRatioType.Ninety;
            }
            else if (this.PGuarRatio == GUARD_RATIO_VALUE_95)
            {
                type = GuarRatioType.NinetyFive;
            }
            else if (this.PGuarRatio == GUARD_RATIO_VALUE_99)
            {
                type = GuarRatioType.NinetyNine;
            }

            decimal? repr = TestCalculate.AutoRepr(this.PAvgValue, list.Count, type, this.PS);
            this.PReprValue = repr == null ? repr : DataConvert.RoundNumeric(repr.Value, 1);
        }

        /// <summary>
        /// 添加新行
        /// </summary>
        public void AddNewRow()
        {
            // TestSerial is one past the current row count, e.g. 2 rows give the new row
            // TestSerial 3. Existing rows are never renumbered in this class, including after
            // RemoveNullRow.
            int count = this.DetailEntry.Count + 1;
            // The new row starts with the header's TestSerialID, design depth and refresh
            // callback.
            Test140101DetailEntry entry = new Test140101DetailEntry() { TestSerialID = this.TestSerialID, TestSerial = count, PDesignDepth = this.PDesignDepth, RefreshData = this.RefreshData };
            this.DetailEntry.Add(entry);

            //通知页面刷新数据
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }

        /// <summary>
        /// 移除空行
        /// </summary>
        public void RemoveNullRow()
        {
            // Iterates over a ToList copy so that removing from DetailEntry does not break the
            // enumeration. Each row's own CheckNull decides whether it is removed.
            foreach (Test140101DetailEntry item in this.DetailEntry.ToList())
            {
                if (item.CheckNull())
                {
                    this.DetailEntry.Remove(item);
                }
            }

            //通知页面刷新数据
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
    }
}
