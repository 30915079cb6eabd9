/*
 * Plain data holder for the conditions that the system's automated test-management module passes
 * to its web service: collection method, order code and dates, state, test code, date, name,
 * person, project and type. Each property reads or writes its own backing field directly, with no
 * validation, trimming or change notification. The three dates are Nullable<DateTime>, so a date
 * that was never set reads back as null. Unlike the BaseEntry-derived entries, this class does not
 * inherit from BaseEntry and raises no property-change events.
 */
using System;

namespace Entry
{
    public class CSystestManageModel
    {
        /// <summary>
        /// Every string field starts as null and keeps whatever the caller assigns, including an
        /// empty string.
        /// </summary>
        private string strCollectMethod;
        private string strOrderCode;
        /// <summary>
        /// A null here means no order date was recorded, so callers should check HasValue before
        /// reading Value.
        /// </summary>
        private Nullable<DateTime> dtOrderDate;
        private string strOthers;
        /// <summary>
        /// Also nullable, so an order without a promised date stays null instead of becoming a
        /// default DateTime.
        /// </summary>
        private Nullable<DateTime> dtPromiseDate;
        /// <summary>
        /// State is free text, and no set of allowed values is enforced here.
        /// </summary>
        private string strState;
        private string strTestCode;
        /// <summary>
        /// As with the other dates, null means no test date was recorded.
        /// </summary>
        private Nullable<DateTime> dtTestDate;
        /// <summary>
        /// strTestName backs the TestName property; use the field name as it stands when mapping
        /// it.
        /// </summary>
        private string strTestName;
        private string strTestPerson;
        private string strTestProject;
        private string strTestType;

        //系统自动化检测模块部分字段索引器关键字
        /// <summary>
        /// 收样方式
        /// </summary>
        public string CollectMethod
        {
            get
            {
                // The getters return the stored value unchanged, so a null that was never assigned
                // comes back as null.
                return this.strCollectMethod;
            }
            set
            {
                // The setter overwrites the value without comparing it to the old one and without
                // raising any event, so a bound view is not told about the change.
                this.strCollectMethod = value;
            }
        }
        /// <summary>
        /// 委托编号
        /// </summary>
        public string OrderCode
        {
            get
            {
                return this.strOrderCode;
            }
            set
            {
                this.strOrderCode = value;
            }
        }
        /// <summary>
        /// 委托日期
        /// </summary>
        public Nullable<DateTime> OrderDate
        {
            get
            {
                return this.dtOrderDate;
            }
            set
            {
                this.dtOrderDate = value;
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Others
        {
            get
            {
                return this.strOthers;
            }
            set
            {
                this.strOthers = value;
            }
        }
        /// <summary>
        /// 承诺日期
        /// </summary>
        public Nullable<DateTime> PromiseDate
        {
            get
            {
                return this.dtPromiseDate;
            }
            set
            {
                this.dtPromiseDate = value;
            }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public string State
        {
            get
            {
                return this.strState;
            }
            set
            {
                this.strState = value;
            }
        }
        /// <summary>
        /// 试验编号
        /// </summary>
        public string TestCode
        {
            get
            {
                return this.strTestCode;
            }
            set
            {
                this.strTestCode = value;
            }
        }
        /// <summary>
        /// 试验日期
        /// </summary>
        public Nullable<DateTime> TestDate
        {
            get
            {
                return this.dtTestDate;
            }
            set
            {
                this.dtTestDate = value;
            }
        }
        /// <summary>
        /// 委托单位
        /// </summary>
        public string TestName
        {
            get
            {
                return this.strTestName;
            }
            set
            {
                this.strTestName = value;
            }
        }
        /// <summary>
        /// 试验检测人员
        /// </summary>
        public string TestPerson
        {
            get
            {
                return this.strTestPerson;
            }
            set
            {
                this.strTestPerson = value;
            }
        }
        /// <summary>
        /// 工程部位
        /// </summary>
        public string TestProject
        {
            get
            {
                return this.strTestProject;
            }
            set
            {
                this.strTestProject = value;
            }
        }
        /// <summary>
        /// 试验类别
        /// </summary>
        public string TestType
        {
            get
            {
                return this.strTestType;
            }
            set
            {
                this.strTestType = value;
            }
        }



        //系统自动化检测模块web服务条件参数字段传值 构造方法
        public CSystestManageModel()
        {

        }
        //系统自动化检测模块web服务条件参数字段传值 构造方法（重载）
        public CSystestManageModel(string strCollectMethod, string strOrderCode, Nullable<DateTime> dtOrderDate, string strOthers, Nullable<DateTime> dtPromiseDate, string strState, string strTestCode, Nullable<DateTime> dtTestDate, string strTestName, string strTestPerson, string strTestProject, string strTestType)
        {

        }

    }
}
