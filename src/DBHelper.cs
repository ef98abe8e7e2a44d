/*
 * Static SQLite access over one shared connection to the DB/meword file under the application base
 * directory. The connection is built in the static constructor. query hands it to a data adapter
 * that fills a DataTable. execute, both getId overloads and ExecuteSql open it, run one command
 * and close it in finally. A failure shows a message box and returns -1. Because all callers share
 * this one connection object, commands must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows;

namespace ixbeTra
{
    public class DBHelper
    {
        private static string connstr = "data source=db/meword";

        public static SQLiteConnection conn = null;

        static DBHelper()
        {
            // Runs once before first use; the path is absolute, so it does not depend on the
            // working directory.
            conn = new SQLiteConnection(string.Format("Data Source={0}DB/meword;Version=3;", AppDomain.CurrentDomain.SetupInformation.ApplicationBase));
        }
        /// <summary>
        /// Never opens the connection itself; the adapter's Fill opens and closes it around the
        /// read.
        /// </summary>
        public static DataTable query(string sql)
        {
            DataTable dt = new DataTable();
            SQLiteDataAdapter sda = new SQLiteDataAdapter(sql, conn);
            sda.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Returns the affected row count, or -1 after any exception has been shown to the user.
        /// </summary>
        public static int execute(string sql)
        {
          
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
            finally
            {
                conn.Close();
            }

            return -1;
        }

        /// <summary>
        /// Returns the first column of the first row as an int. A null scalar converts to 0, and -1
        /// means the command failed.
        /// </summary>
        public static int getId(string sql)
        {
            int id=-1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                conn.Open();
                id =Convert.ToInt32(cmd.ExecuteScalar());

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// Parameters are attached before the connection opens. The list's SQLiteParameter objects
        /// become owned by this command.
        /// </summary>
        public static int getId(string sql, List<SQLiteParameter> para)
        {
            int id=-1;
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sql, conn);
                foreach (SQLiteParameter parameter in para)
                {
                    cmd.Parameters.Add(parameter);
                }
                conn.Open();
                id =Convert.ToInt32(cmd.ExecuteScalar());

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误提示");
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// Statement text containing lowercase "insert" runs through ExecuteScalar, whose first
        /// column is converted and returned. Anything else returns the affected row count. Only
        /// SQLiteException is caught here, but finally still closes the connection for other
        /// exceptions.
        /// </summary>
        public static int ExecuteSql(string SQLString, List<SQLiteParameter> para)
        {
            using (SQLiteCommand cmd = new SQLiteCommand(SQLString, conn))
            {
                try
                {
                    conn.Open();
                    foreach (SQLiteParameter parameter in para)
                    {
                        cmd.Parameters.Add(parameter);
                    }
                    int rows = 0;
                    if (SQLString.IndexOf("insert") != -1)
                        rows = Convert.ToInt32(cmd.ExecuteScalar());
                    else
                        rows = cmd.ExecuteNonQuery();
                    return rows;
                }
                catch (System.Data.SQLite.SQLiteException e)
                {
                    MessageBox.Show(e.Message, "错误提示");
                }
                finally
                {
                    conn.Close();
                }
               return  -1;
            }
        }
    }
}
