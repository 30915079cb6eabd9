/*
 * Holds an elastic recovery result with two row lists, and keeps AvgElasRecoRate in step with the
 * first list. Assigning ElasRecoList hooks SetAvg into each row's GetAvg callback. When SetAvg
 * receives "ElasRecoRate", it averages that value from the first three rows through GetAvg and
 * stores the result via the notifying AvgElasRecoRate setter.
 */
using System;
using Utlity;
using System.Collections.Generic;

namespace Entry.TestBase.Test08
{
    [Serializable]
    public class Test080801Entry : BaseEntry
    {
        #region 参数属性

        /// <summary>
        /// SetAvg writes this through the setter that raises the AvgElasRecoRate change
        /// notification.
        /// </summary>
        private Decimal? _avgelasrecorate;
        /// <summary>
        /// 平均弹性回复率
        /// </summary>
        public Decimal? AvgElasRecoRate
        {
            get
            {
                return this._avgelasrecorate;
            }
            set
            {
                this._avgelasrecorate = value;
                this.OnPropertyChanged("AvgElasRecoRate");
            }
        }

        private Int32 _upload = 0;
        /// <summary>
        /// 上传次数
        /// </summary>
        public Int32 Upload
        {
            get
            {
                return this._upload;
            }
            set
            {
                this._upload = value;
            }
        }

        private Int32 _download = 0;
        /// <summary>
        /// 下载次数
        /// </summary>
        public Int32 Download
        {
            get
            {
                return this._download;
            }
            set
            {
                this._download = value;
            }
        }
       
        private List<Test080801DetailEntry_1> elsaRecoList;
        /// <summary>
        /// 弹性回复表
        /// </summary>
        public List<Test080801DetailEntry_1> ElasRecoList
        {
            get { return elsaRecoList; }
            // The assigned list must not be null, since each item is visited; only rows present at
            // assignment are hooked, and rows added to the list later are not.
            set { elsaRecoList = value;
            foreach (var item in elsaRecoList)
            {
                item.GetAvg = new Test080801DetailEntry_1.Test080801GetAvg(SetAvg);
            }
            }
        }


        /// <summary>
        /// Stored as given; this class attaches no callback to these rows.
        /// </summary>
        private List<Test080801DetailEntry_2> peevaList;
        /// <summary>
        /// 低温延度表
        /// </summary>
        public List<Test080801DetailEntry_2> PEEVAList
        {
            get { return peevaList; }
            set { peevaList = value; }
        }
        #endregion

        #region 定义方法
        /// <summary>
        /// Acts only on "ElasRecoRate"; it indexes rows 0 to 2, so the list needs at least three
        /// rows by then.
        /// </summary>
        public void SetAvg(string propertyName)
        {

            if (propertyName == "ElasRecoRate")
            {
                var value1 = ElasRecoList[0].ElasRecoRate;
                var value2 = ElasRecoList[1].ElasRecoRate;
                var value3 = ElasRecoList[2].ElasRecoRate;
                AvgElasRecoRate = GetAvg(value1, value2, value3, 1);

            }
        }
        /// <summary>
        /// Averages whichever of the three values are non-null and rounds the result with
        /// RoundNumeric at precision len; if all three are null, the result is null. Example: 80,
        /// null, 90 take the two-value branch and give (80 + 90) / 2 = 85.
        /// </summary>
        private Decimal? GetAvg(Decimal? exp1, Decimal? exp2, Decimal? exp3, int len)
        {
            Decimal? result = null;
            if (exp1 != null && exp2 != null && exp3 != null)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp2.Value + exp3.Value) / 3, len);
            }
            else if (exp1 == null && exp2 != null && exp3 != null)
            {
                result = DataConvert.RoundNumeric((exp2.Value + exp3.Value) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 != null)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp3.Value) / 2, len);
            }
            else if (exp1 != null && exp2 != null && exp3 == null)
            {
                result = DataConvert.RoundNumeric((exp1.Value + exp2.Value) / 2, len);
            }
            else if (exp1 != null && exp2 == null && exp3 == null)
            {
                result = DataConvert.RoundNumeric(exp1.Value, len);
            }
            else if (exp1 == null && exp2 != null && exp3 == null)
            {
                result = DataConvert.RoundNumeric(exp2.Value, len);
            }
            else if (exp1 == null && exp2 == null && exp3 != null)
            {
                result = DataConvert.RoundNumeric(exp3.Value, len);
            }
            return result;
        }
        #endregion
    }
}
