/*
 * Holds one detail line of a test: the detection item, technical indicator, measured value and
 * conclusion, linked to a test by TestSerial. Each setter stores its value and then calls
 * BaseEntry's OnValueChangedCals with the property's own name. CheckIsNull lets callers spot a
 * line whose text is not filled in.
 */
using System;
using Entry;

namespace Entry.TestBase.Test20
{
    /// <summary>
    /// 钢材力学(拉伸反复弯曲)试验明细
    /// </summary>
    [Serializable]
    public class Test200101DetailEntry: BaseEntry
    {
        /// <summary>
        /// Nullable, so the serial can be absent, unlike the non-nullable int serials in other
        /// records.
        /// </summary>
        private int? _testserial;
        /// <summary>
        /// 试验编号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("TestSerial"); }
        }
        private string _detectitem;
        /// <summary>
        /// 检测项目
        /// </summary>
        public string DetectItem
        {
            get { return _detectitem; }
            set { _detectitem = value; OnValueChangedCals("DetectItem"); }
        }
        private string _techindicator;
        /// <summary>
        /// 技术指标
        /// </summary>
        public string TechIndicator
        {
            get { return _techindicator; }
            set { _techindicator = value; OnValueChangedCals("TechIndicator"); }
        }
        private string _detectvalue;
        /// <summary>
        /// 指标值
        /// </summary>
        public string DetectValue
        {
            get { return _detectvalue; }
            set { _detectvalue = value; OnValueChangedCals("DetectValue"); }
        }
        private string _indconclusion;
        /// <summary>
        /// 指标结论
        /// </summary>
        public string IndConclusion
        {
            get { return _indconclusion; }
            set { _indconclusion = value; OnValueChangedCals("IndConclusion"); }
        }
        /// <summary>
        /// 判断结构对象中数据是否为空
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            // Only the four text fields count. TestSerial is ignored, so a line with a serial but
            // all four texts null or empty still returns true. A single non-empty text, even
            // whitespace such as " ", makes the result false.
            if (string.IsNullOrEmpty(DetectItem) && string.IsNullOrEmpty(TechIndicator) && string.IsNullOrEmpty(DetectValue) && string.IsNullOrEmpty(IndConclusion))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
