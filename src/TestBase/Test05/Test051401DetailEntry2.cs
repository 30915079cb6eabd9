/*
 * Holds two coursing-degree measurements for one test, together with their before and after
 * consistency readings, and derives an average from the two measurements. The P-prefixed
 * properties write the same backing fields as the plain ones but raise OnPropertyChanged. When
 * OnValueChangedCals is called for either PCoursingDegree property it runs GetPSVr. GetPSVr clears
 * any warning through SetMsg, refuses an average when the two readings differ by more than 10, and
 * averages them otherwise. When only one reading is present, that reading becomes the average.
 * Errors in this path are logged and rethrown.
 */
using System;

namespace Entry.TestBase.Test05
{
    /// <summary>
    ///  Test051401 明细实体类
    /// </summary>
    [Serializable]
    public class Test051401DetailEntry2 : BaseEntry
    {
        /// <summary>
        /// Leaves every field at its default: nulls, zero for the ids and flags, and OperateTime at
        /// construction time.
        /// </summary>
        public Test051401DetailEntry2() { }

        /// <summary>
        /// 消息提示框
        /// </summary>
        [field: NonSerialized]
        public event System.Action<string> SetMsg;

        /// <summary>
        /// SetMsg and RefreshMsg are excluded from serialization, so a deserialized entry starts
        /// with no subscribers and GetPSVr skips both calls until they are attached again.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        /// <summary>
        /// Warning passed to SetMsg when the two coursing degrees are more than 10 apart.
        /// </summary>
        private const string MSG1 = "两次分层度的试验结果差值＞10，请重新试验！";
        /// <summary>
        /// 自动计算
        /// </summary>
        /// <param name="propertyName"></param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // Only the two measurement properties trigger recalculation; a call for the
                // consistency readings or for PAvgCoursingDegree does nothing here, so the average
                // that GetPSVr sets does not start another round.
                if (propertyName == GetPName(() => PCoursingDegree1) || propertyName == GetPName(() => PCoursingDegree2))
                {
                    GetPSVr();
                }
            }
            catch (Exception ex)
            {
                // The error is logged with its stack trace before being rethrown to the caller.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void GetPSVr()
        {
            // Clearing the message first makes a warning from an earlier pair disappear once the
            // readings are corrected or one is removed.
            if (SetMsg != null)
            {
                SetMsg(string.Empty);
            }
            decimal? dValue;
            if (PCoursingDegree1 != null && PCoursingDegree2 != null)
            {
                dValue = PCoursingDegree1 - PCoursingDegree2;
                // The difference is compared as an absolute value, so the order of the two
                // readings does not matter. Example: 10 and 25 differ by 15, which exceeds 10, so
                // the warning is sent and the average is cleared.
                if (Math.Abs((decimal)dValue) > (decimal)10)
                {
                    if (SetMsg != null)
                    {
                        SetMsg(MSG1);
                        // RefreshMsg is called only when SetMsg has a subscriber, and only after
                        // the warning has been passed on.
                        if (RefreshMsg != null)
                        {
                            RefreshMsg();
                        }
                    }
                    dValue = null;
                    PAvgCoursingDegree = dValue;
                }
                else
                {
                    // Example: 15 and 22 differ by 7, so the average is (15 + 22) / 2 = 18.5
                    // before DataConvert.RoundNumeric rounds it.
                    dValue = PCoursingDegree1 + PCoursingDegree2;

                    dValue = dValue / 2;
                    PAvgCoursingDegree = Utlity.DataConvert.RoundNumeric((decimal)dValue);
                }
            }
            else
            {
                // With one or both readings missing, the average is first cleared; if exactly one
                // reading exists it becomes the average, and with neither it stays null.
                dValue = null;
                PAvgCoursingDegree = dValue;
                if (PCoursingDegree1 != null)
                {
                    PAvgCoursingDegree = Utlity.DataConvert.RoundNumeric((decimal)PCoursingDegree1);
                }
                if (PCoursingDegree2 != null)
                {
                    PAvgCoursingDegree = Utlity.DataConvert.RoundNumeric((decimal)PCoursingDegree2);
                }
            }
        }

        #region /// <summary>
        /// 对象的属性
        /// </summary>
        private int _testdata2id;
        /// <summary>
        /// TestData2ID
        /// </summary>
        public int TestData2ID
        {
            // The plain setters write the same fields as the P properties but raise no
            // notification and call nothing else.
            set { this._testdata2id = value; }
            get { return _testdata2id; }
        }
        /// <summary>
        /// TestSerialID
        /// </summary>
        private string _testserialid;
        public string TestSerialID
        {
            set { this._testserialid = value; }
            get { return _testserialid; }
        }
        /// <summary>
        /// Operator
        /// </summary>
        private string _operator;
        public string Operator
        {
            set { this._operator = value; }
            get { return _operator; }
        }
        /// <summary>
        /// OperateTime
        /// </summary>
        private DateTime _operatetime = DateTime.Now;
        public DateTime OperateTime
        {
            set { this._operatetime = value; }
            get { return _operatetime; }
        }
        /// <summary>
        /// TestSerial
        /// </summary>
        private int? _testserial;
        public int? TestSerial
        {
            set { this._testserial = value; }
            get { return _testserial; }
        }
        /// <summary>
        /// BeforeCstc1
        /// </summary>
        private decimal? _beforecstc1;
        /// <summary>
        /// The before and after consistency readings are only stored; GetPSVr reads just the two
        /// coursing degrees.
        /// </summary>
        public decimal? BeforeCstc1
        {
            set { this._beforecstc1 = value; }
            get { return _beforecstc1; }
        }
        /// <summary>
        /// AfterCstc1
        /// </summary>
        private decimal? _aftercstc1;
        public decimal? AfterCstc1
        {
            set { this._aftercstc1 = value; }
            get { return _aftercstc1; }
        }
        /// <summary>
        /// CoursingDegree1
        /// </summary>
        private decimal? _coursingdegree1;
        public decimal? CoursingDegree1
        {
            set { this._coursingdegree1 = value; }
            get { return _coursingdegree1; }
        }
        /// <summary>
        /// BeforeCstc2
        /// </summary>
        private decimal? _beforecstc2;
        public decimal? BeforeCstc2
        {
            set { this._beforecstc2 = value; }
            get { return _beforecstc2; }
        }
        /// <summary>
        /// AfterCstc2
        /// </summary>
        private decimal? _aftercstc2;
        public decimal? AfterCstc2
        {
            set { this._aftercstc2 = value; }
            get { return _aftercstc2; }
        }
        /// <summary>
        /// CoursingDegree2
        /// </summary>
        private decimal? _coursingdegree2;
        public decimal? CoursingDegree2
        {
            set { this._coursingdegree2 = value; }
            get { return _coursingdegree2; }
        }
        /// <summary>
        /// AvgCoursingDegree
        /// </summary>
        private decimal? _avgcoursingdegree;
        /// <summary>
        /// Holds the result of GetPSVr, which is null when both readings are missing or when they
        /// are more than 10 apart.
        /// </summary>
        public decimal? AvgCoursingDegree
        {
            set { this._avgcoursingdegree = value; }
            get { return _avgcoursingdegree; }
        }
        /// <summary>
        /// Upload
        /// </summary>
        private int _upload = 0;
        public int Upload
        {
            set { this._upload = value; }
            get { return _upload; }
        }
        /// <summary>
        /// Download
        /// </summary>
        private int _download = 0;
        public int Download
        {
            set { this._download = value; }
            get { return _download; }
        }
        #endregion

        #region /// <summary>
        /// 页面绑定属性
        /// </summary>
        /// <summary>
        /// PTestData2ID
        /// </summary>
        public int PTestData2ID
        {
            set { this._testdata2id = value; OnPropertyChanged(() => PTestData2ID); }
            get { return _testdata2id; }
        }
        /// <summary>
        /// PTestSerialID
        /// </summary>
        public string PTestSerialID
        {
            set { this._testserialid = value; OnPropertyChanged(() => PTestSerialID); }
            get { return _testserialid; }
        }
        /// <summary>
        /// 操作员
        /// </summary>
        public string POperator
        {
            set { this._operator = value; OnPropertyChanged(() => POperator); }
            get { return _operator; }
        }
        /// <summary>
        /// POperateTime
        /// </summary>
        public DateTime POperateTime
        {
            set { this._operatetime = value; OnPropertyChanged(() => POperateTime); }
            get { return _operatetime; }
        }
        /// <summary>
        /// PTestSerial
        /// </summary>
        public int? PTestSerial
        {
            set { this._testserial = value; OnPropertyChanged(() => PTestSerial); }
            get { return _testserial; }
        }
        /// <summary>
        /// PBeforeCstc1
        /// </summary>
        public decimal? PBeforeCstc1
        {
            set { this._beforecstc1 = value; OnPropertyChanged(() => PBeforeCstc1); }
            get { return _beforecstc1; }
        }
        public decimal? PAfterCstc1
        {
            set { this._aftercstc1 = value; OnPropertyChanged(() => PAfterCstc1); }
            get { return _aftercstc1; }
        }
        /// <summary>
        /// 分层度(mm)
        /// </summary>
        public decimal? PCoursingDegree1
        {
            // This property's name is one of the two that OnValueChangedCals reacts to by running
            // GetPSVr.
            set { this._coursingdegree1 = value; OnPropertyChanged(() => PCoursingDegree1); }
            get { return _coursingdegree1; }
        }
        public decimal? PBeforeCstc2
        {
            set { this._beforecstc2 = value; OnPropertyChanged(() => PBeforeCstc2); }
            get { return _beforecstc2; }
        }
        public decimal? PAfterCstc2
        {
            set { this._aftercstc2 = value; OnPropertyChanged(() => PAfterCstc2); }
            get { return _aftercstc2; }
        }
        public decimal? PCoursingDegree2
        {
            set { this._coursingdegree2 = value; OnPropertyChanged(() => PCoursingDegree2); }
            get { return _coursingdegree2; }
        }
        /// <summary>
        /// PAvgCoursingDegree
        /// </summary>
        public decimal? PAvgCoursingDegree
        {
            // Set by GetPSVr, so each new average, or each clearing of it, is followed by a change
            // notification.
            set { this._avgcoursingdegree = value; OnPropertyChanged(() => PAvgCoursingDegree); }
            get { return _avgcoursingdegree; }
        }
        /// <summary>
        /// 是否上传
        /// </summary>
        public int PUpload
        {
            set { this._upload = value; OnPropertyChanged(() => PUpload); }
            get { return _upload; }
        }
        /// <summary>
        /// 是否下载
        /// </summary>
        public int PDownload
        {
            set { this._download = value; OnPropertyChanged(() => PDownload); }
            get { return _download; }
        }
        #endregion
    }
}
