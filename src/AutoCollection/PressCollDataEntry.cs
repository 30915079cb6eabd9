/*
 * Holds plain data records for a loading run: one sample of force, displacement and time in
 * PressCollDataEntry, a pair of rates in LoadRate, and a yield outcome in YieldResult. None of the
 * three classes computes anything or checks its inputs. Each property only reads or writes its
 * backing field, so the code that fills them decides what the values mean and what ranges they
 * keep.
 */
using System;

namespace Entry.AutoCollection
{
    /// <summary>
    /// 采集过程中的加荷数据结构
    /// </summary>
    public class PressCollDataEntry
    {
        /// <summary>
        /// Force and displacement are decimal, so sums and differences over many samples keep
        /// base-ten precision instead of binary floating-point rounding.
        /// </summary>
        private decimal _collData;//当前采集力值
        private decimal _x;//当前力值位移
        /// <summary>
        /// If never assigned, this reads as DateTime.MinValue.
        /// </summary>
        private DateTime _collTime;//当前时间
        public decimal CollData
        {
            get { return _collData; }
            set
            {
                _collData = value;
            }
        }
        public decimal X
        {
            get { return _x; }
            set
            {
                _x = value;
            }
        }
        public DateTime CollTime
        {
            get { return _collTime; }
            set
            {
                _collTime = value;
            }
        }
    }

    /// <summary>
    /// 加载过程中数据处理的结果结构
    /// </summary>
    public class LoadRate
    {
        /// <summary>
        /// Both rates start at 0, and nothing here derives one from the other, so the caller must
        /// set each one separately.
        /// </summary>
        private decimal _rateRealTime;
        private decimal _rateAvg;
        /// <summary>
        /// 实时速率
        /// </summary>
        public decimal RateRealTime
        {
            get { return _rateRealTime; }
            set
            {
                _rateRealTime = value;
            }
        }
        /// <summary>
        /// 平均速率
        /// </summary>
        public decimal RateAvg
        {
            get { return _rateAvg; }
            set
            {
                _rateAvg = value;
            }
        }
    }

    /// <summary>
    /// 屈服结果
    /// </summary>    
    public class YieldResult
    {
        public YieldResult() { }
        /// <summary>
        /// A new instance starts with 0 here, which the documented codes read as no yield. An
        /// object that is never filled therefore reports no yield rather than failing. Values
        /// outside 0 to 2 are not rejected.
        /// </summary>
        private int _yieldType;
        /// <summary>
        /// 屈服类型 0:无屈服 1:第一屈服 2:第二屈服
        /// </summary>
        public int YieldType
        {
            get { return _yieldType; }
            set { _yieldType = value; }
        }
        private int _dataNum;
        /// <summary>
        /// 数据个数
        /// </summary>
        public int DataNum
        {
            get { return _dataNum; }
            set { _dataNum = value; }
        }
        private decimal _yieldValue;
        /// <summary>
        /// 屈服值(N)
        /// </summary>
        public decimal YieldValue
        {
            get { return _yieldValue; }
            set { _yieldValue = value; }
        }
        /// <summary>
        /// BeginX and EndX start at 0 and are stored whatever YieldType holds. Nothing checks that
        /// BeginX is not greater than EndX.
        /// </summary>
        private decimal _beginX;
        /// <summary>
        /// 第一屈服起始位移
        /// </summary>
        public decimal BeginX
        {
            get { return _beginX; }
            set { _beginX = value; }
        }
        private decimal _endX;
        /// <summary>
        /// 第一屈服截至位移
        /// </summary>
        public decimal EndX
        {
            get { return _endX; }
            set { _endX = value; }
        }
    }
}
