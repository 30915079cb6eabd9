/*
 * Holds one test record with two lists of detail rows, and each row carries a PAvgPolish reading.
 * AddNewRow and AddNewRow2 wire every new row back to this entry. A row can then post a message
 * through SetMsg and make the entry recompute PPSVbra from the first list or PPSVra from the
 * second. Each of those checks its readings and then stores either a rounded value or null.
 * OnValueChangedCals turns the names PPSVbra and PPSVra into a recalculation of PPSV from both
 * values. Plain properties share fields with their P twins but raise no change notification.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020501Entry : BaseEntry
    {
        /// <summary>
        /// SetMsg shows this message when the average of the first four rows of DetailEntry falls
        /// outside 46 to 52.
        /// </summary>
        private const string MSG2 = "PSVbra不在46～52范围内，请重新试验！";
        /// <summary>
        /// SetMsg shows this message when the highest and lowest readings in DetailEntry2 differ by
        /// more than 4.7.
        /// </summary>
        private const string MSG3 = "磨光值读数PSVr的最大值与最小值之差＞4.7，请重新试验！";

        /// <summary>
        /// NonSerialized, so both callbacks are null after deserialization until they are set
        /// again. Each call in this class checks for null first.
        /// </summary>
        [NonSerialized]
        public Test020501EntryRefreshData RefreshData;
        [NonSerialized]
        public Test020501EntryShowAvgMessage RefreshMsg;

        public const int DETAIL1_COUNT = 4;

        public Test020501Entry() {
            detailEntry = new List<Test020501DetailEntry>();
            detailEntry2 = new List<Test020501DetailEntry2>();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so both detail lists exist before the callbacks
        /// are stored.
        /// </summary>
        public Test020501Entry(Test020501EntryRefreshData refreshData,Test020501EntryShowAvgMessage refreshMsg) : this(){
            RefreshData = refreshData;
            RefreshMsg = refreshMsg;
        }

        #region BasicProperty
        private string _testserialid;
        public string TestSerialID {
            get { return _testserialid; }
            set { _testserialid = value;}
        }


        private decimal? _psvbra;
        public decimal? PSVbra {
            get { return _psvbra; }
            set { _psvbra = value; }
        }


        private decimal? _psvra;
        public decimal? PSVra {
            get { return _psvra; }
            set { _psvra = value; }
        }

        private decimal? _psv;
        public decimal? PSV {
            get { return _psv; }
            set { _psv = value; }
        }
        #endregion

        #region Property
        /// <summary>
        /// Shares _psvbra with PSVbra. Only this setter raises a notification, so values written by
        /// the calculations below are announced, while PSVbra writes silently.
        /// </summary>
        public decimal? PPSVbra {
            get { return _psvbra; }
            set { 
                _psvbra = value;
                OnPropertyChanged("PPSVbra");
            }
        }

        public decimal? PPSVra {
            get { return _psvra; }
            set { 
                _psvra = value;
                OnPropertyChanged("PPSVra");
            }
        }
        public decimal? PPSV {
            get { return _psv; }
            set { 
                _psv = value;
                OnPropertyChanged("PPSV");
            }
        }


        private List<Test020501DetailEntry> detailEntry;
        public List<Test020501DetailEntry> DetailEntry {
            get { return detailEntry; }
            set { detailEntry = value; }
        }

        private List<Test020501DetailEntry2> detailEntry2;
        public List<Test020501DetailEntry2> DetailEntry2 {
            get { return detailEntry2; }
            set { detailEntry2 = value; }
        }
        #endregion

        #region OnValueChangedCals

        /// <summary>
        /// Only the names PPSVbra and PPSVra trigger work. PPSV is not handled, so setting PPSV
        /// here does not start another recalculation. Errors are logged and then rethrown.
        /// </summary>
        public override void OnValueChangedCals(string propertyName) {
            try {
                if (propertyName == "PPSVbra"
                    || propertyName == "PPSVra") {
                    AutoPSV();
                }

            } catch (Exception ex) {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion

        #region MESSAGE
        public void SetMsg(string value) {
            OverProofInfo = value;
        }
        #endregion

        #region AUTO

        /// <summary>
        /// 测值黑色系数-自动计算
        /// </summary>
        private void AutoPSVbra() {
            //如果以上4值不为空
            if (DetailEntry.Count > 3 && DetailEntry[0].PAvgPolish != null && DetailEntry[1].PAvgPolish != null
                && DetailEntry[2].PAvgPolish != null && DetailEntry[3].PAvgPolish != null) {
                //设置取均值的4个值的集合
                List<decimal> values = new List<decimal>() {
                    DetailEntry[0].PAvgPolish.Value,
                    DetailEntry[1].PAvgPolish.Value,
                    DetailEntry[2].PAvgPolish.Value,
                    DetailEntry[3].PAvgPolish.Value
                };
                //计算均值
                decimal? result = TestCalculate.AutoAvg(values);
                // Bounds are inclusive, so an average of exactly 46 or 52 is kept. An average of
                // 52.3 sends MSG2 and clears PPSVbra.
                decimal _psvbra = result.Value;

                //如果均值大于52或者小于46
                if (_psvbra > 52 || _psvbra < 46) {
                    // The text is stored in OverProofInfo before RefreshMsg runs, so the callback
                    // already sees the new message.
                    SetMsg(MSG2);
                    if (RefreshMsg != null) {
                        RefreshMsg();
                    }
                    // A rejected average leaves PSVbra null, so PSV cannot be computed from it.
                    PPSVbra =null;
                } else {
                    //1位小数
                    PPSVbra = DataConvert.RoundNumeric(_psvbra, 1);
                }
            } else {
                // Fewer than four rows, or any missing reading among the first four, also clears
                // the value.
                PPSVbra = null;
            }
        }

        /// <summary>
        /// 测值红色系数-自动计算
        /// </summary>
        private void AutoPSVra() {
            //如果以上4值不为空
            if (DetailEntry2.Count > 3 && DetailEntry2[0].PAvgPolish != null && DetailEntry2[1].PAvgPolish != null
                && DetailEntry2[2].PAvgPolish != null && DetailEntry2[3].PAvgPolish != null) {
                    //设置取均值的4个值的集合
                    List<decimal> values2 = DetailEntry2.Select(o => o.PAvgPolish.Value).ToList();

                //计算均值
                decimal? result = TestCalculate.AutoAvg(values2);

                // values2 holds every row of DetailEntry2, not only the four checked above, so
                // both the average and the spread cover all rows.
                decimal _psvra = result.Value;

                // The spread is taken over the raw readings, not the average. Readings of 48.0 and
                // 53.0 differ by 5.0 and are rejected, while a difference of exactly 4.7 passes.
                if (values2.Max() - values2.Min() > 4.7m) {
                    SetMsg(MSG3);
                    if (RefreshMsg != null) {
                        RefreshMsg();
                    }
                    PPSVra=null;
                } else {
                    PPSVra = DataConvert.RoundNumeric(_psvra, 1);
                }
            } else {
                // As in AutoPSVbra, too few rows or a missing reading clears PPSVra.
                PPSVra = null;
            }
        }

        /// <summary>
        /// PSV = PSVra + 49 - PSVbra. For example, PSVra 50.2 and PSVbra 48.6 give 50.6, which
        /// AutoPSV then passes to RoundNumeric with 0 decimals.
        /// </summary>
        private Func<decimal, decimal, decimal> GetPSV = (arg1, arg2) => arg1+49-arg2;
        /// <summary>
        /// 印度标准磨光值-自动计算
        /// </summary>
        private void AutoPSV() {
            // Reads the silent properties, which share fields with the P ones, and needs both
            // values. If either is null, PPSV is cleared.
            if (PSVra != null && PSVbra != null) {
                PPSV = DataConvert.RoundNumeric(GetPSV(PSVra.Value, PSVbra.Value), 0);
            } else {
                PPSV = null;
            }
        }
        #endregion


        public void AddNewRow() {
            // Numbering is 1-based. SpecCode is the row's position, and TestSerial pairs rows
            // through integer division. With two rows already present, detailCount is 3, SpecCode
            // is 3 and TestSerial is (3+1)/2 = 2.
            int detailCount = DetailEntry.Count + 1;

            Test020501DetailEntry entity = new Test020501DetailEntry {
                TestSerial = (detailCount+1)/2,
                SpecCode=detailCount,
                RefreshData=RefreshData,
                RefreshMsg=RefreshMsg,
            };
            // These subscriptions let the row post messages to this entry and trigger AutoPSVbra.
            // Without them, a row cannot reach PPSVbra.
            entity.SetMsg += new Test020501EntrySetStr(SetMsg);
            entity.AutoPSVbra += new Test020501EntryAutoAvg(AutoPSVbra);

            DetailEntry.Add(entity);

            // Lets the view reload after the list grows. This is skipped when no callback was
            // supplied.
            if (RefreshData != null)
                RefreshData();
        }

        public void AddNewRow2() {
            int detailCount = DetailEntry2.Count + 1;

            Test020501DetailEntry2 entity = new Test020501DetailEntry2 {
                TestSerial = (detailCount + 1) / 2,
                SpecCode = detailCount,
                RefreshData = RefreshData,
                RefreshMsg = RefreshMsg,
            };
            // Same wiring as AddNewRow, except that rows in the second list trigger AutoPSVra.
            entity.SetMsg += new Test020501EntrySetStr(SetMsg);
            entity.AutoPSVra += new Test020501EntryAutoAvg(AutoPSVra);

            DetailEntry2.Add(entity);

            if (RefreshData != null)
                RefreshData();
        }
    }
}
