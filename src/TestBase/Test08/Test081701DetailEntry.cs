/*
 * Holds one flash-point and fire-point reading, with plain and P-prefixed properties over the same
 * fields. When OnValueChangedCals sees a P-prefixed name, it raises TFlashPointChanged or
 * TFirePointChanged.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test081701DetailEntry : BaseEntry
    {
        #region 属性

        private int? _testserial = null;
        private decimal? _tflashpoint = null;
        private decimal? _tfirepoint = null;
        
        public int? TestSerial { get => _testserial; set => _testserial = value; }
        public decimal? TFlashPoint
        {
            get => _tflashpoint;
            set
            {
                _tflashpoint = value;
                OnPropertyChanged("TFlashPoint");
            }
        }
        public decimal? TFirePoint
        {
            get => _tfirepoint;
            set
            {
                _tfirepoint = value;
                OnPropertyChanged("TFirePoint");
            }
        }
        public decimal? PTFlashPoint
        {
            get => _tflashpoint;
            set
            {
                _tflashpoint = value;
                OnPropertyChanged("PTFlashPoint");
            }
        }
        public decimal? PTFirePoint
        {
            get => _tfirepoint;
            set
            {
                _tfirepoint = value;
                OnPropertyChanged("PTFirePoint");
            }
        }

        #endregion

        #region 事件

        //温度有变更
        [field: NonSerialized]
        public event Action TFlashPointChanged;
        /// <summary>
        /// field: NonSerialized on both events keeps their subscriber lists out of serialization,
        /// so a deserialized row starts with no handlers.
        /// </summary>
        [field: NonSerialized]
        public event Action TFirePointChanged;

        #endregion

        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                base.OnValueChangedCals(propertyName);

                // Only the P-prefixed names raise the events. Changes made through TFlashPoint and
                // TFirePoint notify under those names and do not raise them.
                if (propertyName == "PTFlashPoint")
                {
                    if (TFlashPointChanged != null) TFlashPointChanged();
                }
                if (propertyName == "PTFirePoint")
                {
                    if (TFirePointChanged != null) TFirePointChanged();
                }
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
    }
}
