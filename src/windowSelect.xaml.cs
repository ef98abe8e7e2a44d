/*
 * Lets the user choose which words to practise and hands them to a practice window: a book range
 * with a lesson span, a hand-picked list, a saved record, or today's missed words. Each load path
 * first clears the shared CorpseData.allWordList and then fills it. openWindow then shows
 * MainWindow or HummerWindow, depending on the open field, and reuses the same instance on later
 * runs. The range and user combo boxes are filled from the database when the window loads. A
 * registration check in the search handler limits an unregistered copy to the first range and
 * lessons up to 50.
 */
namespace ixbeTra
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Data;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// 选择练习范围的窗口
    /// </summary>
    public partial class WindowSelect : Window
    {
        /// <summary>
        /// 菜单窗口的引用
        /// </summary>
        public WindowMenu menu;
        /// <summary>
        /// 主窗体的引用
        /// </summary>
        public MainWindow main;
        /// <summary>
        /// 锤子模式窗体的引用
        /// </summary>
        public HummerWindow hammer;
        /// <summary>
        /// 打开哪个窗口mainWindow，hammer
        /// </summary>
        public string open;
        /// <summary>
        /// 单词加载的方式，从数据库加载或是从回忆加载
        /// </summary>
        public string selectType = "";
        /// <summary>
        /// 初始化
        /// </summary>
        public WindowSelect()
        {
            // Builds the XAML controls. Later handlers use txtLesson1, comBoxRange, lbAll and the
            // other named elements, so they rely on this having run.
            InitializeComponent();
        }
        /// <summary>
        /// 数据加载，加载范围的信息和激活码的信息
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void windowSelect_Loaded(object sender, RoutedEventArgs e)
        {
            //1、加载范围信息
            List<Range> rangeList = new List<Range>();
            // Each row supplies its rangeId and range columns. The rows keep the order the query
            // returns them in, and the registration check later treats index 0 as the first range.
            DataTable rangeDataTable = DBHelper.query("select * from range");
            for (int i = 0; i < rangeDataTable.Rows.Count; i++)
            {
                // Range.ToString returns only the name, so the combo box shows names while the
                // selected item still carries the RangeId that the word queries filter on.
                rangeList.Add(
                    new Range(Convert.ToInt32(rangeDataTable.Rows[i]["rangeId"]), rangeDataTable.Rows[i]["range"].ToString())
                    );
            }
            // This box is bound through ItemsSource, while the user box below is filled through
            // Items. Code reading them back casts SelectedItem to Range or UserInfo to match.
            comBoxRange.ItemsSource = rangeList;
            comBoxRange.SelectedIndex = 0;
            //2、加载激活码信息
            DataTable userDataTable = DBHelper.query("select * from userInfo");
            // Each UserInfo holds the row's userId, saveDate and disableWordId columns. The last
            // becomes DisableWordIds, the id list that the saved-record query puts into its
            // in(...) clause.
            for (int i = 0; i < userDataTable.Rows.Count; i++)
            {
                // Items are added to the box directly. When the table has no rows the box stays
                // empty, and pbBtbAddSave_MouseUp checks for that through SelectedItem.
                comboxUser.Items.Add(
                    new UserInfo(userDataTable.Rows[i]["userId"].ToString(), Convert.ToString(userDataTable.Rows[i]["saveDate"]), userDataTable.Rows[i]["disableWordId"].ToString())
                    );
            }
            comBoxRange.SelectedIndex = 0;
            // Selects the first saved record, so the load-save button works without the user
            // picking one first.
            comboxUser.SelectedIndex = 0;
        }
        /// <summary>
        /// 搜索单词,搜索单词并传数据到对应的练习窗口中，打开该窗口
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtnSearchWord_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Empties the shared word list before anything else runs. A search that stops at a
            // message box therefore leaves no words from an earlier run behind.
            CorpseData.clearAll();
            // The CPU info string is parsed as hexadecimal below. A string that is not valid hex
            // makes Convert.ToInt64 throw before any check is made.
            string cupInfo = CorpseData.GetCpuInfo();
            // Long integer arithmetic: each division truncates toward zero, and the subtraction
            // runs between the two divisions. The result is compared with the number stored in
            // reg.txt.
            long regCode = (Convert.ToInt64(cupInfo, 16) / 6666 - 9876543210) / 6666;
            int regIs = 0;
            // The copy counts as registered only when reg.txt exists and its whole text parses to
            // exactly regCode. A missing file or a different number both leave regIs at 0.
            if (System.IO.File.Exists("reg.txt"))
            {
                string reg = System.IO.File.ReadAllText("reg.txt");
                // Convert.ToInt64 throws on text that is not a plain integer, such as an empty
                // file, so that case does not fall through to the else branch.
                if (regCode == Convert.ToInt64(reg))
                {
                    regIs = 1;
                }
                else
                {
                    regIs = 0;
                }
            }
            else
            {
                regIs = 0;
            }
            // Only an unregistered copy is limited. A registered one skips straight to the general
            // input checks.
            if (regIs == 0)
            {
                try
                {
                    // Blocked when any range but the first is chosen, or when the end lesson is
                    // above 50. For example, range index 0 with lessons 1 to 50 passes, while 1 to
                    // 51 shows the trial message.
                    if (comBoxRange.SelectedIndex != 0 || (comBoxRange.SelectedIndex == 0 && Convert.ToInt32(txtLesson2.Text) > 50))
                    {
                        MessageBox.Show("未注册版本，只能试用《新概念一册》前50课", "提示");
                        return;
                    }
                }
                catch (Exception)
                {
                    // Reached when the end lesson box is not a number. After the message,
                    // execution continues to checkEmpty below.
                    MessageBox.Show("请输入正确的课程编号", "提示");
                }
            }
            //数据检测
            if (!checkEmpty())
                return;
            // The search always takes the chosen range and lessons, even after a saved record.
            selectType = "";
            //数据加载。返回false说明没有加载到单词，范围没有选择
            if (loadData())
            {
                // Runs only after loadData has filled CorpseData.allWordList, so the practice
                // window always starts with a non-empty list.
                openWindow();
                //隐藏当前窗口
                this.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// 打开窗口
        /// </summary>
        private void openWindow()
        {
            // Any value other than "mainWindow", including null, opens the hammer window.
            // btnRepeat_Click sets "mainWindow" itself, and other code is expected to set the
            // field before the search buttons are used.
            if (open == "mainWindow")
            {
                // The first run creates the window and gives it back-references to this selector
                // and the menu. Later runs reuse it and only restart the game on the new word
                // list.
                if (main == null)
                {
                    main = new MainWindow();
                    main.select = this;
                    main.menu = this.menu;
                }
                else
                {
                    // On reuse the constructor does not run again, so beginGame restarts practice
                    // with the words now in CorpseData.
                    main.beginGame();
                }
                main.Show();
            }
            else
            {
                if (hammer == null)
                {
                    hammer = new HummerWindow();
                    hammer.select = this;
                    hammer.menu = this.menu;
                }
                else
                {
                    // The hammer window is cleared before restarting, so state from the previous
                    // round does not carry into the new word list.
                    hammer.clearAll();
                    hammer.beginGame();
                }
                hammer.Show();
            }
        }


        /// <summary>
        /// 判断开始课程文本框，只能是输入数字
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void txtLesson1_KeyDown(object sender, KeyEventArgs e)
        {
            // Handled = true swallows the key, so only the digit row and numpad digits reach the
            // box. Every other key, including letters, Delete and arrows, is dropped.
            e.Handled = !((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9));
            // Backspace is let through afterwards so a typed digit can still be erased.
            if (e.Key == Key.Back)
            {
                e.Handled = false;
            }
        }
        /// <summary>
        /// 判断结束课程文本框，只能输入数字
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void txtLesson2_KeyDown(object sender, KeyEventArgs e)
        {
            // Same filter as the start lesson box: only digit and numpad digit keys, with
            // Backspace allowed by the next check.
            e.Handled = !((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9));
            if (e.Key == Key.Back)
            {
                e.Handled = false;
            }
        }
        /// <summary>
        /// 窗口关闭操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void Window_Closed(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <returns>加载数据成功，返回true，负责返回false</returns>
        private bool loadData()
        {
            // Clears the shared list, because both branches below append to it rather than replace
            // it.
            CorpseData.clearAll();
            int lessonFrom, lessonTo;
            // TryParse leaves 0 when the text is not a number. Validation has already happened in
            // checkEmpty on the search path; the load-save path does not go through checkEmpty.
            int.TryParse(txtLesson1.Text.Trim(), out lessonFrom);
            int.TryParse(txtLesson2.Text.Trim(), out lessonTo);
            // Joins each word with its meaning and type, keeps lessons from lessonFrom to lessonTo
            // inclusive, and filters on the chosen RangeId. For example, lessons 3 to 5 in range 1
            // give lesson >= 3 and lesson <= 5 and range=1.
            string sql = string.Format(@"select wordId, word,mean,range,lesson,typeName  from word,wordMean,wordType where word.wordId=wordmean.fk_wordId  and typeId=fk_typeId and lesson >= {0} and lesson <= {1} and range={2}", lessonFrom, lessonTo, ((Range)comBoxRange.SelectedItem).RangeId);
            // In saved-record mode, the lesson and range filters are replaced by the selected
            // user's stored word ids.
            if (selectType.Equals("loadSave"))
                sql = string.Format(@"select wordId, word,mean,range,lesson,typeName  from word,wordMean,wordType where word.wordId=wordmean.fk_wordId  and typeId=fk_typeId and wordId in(" + ((UserInfo)comboxUser.SelectedItem).DisableWordIds + ")");
            // The query runs in both modes, but its rows are used only when "all words" is chosen.
            // In manual mode the list box contents are used instead.
            DataTable dataTable = DBHelper.query(sql);
            // IsChecked is a nullable bool, so comparing it with true treats null as not checked
            // and takes the manual-pick branch.
            if (rbAll.IsChecked == true)
            {
                if (dataTable.Rows.Count == 0)
                {
                    MessageBox.Show("请重新选择范围，该范围内没有单词", "温馨提示");
                    return false;
                }
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    // The stored word text uses '^' where an apostrophe belongs, and it is turned
                    // back into an apostrophe here before practice.
                    CorpseData.allWordList.Add(
                        new Word(Convert.ToInt32(dataTable.Rows[i]["wordId"])
                        , dataTable.Rows[i]["word"].ToString().Replace('^', '\'')
                        , dataTable.Rows[i]["mean"].ToString()
                        , Convert.ToInt32(dataTable.Rows[i]["range"])
                        , Convert.ToInt32(dataTable.Rows[i]["lesson"])
                        ));
                }
            }
            else
            {
                // In manual mode an empty picked list stops the load, and the practice window does
                // not open.
                if (lbSelect.Items.Count == 0)
                {
                    MessageBox.Show("请选择要练习的单词", "温馨提示");
                    return false;
                }
                for (int i = 0; i < lbSelect.Items.Count; i++)
                {
                    // The Word objects already built by addWordtoAll are reused as they are,
                    // without reading the database again.
                    CorpseData.allWordList.Add((Word)lbSelect.Items[i]);
                }
            }
            // True means CorpseData.allWordList holds at least one word. Both callers open the
            // practice window only in that case.
            return true;
        }
        /// <summary>
        /// 加载回忆数据
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtbAddSave_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // With no saved record there are no saved ids to load.
            if (comboxUser.SelectedItem == null)
            {
                // An empty user box means no saved record rows were loaded.
                MessageBox.Show("还没有保存的记录", "温馨提示");
                return;
            }
            // Switches loadData to the saved-word query, until the search button switches it
            // back.
            selectType = "loadSave";
            // As with the search, the practice window opens only when words were loaded.
            if (loadData())
            {
                openWindow();
                // The search path uses Hidden instead. Both remove the window from view, but
                // Collapsed also gives up its layout space.
                this.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// 切换操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtnSearchWord_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover image for the search button; the matching Leave handler restores the resting
            // image.
            Uri uri = new Uri("images/button/粉小.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            pbBtnSearchWord.Source = imageSource;
        }
        /// <summary>
        /// 按键操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtnSearchWord_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressed image. Marking the event handled stops it bubbling further up the element
            // tree.
            Uri uri = new Uri("images/button/红小.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            pbBtnSearchWord.Source = imageSource;
            e.Handled = true;
        }
        /// <summary>
        /// 切换操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtbAddSave_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover image for the load-save button, using the same image set as the search button.
            Uri uri = new Uri("images/button/粉小.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            pbBtbAddSave.Source = imageSource;
        }
        /// <summary>
        /// 切换操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtbAddSave_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the resting image when the pointer leaves the load-save button.
            Uri uri = new Uri("images/button/绿小.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            pbBtbAddSave.Source = imageSource;
        }
        /// <summary>
        /// 按键操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtbAddSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressed image for the load-save button; marked handled like the search button's
            // press.
            Uri uri = new Uri("images/button/红小.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            pbBtbAddSave.Source = imageSource;
            e.Handled = true;
        }
        /// <summary>
        /// 切换操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtnSearchWord_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the search button's resting image when the pointer leaves.
            Uri uri = new Uri("images/button/绿小.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            pbBtnSearchWord.Source = imageSource;
        }
        /// <summary>
        /// 切换操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void pbBtbAddSave_MouseLeave_1(object sender, MouseEventArgs e)
        {
            // Sets the same resting image as pbBtbAddSave_MouseLeave.
            Uri uri = new Uri("images/button/绿小.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            pbBtbAddSave.Source = imageSource;
        }
        /// <summary>
        /// 检查是否为空
        /// </summary>
        /// <returns>检查成功，返回true，否则返回false</returns>
        public bool checkEmpty()
        {
            // Both lesson boxes must contain text. Focus goes to the start box so the user can
            // type straight away.
            if (txtLesson1.Text == "" || txtLesson2.Text == "")
            {
                MessageBox.Show("请输入要练习的单词范围（第几课）", "提示信息");
                txtLesson1.Focus();
                return false;
            }
            else
            {
                try
                {
                    // The start lesson must not be greater than the end lesson. Equal values are
                    // allowed, so 7 to 7 practises one lesson.
                    if (Convert.ToInt32(txtLesson1.Text) > Convert.ToInt32(txtLesson2.Text))
                    {
                        MessageBox.Show("请正确填写课程信息", "提示信息");
                        return false;
                    }
                }
                catch (Exception)
                {
                    // Convert.ToInt32 throws on text that is not a number, and on values outside
                    // the int range, such as a long run of pasted digits.
                    MessageBox.Show("请输入正确的课程编号", "提示");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 返回按钮，结束当前窗口，打开menu窗口
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnBackMenu_Click(object sender, RoutedEventArgs e)
        {
            // Creates a menu if none was passed in, so the back button always has a window to
            // return to.
            if (menu == null)
                menu = new WindowMenu();
            menu.Show();
            // Closes any practice windows this selector created, so none are left hidden when the
            // selector itself closes.
            if (main != null)
                main.Close();
            if (hammer != null)
                hammer.Close();
            this.Close();
        }
        /// <summary>
        /// 鼠标操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnBackMenu_MouseEnter(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/椭圆绿.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            btnBackMenu.Background = new System.Windows.Media.ImageBrush(imageSource);
        }
        /// <summary>
        /// 鼠标操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnBackMenu_MouseLeave(object sender, MouseEventArgs e)
        {
            Uri uri = new Uri("images/button/椭圆蓝.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            btnBackMenu.Background = new System.Windows.Media.ImageBrush(imageSource);
        }
        /// <summary>
        /// 重复练习按钮事件
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnRepeat_Click(object sender, RoutedEventArgs e)
        {
            // Builds its word list separately from loadData, so the chosen range, lessons and
            // manual picks are all ignored here.
            CorpseData.clearAll();
            string sql = @"select wordIds from disableword where createDate = '{0}' ";
            // Matches only rows whose createDate equals today's date as text in yyyy-MM-dd form.
            sql = string.Format(sql, DateTime.Now.Date.ToString("yyyy-MM-dd"));//获取当天的日期
            DataTable dataTable = DBHelper.query(sql);
            if (dataTable.Rows.Count == 0)
            {
                MessageBox.Show("今天还没有不会的单词", "温馨提示");
                return;
            }
            // Each row holds an id list, and the rows are joined into one comma list. For example,
            // rows "3,5" and "9" give "3,5,9," before the trailing comma is removed.
            System.Text.StringBuilder wordIdsSB = new System.Text.StringBuilder("");
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                wordIdsSB.Append(dataTable.Rows[i][0]);
                wordIdsSB.Append(",");
            }
            // At least one row exists at this point, so there is always a trailing comma to
            // remove.
            wordIdsSB.Remove(wordIdsSB.Length - 1, 1);//去掉最后一个逗号
            // Only the id, text and meaning are selected, so these Word objects are built with the
            // three-argument constructor and have no range or lesson.
            sql = string.Format(@"select wordId, word,mean  from word,wordMean where word.wordId=wordmean.fk_wordId  and word.wordId in({0})", wordIdsSB.ToString());
            DataTable wordDt = DBHelper.query(sql);
            for (int i = 0; i < wordDt.Rows.Count; i++)
            {
                CorpseData.allWordList.Add(new Word(Convert.ToInt32(wordDt.Rows[i]["wordId"])
                    , wordDt.Rows[i]["word"].ToString().Replace('^', '\'')
                    , wordDt.Rows[i]["mean"].ToString()));
            }
            // Repeat practice always uses the main window, whatever mode the menu set before.
            open = "mainWindow";
            openWindow();
            this.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// 鼠标操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnRepeat_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover image for the repeat button's background.
            Uri uri = new Uri("images/button/椭圆绿.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            btnRepeat.Background = new System.Windows.Media.ImageBrush(imageSource);
        }
        /// <summary>
        /// 鼠标操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnRepeat_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Pressed image. Unlike the image buttons above, this handler leaves the event
            // unhandled.
            Uri uri = new Uri("images/button/椭圆粉.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            btnRepeat.Background = new System.Windows.Media.ImageBrush(imageSource);
        }
        /// <summary>
        /// 鼠标操作
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnRepeat_MouseLeave(object sender, MouseEventArgs e)
        {
            // Resting image, restored when the pointer leaves the repeat button.
            Uri uri = new Uri("images/button/椭圆深蓝.gif", UriKind.Relative);
            System.Windows.Media.Imaging.BitmapImage imageSource = new BitmapImage(uri);
            btnRepeat.Background = new System.Windows.Media.ImageBrush(imageSource);
        }
        /// <summary>
        /// 改变范围的选择方式
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void rbSelect_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the two list boxes and the four move buttons used for manual picking.
            lbAll.Visibility = System.Windows.Visibility.Visible;
            lbSelect.Visibility = System.Windows.Visibility.Visible;
            btnLeft.Visibility = System.Windows.Visibility.Visible;
            btnRight.Visibility = System.Windows.Visibility.Visible;
            btnAllLeft.Visibility = System.Windows.Visibility.Visible;
            btnAllRight.Visibility = System.Windows.Visibility.Visible;
            // Fills the left list from the current range and lesson boxes each time manual mode is
            // turned on.
            addWordtoAll();
        }
        /// <summary>
        /// 手动选择
        /// </summary>
        private void addWordtoAll()
        {
            // Also empties the shared word list. loadData refills it from lbSelect when practice
            // starts.
            CorpseData.clearAll();
            int lessonFrom, lessonTo;
            // Text that is not a number leaves 0, so an empty end box gives lesson <= 0 and an
            // empty left list.
            int.TryParse(txtLesson1.Text.Trim(), out lessonFrom);
            int.TryParse(txtLesson2.Text.Trim(), out lessonTo);
            // Same range and lesson filter as loadData, so manual picking offers exactly the words
            // that "all words" mode would load.
            string sql = string.Format(@"select wordId, word,mean,range,lesson,typeName  from word,wordMean,wordType where word.wordId=wordmean.fk_wordId  and typeId=fk_typeId and lesson >= {0} and lesson <= {1} and range={2}",
                lessonFrom
                , lessonTo
                , ((Range)comBoxRange.SelectedItem).RangeId);
            DataTable dataTable = DBHelper.query(sql);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Items are appended, not replaced; rbAll_Checked and the lesson TextChanged
                // handlers are what empty this list.
                lbAll.Items.Add(
                    new Word(Convert.ToInt32(dataTable.Rows[i]["wordId"])
                    , dataTable.Rows[i]["word"].ToString().Replace('^', '\'')
                    , dataTable.Rows[i]["mean"].ToString()
                    , Convert.ToInt32(dataTable.Rows[i]["range"])
                    , Convert.ToInt32(dataTable.Rows[i]["lesson"])
                    ));
            }
        }
        /// <summary>
        /// 改变范围的选择方式
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void rbAll_Checked(object sender, RoutedEventArgs e)
        {
            // Hides the manual-pick controls when switching back to all words.
            lbAll.Visibility = System.Windows.Visibility.Collapsed;
            lbSelect.Visibility = System.Windows.Visibility.Collapsed;
            // The null checks let this run even when the buttons do not exist yet.
            if (btnLeft != null)
                btnLeft.Visibility = System.Windows.Visibility.Collapsed;
            if (btnRight != null)
                btnRight.Visibility = System.Windows.Visibility.Collapsed;
            if (btnAllLeft != null)
                btnAllLeft.Visibility = System.Windows.Visibility.Collapsed;
            if (btnAllRight != null)
                btnAllRight.Visibility = System.Windows.Visibility.Collapsed;
            // Empties both lists, so words picked by hand never carry over into the next manual
            // session.
            lbAll.Items.Clear();
            lbSelect.Items.Clear();
        }
        /// <summary>
        /// 右移选择范围移动到选择列表中
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            // Copies every selected word to the picked list before removing any, so the selection
            // is read intact.
            for (int i = 0; i < lbAll.SelectedItems.Count; i++)
            {
                lbSelect.Items.Add(lbAll.SelectedItems[i]);
            }
            // Each RemoveAt deletes the first selected item left, which also drops it from the
            // selection. For example, picks at 1 and 4 are removed as index 1 and then index 3.
            while (lbAll.SelectedItems.Count > 0)
            {
                lbAll.Items.RemoveAt(lbAll.SelectedIndex);
            }
        }
        /// <summary>
        /// 全部右移
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnAllRight_Click(object sender, RoutedEventArgs e)
        {
            // Moves every word; clearing afterwards keeps each word in exactly one list.
            for (int i = 0; i < lbAll.Items.Count; i++)
            {
                lbSelect.Items.Add(lbAll.Items[i]);
            }
            lbAll.Items.Clear();
        }
        /// <summary>
        /// 全部左移
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnAllLeft_Click(object sender, RoutedEventArgs e)
        {
            // Reverse of btnAllRight_Click: all picked words go back to the left list.
            for (int i = 0; i < lbSelect.Items.Count; i++)
            {
                lbAll.Items.Add(lbSelect.Items[i]);
            }
            lbSelect.Items.Clear();
        }
        /// <summary>
        /// 左移选择范围移动到选择列表中
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of btnRight_Click: copies the selected picked words back first, then removes
            // them one by one.
            for (int i = 0; i < lbSelect.SelectedItems.Count; i++)
            {
                lbAll.Items.Add(lbSelect.SelectedItems[i]);
            }
            while (lbSelect.SelectedItems.Count > 0)
            {
                lbSelect.Items.RemoveAt(lbSelect.SelectedIndex);
            }
        }
        /// <summary>
        /// 文本框输入数据变动的时间，修改手动选择数据
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void txtLesson2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Changing the end lesson makes the manual lists stale, so both are emptied and the
            // mode returns to all words. The null checks let this run while those controls may not
            // exist yet.
            if (lbAll != null)
                lbAll.Items.Clear();
            if (lbSelect != null)
                lbSelect.Items.Clear();
            if (rbAll != null)
                rbAll.IsChecked = true;
        }
        /// <summary>
        /// 文本框输入数据变动的时间，修改手动选择数据
        /// </summary>
        /// <param name="sender">系统参数</param>
        /// <param name="e">系统参数</param>
        private void txtLesson1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Same reset for the start lesson: any change empties the manual lists and switches
            // back to all words.
            if (lbAll != null)
                lbAll.Items.Clear();
            if (lbSelect != null)
                lbSelect.Items.Clear();
            if (rbAll != null)
                rbAll.IsChecked = true;
        }
    }
}
