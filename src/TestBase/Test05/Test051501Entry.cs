/*
 * Keeps the averaged results of a test split into at most GROUP_COUNT detail groups, which are
 * held in the inherited DataSource. The parameterless constructor marks the entry as
 * group-limited, sets MaxGroup and builds the data source. InitCurrent gives each new current
 * detail the AutoAvgSd handler and the refresh callback. AutoAvgSd takes the name of a changed PSd
 * property, saves the current group, averages that value over groups 1 to 3 and stores the rounded
 * result in the matching average field. IsEnablePaging reports whether the current group holds any
 * detail that is not empty.
 */
using System;
using System.Collections.Generic;
using Utlity;

namespace Entry.TestBase.Test05
{
    [Serializable]
    public class Test051501Entry : TestGroupBase<Test051501DetailEntry, Test051501DetailEntry2>
    {
        #region 成员变量

        /// <summary>
        /// Sets MaxGroup in the constructor. AutoAvgSd reads DataSource entries 1, 2 and 3 by hand,
        /// so changing this value does not change how many groups are averaged.
        /// </summary>
        public const int GROUP_COUNT = 3;//明细极限组数

        private string _testserialid;
        /// <summary>
        /// Backing fields for the averages, one per suffix from 1 to 180. Each field is shared by
        /// an AvgSd property and a PAvgSd property, and null means no average could be computed.
        /// </summary>
        private decimal? _avgsd1;
        private decimal? _avgsd3;
        private decimal? _avgsd7;
        private decimal? _avgsd14;
        private decimal? _avgsd28;
        private decimal? _avgsd60;
        private decimal? _avgsd90;
        private decimal? _avgsd120;
        private decimal? _avgsd150;
        private decimal? _avgsd180;

        #endregion
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="refreshData"></param>
        public Test051501Entry(Action refreshData): this()
        {
            // this() runs first, so group setup and InitDataSource are finished before the refresh
            // callback is stored. InitCurrent later passes this same callback to each current
            // detail.
            RefreshData = refreshData;
        }


        #region 属性
        public string TestSerialID
        {
            get
            {
                return _testserialid;
            }

            set
            {
                _testserialid = value;
            }
        }
        /// <summary>
        /// AvgSd1 to AvgSd180 only read and write the backing fields and raise no notification.
        /// </summary>
        public decimal? AvgSd1
        {
            get
            {
                return _avgsd1;
            }

            set
            {
                _avgsd1 = value;
            }
        }
        public decimal? AvgSd3
        {
            get
            {
                return _avgsd3;
            }

            set
            {
                _avgsd3 = value;
            }
        }
        public decimal? AvgSd7
        {
            get
            {
                return _avgsd7;
            }

            set
            {
                _avgsd7 = value;
            }
        }
        public decimal? AvgSd14
        {
            get
            {
                return _avgsd14;
            }

            set
            {
                _avgsd14 = value;
            }
        }
        public decimal? AvgSd28
        {
            get
            {
                return _avgsd28;
            }

            set
            {
                _avgsd28 = value;
            }
        }
        public decimal? AvgSd60
        {
            get
            {
                return _avgsd60;
            }

            set
            {
                _avgsd60 = value;
            }
        }
        public decimal? AvgSd90
        {
            get
            {
                return _avgsd90;
            }

            set
            {
                _avgsd90 = value;
            }
        }
        public decimal? AvgSd120
        {
            get
            {
                return _avgsd120;
            }

            set
            {
                _avgsd120 = value;
            }
        }
        public decimal? AvgSd150
        {
            get
            {
                return _avgsd150;
            }

            set
            {
                _avgsd150 = value;
            }
        }
        public decimal? AvgSd180
        {
            get
            {
                return _avgsd180;
            }

            set
            {
                _avgsd180 = value;
            }
        }


        /// <summary>
        /// PAvgSd1 to PAvgSd180 use the same fields as the AvgSd properties, so a write through
        /// either name is seen through both. AutoAvgSd writes through these.
        /// </summary>
        public decimal? PAvgSd1
        {
            get { return _avgsd1; }
            set
            {
                _avgsd1 = value;
            }
        }
        public decimal? PAvgSd3
        {
            get { return _avgsd3; }
            set
            {
                _avgsd3 = value;
            }
        }
        public decimal? PAvgSd7
        {
            get { return _avgsd7; }
            set
            {
                _avgsd7 = value;
            }
        }
        public decimal? PAvgSd14
        {
            get { return _avgsd14; }
            set
            {
                _avgsd14 = value;
            }
        }
        public decimal? PAvgSd28
        {
            get { return _avgsd28; }
            set
            {
                _avgsd28 = value;
            }
        }
        public decimal? PAvgSd60
        {
            get { return _avgsd60; }
            set
            {
                _avgsd60 = value;
            }
        }
        public decimal? PAvgSd90
        {
            get { return _avgsd90; }
            set
            {
                _avgsd90 = value;
            }
        }
        public decimal? PAvgSd120
        {
            get { return _avgsd120; }
            set
            {
                _avgsd120 = value;
            }
        }
        public decimal? PAvgSd150
        {
            get { return _avgsd150; }
            set
            {
                _avgsd150 = value;
            }
        }
        public decimal? PAvgSd180
        {
            get { return _avgsd180; }
            set
            {
                _avgsd180 = value;
            }
        }
        #endregion

