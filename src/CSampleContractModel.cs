/*
 * Holds eight string values for one sample contract record, filled either all at once through the
 * eight-argument constructor or one by one through properties after the empty constructor. Each
 * property reads and writes its own backing field directly, with no checks, conversion or change
 * notification, so null or any text is stored exactly as given.
 */
namespace Entry
{
    public class CSampleContractModel
    {
        public CSampleContractModel()
        {
        }

        /// <summary>
        /// Arguments are assigned in the order Cjfs, Qt, Sybh, Symc, Syrq, Syy, Wtbh, Wtrq; since
        /// all eight are strings, passing two of them in swapped order still compiles and silently
        /// fills the wrong fields.
        /// </summary>
        public CSampleContractModel(string strCjfs, string strQt, string strSybh, string strSymc, string strSyrq, string strSyy, string strWtbh, string strWtrq)
        {
            this.strCjfs = strCjfs;
            this.strQt = strQt;
            this.strSybh = strSybh;
            this.strSymc = strSymc;
            this.strSyrq = strSyrq;
            this.strSyy = strSyy;
            this.strWtbh = strWtbh;
            this.strWtrq = strWtrq;
        }

        #region Model

        /// <summary>
        /// Fields stay null until set, whether through the constructor or the properties.
        /// </summary>
        private string strCjfs;
        private string strQt;
        private string strSybh;
        private string strSymc;
        private string strSyrq;
        private string strSyy;
        private string strWtbh;
        private string strWtrq;
        /// <summary>
        /// 采集方式
        /// </summary>
        public string Cjfs
        {
            set { strCjfs = value; }
            get { return strCjfs; }
        }
        /// <summary>
        /// 其他
        /// </summary>
        public string Qt
        {
            set { strQt = value; }
            get { return strQt; }
        }
        /// <summary>
        /// 送样编号
        /// </summary>
        public string Sybh
        {
            set { strSybh = value; }
            get { return strSybh; }
        }
        /// <summary>
        /// Symc, Syrq, Syy, Wtbh and Wtrq are stored as plain strings, so no format is enforced on
        /// them here.
        /// </summary>
        public string Symc
        {
            set { strSymc = value; }
            get { return strSymc; }
        }
        public string Syrq
        {
            set { strSyrq = value; }
            get { return strSyrq; }
        }
        public string Syy
        {
            set { strSyy = value; }
            get { return strSyy; }
        }
        public string Wtbh
        {
            set { strWtbh = value; }
            get { return strWtbh; }
        }
        public string Wtrq
        {
            set { strWtrq = value; }
            get { return strWtrq; }
        }
        #endregion Model
    }
}
