/*
 * Maps a box to its mass. BoxCode and PBoxCode share one field, as do mBox and PmBox, but only the
 * P-prefixed setters call BaseEntry.OnPropertyChanged, so bindings should use the P forms.
 */
using System;

namespace Entry.TestBase.Test01
{
    [Serializable]
    public class BoxMassMappingEntry : BaseEntry
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BoxMassMappingEntry()
        {

        }

        #region Model

        private int? _boxserialcode;
        public int? BoxSerialCode
        {
            get { return _boxserialcode; }
            set { _boxserialcode = value; }
        }

        private string _boxcode;
        public string BoxCode
        {
            get { return _boxcode; }
            set { _boxcode = value; }
        }

        private decimal? _mbox;
        public decimal? mBox
        {
            get { return _mbox; }
            set { _mbox = value; }
        }

        #endregion
        #region 计算属性

        /// <summary>
        /// Writing through BoxCode changes the same value silently, and a bound view is not told
        /// about it.
        /// </summary>
        public string PBoxCode
        {
            get { return _boxcode; }
            set
            {
                _boxcode = value;
                OnPropertyChanged("PBoxCode");

            }
        }

        public decimal? PmBox
        {
            get { return _mbox; }
            set
            {
                _mbox = value;
                OnPropertyChanged("PmBox");

            }
        }
        #endregion
    }
}
