/*
 * Holds the four text fields of a test conclusion; each setter stores the value and then raises
 * the inherited OnPropertyChanged with the property's own name.
 */
using System;

namespace Entry.TestBase
{
    /// <summary>
    /// 试验结论对象类
    /// </summary>
    [Serializable]
    public class TestConclusionEntry : BaseEntry
    {
        /// <summary>
        /// All four fields start as null, and the setters accept null or empty text without any
        /// checks.
        /// </summary>
        private string comEdtMainEquipment = null;
        private string comEdtJudgementBasis = null;
        private string comEdtTestConclusion = null;
        private string comEdtRemark = null;

        /// <summary>
        /// 主要仪器设备名称和编号
        /// </summary>
        public string MainEquipment
        {
            get { return comEdtMainEquipment; }
            set
            {
                comEdtMainEquipment = value;
                // The notification comes after the store, so handlers read the new value; it is
                // raised even when the value has not changed.
                OnPropertyChanged("MainEquipment");
            }
        }

        /// <summary>
        /// 判定依据
        /// </summary>
        public string JudgementBasis
        {
            get { return comEdtJudgementBasis; }
            set
            {
                comEdtJudgementBasis = value;
                OnPropertyChanged("JudgementBasis");
            }
        }

        /// <summary>
        /// 试验结论
        /// </summary>
        public string TestConclusion
        {
            get { return comEdtTestConclusion; }
            set
            {
                comEdtTestConclusion = value;
                OnPropertyChanged("TestConclusion");
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return comEdtRemark; }
            set
            {
                comEdtRemark = value;
                OnPropertyChanged("Remark");
            }
        }
    }
}
