/*
 * Serializable detail row for an elastic recovery test. It turns an entered Lresi reading into a
 * recovery rate and forwards changes of that rate to the owner through the GetAvg delegate.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    /// <summary>
    /// 8-8-1 弹性恢复试验  详细界面
    /// </summary>
    [Serializable]
    public class Test080801DetailEntry_1 : BaseEntry
    {
        /// <summary>
        /// Callback signature that carries the name of the changed property to whatever aggregates
        /// the rows.
        /// </summary>
        public delegate void Test080801GetAvg(string propertyName);
        public Test080801GetAvg GetAvg;

        #region 成员变量
        private decimal? _lresi;
        private decimal? _elasrecorate;
        private int _upload = 0;
        private int _download = 0;
        #endregion

        #region 构造
        public Test080801DetailEntry_1()
            : base()
        {
        }
        #endregion

        #region property
        //_lresi
        public decimal? Lresi
        {
            get { return _lresi; }
            set { _lresi = value; OnPropertyChanged("Lresi"); }
        }
        //_elasrecorate
        public decimal? ElasRecoRate
        {
            get { return _elasrecorate; }
            set { _elasrecorate = value; OnPropertyChanged("ElasRecoRate"); }
        }
        public int Upload
        {
            get { return _upload; }
            set { _upload = value; }
        }
        public int Download
        {
            get { return _download; }
            set { _download = value; }
        }
        #endregion

        public override void  OnValueChangedCals(string propertyName)
        {
 	        base.OnValueChangedCals(propertyName);
            #region 弹性恢复变形(lresi)
            if (propertyName == "Lresi")
            {
                // The rate is (10 − Lresi) × 100 / 10, rounded with 1. For example, Lresi 2.35
                // gives 7.65 × 10 = 76.5, and a null Lresi clears the rate to null.
                ElasRecoRate = Lresi == null ? null : DataConvert.RoundNumeric((10 - Lresi.Value) * 100 / 10,1);
            }
            #endregion
            // GetAvg is called without a null check, so it must be assigned before an ElasRecoRate
            // change reaches this method.
            if (propertyName == "ElasRecoRate")
                GetAvg(propertyName);
        }
    }
}
