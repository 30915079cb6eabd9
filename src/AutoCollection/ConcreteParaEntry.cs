/*
 * Carries concrete test parameters as plain get/set values: a validity flag, three integer
 * specimen dimensions, a design strength and two loading-rate thresholds. No setter validates,
 * rounds or raises a change notification, so readers get exactly what was written. A new instance
 * holds false and zeros until it is filled.
 */
namespace Entry.AutoCollection
{
    public class ConcreteParaEntry
    {
        private bool _valid;            //有效性
        /// <summary>
        /// The dimensions are ints, so a fractional size cannot be stored here without truncation
        /// by the caller.
        /// </summary>
        private int _specWidth1;        //规范值边长1（长）
        private int _specWidth2;        //规范值边长2（宽）
        private int _specHeight;        //规范值边长（高）
        private decimal _designStrth;   //设计强度
        /// <summary>
        /// The two thresholds are stored independently. Nothing here checks their order relative to
        /// each other or that either is positive.
        /// </summary>
        private decimal _loadRateThreshold1; //加载速度标准阈值1
        private decimal _loadRateThreshold2; //加载速度标准阈值2
        #region 属性

        /// <summary>
        /// 有效性
        /// </summary>
        public bool Valid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        /// <summary>
        /// 规范值边长1（长）
        /// </summary>
        public int SpecWidth1
        {
            get { return _specWidth1; }
            set { _specWidth1 = value; }
        }

        /// <summary>
        /// 规范值边长2（宽）
        /// </summary>
        public int SpecWidth2
        {
            get { return _specWidth2; }
            set { _specWidth2 = value; }
        }

        /// <summary>
        /// 规范值边长（高）
        /// </summary>
        public int SpecHeight
        {
            get { return _specHeight; }
            set { _specHeight = value; }
        }

        /// <summary>
        /// 设计强度
        /// </summary>
        public decimal DesignStrth
        {
            get { return _designStrth; }
            set { _designStrth = value; }
        }

        /// <summary>
        /// 加载速度标准阈值1
        /// </summary>
        public decimal LoadRateThreshold1
        {
            get { return _loadRateThreshold1; }
            set { _loadRateThreshold1 = value; }
        }

        /// <summary>
        /// 加载速度标准阈值2
        /// </summary>
        public decimal LoadRateThreshold2
        {
            get { return _loadRateThreshold2; }
            set { _loadRateThreshold2 = value; }
        }
        #endregion
    }
}
