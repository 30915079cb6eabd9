/*
 * Combines per-group initial and final times from up to three groups into averaged results, and
 * separately computes a rate from mass readings in a detail entry. InitCurrent wires each detail
 * object to AutoAvgInitSettingTime and AutoAvgFinalSettingTime. Those methods read every group's
 * time from DataSource, choose a result through AutoTime and IsOverDiff, and store it through a
 * P-prefixed setter that rounds it and raises a change under the name OnValueChangedCals matches
 * to build the display text. Out-of-tolerance messages wait in TempMsg1 and TempMsg2 until
 * OverProofInfo joins them. Test050901DetailEntry3 recomputes BleeRate whenever one of its five
 * inputs is set through a P-prefixed property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test050701Entry : TestGroupBase<Test050701DetailEntry, Test050701DetailEntry2>
    {
        public const int GROUP_COUNT = 3;
        public const double PNTRRESITANCE_3P5 = 3.5;
        public const double PNTRRESITANCE_28 = 28;

        public Test050701Entry()
        {
            // The first choice is an empty string, so the list offers a blank option ahead of the
            // three values.
            AreaItems = new List<string>()
            {
                string.Empty,
                "20",
                "50",
                "100",
            };

            // Both group limits are set before InitDataSource runs, so they are already in place
            // when it builds the groups.
            IsLimitedGroup = true;
            MaxGroup = 3;

            this.InitDataSource();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the data source is built before the two
        /// callbacks are assigned.
        /// </summary>
        public Test050701Entry(Action refreshData, Action refreshMsg)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }

        List<string> areaItems;
        public List<string> AreaItems
        {
            get { return areaItems; }
            private set { areaItems = value; }
        }


        /// <summary>
        /// Delegates are not serialized, so after deserialization this is null until it is assigned
        /// again.
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;
        private string TempMsg1 { get; set; }
        private string TempMsg2 { get; set; }


        /// <summary>
        /// Joins the two messages, adding a line break only when the first is non-empty. With
        /// TempMsg1 empty and TempMsg2 set, the result is just TempMsg2. With TempMsg1 set and
        /// TempMsg2 empty, it ends with a line break.
        /// </summary>
        public string OverProofInfo
        {
            get
            {
                StringBuilder sb = new StringBuilder(TempMsg1);
                if (sb.Length > 0)
                {
                    sb.AppendLine();
                }
                sb.Append(TempMsg2);
                return sb.ToString();
            }
        }


        private string _testserialid;
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private decimal? _avginitsettingtime;
        public decimal? AvgInitSettingTime
        {
            get { return _avginitsettingtime; }
            set { _avginitsettingtime = value; }
        }

        private string _avginitsettingtimestr;
        public string AvgInitSettingTimeStr
        {
            get { return _avginitsettingtimestr; }
            set { _avginitsettingtimestr = value; }
        }

        private decimal? _avgfinalsettingtime;
        public decimal? AvgFinalSettingTime
        {
            get { return _avgfinalsettingtime; }
            set { _avgfinalsettingtime = value; }
        }

        private string _avgfinalsettingtimestr;
        public string AvgFinalSettingTimeStr
        {
            get { return _avgfinalsettingtimestr; }
            set { _avgfinalsettingtimestr = value; }
        }

        /// <summary>
        /// Shares its backing field with AvgInitSettingTime. Only this setter rounds with Near5 and
        /// raises the change, so writes through the plain property skip both.
        /// </summary>
        public decimal? PAvgInitSettingTime
        {
            get { return _avginitsettingtime; }
            set
            {
                _avginitsettingtime = !value.HasValue ? value : DataConvert.Near5(value.Value);
                this.OnPropertyChanged("PAvgInitSettingTime");
            }
        }

        public string PAvgInitSettingTimeStr
        {
            get { return _avginitsettingtimestr; }
            set { _avginitsettingtimestr = value; }
        }

        public decimal? PAvgFinalSettingTime
        {
            get { return _avgfinalsettingtime; }
            set
            {
                _avgfinalsettingtime = !value.HasValue ? value : DataConvert.Near5(value.Value);
                this.OnPropertyChanged("PAvgFinalSettingTime");
            }
        }

        public string PAvgFinalSettingTimeStr
        {
            get { return _avgfinalsettingtimestr; }
            set { _avgfinalsettingtimestr = value; }
        }

        /// <summary>
        /// Rebuilds the display text of whichever average changed, then calls RefreshData for any
        /// property name, including names this class does not handle.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PAvgInitSettingTime")
                {
                    if (this.PAvgInitSettingTime.HasValue)
                    {
                        // The cast to int drops the fraction, so 152.5 would be formatted as 152.
                        this.PAvgInitSettingTimeStr = DataConvert.GetFormattingTime((int)this.PAvgInitSettingTime.Value);
                    }
                    else
                    {
                        this.PAvgInitSettingTimeStr = string.Empty;
                    }
                }

                if (propertyName == "PAvgFinalSettingTime")
                {
                    if (this.PAvgFinalSettingTime.HasValue)
                    {
                        this.PAvgFinalSettingTimeStr = DataConvert.GetFormattingTime((int)this.PAvgFinalSettingTime.Value);
                    }
                    else
                    {
                        this.PAvgFinalSettingTimeStr = string.Empty;
                    }
                }

                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Clears the stale message first, so an earlier out-of-tolerance result stops showing once
        /// the groups agree. SaveCurrent runs before DataSource is read, so the read sees whatever
        /// it stored.
        /// </summary>
        private void AutoAvgInitSettingTime()
        {
            TempMsg1 = string.Empty;
            this.SaveCurrent();
            List<decimal?> list = DataSource.Select(item => item.Value.InitSettingTime).ToList();
            decimal? value = this.AutoTime(list, Test050701Entry.Msg1);
            PAvgInitSettingTime = value;
        }

        private void AutoAvgFinalSettingTime()
        {
            TempMsg2 = string.Empty;
            this.SaveCurrent();
            List<decimal?> list = DataSource.Select(item => item.Value.FinalSettingTime).ToList();
            decimal? value = this.AutoTime(list, Test050701Entry.Msg2);
            PAvgFinalSettingTime = value;
        }


        private const string Msg1 = "三组初凝试验结果超差，请重新试验！";
        private const string Msg2 = "三组终凝试验结果超差，请重新试验！";
        /// <summary>
        /// Ignores null group times and picks a rule by how many remain. One value is returned as
        /// is, two are averaged, and three go to the tolerance check. Zero, or more than three,
        /// gives null.
        /// </summary>
        private decimal? AutoTime(List<decimal?> list, string msg)
        {
            List<decimal> temp = list.Where(item => item.HasValue).Select(item => item.Value).ToList();
            switch (temp.Count)
            {
                case 1:
                    return temp.First();
                case 2:
                    return TestCalculate.AutoAvg(temp);
                case 3:
                    return this.IsOverDiff(temp, msg);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sorts the list in place so that the middle item is the median. It then counts the items
        /// that are more than 10% of the median away from it. The median itself never counts, so
        /// the count is 0, 1 or 2. Example: 100, 110, 130 give a median of 110 and a limit of 11.
        /// Only 130 is 20 away, so the count is 1 and 110 is returned.
        /// </summary>
        private decimal? IsOverDiff(List<decimal> list, string msg)
        {
            list.Sort();
            decimal middle = list[1];
            int count = list.Where(item => Math.Abs(item - middle) > (middle * 0.1m)).Count();

            switch (count)
            {
                case 0:
                    return TestCalculate.AutoAvg(list);
                case 1:
                    return middle;
                case 2:
                    // The message text chooses which slot is set, so only Msg1 and Msg2 are
                    // stored. Any other text is ignored, but null is still returned.
                    switch (msg)
                    {
                        case Test050701Entry.Msg1:
                            TempMsg1 = msg;
                            break;
                        case Msg2:
                            TempMsg2 = msg;
                            break;
                    }
                    return null;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets both slots to the same text, for example an empty string to clear OverProofInfo.
        /// </summary>
        public void SetMsg(string value)
        {
            TempMsg1 = value;
            TempMsg2 = value;
        }

        /// <summary>
        /// Returns true as soon as one detail of the current group is not blank. An empty detail
        /// list gives false.
        /// </summary>
        public bool IsEnablePaging()
        {
            foreach (Test050701DetailEntry item in Current.DetailEntry)
            {
                if (!item.CheckNull())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each new current item is wired to this entry's averaging methods and shares its
        /// RefreshData. Without this, editing a group's times would not update the averages.
        /// </summary>
        public override void InitCurrent()
        {
            this.current = new Test050701DetailEntry2();
            this.current.AutoAvgInitSettingTime += this.AutoAvgInitSettingTime;
            this.current.AutoAvgFinalSettingTime += this.AutoAvgFinalSettingTime;
            this.current.RefreshData = this.RefreshData;
        }

        /// <summary>
        /// Stamps the group's serial number onto each item as it is initialised.
        /// </summary>
        public override void InitItem(Test050701DetailEntry2 t, int gSerial)
        {
            t.GroupSerial = gSerial;
        }
    }


    [Serializable]
    public class Test050901DetailEntry3 : BaseEntry
    {
        private int? _testserial;
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        private decimal? _mmixture;
        public decimal? mMixture
        {
            get { return _mmixture; }
            set { _mmixture = value; }
        }

        private decimal? _mwater;
        public decimal? mWater
        {
            get { return _mwater; }
            set { _mwater = value; }
        }

        private decimal? _mtube;
        /// <summary>
        /// 试样筒质量
        /// </summary>
        public decimal? mTube
        {
            get { return _mtube; }
            set { _mtube = value; }
        }

        private decimal? _mtubesmpl;
        /// <summary>
        /// 试样筒 + 试样质量
        /// </summary>
        public decimal? mTubeSmpl
        {
            get { return _mtubesmpl; }
            set { _mtubesmpl = value; }
        }

        private decimal? _totalwaterabso;
        /// <summary>
        /// 析水总量
        /// </summary>
        public decimal? TotalWaterAbso
        {
            get { return _totalwaterabso; }
            set { _totalwaterabso = value; }
        }

        private decimal? _bleerate;
        public decimal? BleeRate
        {
            get { return _bleerate; }
            set { _bleerate = value; }
        }


        public decimal? PmMixture
        {
            get { return _mmixture; }
            set
            {
                _mmixture = value;
                this.OnPropertyChanged("PmMixture");
            }
        }

        public decimal? PmWater
        {
            get { return _mwater; }
            set
            {
                _mwater = value;
                this.OnPropertyChanged("PmWater");
            }
        }

        public decimal? PmTube
        {
            get { return _mtube; }
            set
            {
                _mtube = value;
                this.OnPropertyChanged("PmTube");
            }
        }

        public decimal? PmTubeSmpl
        {
            get { return _mtubesmpl; }
            set
            {
                _mtubesmpl = value;
                this.OnPropertyChanged("PmTubeSmpl");
            }
        }

        public decimal? PTotalWaterAbso
        {
            get { return _totalwaterabso; }
            set
            {
                _totalwaterabso = value;
                this.OnPropertyChanged("PTotalWaterAbso");
            }
        }

        public decimal? PBleeRate
        {
            get { return _bleerate; }
            set { _bleerate = value; }
        }


        /// <summary>
        /// The event uses explicit add and remove so that its backing field can carry
        /// NonSerialized. Subscribers are lost on serialization.
        /// </summary>
        [NonSerialized]
        private Action _bleeratechanged;
        public event Action BleeRateChanged
        {
            add { _bleeratechanged += value; }
            remove { _bleeratechanged -= value; }
        }

        /// <summary>
        /// Recomputes the rate only when one of the five P-prefixed inputs changes. PBleeRate
        /// raises no change, so setting it cannot trigger this again.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                if (propertyName == "PmMixture"
                    || propertyName == "PmWater"
                    || propertyName == "PmTube"
                    || propertyName == "PmTubeSmpl"
                    || propertyName == "PTotalWaterAbso")
                {
                    this.AutoBleeRate();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        private void AutoBleeRate()
        {
            // Requires all five inputs, a non-zero mixture mass, a non-zero water mass, and a
            // sample-plus-tube mass that differs from the tube mass. These make the formula's
            // divisor non-zero. Otherwise the rate is cleared and BleeRateChanged still fires.
            if (!(this.PmMixture.HasValue && this.PmWater.HasValue && this.PmTube.HasValue && this.PmTubeSmpl.HasValue && this.PTotalWaterAbso.HasValue
                    && this.PmMixture.Value != 0 && this.PmWater.Value != 0 && this.PmTubeSmpl.Value != this.PmTube.Value))
            {
                this.PBleeRate = null;

                if (this._bleeratechanged != null)
                {
                    this._bleeratechanged();
                }

                return;
            }
            // The result is rounded to zero decimal places before it is stored.
            this.PBleeRate = DataConvert.RoundNumeric(GetBleeRate(this.PmMixture.Value,
                                this.PmWater.Value,
                                this.PmTube.Value,
                                this.PmTubeSmpl.Value,
                                this.PTotalWaterAbso.Value), 0);

            if (this._bleeratechanged != null)
            {
                this._bleeratechanged();
            }
        }

        /// <summary>
        /// Rate = total × 100 / ((water / mixture) × (tube with sample − tube)). Example: mixture
        /// 2000, water 400, tube 1000, tube with sample 3000 and total 20 give 0.2 × 2000 = 400,
        /// and 2000 / 400 = 5.
        /// </summary>
        private MyFunc6 GetBleeRate = (decimal mMixture, decimal mWater, decimal mTube, decimal mTubeSmpl, decimal totalWaterAbso) =>
        {
            return totalWaterAbso * 100 / ((mWater / mMixture) * (mTubeSmpl - mTube));
        };
    }
}
