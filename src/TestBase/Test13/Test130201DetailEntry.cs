/*
 * Holds one serializable detail row derived from BaseEntry, with a test serial number and two
 * nullable decimal readings. Each value is exposed twice: the plain property and its P-prefixed
 * twin share one backing field, so writing either changes what both return. No setter here raises
 * a change notification.
 */
using System;

namespace Entry.TestBase.Test13
{
    [Serializable]
    public class Test130201DetailEntry : BaseEntry
    {
        #region Model
        /// <summary>
        /// All three fields are nullable, so an unmeasured reading stays null instead of becoming
        /// 0.
        /// </summary>
        private int? _testserial;
        private decimal? _fvert;
        private decimal? _fhori;
        /// <summary>
        /// 测试序列
        /// </summary>
        public int? TestSerial
        {
            set { _testserial = value; }
            get { return _testserial; }
        }
        /// <summary>
        /// 垂直转角
        /// </summary>
        public decimal? Fvert
        {
            set { _fvert = value; }
            get { return _fvert; }
        }
        /// <summary>
        /// 水平转角
        /// </summary>
        public decimal? Fhori
        {
            set { _fhori = value; }
            get { return _fhori; }
        }

        /// <summary>
        /// PTestSerial, PFvert and PFhori are aliases over the same three fields.
        /// </summary>
        public int? PTestSerial
        {
            set { _testserial = value; }
            get { return _testserial; }
        }
        public decimal? PFvert
        {
            set { _fvert = value; }
            get { return _fvert; }
        }
        public decimal? PFhori
        {
            set { _fhori = value; }
            get { return _fhori; }
        }
        #endregion Model

    }
}
