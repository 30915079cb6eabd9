/*
 * Keeps a list of width rows in step with a list of stake names and computes each row's width
 * difference. Assigning StageList creates any missing rows, numbers them from 1 and copies each
 * stake name in order, then invokes RefreshData. Each row recomputes DiffWidth from its design and
 * actual widths and raises its own RefreshData event when DiffWidth is written.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 14.10.01	路面宽度试验
    /// </summary>
    [Serializable]
    public class Test141001DetailEntry_1 : BaseEntry
	{
        /// <summary>
        /// Not serialized, so it is null after deserialization until it is reassigned.
        /// </summary>
        [NonSerialized]
        public Test141001EntryRefreshData RefreshData;

        private List<string> stageList;
        public List<string> StageList
        {
            get { return stageList; }
            set 
            { 
                stageList = value;
                // Rows are synced on every assignment, including a null list, which SetDetails
                // ignores.
                SetDetails(value);
            }
        }
        public Test141001DetailEntry_1() 
        {
            detailList = new List<Test141001DetailList_1>();
            foreach (Test141001DetailList_1 item in detailList)
            {
                item.RefreshData += RefreshData;
            }
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the list exists before the callback is
        /// stored; rows created afterwards subscribe to it.
        /// </summary>
        public Test141001DetailEntry_1(Test141001EntryRefreshData refreshData):this()
        {
            this.RefreshData = refreshData;
        }

        private List<Test141001DetailList_1> detailList;
        public List<Test141001DetailList_1> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }

        private void SetDetails(List<string> stageList)
        {            
            if(stageList == null) 
            {
                return;
            }

            // Existing rows are reused and only their Stake is overwritten; rows past the end of a
            // shorter list are kept unchanged.
            for (int i = 0; i < stageList.Count; i++)
            {
                if ( DetailList.Count <= i)
                {
                    Test141001DetailList_1 detail = new Test141001DetailList_1();
                    // 1-based: the row at index 0 gets serial 1.
                    detail.TestSerial = i + 1;
                    // Subscribes the callback held at this moment; reassigning the parent's
                    // RefreshData later does not reach rows already created.
                    detail.RefreshData += RefreshData;
                    DetailList.Add(detail);
                }
                DetailList[i].Stake = stageList[i];
            }
            // RefreshData is invoked only when it has been set.
            if (RefreshData != null)
            {
                RefreshData();
            }
        }


    }

    /// <summary>
    /// 14.10.01	路面宽度试验
    /// </summary>
    [Serializable]
    public class Test141001DetailList_1 : BaseEntry
    { 

        /// <summary>
        /// The event's backing field is not serialized, so subscribers are lost on deserialization.
        /// </summary>
        [field: NonSerialized]
        public event Test141001EntryRefreshData RefreshData;

        private int? _testserial;

        private string _stake;

        private decimal? _designwidth;

        private decimal? _actualwidth;

        private decimal? _diffwidth;


        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("TestSerial"); }
        }

        public string Stake
        {
            get { return _stake; }
            set { _stake = value; OnValueChangedCals("Stake"); }
        }
      
        public decimal? DesignWidth
        {
            get { return _designwidth; }
            set { _designwidth = value; OnValueChangedCals("DesignWidth"); }
        }

        public decimal? ActualWidth
        {
            get { return _actualwidth; }
            set { _actualwidth = value; OnValueChangedCals("ActualWidth"); }
        }

        public decimal? DiffWidth
        {
            get { return _diffwidth; }
            set { _diffwidth = value; OnValueChangedCals("DiffWidth"); }
        }

       

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "DesignWidth" ||
                 propertyName == "ActualWidth")
            {
                if (DesignWidth != null && ActualWidth != null)
                {
                    // DiffWidth = (Actual − Design) × 1000, rounded to whole units; 12.35 and
                    // 12.30 give 50. Writing it re-enters this method with "DiffWidth", which
                    // raises the event.
                    DiffWidth = DataConvert.RoundNumeric(((decimal)ActualWidth - (decimal)DesignWidth)*1000, 0);
                }
                else
                {
                    // Clearing still goes through the setter, so subscribers are notified of the
                    // empty difference too.
                    DiffWidth = null;
                }
            }
            if (propertyName == "DiffWidth")
            {
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }
        public bool CheckIsNull()
        {
            // TestSerial is ignored; the row is empty when the stake and all three widths are
            // blank.
            if (string.IsNullOrEmpty(Stake) &&  DesignWidth == null && ActualWidth == null && DiffWidth == null)
            {
                return true;
            }
            return false;
        }

    }

}
