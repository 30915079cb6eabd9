/*
 * Carries settings shared across the application context: organisation code and laboratory name,
 * product version and version type, update and database-rebuild flags, licence and password
 * strings, the supervising organisation and its query address, and two project names. Every
 * property is a plain get/set over its own backing field, with no validation, no change
 * notification and only the CLR defaults. Those defaults are null for strings, 0 for the int and
 * false for the bools.
 */
namespace Entry
{
    public class ContextEntry
    {
        #region 机构代码
        private string _orgCode;
        public string OrgCode
        {
            get { return _orgCode; }
            set { _orgCode = value; }
        }
        #endregion

        #region 机构名称
        private string _laboratoryName;
        public string LaboratoryName
        {
            get { return _laboratoryName; }
            set { _laboratoryName = value; }
        }
        #endregion

        #region 产品型号
        private string _version;
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        #endregion

        #region 版本类型
        /// <summary>
        /// VersionType is 0 until set, and this class gives its values no meaning.
        /// </summary>
        private int _versionType;
        public int VersionType
        {
            get { return _versionType; }
            set { _versionType = value; }
        }
        #endregion

        #region 更新标识
        /// <summary>
        /// UpdateSignal is only stored here, and setting it has no effect inside this class.
        /// </summary>
        private bool _updateSignal;
        public bool UpdateSignal
        {
            get { return _updateSignal; }
            set { _updateSignal = value; }
        }
        #endregion

        #region 授权码
        private string _licenseCode;
        public string LicenseCode
        {
            get { return _licenseCode; }
            set { _licenseCode = value; }
        }
        #endregion

        #region 系统密码
        private string _sysPassword;
        public string SysPassword
        {
            get { return _sysPassword; }
            set { _sysPassword = value; }
        }
        #endregion

        #region 系统密码
        /// <summary>
        /// Despite sharing its region label with the one above, this backs a separate field, so
        /// PressParaPWD and SysPassword hold independent values.
        /// </summary>
        private string _pressParaPWD;
        public string PressParaPWD
        {
            get { return _pressParaPWD; }
            set { _pressParaPWD = value; }
        }
        #endregion

        #region 重建数据库SQL脚本文件，系统自动删除数据库然后用sql脚本重建
        /// <summary>
        /// Only the flag lives here, so setting it starts nothing by itself, and any rebuild
        /// depends on code that reads it.
        /// </summary>
        private bool _reBuildSQLFlag;
        public bool ReBuildSQLFlag
        {
            get { return _reBuildSQLFlag; }
            set { _reBuildSQLFlag = value; }
        }
        #endregion

        #region 监督机构  其中一个只会生效
        /// <summary>
        /// The region says only one supervision setting takes effect, but nothing here enforces
        /// that, and the property simply stores whatever code string it is given.
        /// </summary>
        private string _monitorOrg;
        /// <summary>
        /// 监督机构编码
        /// </summary>
        public string MonitorOrg
        {
            get { return _monitorOrg; }
            set { _monitorOrg = value; }
        }
        #endregion

        #region 监督机构查询平台网址
        /// <summary>
        /// The address is kept as an unchecked string.
        /// </summary>
        private string _monitorQueryWeb;
        public string MonitorQueryWeb
        {
            get { return _monitorQueryWeb; }
            set { _monitorQueryWeb = value; }
        }

        #endregion

        #region 项目与名称修改
        /// <summary>
        /// ProjectName1 and ProjectName2 are independent, and neither falls back to the other when
        /// null.
        /// </summary>
        private string _projectName1;

        public string ProjectName1
        {
            get { return _projectName1; }
            set { _projectName1 = value; }
        }
        private string _projectName2;

        public string ProjectName2
        {
            get { return _projectName2; }
            set { _projectName2 = value; }
        }


        #endregion
    }
}
