/*
 * Holds one specimen's measurements: two side lengths for each of the top and bottom faces, two
 * heights, area, limit load and compressive strength. Each value has a plain property and a
 * P-prefixed property that share one field. Only the P-prefixed setters call OnPropertyChanged.
 * When OnValueChangedCals gets the name of a changed side length it recomputes area and then
 * strength; a changed load recomputes strength only. Every strength recalculation raises
 * CmprStrthChanged. The pair averages PAvgLtop, PAvgLbottom and PAvgh are worked out each time
 * they are read.
 */
using System;
using Utlity;

namespace Entry.TestBase.Test03
{
    /// <summary>
    ///  酸碱ịch木擠出呎寸
    /// </summary>
    [Serializable()]
    public class Test030101DetailEntry2 : BaseEntry
    {
        private int _testdata2id;
        /// <summary>
        /// 試樣序號編碼
        /// </summary>
        public int TestData2ID
        {
            get { return _testdata2id; }
            set { _testdata2id = value; }
        }

        private string _testserialid;
        /// <summary>
        /// 試樣序號
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        private Nullable<int> _groupid;
        /// <summary>
        /// 組別 1:軟質 2:硬質
        /// </summary>
        public Nullable<int> GroupID
        {
            get { return _groupid; }
            set { _groupid = value; }
        }

        private Nullable<int> _testserial;
        /// <summary>
        /// 試驗序號
        /// </summary>
        public Nullable<int> TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// Both Ltop1 and PLtop1 use this field, and each measured field below is paired the same
        /// way. Values assigned through the plain properties raise no change notification.
        /// </summary>
        private Nullable<decimal> _ltop1;
        /// <summary>
        /// 上表面邊長一
        /// </summary>
        public Nullable<decimal> Ltop1
        {
            get { return _ltop1; }
            set
            {
                _ltop1 = value;
            }
        }
        private Nullable<decimal> _ltop2;
        /// <summary>
        /// 上表面邊長二
        /// </summary>
        public Nullable<decimal> Ltop2
        {
            get { return _ltop2; }
            set
            {
                _ltop2 = value;
            }
        }

        private Nullable<decimal> _lbottom1;
        /// <summary>
        /// 下表面邊長一
        /// </summary>
        public Nullable<decimal> Lbottom1
        {
            get { return _lbottom1; }
            set
            {
                _lbottom1 = value;
            }
        }

        private Nullable<decimal> _lbottom2;
        /// <summary>
        /// 下表面邊長二
        /// </summary>
        public Nullable<decimal> Lbottom2
        {
            get { return _lbottom2; }
            set
            {
                _lbottom2 = value;
            }
        }

        /// <summary>
        /// The heights feed only PAvgh; they play no part in the area or strength calculations.
        /// </summary>
        private Nullable<decimal> _h1;
        /// <summary>
        /// 高度一
        /// </summary>
        public Nullable<decimal> h1
        {
            get { return _h1; }
            set
            {
                _h1 = value;
            }
        }

        private Nullable<decimal> _h2;
        /// <summary>
        /// 高度二
        /// </summary>
        public Nullable<decimal> h2
        {
            get { return _h2; }
            set
            {
                _h2 = value;
            }
        }

        private Nullable<decimal> _area;
        /// <summary>
        /// 面積
        /// </summary>
        public Nullable<decimal> Area
        {
            get { return _area; }
            set
            {
                _area = value;
            }
        }

        private Nullable<decimal> _limitload;
        /// <summary>
        /// 極限荷重
        /// </summary>
        public Nullable<decimal> LimitLoad
        {
            get { return _limitload; }
            set
            {
                _limitload = value;
            }
        }
        
        private Nullable<decimal> _cmprstrth;
        /// <summary>
        /// 壓縮強度
        /// </summary>
        public Nullable<decimal> CmprStrth
        {
            get { return _cmprstrth; }
            set
            {
                _cmprstrth = value;
            }
        }


        /// <summary>
        /// 上表面邊長一
        /// </summary>
        public Nullable<decimal> PLtop1
        {
            get { return _ltop1; }
            set
            {
                _ltop1 = value;
                // The name passed here must match the string OnValueChangedCals compares against,
                // or the side-length change will not trigger recalculation there.
                OnPropertyChanged("PLtop1");
            }
        }

        /// <summary>
        /// 上表面邊長二
        /// </summary> 
        public Nullable<decimal> PLtop2
        {
            get { return _ltop2; }
            set
            {
                _ltop2 = value;
                OnPropertyChanged("PLtop2");
            }
        }
        /// <summary>
        /// 下表面邊長一
        /// </summary> 
        public Nullable<decimal> PLbottom1
        {
            get { return _lbottom1; }
            set
            {
                _lbottom1 = value;
                OnPropertyChanged("PLbottom1");
            }
        }
        /// <summary>
        /// 下表面邊長二
        /// </summary>
        public Nullable<decimal> PLbottom2
        {
            get { return _lbottom2; }
            set
            {
                _lbottom2 = value;
                OnPropertyChanged("PLbottom2");
            }
        }
        /// <summary>
        /// 高度一
        /// </summary> 
        public Nullable<decimal> Ph1
        {
            get { return _h1; }
            set
            {
                _h1 = value;
                OnPropertyChanged("Ph1");
            }
        }
        /// <summary>
        /// 高度二
        /// </summary>
        public Nullable<decimal> Ph2
        {
            get { return _h2; }
            set
            {
                _h2 = value;
                OnPropertyChanged("Ph2");
            }
        }
        /// <summary>
        /// 面積
        /// </summary>
        public Nullable<decimal> PArea
        {
            get { return _area; }
            set
            {
                _area = value;
                OnPropertyChanged("PArea");
            }
        }
        /// <summary>
        /// 極限荷重
        /// </summary>
        public Nullable<decimal> PLimitLoad
        {
            get { return _limitload; }
            set
            {
                _limitload = value;
                OnPropertyChanged("PLimitLoad");
            }
        }