        /// <summary>
        /// Marks the entry as limited to MaxGroup groups and builds the data source, so the group
        /// entries that AutoAvgSd reads can exist.
        /// </summary>
        public Test051501Entry()
        {
            IsLimitedGroup = true;
            MaxGroup = GROUP_COUNT;
            InitDataSource();

        }



        /// <summary>
        /// Recomputes a single average, chosen by the name of the changed detail property. Only the
        /// ten PSd names checked below have any effect; any other name leaves every average as it
        /// is.
        /// </summary>
        private void AutoAvgSd(string propertyName)
        {
            // SaveCurrent is called before any DataSource value is read, so whatever it stores for
            // the group being edited is in place for the averaging.
            SaveCurrent();
            if (propertyName == "PSd1")
            {
                // Reads PSd1 from groups 1, 2 and 3. The keys start at 1, so DataSource must hold
                // entries under all three or the lookup fails.
                var avgs = new List<decimal?> { DataSource[1].PSd1, DataSource[2].PSd1, DataSource[3].PSd1 };
                // When GetAve returns null, the average is cleared rather than left at an outdated
                // value.
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    // The stored average is rounded by RoundNumeric to four decimal places.
                    PAvgSd1 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd1 = null;
                }
            }
            if (propertyName == "PSd120")
            {
                // Each later branch repeats the same steps for another PSd suffix and writes only
                // its own average. The names are distinct, so at most one branch matches a given
                // call, and the order of the branches has no effect.
                var avgs = new List<decimal?> { DataSource[1].PSd120, DataSource[2].PSd120, DataSource[3].PSd120 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd120 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd120 = null;
                }
            }
            if (propertyName == "PSd14")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd14, DataSource[2].PSd14, DataSource[3].PSd14 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd14 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd14 = null;
                }
            }
            if (propertyName == "PSd150")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd150, DataSource[2].PSd150, DataSource[3].PSd150 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd150 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd150 = null;
                }
            }
            if (propertyName == "PSd180")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd180, DataSource[2].PSd180, DataSource[3].PSd180 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd180 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd180 = null;
                }
            }
            if (propertyName == "PSd28")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd28, DataSource[2].PSd28, DataSource[3].PSd28 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd28 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd28 = null;
                }
            }
            if (propertyName == "PSd3")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd3, DataSource[2].PSd3, DataSource[3].PSd3 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd3 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd3 = null;
                }
            }
            if (propertyName == "PSd60")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd60, DataSource[2].PSd60, DataSource[3].PSd60 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd60 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd60 = null;
                }
            }
            if (propertyName == "PSd7")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd7, DataSource[2].PSd7, DataSource[3].PSd7 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd7 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd7 = null;
                }
            }
            if (propertyName == "PSd90")
            {
                var avgs = new List<decimal?> { DataSource[1].PSd90, DataSource[2].PSd90, DataSource[3].PSd90 };
                var avg = TestCalculate.GetAve(avgs);
                if (avg != null)
                {
                    PAvgSd90 = DataConvert.RoundNumeric(TestCalculate.GetAve(avgs).Value, 4);
                }
                else
                {
                    PAvgSd90 = null;
                }
            }
        }

        /// <summary>
        /// Called for each new current detail. The fresh detail gets AutoAvgSd as its handler and
        /// the entry's RefreshData callback, so edits made in it can update the averages stored on
        /// this entry.
        /// </summary>
        public override void InitCurrent()
        {
            current = new Test051501DetailEntry2();
            // The detail is a new object, so this handler is attached to it exactly once.
            current.AutoAvgSd += AutoAvgSd;
            current.RefreshData = RefreshData;
        }

        /// <summary>
        /// Stamps the item with the group serial that the caller passes in.
        /// </summary>
        public override void InitItem(Test051501DetailEntry2 t, int gSerial)
        {
            t.GroupSerial = gSerial;
        }

        /// <summary>
        /// Returns true as soon as one detail of the current group reports not null through
        /// CheckNull. An empty list, or a list where every item reports null, gives false.
        /// </summary>
        public bool IsEnablePaging()
        {
            foreach (var item in Current.DetailEntry)
            {
                if (!item.CheckNull()) return true;
            }
            return false;
        }

    }
}
