/*
 * Two row carriers for the test information list, both derived from BaseEntry. InformationEntry
 * keeps the alias, name, rules, promised days and the using, auto-capture and communication
 * states, all as strings, so a day count or yes/no state is stored exactly as given.
 * InformationEntry1 holds four string columns whose backing fields are each marked NonSerialized.
 * None of the setters here raise change notification.
 */
using System;

namespace Entry.SystemManage
{
    /// <summary>
    /// 承载试验信息列表实体类
    /// </summary>
    [Serializable]
    public class InformationEntry : BaseEntry
    {
        private string _testAlias;
        /// <summary>
        /// 试验代号
        /// </summary>
        public string TestAlias
        {
            get { return _testAlias; }
            set { _testAlias = value; }
        }
        private string _testName;
        /// <summary>
        /// 试验名称
        /// </summary>
        public string TestName
        {
            get { return _testName; }
            set { _testName = value; }
        }
        private string _testrules;
        /// <summary>
        /// 试验规范
        /// </summary>
        public string TestRules
        {
            get { return _testrules; }
            set { _testrules = value; }
        }
        /// <summary>
        /// Kept as text, so a value such as "7" is never checked to be a number and an empty string
        /// is accepted.
        /// </summary>
        private string _promisedays;
        /// <summary>
        /// 承诺天数
        /// </summary>
        public string PromiseDays
        {
            get { return _promisedays; }
            set { _promisedays = value; }
        }
        /// <summary>
        /// A string rather than a bool, so whatever text the filling code uses for on and off is
        /// passed through untouched.
        /// </summary>
        private string _isusing;
        /// <summary>
        /// 是否启用
        /// </summary>
        public string IsUsing
        {
            get { return _isusing; }
            set { _isusing = value; }
        }
        private string _isauto;
        /// <summary>
        /// 是否自动采集
        /// </summary>
        public string IsAuto
        {
            get { return _isauto; }
            set { _isauto = value; }
        }
        private string _collectionstate;
        /// <summary>
        /// 通信状态
        /// </summary>
        public string CollectionState
        {
            get { return _collectionstate; }
            set { _collectionstate = value; }
        }
    }

    public class InformationEntry1 : BaseEntry
    {
        /// <summary>
        /// NonSerialized tells the runtime serializer to skip this field, and the same attribute
        /// sits on the other three, so none of these values travel with a serialized copy.
        /// </summary>
        [NonSerialized]
        private string _testCategory1;
        public string TestCategory1
        {
            get { return _testCategory1; }
            set { _testCategory1 = value; }
        }
        [NonSerialized]
        private string _testName1;
        public string TestName1
        {
            get { return _testName1; }
            set { _testName1 = value; }
        }
        [NonSerialized]
        private string _collectionstate1;
        public string CollectionState1
        {
            get { return _collectionstate1; }
            set { _collectionstate1 = value; }
        }
        [NonSerialized]
        private string _isusing1;
        public string IsUsing1
        {
            get { return _isusing1; }
            set { _isusing1 = value; }
        }
    }
}
