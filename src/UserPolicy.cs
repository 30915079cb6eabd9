/*
 * Holds one user's name and ID, a test code, and two permission flags for checking and approving,
 * as plain fields with unchecked getters and setters.
 */
namespace Entry
{
    public class UserPolicy
    {
        private string _userName;
        private int _userID;
        private string _testCode;
        /// <summary>
        /// Both flags default to false, so a new instance grants neither permission until they are
        /// set.
        /// </summary>
        private bool _hasCheck;
        private bool _hasApprove;

        /// <summary>
        /// 用户姓名
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// 用户id
        /// </summary>
        public int UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        /// <summary>
        ///   项目代号
        /// </summary>
        public string TestCode
        {
            get { return _testCode; }
            set { _testCode = value; }
        }

        /// <summary>
        /// 复核权限
        /// </summary>
        public bool HasCheck
        {
            get { return _hasCheck; }
            set { _hasCheck = value; }
        }

        /// <summary>
        /// 批准权限
        /// </summary>
        public bool HasApprove
        {
            get { return _hasApprove; }
            set { _hasApprove = value; }
        }
    }
}
