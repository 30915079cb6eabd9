/*
 * Models a test's indicator results: TestIndicatorEntry holds a test serial id as text and a list
 * of IndicatorDetail rows. Each row carries an item, indicator, value and conclusion, plus two
 * extra codes. Both classes derive from BaseEntry and are serializable, so the list and every row
 * travel together when the entry is serialized.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase
{
    [Serializable]
    public class TestIndicatorEntry : BaseEntry
    {

        private string testSerialId;
        /// <summary>
        /// 获取或设置强度测试序列ID
        /// </summary>
        public string TestSerialID
        {
            get { return testSerialId; }
            // Unlike most of the row properties below, this setter calls no change hook.
            set { testSerialId = value; }
        }

        /// <summary>
        /// 明细列表属性
        /// </summary>
        private List<IndicatorDetail> detail;
        /// <summary>
        /// The list starts null, and the setter swaps the whole reference without calling any hook.
        /// Adding or removing rows on the existing list does not pass through any setter here, so
        /// no change call is made for it.
        /// </summary>
        public List<IndicatorDetail> Detail
        {
            get { return detail; }
            set { detail = value; }
        }
    }

    /// <summary>
    /// 强度测试报告明细项实体类
    /// </summary>
    [Serializable]
    public class IndicatorDetail : BaseEntry
    {
        #region 字段
        /// <summary>
        /// TestID is an int, while the parent's TestSerialID is a string, so linking a row to its
        /// parent needs a conversion.
        /// </summary>
        private int _testID;
        private string _detect;
        private string _target;
        private string _targetValue;
        private string _conclusion;
        private string _detectCode;
        private string _indnamedynamic;
        #endregion

        #region 属性
        /// <summary>
        /// 试验编号
        /// </summary>
        public int TestID
        {
            get { return _testID; }
            set { _testID = value; OnPropertyChanged("TestID"); }
        }

        /// <summary>
        /// 检测项目
        /// </summary>
        public string Detect
        {
            get { return _detect; }
            set { _detect = value; OnPropertyChanged("Detect"); }
        }

        /// <summary>
        /// 技术指标
        /// </summary>
        public string Target
        {
            get { return _target; }
            set { _target = value; OnPropertyChanged("Target"); }
        }

        /// <summary>
        /// 指标值
        /// </summary>
        public string TargetValue
        {
            get { return _targetValue; }
            set { _targetValue = value; OnPropertyChanged("TargetValue"); }
        }

        /// <summary>
        /// 指标结论
        /// </summary>
        public string Conclusion
        {
            get { return _conclusion; }
            set { _conclusion = value; OnPropertyChanged("Conclusion"); }
        }

        /// <summary>
        /// 检测项目编码
        /// </summary>
        public string DetectCode
        {
            // DetectCode and IndNameDynamic set their fields without calling OnPropertyChanged,
            // unlike the five properties above them.
            get { return _detectCode; }
            set { _detectCode = value; }
        }

        /// <summary>
        /// 指标名称联动
        /// </summary>
        public string IndNameDynamic
        {
            get { return _indnamedynamic; }
            set { _indnamedynamic = value; }
        }
        #endregion
    }
}
