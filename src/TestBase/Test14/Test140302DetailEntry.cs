/*
 * Holds one row with a serial number, a stake and a smoothness value. Each setter stores its value
 * and then passes its own property name to the base OnValueChangedCals. CheckIsNull treats the row
 * as empty when the stake is null or empty and the smoothness is null, whatever TestSerial holds.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test14
{
    /// <summary>
    /// 详细信息
    /// </summary>
    [Serializable]
    public class Test140302DetailEntry : BaseEntry
    {

        private int? _testserial;

        private string _stake;

        private decimal? _smoothnesss;

        /// <summary>
        /// 表字段 Testserial
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; OnValueChangedCals("TestSerial"); }
        }

        /// <summary>
        /// 表字段 Stake
        /// </summary>
        public string Stake
        {
            get { return _stake; }
            set { _stake = value; OnValueChangedCals("Stake"); }
        }

        /// <summary>
        /// 表字段 SmoothnessS
        /// </summary>
        public decimal? SmoothnessS
        {
            get { return _smoothnesss; }
            set { _smoothnesss = value; OnValueChangedCals("SmoothnessS"); }
        }

        /// <summary>
        /// 检查空记录
        /// </summary>
        /// <returns></returns>
        public bool CheckIsNull()
        {
            if (string.IsNullOrEmpty(Stake) && SmoothnessS == null)
            {
                return true;
            }
            return false;
        }
    }

}
