/*
 * Records the start time and the initial and final setting readings as separate hour and minute
 * values, and derives each elapsed time in minutes. OnValueChangedCals recomputes PInitSettingTime
 * when an initial reading changes, PFinalSettingTime when a final reading changes, and both when
 * the start time changes. Both results come from GetSettingTime, which treats an end clock time
 * earlier than the start as falling on the next day. A result stays null until all four of its
 * inputs are present.
 */
using Utlity;
using System;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040101DetailEntry3 : BaseEntry
    {
        #region 初始化声明

        /// <summary>
        /// Excluded from serialization, so subscribers are not written out with the entry.
        /// </summary>
        [field: NonSerialized]
        public Test040101EntryRefreshData RefreshData;

        #endregion

        #region 属性
        /// <summary>
        /// The plain properties write these backing fields without notification. For the hour and
        /// minute inputs, the P-prefixed twins write the same fields and raise OnPropertyChanged
        /// with the names that OnValueChangedCals tests.
        /// </summary>
        private string _testmethod;
        /// <summary>
        /// 试验方法
        /// </summary>
        public string TestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }

        private int? _begintimehour;
        /// <summary>
        /// 开始时间时
        /// </summary>
        public int? BeginTimeHour
        {
            get { return _begintimehour; }
            set { _begintimehour = value; }
        }

        private int? _begintimeminute;
        /// <summary>
        /// 开始时间分
        /// </summary>
        public int? BeginTimeMinute
        {
            get { return _begintimeminute; }
            set { _begintimeminute = value; }
        }

        private int? _initsettingtimehour;
        /// <summary>
        /// 初凝时间时
        /// </summary>
        public int? InitSettingTimeHour
        {
            get { return _initsettingtimehour; }
            set { _initsettingtimehour = value; }
        }

        private int? _initsettingtimeminute;
        /// <summary>
        /// 初凝时间分
        /// </summary>
        public int? InitSettingTimeMinute
        {
            get { return _initsettingtimeminute; }
            set { _initsettingtimeminute = value; }
        }

        private int? _finalsettingtimehour;
        /// <summary>
        /// 终凝时间时
        /// </summary>
        public int? FinalSettingTimeHour
        {
            get { return _finalsettingtimehour; }
            set { _finalsettingtimehour = value; }
        }

        private int? _finalsettingtimeminute;
        /// <summary>
        /// 终凝时间分
        /// </summary>
        public int? FinalSettingTimeMinute
        {
            get { return _finalsettingtimeminute; }
            set { _finalsettingtimeminute = value; }
        }

        /// <summary>
        /// Elapsed minutes from the start time to the initial reading, filled by
        /// AutoInitSettingTime.
        /// </summary>
        private int? _initsettingtime;
        /// <summary>
        /// 凝结时间
        /// </summary>
        public int? InitSettingTime
        {
            get { return _initsettingtime; }
            set { _initsettingtime = value; }
        }

        private int? _finalsettingtime;
        /// <summary>
        /// 凝结时间
        /// </summary>
        public int? FinalSettingTime
        {
            get { return _finalsettingtime; }
            set { _finalsettingtime = value; }
        }

        /// <summary>
        /// PTestMethod, PInitSettingTime and PFinalSettingTime raise no notification, so the
        /// minutes written by the Auto methods do not re-enter OnValueChangedCals.
        /// </summary>
        public string PTestMethod
        {
            get { return _testmethod; }
            set { _testmethod = value; }
        }

        public int? PBeginTimeHour
        {
            get { return _begintimehour; }
            set { _begintimehour = value; OnPropertyChanged("PBeginTimeHour"); }
        }

        public int? PBeginTimeMinute
        {
            get { return _begintimeminute; }
            set { _begintimeminute = value; OnPropertyChanged("PBeginTimeMinute"); }
        }

        public int? PInitSettingTimeHour
        {
            get { return _initsettingtimehour; }
            set { _initsettingtimehour = value; OnPropertyChanged("PInitSettingTimeHour"); }
        }

        public int? PInitSettingTimeMinute
        {
            get { return _initsettingtimeminute; }
            set { _initsettingtimeminute = value; OnPropertyChanged("PInitSettingTimeMinute"); }
        }

        public int? PFinalSettingTimeHour
        {
            get { return _finalsettingtimehour; }
            set { _finalsettingtimehour = value; OnPropertyChanged("PFinalSettingTimeHour"); }
        }

        public int? PFinalSettingTimeMinute
        {
            get { return _finalsettingtimeminute; }
            set { _finalsettingtimeminute = value; OnPropertyChanged("PFinalSettingTimeMinute"); }
        }

        public int? PInitSettingTime
        {
            get { return _initsettingtime; }
            set { _initsettingtime = value; }
        }

        public int? PFinalSettingTime
        {
            get { return _finalsettingtime; }
            set { _finalsettingtime = value; }
        }

        #endregion

        #region 公式
        /// <summary>
        /// Arguments are end hour, end minute, begin hour and begin minute. One day is added when
        /// the end hour is earlier, or when the hours match and the end minute is earlier. This
        /// keeps the result between 0 and 1439 for valid clock values.
        /// </summary>
        Func<decimal, decimal, decimal, decimal, int> GetSettingTime = (stH, stM, bH, bM) =>
        {
            int addDay = 0;
            if ((stH - bH) < 0)
            {
                addDay++;
            }
            if ((stH - bH) == 0 && (stM - bM) < 0)
            {
                addDay++;
            }
            // Both times are built on today's date, so only the clock difference matters. Begin
            // 22:30 and end 01:15 put the end on the next day and give 165 minutes. Begin 10:40
            // and end 10:20 give 1420.
            DateTime et = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, (int)stH, (int)stM, 0).AddDays(addDay);
            // An hour outside 0 to 23 or a minute outside 0 to 59 makes the DateTime constructor
            // throw ArgumentOutOfRangeException, which OnValueChangedCals logs and rethrows.
            DateTime bt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, (int)bH, (int)bM, 0);
            return (int)(et - bt).TotalMinutes;

        };

        #endregion

        #region 改变值后自动计算

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PInitSettingTimeHour" || propertyName == "PInitSettingTimeMinute")
                {
                    AutoInitSettingTime();
                }
                if (propertyName == "PFinalSettingTimeHour" || propertyName == "PFinalSettingTimeMinute")
                {
                    AutoFinalSettingTime();
                }
                // The start time feeds both results, so both are recomputed. If a reading is still
                // missing, its result is set to null.
                if (propertyName == "PBeginTimeHour" || propertyName == "PBeginTimeMinute")
                {
                    AutoInitSettingTime();
                    AutoFinalSettingTime();
                }
            }
            catch (Exception ex)
            {
                #region【记录日志】
                // Logs the message and stack trace, then rethrows so the caller still sees the
                // failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                #endregion
                throw ex;
            }
        }
        /// <summary>
        /// 初凝时间
        /// </summary>
        private void AutoInitSettingTime()
        {
            // All four parts are required. If any is missing, the minutes are cleared rather than
            // left over from an earlier calculation.
            if (PInitSettingTimeHour != null && PInitSettingTimeMinute != null &&
                PBeginTimeHour != null && PBeginTimeMinute != null)
            {
                PInitSettingTime = GetSettingTime((decimal)PInitSettingTimeHour.Value, (decimal)PInitSettingTimeMinute.Value,
                    (decimal)PBeginTimeHour.Value, (decimal)PBeginTimeMinute.Value);
            }
            else
            {
                PInitSettingTime = null;
            }
        }
        /// <summary>
        /// 终凝时间
        /// </summary>
        private void AutoFinalSettingTime()
        {
            // Same rule as AutoInitSettingTime, measured against the final reading: begin 08:00
            // and final 13:45 give 345 minutes.
            if (PFinalSettingTimeHour != null && PFinalSettingTimeMinute != null &&
                PBeginTimeHour != null && PBeginTimeMinute != null)
            {
                PFinalSettingTime = GetSettingTime((decimal)PFinalSettingTimeHour.Value, (decimal)PFinalSettingTimeMinute.Value,
                    (decimal)PBeginTimeHour.Value, (decimal)PBeginTimeMinute.Value);
            }
            else
            {
                PFinalSettingTime = null;
            }
        }
        #endregion
    }
}
