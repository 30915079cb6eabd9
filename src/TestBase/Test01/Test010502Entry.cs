/*
 * Keeps a header with soil sample mass, particle makeup and relative density plus a list of detail
 * rows, and pushes header edits down to every row. The P-prefixed setters write the same fields as
 * mSmpl, mLt5Soil and SGlt5Soil but then call OnValueChangedCals, which copies the new value into
 * each row's matching P-property and fires RefreshData; the plain setters only store. Rows added
 * through AddNewRow are numbered, seeded from the header and subscribed to SetMsg, while
 * InitDetailDelegate subscribes rows that already exist.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test010502Entry : BaseEntry
    {
        /// <summary>
        /// 20221023 增加子表数量
        /// </summary>
        private const int Detail_count = 9999;

        /// <summary>
        /// Because it is NonSerialized, RefreshData is null after a round trip through
        /// serialization, and the null checks then simply skip the refresh.
        /// </summary>
        [NonSerialized]
        public Test010502EntryRefreshData RefreshData;

        private string _testserialid;

        public string TestSerialID 
        {
            get { return this._testserialid; }
            set { this._testserialid = value; }
        }


        private decimal? _msmpl;

        /// <summary>
        /// 土样质量
        /// </summary>
        public decimal? mSmpl 
        {
            get { return this._msmpl; }
            set { this._msmpl = value; }
        }

        private decimal? _mlt5soil;

        /// <summary>
        /// 土样颗粒组成
        /// </summary>
        public decimal? mLt5Soil 
        {
            get { return this._mlt5soil; }
            set { this._mlt5soil = value; }
        }


        private decimal? _sglt5soil;

        /// <summary>
        /// 土样颗粒相对密度
        /// </summary>
        public decimal? SGlt5Soil 
        {
            get { return this._sglt5soil; }
            set { this._sglt5soil = value; }
        }

        /// <summary>
        /// Shares _msmpl with mSmpl; set this one when the change has to reach the detail rows and
        /// the view.
        /// </summary>
        public decimal? PmSmpl
        {
            get { return this._msmpl; }
            set
            {
                this._msmpl = value;
                OnValueChangedCals("PmSmpl");
            }
        }

        public decimal? PmLt5Soil
        {
            get { return this._mlt5soil; }
            set
            {
                this._mlt5soil = value;
                OnValueChangedCals("PmLt5Soil");
            }
        }

        public decimal? PSGlt5Soil
        {
            get { return this._sglt5soil; }
            set
            {
                this._sglt5soil = value;
                OnValueChangedCals("PSGlt5Soil");
            }
        }

        private List<Test010502DetailEntry> detailEntry;

        /// <summary>
        /// 表体
        /// </summary>
        public List<Test010502DetailEntry> DetailEntry 
        {
            get { return this.detailEntry; }
            set { this.detailEntry = value; }
        }

        public Test010502Entry() 
        {
            detailEntry = new List<Test010502DetailEntry>();
        }

        public Test010502Entry(Test010502EntryRefreshData refreshData):this() 
        {
            RefreshData = refreshData;
        }


        /// <summary>
        /// Any property name, even one that matches none of the branches below, still ends in
        /// RefreshData when that delegate is set.
        /// </summary>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            if (propertyName == "PmSmpl")
            {
                foreach (var item in DetailEntry)
                {
                    item.PmSmpl = PmSmpl;
                }
            }
            if (propertyName == "PmLt5Soil")
            {
                foreach (var item in DetailEntry)
                {
                    item.PmLt5Soil = PmLt5Soil;
                }
            }
            if (propertyName == "PSGlt5Soil")
            {
                foreach (var item in DetailEntry)
                {
                    item.PSGlt5Soil = PSGlt5Soil;
                }
            }
            if (RefreshData != null)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// 初始化子表委托--新增时使用
        /// </summary>
        public void InitDetailDelegate() 
        {
            // Each call adds another subscription. Rows created by AddNewRow are already
            // subscribed, so calling this after AddNewRow makes SetMsg run twice for each message
            // from those rows.
            foreach (var item in DetailEntry)
            {
                item.SetMsg += new Test010502EntrySetStr(SetMsg);
            }
        }

        /// <summary>
        /// 设置信息框方法--委托时使用
        /// </summary>
        /// <param name="value"></param>
        public void SetMsg(string value)
        {
            // A row whose two trials still differ keeps the warning shown, whichever row was
            // edited last.
            if (string.IsNullOrEmpty(value) && DetailEntry.Exists(o => o.PSG1.HasValue && o.PSG2.HasValue
                && Test010502DetailEntry.IsOverDiff(o.PSG1.Value, o.PSG2.Value)))
            {
                return;
            }
            // A non-empty message is always stored, so the latest warning text from any row wins.
            OverProofInfo = value;
        }


        /// <summary>
        /// 20221023 增加新行
        /// </summary>
        public void AddNewRow() 
        {
            if (DetailEntry.Count >= Detail_count) 
            {
                return;
            }
            // PTestSerial is one past the current count, so with three rows the new row gets 4;
            // the Detail_count check above stops adding at 9999 rows.
            Test010502DetailEntry newentry = new Test010502DetailEntry()
            {
                PTestSerial = DetailEntry.Count + 1,
            };
            // The new row starts with the header's current values, so it matches the rows that
            // OnValueChangedCals has already filled.
            newentry.mSmpl = this.PmSmpl;
            newentry.mLt5Soil = this.PmLt5Soil;
            newentry.SGlt5Soil = this.PSGlt5Soil;
            newentry.SetMsg += new Test010502EntrySetStr(SetMsg);
            DetailEntry.Add(newentry);
            if (RefreshData != null) 
            {
                RefreshData();
            }
        }

    }
}
