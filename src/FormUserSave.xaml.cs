/*
 * Dialog that stores the current missed word ids under a user id chosen or typed in the combo box.
 * On load it lists existing ids from userInfo. On save it joins the ids, counts rows with that
 * user id, and then inserts a new row or updates the existing one through parameterised SQL before
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text;
using System.Data.SQLite;

namespace ixbeTra
{
    /// <summary>
    /// FormUserSave.xaml 的交互逻辑
    /// </summary>
    public partial class FormUserSave : Window
    {
        public FormUserSave()
        {
            InitializeComponent();

         
            
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string sqlInfo = "select userId from userInfo";
            System.Data.DataTable dtInfo = DBHelper.query(sqlInfo);
            for (int i = 0; i < dtInfo.Rows.Count; i++)
            {
                cbxUser.Items.Add(dtInfo.Rows[i]["userId"]);
            }
        }

        private void btnSaveUser_Click(object sender, RoutedEventArgs e)
        {
            // An empty user id saves nothing and leaves the dialog open.
            if (cbxUser.Text == null || cbxUser.Text == "")
                return;
            
            StringBuilder sb = new StringBuilder("");
            string ids = "";
            if (CorpseData.disableWordList.Count > 0)
            {
                foreach (Word word in CorpseData.disableWordList)
                {
                    sb.Append(word.WordId + ",");
                }
                // Strips the trailing comma, e.g. "12,40," becomes "12,40"; with no missed words
                // ids stays "".
                ids = sb.ToString().Substring(0, sb.Length - 1); 
            }
            string sql = "select count(*) from userInfo where userId=@userId";
            List<SQLiteParameter> para = new List<SQLiteParameter>();
            para.Add(new SQLiteParameter("@userId", cbxUser.Text));
            // Only a count of exactly 0 takes the insert path; any other value, including -1 from
            // a failed query, leads to the update.
            int count = DBHelper.getId(sql, para);
            // The write statement gets its own parameter list, separate from the one handed to the
            // count command.
            para = new List<SQLiteParameter>();
            if (count == 0)
            {
                sql = @"insert into userInfo(
                        userId,saveDate,disableWordId,enableWordId,
                        examScord) values(@userId,@saveDate,@disableWordId,@enableWordId,@examScord)";
                para.Add(new SQLiteParameter("@userId", cbxUser.Text));
                para.Add(new SQLiteParameter("@saveDate", DateTime.Now.ToString()));
                para.Add(new SQLiteParameter("@disableWordId", ids));
                para.Add(new SQLiteParameter("@enableWordId", ""));
                // A new row starts with score 0; the update branch leaves any stored score
                // unchanged.
                para.Add(new SQLiteParameter("@examScord", 0.00));
            }
            else
            {
                sql = @"update userInfo set saveDate=@saveDate,
                        disableWordId=@disableWordId,enableWordId=@enableWordId where userId=@userId";
                para.Add(new SQLiteParameter("@saveDate", DateTime.Now.ToString()));
                para.Add(new SQLiteParameter("@disableWordId", ids));
                para.Add(new SQLiteParameter("@enableWordId", ""));
                para.Add(new SQLiteParameter("@userId", cbxUser.Text));
            }
            // The insert text contains "insert", so ExecuteSql runs it as a scalar; the return
            // value is not used either way.
            DBHelper.ExecuteSql(sql, para);
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
