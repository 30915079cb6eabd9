/*
 * Holds one test record made of a selected curve, an open list of curve rows, up to ten point rows
 * and a list of result rows, and links them through delegates. Setting TestSerialID passes the ID
 * down to the selected curve and to any row that has none. Point rows call back into SetPoints,
 * which turns their p/AirCont pairs into chart points and gives one shared list to every result
 * row. Result rows report text through SetMsg, and the selected curve asks SetSelectCurveName to
 * look up its name in DetailEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050601Entry : BaseEntry
    {
        #region 构造方法

        public Test050601Entry()
        {
            // The selected curve is created and subscribed here, before any setter can touch it.
            // Assigning a new object through SelectCurve later does not carry these subscriptions
            // over.
            selectCurve = new Test050601DetailEntry();
            selectCurve.SetCurveName += SetSelectCurveName;
            selectCurve.SetPoints += SetPoints;
            DetailEntry = new List<Test050601DetailEntry>();
            DetailEntry2 = new List<Test050601DetailEntry2>();
            DetailEntry3 = new List<Test050601DetailEntry3>();
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so SelectCurve exists when setPointStatus
        /// is attached to its event.
        /// </summary>
        public Test050601Entry(Action refreshData, Action refreshMsg, Action<int?> setPointStatus, Action<bool> setPo3, Action<bool> setPg3) : this()
        {
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
            SelectCurve.SetPointStatus += setPointStatus;
            SetPo3 = setPo3;
            SetPg3 = setPg3;
        }

        #endregion

        #region 常量

        /// <summary>
        /// Upper limit on DetailEntry2 rows, enforced by AddNewRowE2.
        /// </summary>
        public const int DETAIL2_COUNT = 10;
        public const int DETAIL3_COUNT = 1;

        #endregion

        #region 属性
        [NonSerialized]
        public Action RefreshMsg;
        [NonSerialized]
        public Action<bool> SetPo3;
        [NonSerialized]
        public Action<bool> SetPg3;

        private string _testserialid = null;
        private int? _curveserialid = null;



        /// <summary>
        /// Assigning the ID also runs InitDetailTestSerialID, which walks all three lists, so the
        /// lists must exist first; both constructors create them.
        /// </summary>
        public string TestSerialID
        {
            get => _testserialid;
            set
            {
                _testserialid = value;
                InitDetailTestSerialID();
            }
        }
        public int? CurveSerialID { get => _curveserialid; set => _curveserialid = value; }
        /// <summary>
        /// PCurveSerialID and CurveSerialID read and write the same field, so a value set through
        /// one is seen through the other.
        /// </summary>
        public int? PCurveSerialID { get => _curveserialid; set => _curveserialid = value; }

        #endregion

        #region 集合

        private Test050601DetailEntry selectCurve;
        private List<Test050601DetailEntry> detailEntry;
        private List<Test050601DetailEntry2> detailEntry2;
        private List<Test050601DetailEntry3> detailEntry3;


        public Test050601DetailEntry SelectCurve { get => selectCurve; set => selectCurve = value; }
        public List<Test050601DetailEntry> DetailEntry { get => detailEntry; set => detailEntry = value; }
        public List<Test050601DetailEntry2> DetailEntry2 { get => detailEntry2; set => detailEntry2 = value; }
        public List<Test050601DetailEntry3> DetailEntry3 { get => detailEntry3; set => detailEntry3 = value; }
        private void InitDetailTestSerialID()
        {
            try
            {
                // The selected curve always takes the new ID. List rows take it only when theirs
                // is null or empty, so rows that already carry an ID keep it.
                SelectCurve.TestSerialID = TestSerialID;
                foreach (Test050601DetailEntry item in detailEntry)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
                foreach (Test050601DetailEntry2 item in detailEntry2)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
                foreach (Test050601DetailEntry3 item in detailEntry3)
                {
                    if (string.IsNullOrEmpty(item.TestSerialID))
                    {
                        item.TestSerialID = TestSerialID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public void SetMsg(String value)
        {
            OverProofInfo = value;
            if (RefreshMsg != null)
            {
                RefreshMsg();
            }
        }

        public void SetPoints(bool isNotAuto)
        {
            // Only rows with both p and AirCont set become points. For example, rows (p 1, AirCont
            // 2), (p null, AirCont 3) and (p 4, AirCont 5) give the points (1,2) and (4,5).
            var points = GetPoints(DetailEntry2);
            foreach (var item in DetailEntry3)
            {
                if (isNotAuto)
                {
                    // Every result row receives the same list object, not a copy. isNotAuto true
                    // fills CurvePoints; false fills PCurvePoints.
                    item.CurvePoints = points;
                }
                else
                {
                    item.PCurvePoints = points;
                }
            }
        }

        public List<Utlity.ChartPoint> GetPoints(List<Test050601DetailEntry2> list)
        {
            var points = list.Where(item => (item.p.HasValue && item.AirCont.HasValue))
                .Select(item => new ChartPoint()
                {
                    X = (double)item.p.Value,
                    Y = (double)item.AirCont.Value
                }).ToList();
            return points;
        }

        public void SetCurveSerialID()
        {
            if (SelectCurve != null)
            {
                // Writes the shared curve-ID field, so CurveSerialID changes as well.
                PCurveSerialID = SelectCurve.TestData1ID;
            }
        }

        private void SetSelectCurveName(int? testData1ID)
        {
            // A null ID leaves the current name untouched. An ID not found in DetailEntry clears
            // the name to an empty string, and if IDs repeat, Find uses the first match.
            if (testData1ID == null) return;
            var temp = DetailEntry.Find(item => item.TestData1ID == testData1ID.Value);
            if (temp != null)
            {
                SelectCurve.CurveName = temp.CurveName;
            }
            else
            {
                SelectCurve.CurveName = string.Empty;
            }
        }

        public void AddNewRowE1()
        {
            Test050601DetailEntry tempData1Entry = new Test050601DetailEntry();
            // Curve rows have no count limit and get no TestSerialID here; they pick it up the
            // next time TestSerialID is assigned.
            DetailEntry.Add(tempData1Entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public void AddNewRowE2()
        {
            // Returns without adding once there are DETAIL2_COUNT rows. PointSerial is the row's
            // one-based position, so the tenth row gets 10.
            if (DetailEntry2.Count >= DETAIL2_COUNT) return;
            int index = DetailEntry2.Count + 1;
            Test050601DetailEntry2 tempData1Entry = new Test050601DetailEntry2()
            {
                PointSerial = index,
                TestSerialID = this.TestSerialID,
                RefreshData = RefreshData
            };
            // Subscribing the parent's SetPoints lets each point row trigger a rebuild of the
            // chart points.
            tempData1Entry.SetPoints += SetPoints;
            DetailEntry2.Add(tempData1Entry);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        public void AddNewRowE3()
        {
            int index = DetailEntry3.Count + 1;
            Test050601DetailEntry3 tempDetailEntry3 = new Test050601DetailEntry3()
            {
                TestSerialID = this.TestSerialID,
                RefreshData = RefreshData
            };
            // += copies the delegate's current value. If SetPo3 or SetPg3 is null at this moment,
            // nothing is attached, and reassigning them later does not reach rows already created.
            tempDetailEntry3.SetPo3 += SetPo3;
            tempDetailEntry3.SetPg3 += SetPg3;
            tempDetailEntry3.SetMsg += SetMsg;
            DetailEntry3.Add(tempDetailEntry3);
            if (RefreshData != null)
            {
                RefreshData();
            }
        }
        #endregion
    }
}
