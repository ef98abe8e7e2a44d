/*
 * Plain data holder for one user record: user id, save date, missed and known word ids held as
 * strings, and a score. ToString returns the user id, so a list control holding these objects
 * shows only the id.
 */
namespace ixbeTra
{
    class UserInfo
    {
        private string userId;

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        private string saveDate;

        public string SaveDate
        {
            get { return saveDate; }
            set { saveDate = value; }
        }
        /// <summary>
        /// Holds ids in whatever string form the caller passes; nothing here splits or checks it.
        /// </summary>
        private string disableWordIds;

        public string DisableWordIds
        {
            get { return disableWordIds; }
            set { disableWordIds = value; }
        }
        private string enableWordIds;

        public string EnableWordIds
        {
            get { return enableWordIds; }
            set { enableWordIds = value; }
        }
        private double examScord;

        public double ExamScord
        {
            get { return examScord; }
            set { examScord = value; }
        }

        /// <summary>
        /// Returns null when userId was never set, for example after the parameterless constructor.
        /// </summary>
        public override string ToString()
        {
            return userId;
        }

        public UserInfo() { }
        public UserInfo(string userId, string saveDate,
            string disableWordIds,string enableWordIds,
            double examScord)
        {
            this.userId = userId;
            this.saveDate = saveDate;
            this.disableWordIds = disableWordIds;
            this.enableWordIds = enableWordIds;
            this.examScord = examScord;
        }

        /// <summary>
        /// Leaves enableWordIds null and examScord at 0.
        /// </summary>
        public UserInfo(string userId, string saveDate, string disableWordIds)
        {
            this.userId = userId;
            this.saveDate = saveDate;
            this.disableWordIds = disableWordIds;
        }
    }
}
