/*
 * Holds one detail row with a mass and two readings and derives d from them. Each input has a
 * plain property that only stores and a P-prefixed property that stores and then calls
 * OnDetailPropertyChanged. That method recomputes d through Autod, fires the AutodAvg event when d
 * changes and then invokes RefreshData. Because Autod assigns through Pd, one input change runs
 * OnDetailPropertyChanged twice, nested, and RefreshData is invoked once per run.
 */
using System;
using Test.Model;
using Utlity;

namespace Entry.TestBase.Test04
{
    [Serializable]
    public class Test040103DetailEntry : BaseEntry
    {
        /// <summary>
        /// 刷新数据
        /// </summary>
        [NonSerialized]
        public Test040103EntryRefreshData RefreshData;

        /// <summary>
        /// Backing delegate for the AutodAvg event; being NonSerialized it is null after
        /// deserialization until handlers are added again, hence the null check before invoking it.
        /// </summary>
        [NonSerialized]
        private Test040103EntryAutodAvg _autodavg;
        public event Test040103EntryAutodAvg AutodAvg
        {
            add
            {
                _autodavg += value;
            }
            remove
            {
                _autodavg -= value;
            }
        }
        [NonSerialized]
        public Test040103EntryShowAvgMessage RefreshMsg;

        bool _isnullentry = false;
        /// <summary>
        /// Only SetNoNull changes this flag, and only to true; nothing in this class resets it.
        /// </summary>
        public bool IsNullEntry { get => _isnullentry; private set => _isnullentry = value; }
        /// <summary>
        /// 粉磨细度数据ID
        /// </summary>
        private int _testdata1id;

        /// <summary>
        /// 粉磨细度数据ID
        /// </summary>
        public int TestData1ID
        {
            get { return _testdata1id; }
            set { _testdata1id = value; }
        }


        private string _testserialid;

        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }


        /// <summary>
        /// 试验序号
        /// </summary>
        private int? _testserial;

        /// <summary>
        /// 试验序号
        /// </summary>
        public int? TestSerial
        {
            get { return _testserial; }
            set { _testserial = value; }
        }

        /// <summary>
        /// 液面初读数
        /// </summary>
        private decimal? _densitybottle1;

        /// <summary>
        /// 液面初读数
        /// </summary>
        public decimal? DensityBottle1
        {
            get { return _densitybottle1; }
            set { _densitybottle1 = value; }
        }

        /// <summary>
        /// 水泥质量
        /// </summary>
        private decimal? _mcement;

        /// <summary>
        /// 水泥质量
        /// </summary>
        public decimal? mCement
        {
            get { return _mcement; }
            set { _mcement = value; }
        }

        /// <summary>
        /// 液面终读数
        /// </summary>
        private decimal? _densitybottle2;

        /// <summary>
        /// 液面终读数
        /// </summary>
        public decimal? DensityBottle2
        {
            get { return _densitybottle2; }
            set { _densitybottle2 = value; }
        }

        /// <summary>
        /// 比表面积
        /// </summary>
        private decimal? _d;

        /// <summary>
        /// 比表面积
        /// </summary>
        public decimal? d
        {
            get { return _d; }
            set { _d = value; }
        }







        public decimal? PDensityBottle1
        {
            get { return _densitybottle1; }
            set
            {
                _densitybottle1 = value;
                OnDetailPropertyChanged("PDensityBottle1");
            }
        }


        public decimal? PmCement
        {
            get { return _mcement; }
            set
            {
                _mcement = value;
                OnDetailPropertyChanged("PmCement");
            }
        }


        public decimal? PDensityBottle2
        {
            get { return _densitybottle2; }
            set
            {
                _densitybottle2 = value;
                OnDetailPropertyChanged("PDensityBottle2");
            }
        }


        public decimal? Pd
        {
            get { return _d; }
            set
            {
                _d = value;
                OnDetailPropertyChanged("Pd");
            }
        }

        /// <summary>将当前类的Property触发属性变化事件</summary>
        /// <param name="propertyName">属性名称</param>
        private void OnDetailPropertyChanged(string propertyName)
        {
            try
            {


                // Any of the three inputs changing recomputes d, which in turn re-enters this
                // method with the name Pd.
                if (propertyName == "PmCement" || propertyName == "PDensityBottle1" || propertyName == "PDensityBottle2")
                {
                    Autod();
                }
                if (propertyName == "Pd")
                {
                    if (_autodavg != null)
                        _autodavg();
                }
                CheckNull();

                if (RefreshData != null)
                    RefreshData();
            }
            catch (Exception ex)
            {
                LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// mc × 1000 divided by the difference of the readings, final minus initial.
        /// </summary>
        Func<decimal, decimal, decimal, decimal> Getd = (mc, db1, db2) =>
            {
                return mc * 1000M / ((db2) - (db1));
            };

        private void Autod()
        {
            // Equal readings are excluded because their difference is zero and decimal division by
            // zero throws; a missing input also clears d.
            if (
                mCement != null
                && DensityBottle1 != null
                && DensityBottle2 != null
                && DensityBottle1 != DensityBottle2
            )
            {
                // Divides by 10, rounds to no decimals and multiplies back, keeping d to the
                // nearest ten: mass 60 with readings 0.3 and 20.1 gives 60000 / 19.8 = 3030.30,
                // then 303.03, rounded to 303, stored as 3030.
                Pd = DataConvert.RoundNumeric(Getd(mCement.Value, DensityBottle1.Value, DensityBottle2.Value) / 10, 0) * 10;
            }
            else
            {
                Pd = null;
            }
        }

        private void CheckNull()
        {

        }

        public void SetNoNull()
        {
            IsNullEntry = true;
        }
    }
}
