/*
 * Two near-identical row models each hold five polish readings and an average, and recompute the
 * average whenever a reading is edited through the notifying PPolish1 to PPolish5 setters. Those
 * setters raise a change notification under their own name, and OnValueChangedCals, keyed by
 * property name, runs GetPSVr for those names. For PAvgPolish it fires the auto-average event, and
 * for every name it then invokes RefreshData when set. GetPSVr keeps the average empty unless all
 * five readings exist and lie within 3 of each other; otherwise it posts a warning through SetMsg
 * and RefreshMsg. Callbacks and event fields are NonSerialized, so a deserialized row carries only
 * its data and must be rewired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Utlity;

namespace Entry.TestBase.Test02
{
    [Serializable]
    public class Test020501DetailEntry : BaseEntry
    {
        /// <summary>
        /// Warning sent through SetMsg when the five readings spread by more than 3; it asks for
        /// the test to be repeated.
        /// </summary>
        private const string MSG1 = "磨光值5次读数中最大值与最小值之差＞3，请重新试验！";
        /// <summary>
        /// Callback run at the end of every OnValueChangedCals pass that does not throw; being
        /// NonSerialized, it is null after deserialization until reassigned.
        /// </summary>
        [NonSerialized]
        public Test020501EntryRefreshData RefreshData;

        /// <summary>
        /// 用于刷新window界面上数据
        /// </summary>
        [NonSerialized]
        public Test020501EntryShowAvgMessage RefreshMsg;
        /// <summary>
        /// Backing delegate for AutoPSVbra, invoked by OnValueChangedCals when the property name is
        /// PAvgPolish.
        /// </summary>
        [NonSerialized]
        private Test020501EntryAutoAvg autoPSVbra;
        public event Test020501EntryAutoAvg AutoPSVbra
        {
            // Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
            // cannot lose a handler while the delegate is being combined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { autoPSVbra += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { autoPSVbra -= value; }
        }
        /// <summary>
        /// Backing delegate for SetMsg; GetPSVr calls it with an empty string to clear the warning
        /// and with MSG1 to show it.
        /// </summary>
        [NonSerialized]
        private Test020501EntrySetStr setMsg;
        public event Test020501EntrySetStr SetMsg
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { setMsg += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { setMsg -= value; }
        }
        private int _testdata1id;
        /// <summary>
        /// 自增字段
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }

        private int? _testserial;
        /// <summary>
        /// 测试序号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private int? _speccode;
        /// <summary>
        /// 规格代号
        /// </summary>
        public int? SpecCode
        {
            get { return _speccode; }
            set { _speccode = value; }
        }

        /// <summary>
        /// Polish1 to Polish5 and AvgPolish write the same fields as the PPolish and PAvgPolish
        /// properties but raise no notification, so assigning them, for example when filling the
        /// row from stored data, triggers no recalculation.
        /// </summary>
        private decimal? _polish1;
        /// <summary>
        /// 磨光值1
        /// </summary>
        public decimal? Polish1
        {
            get { return _polish1; }
            set { _polish1 = value; }
        }

        private decimal? _polish2;
        /// <summary>
        /// 磨光值2
        /// </summary>
        public decimal? Polish2
        {
            get { return _polish2; }
            set { _polish2 = value; }
        }

        private decimal? _polish3;
        /// <summary>
        /// 磨光值3
        /// </summary>
        public decimal? Polish3
        {
            get { return _polish3; }
            set { _polish3 = value; }
        }

        private decimal? _polish4;
        /// <summary>
        /// 磨光值4
        /// </summary>
        public decimal? Polish4
        {
            get { return _polish4; }
            set { _polish4 = value; }
        }

        private decimal? _polish5;
        /// <summary>
        /// 磨光值5
        /// </summary>
        public decimal? Polish5
        {
            get { return _polish5; }
            set { _polish5 = value; }
        }

        private decimal? _avgpolish;
        /// <summary>
        /// 平均磨光值
        /// </summary>
        public decimal? AvgPolish
        {
            get { return _avgpolish; }
            set { _avgpolish = value; }
        }




        /// <summary>
        /// 磨光值1
        /// </summary>
        public decimal? PPolish1
        {
            get { return _polish1; }
            set
            {
                // The field is written before the notification so that any handler of it reads the
                // new value.
                _polish1 = value;
                this.OnPropertyChanged("PPolish1");
            }
        }
        public decimal? PPolish2
        {
            get { return _polish2; }
            set
            {
                _polish2 = value;
                this.OnPropertyChanged("PPolish2");
            }
        }

        public decimal? PPolish3
        {
            get { return _polish3; }
            set
            {
                _polish3 = value;
                this.OnPropertyChanged("PPolish3");
            }
        }

        public decimal? PPolish4
        {
            get { return _polish4; }
            set
            {
                _polish4 = value;
                this.OnPropertyChanged("PPolish4");
            }
        }

        public decimal? PPolish5
        {
            get { return _polish5; }
            set
            {
                _polish5 = value;
                this.OnPropertyChanged("PPolish5");
            }
        }



        /// <summary>
        /// The notification is raised on every assignment, including null, so PAvgPolish handlers
        /// fire when the average is cleared as well as when it is computed.
        /// </summary>
        public decimal? PAvgPolish
        {
            get { return _avgpolish; }
            set
            {
                _avgpolish = value;
                this.OnPropertyChanged("PAvgPolish");
            }
        }

        public Test020501DetailEntry()
        {

        }

        /// <summary>
        /// A reading name triggers GetPSVr, and PAvgPolish triggers the auto-average event.
        /// RefreshData is invoked for every name, including names not listed here. GetPSVr assigns
        /// PAvgPolish, which raises a further notification of its own.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if ((propertyName == "PPolish1" || propertyName == "PPolish2" || propertyName == "PPolish3" || propertyName == "PPolish4" || propertyName == "PPolish5"))
                {
                    GetPSVr();
                }
                if (propertyName == "PAvgPolish")
                {
                    if (this.autoPSVbra != null)
                    {
                        this.autoPSVbra();
                    }
                }
                if (this.RefreshData != null)
                {
                    this.RefreshData();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged with its message and stack trace and then rethrown, so the
                // caller still sees it.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Any earlier warning is cleared first, so a stale spread message disappears once the
        /// readings are corrected or while some are still empty. Example: readings 50, 51, 52, 53
        /// and 54 spread by 4, so the warning is sent and the average is cleared. Readings 50, 51,
        /// 52, 52 and 53 spread by exactly 3, which is allowed, so the average comes from
        /// TestCalculate.AutoAvg.
        /// </summary>
        public void GetPSVr()
        {
            if (this.setMsg != null)
            {
                this.setMsg(string.Empty);
            }
            // A single missing reading leaves the average null rather than averaging fewer values.
            if (this.PPolish1 != null && this.PPolish2 != null && this.PPolish3 != null && this.PPolish4 != null && this.PPolish5 != null)
            {
                List<decimal> lstPP = new List<decimal>() { this.PPolish1.Value, this.PPolish2.Value, this.PPolish3.Value, this.PPolish4.Value, this.PPolish5.Value };
                if (lstPP.Max() - lstPP.Min() > 3)
                {
                    if (this.setMsg != null)
                    {
                        this.setMsg(MSG1);
                        // RefreshMsg is reached only when a SetMsg handler exists; with no SetMsg
                        // subscriber, the only visible effect is the cleared average.
                        if (this.RefreshMsg != null)
                        {
                            this.RefreshMsg();
                        }
                    }
                    this.PAvgPolish = null;
                }
                else
                {
                    var a = TestCalculate.AutoAvg(lstPP);
                    // RoundNumeric with 1 keeps one decimal place of the AutoAvg result before it
                    // is stored and notified.
                    this.PAvgPolish = DataConvert.RoundNumeric(a.Value, 1);
                }
            }
            else
            {
                this.PAvgPolish = null;
            }
        }
    }

    /// <summary>
    /// Same model as Test020501DetailEntry, keyed by TestData2ID and exposing its auto-average
    /// event as AutoPSVra; the logic is duplicated, so a change to the spread rule or the rounding
    /// must be made in both classes.
    /// </summary>
    [Serializable]
    public class Test020501DetailEntry2 : BaseEntry
    {
        private const string MSG1 = "磨光值5次读数中最大值与最小值之差＞3，请重新试验！";
        [NonSerialized]
        public Test020501EntryRefreshData RefreshData;

        /// <summary>
        /// 用于刷新window界面上数据
        /// </summary>
        [NonSerialized]
        public Test020501EntryShowAvgMessage RefreshMsg;
        [NonSerialized]
        private Test020501EntryAutoAvg autoPSVra;
        public event Test020501EntryAutoAvg AutoPSVra
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { autoPSVra += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { autoPSVra -= value; }
        }
        [NonSerialized]
        private Test020501EntrySetStr setMsg;
        public event Test020501EntrySetStr SetMsg
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { setMsg += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { setMsg -= value; }
        }
        private int _testdata2id;
        /// <summary>
        /// 自增字段
        /// </summary>
        public int TestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; }
        }

        private int? _testserial;
        /// <summary>
        /// 测试序号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private int? _speccode;
        /// <summary>
        /// 规格代号
        /// </summary>
        public int? SpecCode
        {
            get { return _speccode; }
            set { _speccode = value; }
        }

        private decimal? _polish1;
        /// <summary>
        /// 磨光值1
        /// </summary>
        public decimal? Polish1
        {
            get { return _polish1; }
            set { _polish1 = value; }
        }

        private decimal? _polish2;
        /// <summary>
        /// 磨光值2
        /// </summary>
        public decimal? Polish2
        {
            get { return _polish2; }
            set { _polish2 = value; }
        }

        private decimal? _polish3;
        /// <summary>
        /// 磨光值3
        /// </summary>
        public decimal? Polish3
        {
            get { return _polish3; }
            set { _polish3 = value; }
        }

        private decimal? _polish4;
        /// <summary>
        /// 磨光值4
        /// </summary>
        public decimal? Polish4
        {
            get { return _polish4; }
            set { _polish4 = value; }
        }

        private decimal? _polish5;
        /// <summary>
        /// 磨光值5
        /// </summary>
        public decimal? Polish5
        {
            get { return _polish5; }
            set { _polish5 = value; }
        }

        private decimal? _avgpolish;
        /// <summary>
        /// 平均磨光值
        /// </summary>
        public decimal? AvgPolish
        {
            get { return _avgpolish; }
            set { _avgpolish = value; }
        }




        /// <summary>
        /// 磨光值1
        /// </summary>
        public decimal? PPolish1
        {
            get { return _polish1; }
            set
            {
                _polish1 = value;
                this.OnPropertyChanged("PPolish1");
            }
        }
        public decimal? PPolish2
        {
            get { return _polish2; }
            set
            {
                _polish2 = value;
                this.OnPropertyChanged("PPolish2");
            }
        }

        public decimal? PPolish3
        {
            get { return _polish3; }
            set
            {
                _polish3 = value;
                this.OnPropertyChanged("PPolish3");
            }
        }

        public decimal? PPolish4
        {
            get { return _polish4; }
            set
            {
                _polish4 = value;
                this.OnPropertyChanged("PPolish4");
            }
        }

        public decimal? PPolish5
        {
            get { return _polish5; }
            set
            {
                _polish5 = value;
                this.OnPropertyChanged("PPolish5");
            }
        }



        public decimal? PAvgPolish
        {
            get { return _avgpolish; }
            set
            {
                _avgpolish = value;
                this.OnPropertyChanged("PAvgPolish");
            }
        }

        public Test020501DetailEntry2()
        {

        }

        /// <summary>
        /// Same steps as Test020501DetailEntry.GetPSVr: clear the warning, require all five
        /// readings, reject a spread above 3, and otherwise store the AutoAvg result rounded to one
        /// decimal place.
        /// </summary>
        public void GetPSVr()
        {
            if (this.setMsg != null)
            {
                this.setMsg(string.Empty);
            }
            if (this.PPolish1 != null && this.PPolish2 != null && this.PPolish3 != null && this.PPolish4 != null && this.PPolish5 != null)
            {
                List<decimal> lstPP = new List<decimal>() { this.PPolish1.Value, this.PPolish2.Value, this.PPolish3.Value, this.PPolish4.Value, this.PPolish5.Value };
                if (lstPP.Max() - lstPP.Min() > 3)
                {
                    if (this.setMsg != null)
                    {
                        this.setMsg(MSG1);
                        if (this.RefreshMsg != null)
                        {
                            this.RefreshMsg();
                        }
                    }
                    this.PAvgPolish = null;
                }
                else
                {
                    var a = TestCalculate.AutoAvg(lstPP);
                    this.PAvgPolish = DataConvert.RoundNumeric(a.Value, 1);
                }
            }
            else
            {
                this.PAvgPolish = null;
            }
        }

        /// <summary>
        /// Same dispatch as in the first class, except that AutoPSVra is raised when PAvgPolish
        /// changes.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                if ((propertyName == "PPolish1" || propertyName == "PPolish2" || propertyName == "PPolish3" || propertyName == "PPolish4" || propertyName == "PPolish5"))
                {
                    GetPSVr();
                }
                if (propertyName == "PAvgPolish")
                {
                    if (this.autoPSVra != null)
                    {
                        this.autoPSVra();
                    }
                }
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
    }
}
