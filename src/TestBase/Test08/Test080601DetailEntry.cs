/*
 * Holds one aggregate row of the adhesion test as properties whose setters raise change
 * notifications, and computes nothing itself. When the adhesion grade or the peeled-area
 * percentage changes, OnValueChangedCals passes the property name to a delegate assigned from
 * outside, so code holding the row can recompute its averages. The two counters at the end are
 * plain values without notification.
 */
using System;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 02路面 - 08石油沥青 - 27粘附性试验（较快干燥法）
    /// </summary>
    [Serializable]
    public class Test080601DetailEntry : BaseEntry
    {
        #region 定义数据属性
        private int? _aggrgraincode;
        /// <summary>
        /// 集料编号
        /// </summary>
        public int? AggrGrainCode
        {
            get { return _aggrgraincode; }
            set
            {
                _aggrgraincode = value;
                this.OnPropertyChanged("AggrGrainCode");
            }
        }
        private string _dgrain;
        /// <summary>
        /// 集料名称
        /// </summary>
        public string Dgrain
        {
            get { return _dgrain; }
            set
            {
                _dgrain = value;
                this.OnPropertyChanged("Dgrain");
            }
        }
        private string _acidalka;
        /// <summary>
        /// 酸碱性
        /// </summary>
        public string AcidAlka
        {
            get { return _acidalka; }
            set
            {
                _acidalka = value;
                this.OnPropertyChanged("AcidAlka");
            }
        }
        private int? _adhegrade;
        /// <summary>
        /// 粘附性等级
        /// </summary>
        public int? AdheGrade
        {
            get { return _adhegrade; }
            set
            {
                _adhegrade = value;
                this.OnPropertyChanged("AdheGrade");
            }
        }
        private decimal? _pctpeelarea;
        /// <summary>
        /// 剥落面积百分率
        /// </summary>   
        public decimal? PctPeelArea
        {
            get { return _pctpeelarea; }
            set
            {
                _pctpeelarea = value;
                this.OnPropertyChanged("PctPeelArea");
            }
        }

        #endregion
        /// <summary>
        /// Base handling runs first. After that, only AdheGrade and PctPeelArea changes are
        /// forwarded, each to its own delegate; every other name stops here.
        /// </summary>
        public override void OnValueChangedCals(string PropertyName)
        {
            base.OnValueChangedCals(PropertyName);
            if (PropertyName == "AdheGrade")
            {

                // Skipped if GetAvg has not been assigned.
                if (GetAvg != null) GetAvg(PropertyName);

            }
            else if (PropertyName == "PctPeelArea")
            {
                // Likewise skipped if GetAvgPctPeelArea has not been assigned.
                if (GetAvgPctPeelArea != null) GetAvgPctPeelArea(PropertyName);
            }
        }

        /// <summary>
        /// Callback for grade changes that receives the changed property name; it is a public field
        /// assigned from outside this class.
        /// </summary>
        public delegate void Test080601GetAvg(string PropertyName);
        public Test080601GetAvg GetAvg;

        /// <summary>
        /// A separate callback, so the peeled-area value can be handled apart from the grade.
        /// </summary>
        public delegate void Test080601GetAvgPctPeelArea(string PropertyName);
        public Test080601GetAvgPctPeelArea GetAvgPctPeelArea;

        /// <summary>
        /// Upload and Download are plain counters that start at 0 and raise no change notification.
        /// </summary>
        private int _upload = 0;
        /// <summary>
        /// 上传数
        /// </summary>
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        private int _download = 0;
        /// <summary>
        /// 下载数
        /// </summary>
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
    }
}
