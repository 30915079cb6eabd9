/*
 * Carries one user's leader, id, image, name and type between layers as plain properties, with no
 * validation or change notification.
 */
namespace Entry
{
    public class CUserManageModel
    {
        private string strLeader;
        private string strUserId;
        /// <summary>
        /// Typed as object, so the image can hold any value and callers must cast it to whatever
        /// form they stored.
        /// </summary>
        private object oUserImage;
        private string strUserName;
        private string strUserType;

        public CUserManageModel() { }
        /// <summary>
        /// Copies all five arguments as given; null arguments are kept as null.
        /// </summary>
        public CUserManageModel(string strLeader, string strUserId, object oUserImage, string strUserName, string strUserType)
        {
            this.strLeader = strLeader;
            this.strUserId = strUserId;
            this.oUserImage = oUserImage;
            this.strUserName = strUserName;
            this.strUserType = strUserType;
        }
        public string Leader
        {
            get { return strLeader; }
            set { strLeader = value; }
        }
        public string UserId
        {
            get { return strUserId; }
            set { strUserId = value; }
        }
        public object UserImage
        {
            get { return oUserImage; }
            set { oUserImage = value; }
        }
        public string UserName
        {
            get { return strUserName; }
            set { strUserName = value; }
        }
        public string UserType
        {
            get { return strUserType; }
            set { strUserType = value; }
        }

    }
}
