/*
 * Stores the report values D and Area, whose setters store the value and raise OnPropertyChanged
 * with the property's name, together with a list of Test110301DetailEntry rows.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test11
{
    /// <summary>
    /// 检测报告:"30"，流速仪法过流能力测定
    /// </summary>
    [Serializable]
    public class Test110301Entry : BaseEntry
    {
        private decimal? _d;
        /// <summary>
        /// 明渠过水断面处管道流量计测量段直径
        /// </summary>
        public decimal? D
        {
            get { return _d; }
            set { _d = value; this.OnPropertyChanged("D"); }
        }

        private decimal? _area;
        /// <summary>
        /// 明渠过水断面处管道流量计测量段横截面积
        /// </summary>
        public decimal? Area
        {
            get { return _area; }
            set { _area = value; this.OnPropertyChanged("Area"); }
        }

        /// <summary>
        /// Starts null and its setter raises no notification; a list must be assigned before rows
        /// can be added through DetailList.
        /// </summary>
        private List<Test110301DetailEntry> detailList;
        /// <summary>
        /// 记录的详情。
        /// </summary>
        public List<Test110301DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
    }
}
