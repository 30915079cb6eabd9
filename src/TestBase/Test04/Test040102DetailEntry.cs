/*
 * Holds one detail row of fold and compression test readings and works out derived values as they
 * are entered. The P-prefixed setters send each change through OnDetailPropertyChanged. That
 * method recomputes the age from the two dates, turns each load into a strength rounded to one
 * decimal, clears the fold values when direct fold is switched on, and calls the attached average
 * callbacks. The plain properties write the same fields with no side effects. A strength set
 * through a P setter re-enters the same method, so one load change can cascade into a strength
 * change and then an average recalculation.
 */
using System;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040102DetailEntry : BaseEntry
    {
        /// <summary>
        /// Called with this entry whenever a fold strength changes through its P setter. It is
        /// NonSerialized, so it is absent after deserialization and must be attached again for fold
        /// averages to update.
        /// </summary>
        [NonSerialized]
        public Test040102DetailEntryAvgFoldStrth AutoAvgFoldStrth;

        /// <summary>
        /// Called with this entry after a compression load changes, once the matching strength has
        /// been recomputed in the same call. Like the fold callback, it is not serialized.
        /// </summary>
        [NonSerialized]
        public Test040102DetailEntryAvgCmprStrth AutoAvgCmprStrth;

        private int _testdata1id;
        private string _testserialid;
        private int? _specgroupid;
        private DateTime? _formdate;
        private DateTime? _spectestdate;
        private int? _age;
        private bool _isdirectfold = false;
        private decimal? _foldload1;
        private decimal? _foldstrth1;
        private decimal? _foldload2;
        private decimal? _foldstrth2;
        private decimal? _foldload3;
        private decimal? _foldstrth3;
        private decimal? _avgfoldstrth;
        private decimal? _cmprload1;
        private decimal? _cmprstrth1;
        private decimal? _cmprload2;
        private decimal? _cmprstrth2;
        private decimal? _cmprload3;
        private decimal? _cmprstrth3;
        private decimal? _cmprload4;
        private decimal? _cmprstrth4;
        private decimal? _cmprload5;
        private decimal? _cmprstrth5;
        private decimal? _cmprload6;
        private decimal? _cmprstrth6;
        private decimal? _avgcmprstrth;

        /// <summary>
        /// These plain accessors write the backing fields directly and trigger no recalculation or
        /// callbacks. The P-prefixed properties below share the same fields but route through
        /// OnDetailPropertyChanged.
        /// </summary>
        public int TestData1ID { get { return _testdata1id; } set { _testdata1id = value; } }
        public string TestSerialID { get { return _testserialid; } set { _testserialid = value; } }
        public int? SpecGroupID { get { return _specgroupid; } set { _specgroupid = value; } }
        public DateTime? FormDate { get { return _formdate; } set { _formdate = value; } }
        public DateTime? SpecTestDate { get { return _spectestdate; } set { _spectestdate = value; } }
        public int? Age { get { return _age; } set { _age = value; } }
        public bool IsDirectFold { get { return _isdirectfold; } set { _isdirectfold = value; } }
        public decimal? FoldLoad1 { get { return _foldload1; } set { _foldload1 = value; } }
        public decimal? FoldStrth1 { get { return _foldstrth1; } set { _foldstrth1 = value; } }
        public decimal? FoldLoad2 { get { return _foldload2; } set { _foldload2 = value; } }
        public decimal? FoldStrth2 { get { return _foldstrth2; } set { _foldstrth2 = value; } }
        public decimal? FoldLoad3 { get { return _foldload3; } set { _foldload3 = value; } }
        public decimal? FoldStrth3 { get { return _foldstrth3; } set { _foldstrth3 = value; } }
        public decimal? AvgFoldStrth { get { return _avgfoldstrth; } set { _avgfoldstrth = value; } }
        public decimal? CmprLoad1 { get { return _cmprload1; } set { _cmprload1 = value; } }
        public decimal? CmprStrth1 { get { return _cmprstrth1; } set { _cmprstrth1 = value; } }
        public decimal? CmprLoad2 { get { return _cmprload2; } set { _cmprload2 = value; } }
        public decimal? CmprStrth2 { get { return _cmprstrth2; } set { _cmprstrth2 = value; } }
        public decimal? CmprLoad3 { get { return _cmprload3; } set { _cmprload3 = value; } }
        public decimal? CmprStrth3 { get { return _cmprstrth3; } set { _cmprstrth3 = value; } }
        public decimal? CmprLoad4 { get { return _cmprload4; } set { _cmprload4 = value; } }
        public decimal? CmprStrth4 { get { return _cmprstrth4; } set { _cmprstrth4 = value; } }
        public decimal? CmprLoad5 { get { return _cmprload5; } set { _cmprload5 = value; } }
        public decimal? CmprStrth5 { get { return _cmprstrth5; } set { _cmprstrth5 = value; } }
        public decimal? CmprLoad6 { get { return _cmprload6; } set { _cmprload6 = value; } }
        public decimal? CmprStrth6 { get { return _cmprstrth6; } set { _cmprstrth6 = value; } }
        public decimal? AvgCmprStrth { get { return _avgcmprstrth; } set { _avgcmprstrth = value; } }
        /// <summary>
        /// Reads as yyyy-MM-dd, or as an empty string when unset. Any text that TryParse rejects,
        /// including an empty string, clears the date to null. In either case the age is then
        /// recomputed.
        /// </summary>
        public string PFormDate { get { return !_formdate.HasValue ? string.Empty : _formdate.Value.ToString("yyyy-MM-dd"); } set { DateTime d; if (DateTime.TryParse(value, out d)) { _formdate = d; } else { _formdate = null; } OnDetailPropertyChanged("PFormDate"); } }
        public string PSpecTestDate { get { return !_spectestdate.HasValue ? string.Empty : _spectestdate.Value.ToString("yyyy-MM-dd"); } set { DateTime d; if (DateTime.TryParse(value, out d)) { _spectestdate = d; } else { _spectestdate = null; } OnDetailPropertyChanged("PSpecTestDate"); } }
        /// <summary>
        /// Unlike the other P setters, this one raises no change notification, so when AutoAge sets
        /// it no further dispatch follows.
        /// </summary>
        public int? PAge { get { return _age; } set { _age = value; } }
        /// <summary>
        /// Switching direct fold on wipes all fold loads, the fold strengths and their average.
        /// Switching it off clears nothing.
        /// </summary>
        public bool PIsDirectFold { get { return _isdirectfold; } set { _isdirectfold = value; OnDetailPropertyChanged("PIsDirectFold"); } }
        public decimal? PFoldLoad1 { get { return _foldload1; } set { _foldload1 = value; OnDetailPropertyChanged("PFoldLoad1"); } }
        public decimal? PFoldStrth1 { get { return _foldstrth1; } set { _foldstrth1 = value; OnDetailPropertyChanged("PFoldStrth1"); } }
        public decimal? PFoldLoad2 { get { return _foldload2; } set { _foldload2 = value; OnDetailPropertyChanged("PFoldLoad2"); } }
        public decimal? PFoldStrth2 { get { return _foldstrth2; } set { _foldstrth2 = value; OnDetailPropertyChanged("PFoldStrth2"); } }
        public decimal? PFoldLoad3 { get { return _foldload3; } set { _foldload3 = value; OnDetailPropertyChanged("PFoldLoad3"); } }
        public decimal? PFoldStrth3 { get { return _foldstrth3; } set { _foldstrth3 = value; OnDetailPropertyChanged("PFoldStrth3"); } }
        public decimal? PAvgFoldStrth { get { return _avgfoldstrth; } set { _avgfoldstrth = value; OnDetailPropertyChanged("PAvgFoldStrth"); } }
        public decimal? PCmprLoad1 { get { return _cmprload1; } set { _cmprload1 = value; OnDetailPropertyChanged("PCmprLoad1"); } }
        public decimal? PCmprStrth1 { get { return _cmprstrth1; } set { _cmprstrth1 = value; OnDetailPropertyChanged("PCmprStrth1"); } }
        public decimal? PCmprLoad2 { get { return _cmprload2; } set { _cmprload2 = value; OnDetailPropertyChanged("PCmprLoad2"); } }
        public decimal? PCmprStrth2 { get { return _cmprstrth2; } set { _cmprstrth2 = value; OnDetailPropertyChanged("PCmprStrth2"); } }
        public decimal? PCmprLoad3 { get { return _cmprload3; } set { _cmprload3 = value; OnDetailPropertyChanged("PCmprLoad3"); } }
        public decimal? PCmprStrth3 { get { return _cmprstrth3; } set { _cmprstrth3 = value; OnDetailPropertyChanged("PCmprStrth3"); } }
        public decimal? PCmprLoad4 { get { return _cmprload4; } set { _cmprload4 = value; OnDetailPropertyChanged("PCmprLoad4"); } }
        public decimal? PCmprStrth4 { get { return _cmprstrth4; } set { _cmprstrth4 = value; OnDetailPropertyChanged("PCmprStrth4"); } }
        public decimal? PCmprLoad5 { get { return _cmprload5; } set { _cmprload5 = value; OnDetailPropertyChanged("PCmprLoad5"); } }
        public decimal? PCmprStrth5 { get { return _cmprstrth5; } set { _cmprstrth5 = value; OnDetailPropertyChanged("PCmprStrth5"); } }
        public decimal? PCmprLoad6 { get { return _cmprload6; } set { _cmprload6 = value; OnDetailPropertyChanged("PCmprLoad6"); } }
        public decimal? PCmprStrth6 { get { return _cmprstrth6; } set { _cmprstrth6 = value; OnDetailPropertyChanged("PCmprStrth6"); } }
        public decimal? PAvgCmprStrth { get { return _avgcmprstrth; } set { _avgcmprstrth = value; OnDetailPropertyChanged("PAvgCmprStrth"); } }

        /// <summary>
        /// Counts whole days from the form date to the test date. The Days component drops partial
        /// days and is negative when the form date is later. For example, a test date 28 days after
        /// the form date gives 28.
        /// </summary>
        Func<DateTime, DateTime, int> GetAge = (std, fd) =>
        {
            return (std - fd).Days;
        };
        /// <summary>
        /// Reverses GetAge by stepping back a days from the test date, so an age of 28 gives the
        /// date 28 days earlier.
        /// </summary>
        Func<DateTime, int, DateTime> GetFormDate = (std, a) =>
        {
            return std.AddDays(a * -1);
        };
        /// <summary>
        /// Example: a load of 10 gives 150 × 10 × 1000 / 64000 = 23.4375, which is stored as 23.4
        /// after the caller rounds it to one decimal.
        /// </summary>
        Func<decimal, decimal> GetFoldStrth = (fl) =>
        {
            //10-4新的级别计算方法
            return 150.0m * fl * 1000 / 64000;
        };
        /// <summary>
        /// Example: a load of 500 gives 500 × 1000 / 1600 = 312.5. A load of 400 gives exactly 250.
        /// </summary>
        Func<decimal, decimal> GetCmprStrth = (cs) =>
        {
            return cs * 1000 / 1600;
        };
        /// <summary>
        /// Each check is independent, so one name can match two blocks. The load blocks run before
        /// the compression average block, which lets the average see the strength just computed in
        /// the same call.
        /// </summary>
        void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PFormDate" || propertyName == "PSpecTestDate")
                {
                    AutoAge();
                }

                if (propertyName == "PIsDirectFold")
                {
                    ClearFoldLoad();
                }

                // Clearing a load clears its strength. Setting PFoldStrth1 re-enters this method,
                // and that nested call fires the fold average callback.
                if (propertyName == "PFoldLoad1")
                {
                    if (!FoldLoad1.HasValue)
                        PFoldStrth1 = null;
                    else
                        PFoldStrth1 = Utlity.DataConvert.RoundNumeric(GetFoldStrth(FoldLoad1.Value), 1);
                }

                if (propertyName == "PFoldLoad2")
                {
                    if (!FoldLoad2.HasValue)
                        PFoldStrth2 = null;
                    else
                        PFoldStrth2 = Utlity.DataConvert.RoundNumeric(GetFoldStrth(FoldLoad2.Value), 1);
                }

                if (propertyName == "PFoldLoad3")
                {
                    if (!FoldLoad3.HasValue)
                        PFoldStrth3 = null;
                    else
                        PFoldStrth3 = Utlity.DataConvert.RoundNumeric(GetFoldStrth(FoldLoad3.Value), 1);
                }

                // The compression strength is set here, but the average below is triggered by the
                // load name, not by PCmprStrth1. Setting PCmprStrth1 by itself therefore does not
                // refresh the compression average.
                if (propertyName == "PCmprLoad1")
                {
                    if (!CmprLoad1.HasValue)
                        PCmprStrth1 = null;
                    else
                        PCmprStrth1 = Utlity.DataConvert.RoundNumeric(GetCmprStrth(CmprLoad1.Value), 1);
                }

                if (propertyName == "PCmprLoad2")
                {
                    if (!CmprLoad2.HasValue)
                        PCmprStrth2 = null;
                    else
                        PCmprStrth2 = Utlity.DataConvert.RoundNumeric(GetCmprStrth(CmprLoad2.Value), 1);
                }

                if (propertyName == "PCmprLoad3")
                {
                    if (!CmprLoad3.HasValue)
                        PCmprStrth3 = null;
                    else
                        PCmprStrth3 = Utlity.DataConvert.RoundNumeric(GetCmprStrth(CmprLoad3.Value), 1);
                }

                if (propertyName == "PCmprLoad4")
                {
                    if (!CmprLoad4.HasValue)
                        PCmprStrth4 = null;
                    else
                        PCmprStrth4 = Utlity.DataConvert.RoundNumeric(GetCmprStrth(CmprLoad4.Value), 1);
                }

                if (propertyName == "PCmprLoad5")
                {
                    if (!CmprLoad5.HasValue)
                        PCmprStrth5 = null;
                    else
                        PCmprStrth5 = Utlity.DataConvert.RoundNumeric(GetCmprStrth(CmprLoad5.Value), 1);
                }

                if (propertyName == "PCmprLoad6")
                {
                    if (!CmprLoad6.HasValue)
                        PCmprStrth6 = null;
                    else
                        PCmprStrth6 = Utlity.DataConvert.RoundNumeric(GetCmprStrth(CmprLoad6.Value), 1);
                }


                // Reached through the fold strength setters, including the nested calls made by
                // the fold load blocks above and by ClearFoldLoad.
                if (propertyName == "PFoldStrth1" ||
                    propertyName == "PFoldStrth2" ||
                    propertyName == "PFoldStrth3")
                {
                    if (null != AutoAvgFoldStrth) AutoAvgFoldStrth(this);
                }

                // Runs after the matching strength block above, so the callback sees the updated
                // CmprStrth value.
                if (propertyName == "PCmprLoad1" ||
                    propertyName == "PCmprLoad2" ||
                    propertyName == "PCmprLoad3" ||
                    propertyName == "PCmprLoad4" ||
                    propertyName == "PCmprLoad5" ||
                    propertyName == "PCmprLoad6")
                {
                    if (null != AutoAvgCmprStrth) AutoAvgCmprStrth(this);
                }
            }
            catch (Exception ex)
            {
                // Logs the message and stack trace, then rethrows to the code that assigned the
                // property.
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        /// <summary>
        /// Needs both dates; if either is missing, the age becomes null. When RefreshData is
        /// attached, it is called at the end on every path that does not throw.
        /// </summary>
        void AutoAge()
        {
            if (!FormDate.HasValue || !SpecTestDate.HasValue)
            {
                PAge = null;
            }
            else
            {
                try
                {
                    int? a = GetAge(SpecTestDate.Value, FormDate.Value);//成型日期转为龄期
                    // Day counts outside the Int16 range of -32768 to 32767 are stored as a null
                    // age rather than as the number.
                    if (a.HasValue && (a.Value > Int16.MaxValue || a.Value < Int16.MinValue)) a = null;
                    PAge = a;
                }
                catch (Exception ex)
                {
                    PAge = null;
                    Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                    throw ex;
                }
            }
            if (null != RefreshData) RefreshData();
        }
        /// <summary>
        /// Each P setter below re-enters the dispatcher, so clearing a load also clears its
        /// strength and fires the fold average callback. PAvgFoldStrth is cleared last, so the
        /// average ends up null whatever those callbacks set.
        /// </summary>
        void ClearFoldLoad()
        {
            if (IsDirectFold)
            {
                PFoldLoad1 = null;
                PFoldLoad2 = null;
                PFoldLoad3 = null;
                PFoldStrth1 = null;
                PFoldStrth2 = null;
                PFoldStrth3 = null;
                PAvgFoldStrth = null;
            }
        }

        /// <summary>
        /// Returns true only when all 20 load, strength and average values are null; a single
        /// non-null value makes it false. Dates, age, IDs and the direct-fold flag are not checked.
        /// </summary>
        public bool CheckNull()
        {
            if (null != FoldLoad1) return false;
            if (null != FoldLoad2) return false;
            if (null != FoldLoad3) return false;
            if (null != FoldStrth1) return false;
            if (null != FoldStrth2) return false;
            if (null != FoldStrth3) return false;
            if (null != AvgFoldStrth) return false;
            if (null != CmprLoad1) return false;
            if (null != CmprLoad2) return false;
            if (null != CmprLoad3) return false;
            if (null != CmprLoad4) return false;
            if (null != CmprLoad5) return false;
            if (null != CmprLoad6) return false;
            if (null != CmprStrth1) return false;
            if (null != CmprStrth2) return false;
            if (null != CmprStrth3) return false;
            if (null != CmprStrth4) return false;
            if (null != CmprStrth5) return false;
            if (null != CmprStrth6) return false;
            if (null != AvgCmprStrth) return false;
            return true;
        }
    }
}
