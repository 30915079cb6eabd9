/*
 * Holds a penetration test record: penetrometer name, penetration rate, three calculation flags
 * and a list of detail rows. Each scalar setter stores the value and then calls OnPropertyChanged
 * with its property name, and all three flags default to false. DetailList is neither initialised
 * nor notified, so it is null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test15
{
    [Serializable]
    public class Test150102Entry : BaseEntry
    {
        /// <summary>
        /// 贯入仪名称
        /// </summary>
        private string _penetrometer;
        public string Penetrometer
        {
            get { return _penetrometer; }
            set
            {
                _penetrometer = value;
                OnPropertyChanged("Penetrometer");
            }
        }
        /// <summary>
        /// 贯入速率
        /// </summary>
        private decimal? _speedpene;
        /// <summary>
        /// SpeedPene is nullable, so an unset rate is null, not 0.
        /// </summary>
        public decimal? SpeedPene
        {
            get { return _speedpene; }
            set 
            {
                _speedpene = value;
                OnPropertyChanged("SpeedPene");
            }
        }
        /// <summary>
        /// 是否按照落锤次数计算平均贯入量
        /// 为了兼容旧试验记录表新增的属性
        /// </summary>
        private bool _iscalchit = false;
        public bool isCalcHit
        {
            get { return _iscalchit; }
            set
            {
                _iscalchit = value;
                OnPropertyChanged("isCalcHit");
            }
        }
        /// <summary>
        /// 按照规范：公路路基路面现场测试规程 JTG 3450-2019
        /// 辽宁路试验数据计算贯入量计算规定(用于兼容辽宁规定)
        /// </summary>
        private bool _isliaoning= false;
        /// <summary>
        /// Although written on one line, it behaves like the other setters: it stores the value,
        /// then notifies with "isLiaoNing".
        /// </summary>
        public bool isLiaoNing
        { get { return _isliaoning; } set { _isliaoning = value; OnPropertyChanged("isLiaoNing"); } }
        /// <summary>
        /// 承载比是否从落锤数635次的行，为了兼容旧试验记录表新增的属性
        /// 默认false，从800次的行
        /// </summary>
        private bool _ispbearfromnhit635 = false;
        public bool isPBearFromnHit635 
        { get { return _ispbearfromnhit635; } set { _ispbearfromnhit635 = value; OnPropertyChanged("isPBearFromnHit635"); } }

        private List<Test150102DetailEntry> detailList;

        /// <summary>
        /// Replacing the list raises no change notice, so whoever assigns it has to refresh a bound
        /// view.
        /// </summary>
        public List<Test150102DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
    }
}
