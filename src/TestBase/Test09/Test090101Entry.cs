/*
 * An asphalt mixture test entry that holds which sub-tests are selected and how far the specimen
 * has progressed, as plain boolean flags plus a serial ID. Each value has a second P-prefixed
 * property that reads and writes the same backing field, so a write through either name is visible
 * through the other. Two callbacks can be supplied at construction; they are excluded from
 * serialization. OnDetailPropertyChanged invokes the data callback and logs and rethrows any
 * exception it raises.
 */
using System;

namespace Entry.TestBase.Test09
{
    /// <summary>
    /// 沥青混合料试验
    /// </summary>
    [Serializable]
    public class Test090101Entry : BaseEntry
    {
        /// <summary>
        /// 属性变更时候发生
        /// </summary>
        [NonSerialized]
        public Test090101EntryRefreshData RefreshData;

        /// <summary>
        /// Message callback taken from the two-argument constructor. Like RefreshData it is
        /// NonSerialized, so after deserialization it is null until assigned again.
        /// </summary>
        [NonSerialized]
        public Test090101EntryShowAvgMessage RefreshMsg;

        public Test090101Entry() { }
        /// <summary>
        /// Chains to the parameterless constructor, then stores both callbacks. Objects built with
        /// the parameterless constructor have no callbacks, and every invocation in this class is
        /// guarded against that.
        /// </summary>
        public Test090101Entry(Test090101EntryRefreshData refreshData, Test090101EntryShowAvgMessage refreshMsg)
            : this()
        {
            this.RefreshData = refreshData;
            this.RefreshMsg = refreshMsg;
        }

        /// <summary>
        /// Backing field shared by TestSerialID and PTestSerialID; the setters only store the value
        /// and run no logic.
        /// </summary>
        private string _testserialid;
        /// <summary>
        /// 试验启动时产生，代表本次试验的唯一编码
        /// </summary>
        public string TestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        #region 设计信息

        /// <summary>
        /// Selection flags all start as false. Each one is exposed twice, once here and once in the
        /// display-helper region, through the same field.
        /// </summary>
        private bool _is090102 = false;
        /// <summary>
        /// 马歇尔
        /// </summary>
        public bool Is090102
        {
            get { return _is090102; }
            set { _is090102 = value; }
        }

        private bool _is090103 = false;
        /// <summary>
        /// 高温
        /// </summary>
        public bool Is090103
        {
            get { return _is090103; }
            set { _is090103 = value; }
        }

        private bool _is090401 = false;
        /// <summary>
        /// 动稳定度
        /// </summary>
        public bool Is090401
        {
            get { return _is090401; }
            set { _is090401 = value; }
        }

        private bool _is090801 = false;
        /// <summary>
        /// 残留
        /// </summary>
        public bool Is090801
        {
            get { return _is090801; }
            set { _is090801 = value; }
        }

        #endregion

        #region 试验进程

        /// <summary>
        /// Progress flags also start as false and have no ordering enforced between them. Setting a
        /// later step does not set or check the earlier ones.
        /// </summary>
        private bool _ismarshall1 = false;
        /// <summary>
        /// 击实试件成型
        /// </summary>
        public bool IsMarshall1
        {
            get { return _ismarshall1; }
            set { _ismarshall1 = value; }
        }

        private bool _ismarshall2 = false;
        /// <summary>
        /// 试件标准条件养生
        /// </summary>
        public bool IsMarshall2
        {
            get { return _ismarshall2; }
            set { _ismarshall2 = value; }
        }

        private bool _ismarshall3 = false;
        /// <summary>
        /// 试件标准条件高温
        /// </summary>
        public bool IsMarshall3
        {
            get { return _ismarshall3; }
            set { _ismarshall3 = value; }
        }

        private bool _ismarshall4 = false;
        /// <summary>
        /// 试验机就绪
        /// </summary>
        public bool IsMarshall4
        {
            get { return _ismarshall4; }
            set { _ismarshall4 = value; }
        }

        private bool _ismarshall5 = false;
        /// <summary>
        /// 马歇尔试验
        /// </summary>
        public bool IsMarshall5
        {
            get { return _ismarshall5; }
            set { _ismarshall5 = value; }
        }

        #endregion

        #region 显示帮助属性

        /// <summary>
        /// The display-helper properties are plain aliases of the fields above. Unlike the detail
        /// entries, their setters trigger no recalculation or refresh.
        /// </summary>
        public string PTestSerialID
        {
            get { return _testserialid; }
            set { _testserialid = value; }
        }

        public bool PIs090102
        {
            get { return _is090102; }
            set { _is090102 = value; }
        }

        public bool PIs090103
        {
            get { return _is090103; }
            set { _is090103 = value; }
        }

        public bool PIs090401
        {
            get { return _is090401; }
            set { _is090401 = value; }
        }

        public bool PIs090801
        {
            get { return _is090801; }
            set { _is090801 = value; }
        }

        public bool PIsMarshall1
        {
            get { return _ismarshall1; }
            set { _ismarshall1 = value; }
        }

        public bool PIsMarshall2
        {
            get { return _ismarshall2; }
            set { _ismarshall2 = value; }
        }

        public bool PIsMarshall3
        {
            get { return _ismarshall3; }
            set { _ismarshall3 = value; }
        }

        public bool PIsMarshall4
        {
            get { return _ismarshall4; }
            set { _ismarshall4 = value; }
        }

        public bool PIsMarshall5
        {
            get { return _ismarshall5; }
            set { _ismarshall5 = value; }
        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 属性修改后触发事件
        /// </summary>
        private void OnDetailPropertyChanged(string propertyName)
        {
            // Any exception from the callback is written with its message and stack trace to the
            // log, then thrown again, so the caller still sees the failure.
            try
            {
                // With no callback attached, for example after the parameterless constructor or
                // deserialization, this does nothing.
                if (RefreshData != null)
                {
                    RefreshData();
                }
            }
            catch (Exception ex)
            {
                Utlity.LogManage.GetInstance().WriteError(ex.Message + "\n" + ex.StackTrace);
                throw ex;
            }
        }
        #endregion
    }
}
