/*
 * Keeps a list of height-check rows, one per entry of StageList. Assigning StageList calls
 * SetDetails, which grows DetailList to that length, numbers new rows from 1, writes each stage
 * into Stake and then calls RefreshData. Within a row, setting ActualHeight or DesignHeight
 * recomputes DiffHeight. Setting DiffHeight fires the row's RefreshData event, so an edit to
 * either height ends in a refresh of the owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utlity;

namespace Entry.TestBase.Test14
{
    [Serializable]
    public class Test141001DetailEntry_2 : BaseEntry
    {
        [NonSerialized]
        public Test141001EntryRefreshData RefreshData;

        public Test141001DetailEntry_2()
        {
            // The list has just been created and is empty, so the loop below never runs. Rows
            // receive the callback when SetDetails adds them.
            this.detailList = new List<Test141001DetailList_2>();
            foreach (Test141001DetailList_2 item in detailList)
            {
                item.RefreshData += this.RefreshData;
            }
        }

        /// <summary>
        /// this() runs first and leaves the list empty; RefreshData is stored so that SetDetails
        /// can hand it to the rows it creates.
        /// </summary>
        public Test141001DetailEntry_2(Test141001EntryRefreshData refreshData):this()
        {
            this.RefreshData = refreshData;
        }

        private List<string> stageList;

        public List<string> StageList
        {
            get { return stageList; }
            // A null list is stored, but the rows are left unchanged and no refresh is made.
            set
            {
                stageList = value;
                this.SetDetails(value);
            }
        }

        private List<Test141001DetailList_2> detailList;

        public List<Test141001DetailList_2> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }

        private void SetDetails(List<string> stageList)
        {
            if (stageList == null)
            {
                return;
            }
            for (int i = 0; i < stageList.Count; i++)
            {
                // Rows are added but never removed. Shrinking StageList from 4 stages to 2
                // rewrites the Stake of rows 1 and 2 and leaves rows 3 and 4 with their old
                // stakes.
                if(DetailList.Count<=i)
                {
                    Test141001DetailList_2 test = new Test141001DetailList_2();
                    test.TestSerial = i+1;
                    // The handler is copied when the row is created, so assigning RefreshData
                    // later does not reach rows that already exist. Combining a null RefreshData
                    // adds no handler.
                    test.RefreshData += this.RefreshData;
                    DetailList.Add(test);
                }
                DetailList[i].Stake = stageList[i];
            }
            if (this.RefreshData != null)
            {
                this.RefreshData();
            }
        }
    }

    [Serializable]
    public class Test141001DetailList_2 : BaseEntry
    {
        /// <summary>
        /// The field: target keeps the event's backing delegate out of serialization, so a
        /// deserialized row raises no refresh until a handler is attached again.
        /// </summary>
        [field: NonSerialized]
        public event Test141001EntryRefreshData RefreshData;
        private int? _testserial;

        public int? TestSerial
        {
            get { return _testserial; }
            set
            {
                _testserial = value;
                OnValueChangedCals("TestSerial");
            }
        }

        private string _stake;

        public string Stake
        {
            get { return _stake; }
            set
            {
                _stake = value;
                OnValueChangedCals("Stake");
            }
        }

        private Decimal? _designheight;

        public Decimal? DesignHeight
        {
            get { return _designheight; }
            set
            {
                _designheight = value;
                OnValueChangedCals("DesignHeight");
            }
        }

        private Decimal? _actualheight;

        public Decimal? ActualHeight
        {
            get { return _actualheight; }
            set
            {
                _actualheight = value;
                OnValueChangedCals("ActualHeight");
            }
        }

        private Decimal? _diffheight;

        public Decimal? DiffHeight
        {
            get { return _diffheight; }
            set
            {
                _diffheight = value;
                OnValueChangedCals("DiffHeight");
            }
        }

        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "ActualHeight" || propertyName == "DesignHeight")
            {
                if (ActualHeight != null && DesignHeight != null)
                {
                    // The difference is multiplied by 1000 and rounded to a whole number: actual
                    // 10.2056 and design 10.2 give 0.0056 × 1000 = 5.6, which becomes 6. If either
                    // height is null, DiffHeight is cleared.
                    DiffHeight = DataConvert.RoundNumeric(((Decimal)ActualHeight - (Decimal)DesignHeight) * 1000, 0);
                }
                else
                {
                    DiffHeight = null;
                }
            }

            // DiffHeight is reassigned on every height change, even when its value stays the same,
            // so each height edit raises RefreshData once.
            if (propertyName == "DiffHeight")
            {
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
        }

        /// <summary>
        /// A row counts as empty only when Stake is null or empty and all three heights are null.
        /// TestSerial is not checked, so a numbered row with no data still counts as empty.
        /// </summary>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(Stake)
                && DesignHeight == null
                && ActualHeight == null
                && DiffHeight == null
                )
            {
                return true;
            }

            return false;
        }
    }
}
