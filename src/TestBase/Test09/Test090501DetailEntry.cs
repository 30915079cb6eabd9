/*
 * Holds one detail row of an asphalt mixture test: a serial number, the burn-method switch and two
 * prompt strings. Setting PIsBurn clears both prompts and calls RefreshMsg, while IsBurn, MSG_1
 * and MSG_2 store values silently.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 沥青混合料试验主记录明细：随主记录的燃烧法开关（IsBurn）切换，超限提示 MSG_1、MSG_2 由主记录的 OverProofInfo 汇总
    /// </summary>
    [Serializable]
    public class Test090501DetailEntry : BaseEntry
    {
        /// <summary>
        /// 提示信息变化后通知界面刷新
        /// </summary>
        [NonSerialized]
        public Action RefreshMsg;

        /// <summary>
        /// 序号
        /// </summary>
        private int _testserial;
        public int TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// 是否烧差法
        /// </summary>
        private bool _isburn = false;
        public bool IsBurn
        {
            get { return _isburn; }
            set { _isburn = value; }
        }

        /// <summary>
        /// Each assignment clears MSG_1 and MSG_2, even when the new value equals the old one,
        /// because no comparison is made.
        /// </summary>
        public bool PIsBurn
        {
            get { return _isburn; }
            set
            {
                _isburn = value;
                OnDetailPropertyChanged("PIsBurn");
            }
        }

        /// <summary>
        /// 提示信息1
        /// </summary>
        private string _msg_1;
        public string MSG_1
        {
            get { return _msg_1; }
            set { _msg_1 = value; }
        }

        /// <summary>
        /// 提示信息2
        /// </summary>
        private string _msg_2;
        public string MSG_2
        {
            get { return _msg_2; }
            set { _msg_2 = value; }
        }

        /// <summary>
        /// 切换试验方法后，按原方法得出的提示不再适用：清空 MSG_1、MSG_2 并通知刷新
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {
                if (propertyName == "PIsBurn")
                {
                    MSG_1 = null;
                    MSG_2 = null;
                    // RefreshMsg is a plain NonSerialized delegate field, so it is null until it
                    // is assigned and again after deserialization; the prompts are cleared in that
                    // case too.
                    if (RefreshMsg != null)
                    {
                        RefreshMsg();
                    }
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
