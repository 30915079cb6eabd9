/*
 * Holds the coefficients a and b of a linear relation, a SpeedPene value and the rows in
 * DetailList. Y is rebuilt from a and b into a display string on every read, and its setter
 * discards whatever is assigned, so Y can never be stored. The setters of a, b and SpeedPene
 * notify under their own names, while DetailList is a plain list with no notification.
 */
using System;
using System.Collections.Generic;

namespace Entry.TestBase.Test15
{
    /// <summary>
    /// 表T1501-03	沥青针入度（T0604-2011）
    /// </summary>
    [Serializable]
    public class Test150103Entry : BaseEntry
    {
        #region 来源数据
        private decimal? _a;
        /// <summary>
        /// 关系式a
        /// </summary>
        public decimal? a
        {
            get { return _a; }
            set
            {
                _a = value;
                OnPropertyChanged("a");
            }
        }
        private decimal? _b;
        /// <summary>
        /// 关系式
        /// </summary>
        public decimal? b
        {
            get { return _b; }
            set
            {
                _b = value;
                OnPropertyChanged("b");
            }
        }
        private string _y;
        /// <summary>
        /// :y = ax+b
        /// 根据a，b值拼组成字符串
        /// </summary>
        public string Y
        {
            // Assignments are dropped, so a write to Y from binding or deserialization has no
            // effect.
            set { }
            get
            {
                string str;
                // Because a ≠ 1 is required here, the test reduces to b > 0, and the string shows
                // a·x minus b: a 2.5 with b 3 gives "y = 2.5x - 3".
                if (a != null && b != null && (a != 0 && b != 0) && (a != 1 && a != -1) && (a == 1 || b > 0))
                {
                    str = string.Format("y = {0}x - {1}", a, b);
                }
                else if (a != null && b != null && (a != 0 && b != 0) && (a != 1 && a != -1) && (a == 1 || b <= 0))
                {
                    str = string.Format("y = {0}x + {1}",a, -b);
                }
                else if (a != null && b != null && (a != 0 && b != 0) && a == 1 && b > 0)
                {
                    str = string.Format("y = x - {0}",b);
                }
                else if (a != null && b != null && (a != 0 && b != 0) && a == 1 && b <= 0)
                {
                    str = string.Format("y = x + {0}", -b);
                }
                else if (a != null && b != null && (a != 0 && b != 0) && a == -1 && b > 0)
                {
                    str = string.Format("y = -x - {0}", b);
                }
                else if (a != null && b != null && (a != 0 && b != 0) && a == -1 && b <= 0)
                {
                    str = string.Format("y = -x + {0}", -b);
                }
                else if (a != null && a != 0 && a != 1 && a != -1 && (b == 0 || b == null))
                {
                    str = string.Format("y = {0}x", a);
                }
                else if ((a == 0 || a == null) && b != null && b != 0 && b > 0)
                {
                    str = string.Format("y = -{0}", b);
                }
                else if ((a == 0 || a == null) && b != null && b != 0 && b <= 0)
                {
                    str = string.Format("y = {0}", -b);
                }
                else if (a != null && a == 1)
                {
                    str = string.Format("y = x");
                }
                else if (a != null && a == -1)
                {
                    str = string.Format("y = -x");
                }
                else
                {
                    str = null;
                }
                return str;
            }
        }
       
        private decimal? _speedpene;
        /// <summary>
        /// 针入度速率计算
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
        #endregion

        /// <summary>
        /// Assigning DetailList raises no notification and wires nothing to this entry.
        /// </summary>
        private List<Test150103DetailEntry> detailList;
        public List<Test150103DetailEntry> DetailList
        {
            get { return detailList; }
            set { detailList = value; }
        }
    }
}
