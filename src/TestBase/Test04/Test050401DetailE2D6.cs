/*
 * Holds the design strength grade and specimen size of one D6 detail row. Each value has a silent
 * plain property and a P-prefixed twin over the same field, and only the twin calls
 * OnPropertyChanged.
 */
using System;

namespace Entry.TestBase.Test04
{
    /// <summary>
    /// 质量法试配D6明细（试件的设计强度等级与尺寸）
    /// </summary>
    [Serializable]
    public class Test050401DetailE2D6 : BaseEntry
    {
        private decimal? _concretedesignstrth;
        /// <summary>
        /// 砼设计强度等级
        /// </summary>
        public decimal? ConcreteDesignStrth
        {
            get { return _concretedesignstrth; }
            set { _concretedesignstrth = value; }
        }

        /// <summary>
        /// 砼设计强度等级
        /// </summary>
        public decimal? PConcreteDesignStrth
        {
            get { return _concretedesignstrth; }
            // Writing either property changes what both read, but only this one notifies.
            set { _concretedesignstrth = value; OnPropertyChanged("PConcreteDesignStrth"); }
        }

        private string _specsize;
        /// <summary>
        /// 试件尺寸
        /// </summary>
        public string SpecSize
        {
            get { return _specsize; }
            set { _specsize = value; }
        }

        /// <summary>
        /// 试件尺寸
        /// </summary>
        public string PSpecSize
        {
            get { return _specsize; }
            // The size is stored as given, whether null or any text.
            set { _specsize = value; OnPropertyChanged("PSpecSize"); }
        }
    }
}
