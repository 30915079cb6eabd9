/*
 * A detail group that holds up to twelve numbered rows plus an initial and a final setting time,
 * each stored as a number and as formatted text. The P-prefixed wrappers are marked IgnoreProperty
 * and raise notifications. The number is passed through DataConvert.Near5 when it is set. When
 * OnValueChangedCals then receives the wrapper's name, it rebuilds the text, raises the matching
 * averaging event and calls RefreshData. CopyTo copies the header values and every row into
 * another group of the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Reflection;
using Utlity;
namespace Entry.TestBase.Test05
{
    /// <summary>
    /// 维勃稠度检测
    /// </summary>
     [Serializable]
    public class Test050701DetailEntry2 : DataSourceItem<Test050701DetailEntry>
    {
        /// <summary>
        /// Both events are kept out of serialization. They tell the owner to recompute an average
        /// once this group's time has changed.
        /// </summary>
        [field: NonSerialized]
        public event Action AutoAvgInitSettingTime;
        [field: NonSerialized]
        public event Action AutoAvgFinalSettingTime;
        /// <summary>
        /// This is the row limit. AddNewRow stops adding rows at this count.
        /// </summary>
        public const int DEATIL_MAX_COUNT = 12;

        public Test050701DetailEntry2()
        {
            DetailEntry = new List<Test050701DetailEntry>();
            // A new group always starts with one row, numbered 1.
            this.AddNewRow();
        }
        /// <summary>
        /// These plain auto-properties hold the stored values. Assigning them directly skips the
        /// rounding, the notification and the refresh that the P-wrappers perform.
        /// </summary>
        public decimal? InitSettingTime { get; set; }
        public string InitSettingTimeStr { get; set; }
        public decimal? FinalSettingTime { get; set; }
        public string FinalSettingTimeStr { get; set; }

        #region 虚拟属性
        [IgnoreProperty]
        public decimal? PInitSettingTime
        {
            get { return InitSettingTime; }
            set
            {
                InitSettingTime = value != null ? DataConvert.Near5((decimal)value) : value; 
                this.OnPropertyChanged("PInitSettingTime"); }
        }

        [IgnoreProperty]
        public string PInitSettingTimeStr
        {
            get { return InitSettingTimeStr; }
            set { InitSettingTimeStr = value; this.OnPropertyChanged("PInitSettingTimeStr"); }
        }

        [IgnoreProperty]
        public decimal? PFinalSettingTime
        {
            get { return FinalSettingTime; }
            set
            {
                FinalSettingTime = value != null ? DataConvert.Near5((decimal)value) : value;
                this.OnPropertyChanged("PFinalSettingTime"); }
        }

        [IgnoreProperty]
        public string PFinalSettingTimeStr
        {
            get { return FinalSettingTimeStr; }
            set { FinalSettingTimeStr = value; this.OnPropertyChanged("PFinalSettingTimeStr"); }
        }
        #endregion
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);
                if (propertyName == "PInitSettingTime")
                {
                    if (this.PInitSettingTime != null)
                    {
                        // The cast to int drops any fractional minutes before formatting, and a
                        // null time gives an empty string.
                        PInitSettingTimeStr = DataConvert.GetFormattingTime((int)PInitSettingTime);
                    }
                    else
                    {
                        PInitSettingTimeStr = string.Empty;
                    }
                    if (this.AutoAvgInitSettingTime != null)
                        this.AutoAvgInitSettingTime();
                }
                if (propertyName == "PFinalSettingTime")
                {
                    if (this.PFinalSettingTime != null)
                    {
                        PFinalSettingTimeStr = DataConvert.GetFormattingTime((int)PFinalSettingTime);
                    }
                    else
                    {
                        PFinalSettingTimeStr = string.Empty;
                    }
                    if (this.AutoAvgFinalSettingTime != null)
                        this.AutoAvgFinalSettingTime();
                }

                // RefreshData runs for every property name that reaches this method, not only for
                // the two time wrappers.
                if (this.RefreshData != null)
                    this.RefreshData();
            }
            catch(Exception ex)
            { 
                // The error is logged with its stack trace and then rethrown, so the caller still
                // sees the failure.
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        public override void CopyTo(DataSourceItem<Test050701DetailEntry> target)
        {
            if (target is Test050701DetailEntry2)
            {
                Test050701DetailEntry2 temp = target as Test050701DetailEntry2;
                // Properties are copied only where both name and type match. The target's rows are
                // then rebuilt from scratch.
                EntityModelUtil.EntityToModelGroup<Test050701DetailEntry2, Test050701DetailEntry2>(this, temp, new Func<PropertyInfo, PropertyInfo, bool>((p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; }));
                temp.DetailEntry.Clear();
                for (int i = 0; i < this.DetailEntry.Count; i++)
                {
                    // Because the target list was just cleared, each pass adds a fresh numbered
                    // row before that row's values are copied over it.
                    if (temp.DetailEntry.Count <= i)
                        temp.AddNewRow();
                    EntityModelUtil.EntityToModelGroup<Test050701DetailEntry , Test050701DetailEntry>(this.DetailEntry[i], temp.DetailEntry[i], new Func<PropertyInfo, PropertyInfo, bool>((p1, p2) => { return p1.Name == p2.Name && p1.PropertyType == p2.PropertyType; }));
                }
            }
            else
            {
                // Targets of any other type fall back to the base class copy.
                base.CopyTo(target);
            }
        }

        public override void AddNewRow()
        {
            if (DetailEntry.Count >= DEATIL_MAX_COUNT)
                return;
            // A row takes the group's RefreshData as it is at the moment the row is created. Rows
            // made before the callback is assigned keep a null callback.
            Test050701DetailEntry entry = new Test050701DetailEntry
            {
                TestSerial = (this.DetailEntry.Count + 1),
                RefreshData = this.RefreshData
            };
            DetailEntry.Add(entry);
        }
    }
}
