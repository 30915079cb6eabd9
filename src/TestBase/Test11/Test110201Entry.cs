/*
 * Holds the settings of one plastic hardness test together with its list of detail rows, and keeps
 * those rows in step with these settings. Each setting is stored once in a private field and
 * exposed twice: a plain property that only stores, and a P-prefixed property that also calls
 * OnPropertyChanged. When OnValueChangedCals receives the name of a changed P property, it copies
 * the head type, scale or input mode onto every detail row. AddNewRow fills new rows from the same
 * values, and GetSuffix combines scale and head type into a hardness label.
 */
using System;
using System.Collections.Generic;
using Entry.TestBase.Test11;

namespace Entry.TestBase.Test11
{
    /// <summary>
    /// 塑料硬度试验实验参数类
    /// </summary>
    [Serializable]
    public class Test110201Entry :BaseEntry
    {
        // Fields...
        private string _testserialid;
        private string _headtype;
        private string _scale;
        /// <summary>
        /// Defaults to false, which the property comment maps to keyboard entry; AddNewRow copies
        /// it onto each new row.
        /// </summary>
        private bool _gethardmode = false;
        // List...
        private List<Test110201DetailEntry> detailList;

        /// <summary>
        /// The detail list starts empty, so DetailList is non-null unless a caller later assigns
        /// null through its setter.
        /// </summary>
        public Test110201Entry()
        {
            detailList = new List<Test110201DetailEntry>();
        }

        /// <summary>
        /// 编号
        /// </summary>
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
        /// 压头类型
        /// </summary>
        public string HeadType
        {
            get
            {
                return _headtype;
            }
            set
            {
                _headtype = value;
            }
        }
        /// <summary>
        /// 标尺
        /// </summary>
        public string Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
            }
        }
        /// <summary>
        /// 获取值的方式（true表示从用力钮获得数据，false表示从键盘录入）
        /// </summary>
        public bool GetHardMode
        {
            get
            {
                return _gethardmode;
            }
            set
            {
                _gethardmode = value;
            }
        }


        // Properties...

        /// <summary>
        /// 编号
        /// </summary>
        public string PTestSerialID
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
        /// 压头类型
        /// </summary>
        public string PHeadType
        {
            get
            {
                return _headtype;
            }
            set
            {
                _headtype = value;
                // Notifies under the P name, which is the exact string OnValueChangedCals compares
                // against before copying the head type to the rows.
                OnPropertyChanged("PHeadType");
            }
        }
        /// <summary>
        /// 标尺
        /// </summary>
        public string PScale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                OnPropertyChanged("PScale");
            }
        }
        /// <summary>
        /// 获取值的方式
        /// </summary>
        public bool PGetHardMode
        {
            get
            {
                return _gethardmode;
            }
            set
            {
                _gethardmode = value;
                OnPropertyChanged("PGetHardMode");
            }
        }


        // Collections...
        /// <summary>
        /// 塑料硬度实验数据集合
        /// </summary>
        public List<Test110201DetailEntry> DetailList
        {
            get
            {
                return detailList;
            }
            set
            {
                detailList = value;
            }
        }

        /// <summary>
        /// 监控属性变化后引起其他属性变化
        /// </summary>
        /// <param name="propertyName">属性变化的名称</param>
        public override void OnValueChangedCals(string propertyName)
        {
            base.OnValueChangedCals(propertyName);
            // A null head type or scale is not copied, so clearing it here leaves existing rows
            // with their old values; the boolean mode has no null case and is copied every time.
            if (propertyName == "PHeadType")
            {
                if (this.PHeadType != null)
                {
                    foreach (Test110201DetailEntry item in this.DetailList)
                    {
                        // Writes through the row's notifying P property, so each row also raises
                        // its own change notification.
                        item.PHeadType = this.PHeadType;
                    }
                }
            }
            if (propertyName == "PScale")
            {
                if (this.PScale != null)
                {
                    foreach (Test110201DetailEntry item in this.DetailList)
                    {
                        item.PScale = this.PScale;
                    }
                }
            }
            if (propertyName == "PGetHardMode")
            {
                foreach (Test110201DetailEntry item in this.DetailList)
                {
                    item.PGetHardMode = this.PGetHardMode;
                }
            }
        }


        /// <summary>
        /// 获取本次试验使用的后缀
        /// </summary>
        /// <returns>例如HRA,HRC 或者HRBS,HRFW 等</returns>
        public string GetSuffix()
        {
            string tmpSuffix = null;
            // Worked cases: scale "C" gives "HRC"; scale "B" with head type "钢球" gives "HRBS", and
            // with any other head type, null included, "HRBW". A null scale, or one in neither
            // list, returns null.
            if (this.PScale != null)
            {
                if (this.PScale == "A" || this.PScale == "C" || this.PScale == "D" || this.PScale == "15N" || this.PScale == "30N" || this.PScale == "45N")
                {
                    tmpSuffix = string.Format("HR{0}", this.PScale);
                }
                else if (this.PScale == "B" || this.PScale == "E" || this.PScale == "F" || this.PScale == "G" || this.PScale == "H" || this.PScale == "K" || this.PScale == "15T" || this.PScale == "30T" || this.PScale == "45T")
                {
                    string mark = null;
                    // Only an exact ordinal match with "钢球" yields S; every other value, null
                    // included, yields W.
                    if (this.PHeadType == "钢球")
                    {
                        mark = "S";
                    }
                    else
                    {
                        mark = "W";
                    }
                    tmpSuffix = string.Format("HR{0}{1}", this.PScale, mark);
                }
            }
            return tmpSuffix;
        }


        /// <summary>
        /// 增加明细行
        /// </summary>
        public void AddNewRow()
        {
            // Does nothing, without signalling, once the list already holds MAX_DETAIL rows.
            if (DetailList.Count >= MAX_DETAIL)
                return;

            Test110201DetailEntry tmp = new Test110201DetailEntry();
            // Group numbers are 1-based and follow the current count: with three rows, the new row
            // gets 4.
            tmp.SpecGroupID = DetailList.Count + 1;
            if (this.PHeadType != null)
            {
                // Uses the plain setters, so filling the new row raises no change notifications; a
                // null head type or scale leaves the row's own default in place.
                tmp.HeadType = this.PHeadType;
            }
            if (this.PScale != null)
            {
                tmp.Scale = this.PScale;
            }
            tmp.GetHardMode = this.PGetHardMode;
            this.DetailList.Add(tmp);
        }
    }
}