        /// <summary>
        /// 壓縮強度
        /// </summary>
        public Nullable<decimal> PCmprStrth
        {
            get { return _cmprstrth; }
            set
            {
                _cmprstrth = value;
                OnPropertyChanged("PCmprStrth");
            }
        }
        #region 平均


        public Nullable<decimal> PAvgLtop
        {
            get
            {
                // GetAvg2 falls back to whichever value is present. For example, Ltop1 20.0 with
                // Ltop2 null gives 20.0, and both null gives null.
                var v = GetAvg2(Ltop1, Ltop2);
                if (!v.HasValue)
                    return null;
                else return DataConvert.RoundNumeric(v.Value, 1);
            }
        }

        public Nullable<decimal> PAvgLbottom
        {
            get
            {
                var v = GetAvg2(Lbottom1, Lbottom2);
                if (!v.HasValue)
                    return null;
                else return DataConvert.RoundNumeric(v.Value, 1); 
            }
        }

        public Nullable<decimal> PAvgh
        {
            get
            {
                var v = GetAvg2(h1, h2);
                if (!v.HasValue)
                    return null;
                else return DataConvert.RoundNumeric(v.Value, 1); 
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// 壓縮強度修改事件
        /// </summary>
        [field: NonSerialized]
        public event Action CmprStrthChanged;
        #endregion

        /// <summary>
        /// 檢測值變化后聯動計算封裝方法
        /// </summary>
        /// <param name="propertyName">屬性名稱</param>
        public override void OnValueChangedCals(string propertyName)
        {
            try
            {
                // The base handling runs before this class's own recalculation.
                base.OnValueChangedCals(propertyName);
                // Area has to be recomputed before strength, because AutoCmprStrth reads PArea.
                // Height names are not listed here, so changing a height leaves area and strength
                // unchanged.
                if (propertyName == "PLtop1" || propertyName == "PLtop2" || propertyName == "PLbottom1" || propertyName == "PLbottom2")
                {
                    AutoArea();
                    AutoCmprStrth();
                }
                if (propertyName == "PLimitLoad")
                {
                    AutoCmprStrth();
                }
            }
            catch (Exception e)
            {
                LogManage.GetInstance().WriteError(e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }
        /// <summary>
        /// 自動計算壓縮強度（面積的計算）
        /// </summary>
        private void AutoCmprStrth()
        {
            // A missing load, a missing area or an area of zero clears the strength instead of
            // dividing; CmprStrthChanged is raised in both branches.
            if (PLimitLoad != null && PArea != null && PArea.Value != 0)
            {
                // Example: a limit load of 1200 over an area of 400.0 gives 3.0.
                PCmprStrth = DataConvert.RoundNumeric(GetCmprStrth(PLimitLoad.Value, PArea.Value), 1);
                if (CmprStrthChanged != null)
                {
                    CmprStrthChanged();
                }
            }
            else
            {
                PCmprStrth = null;
                if (CmprStrthChanged != null)
                {
                    CmprStrthChanged();
                }
            }
        }

        /// <summary>
        /// 自動計算面積
        /// </summary>
        private void AutoArea()
        {
            // Each face's area is the square of its mean side, and that mean is already rounded to
            // one decimal place. The specimen area is the mean of the two face areas. Example: top
            // sides 20.0 and 20.4 give 20.2, so 408.04; bottom sides 20.0 and 20.0 give 400; the
            // mean is 404.02, rounded to 404.0.
            var v1 = GetArea(PAvgLtop);
            var v2 = GetArea(PAvgLbottom);
            var v = GetAvg2(v1, v2);
            if (!v.HasValue)
                PArea = null;
            else PArea = DataConvert.RoundNumeric(v.Value, 1);
        }

        #region function
        /// <summary>
        /// 獲取兩個數的平均值
        /// </summary>
        private Func<Nullable<decimal>, Nullable<decimal>, Nullable<decimal>> GetAvg2 = (Nullable<decimal> v1, Nullable<decimal> v2) =>
        {
            // A single missing value does not make the result null; only two missing values do.
            if (!v1.HasValue)
                return v2;
            else if (!v2.HasValue)
                return v1; 
            else return (v1.Value + v2.Value) / 2;
        };
        /// <summary>
        /// 獲取面積
        /// </summary>
        private Func<Nullable<decimal>, Nullable<decimal>> GetArea = (Nullable<decimal> l) =>
        {
            // Squares the given length, which treats each face as a square with that side.
            if (!l.HasValue)
                return null;
            else return l.Value * l.Value;
        };

        /// <summary>
        /// 求壓縮強度
        /// </summary>
        private Func<decimal, decimal, decimal> GetCmprStrth = (decimal limitLoad, decimal area) =>
        {
            // No zero check is made here; AutoCmprStrth only calls this when the area is not zero.
            return limitLoad / area;
        };

        #endregion
    }
}
