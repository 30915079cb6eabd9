/*
 * Serializable entry for one sample: its code, description, represented quantity and unit, origin,
 * sampling place and project position. Each setter stores the value and then raises
 * OnPropertyChanged with the property's own name, so bound views update on every assignment.
 */
using System;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class Test01SampleEntry:BaseEntry
    {
        private string _samplecode;

        private string _sampledesc;

        private decimal? _reprquantity;

        private string _unit;

        private string _sampleorigin;

        private string _smplplace;

        private string _projpos;

        /// <summary>
        /// 样品编号
        /// </summary>
        public string SampleCode
        {
            get { return _samplecode; }
            // The name string must match the property name exactly; renaming the property without
            // changing the literal would stop bound views from updating.
            set { _samplecode = value; OnPropertyChanged("SampleCode"); }
        }

        /// <summary>
        /// 样品描述
        /// </summary>
        public string SampleDesc
        {
            get { return _sampledesc; }
            // No equality check is made, so assigning the same value still raises a notification.
            set { _sampledesc = value; OnPropertyChanged("SampleDesc"); }
        }

        /// <summary>
        /// 代表数量
        /// </summary>
        public decimal? ReprQuantity
        {
            // Nullable, so an unknown quantity is held as null rather than 0; no sign or range
            // check is made.
            get { return _reprquantity; }
            set { _reprquantity = value; OnPropertyChanged("ReprQuantity"); }
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; OnPropertyChanged("Unit"); }
        }

        /// <summary>
        /// 样品来源
        /// </summary>
        public string SampleOrigin
        {
            get { return _sampleorigin; }
            set { _sampleorigin = value; OnPropertyChanged("SampleOrigin"); }
        }

        /// <summary>
        /// 取样地点
        /// </summary>
        public string SmplPlace
        {
            get { return _smplplace; }
            set { _smplplace = value; OnPropertyChanged("SmplPlace"); }
        }

        /// <summary>  
        /// 工程部位
        /// </summary>
        public string ProjPos
        {
            get { return _projpos; }
            // Every setter here follows the same store-then-notify pattern.
            set { _projpos = value; OnPropertyChanged("ProjPos"); }
        }
    }
}
