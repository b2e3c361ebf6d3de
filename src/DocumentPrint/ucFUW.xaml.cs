/*
 * Edits a named, ordered list of words and loads it from, or saves it to, records keyed by an id.
 * A static BindingList shared by every instance of the control feeds the grid. The add, delete,
 * move, copy and apply handlers change that list, keep WordID equal to each word's 1-based
 * position, refresh the grid and raise the bubbling DataChanged event. The CanExecute handlers
 * gate these actions by the focused row handle and by a 100-word limit on growth; the copy and
 * apply handlers rely on that gate rather than checking the row themselves. DoGetFUW fills the
 * name box and the list from storage, and DoSaveFUW writes the name back and then writes every
 * word with a number taken from its list position.
 */
namespace DocumentPrint
{
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Editors.Validation;
    using DevExpress.Xpf.Grid;
    using System;
    using System.Data.SQLite;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.ComponentModel;
    using FuwData;
    using DocumentPrint.WordStorage;

    /// <summary>
    /// 問候語画面のユーザーコントロールクラスです。
    /// </summary>
    public partial class ucFUW : UserControl
    {
        #region コマンドの定義

        /// <summary>
        /// The commands are static, so all instances share them; each one is enabled or disabled by
        /// its CanExecute handler below.
        /// </summary>
        public static RoutedCommand AddCmd = new RoutedCommand(); // 追加
        public static RoutedCommand MoveUpCmd = new RoutedCommand(); // 上へ
        public static RoutedCommand MoveDownCmd = new RoutedCommand(); // 下へ
        public static RoutedCommand DeleteCmd = new RoutedCommand(); // 削除
        public static RoutedCommand ApplyCmd = new RoutedCommand(); // 変更
        public static RoutedCommand CopyCmd = new RoutedCommand(); // コピー

        #endregion

        #region ルーティッドイベントの定義

        /// <summary>
        /// Bubble routing lets any ancestor element listen for edits made in this control without a
        /// reference to it.
        /// </summary>
        public static readonly RoutedEvent DataChangedEvent = EventManager.RegisterRoutedEvent("DataChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ucFUW));

        // イベント
        public event RoutedEventHandler DataChanged
        {
            add { AddHandler(DataChangedEvent, value); }
            remove { RemoveHandler(DataChangedEvent, value); }
        }

        /// <summary>
        /// イベントfunctionです。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void OnDataChanged(object sender, EditValueChangedEventArgs e)
        {
            // The sender and event arguments passed in are ignored, so the handlers below call
            // this with nulls after each change to the word list.
            RoutedEventArgs args = new RoutedEventArgs();
            args.RoutedEvent = ucFUW.DataChangedEvent;
            this.RaiseEvent(args);
        }
        #endregion

        #region 単語リストの作成

        /// <summary>
        /// Because the list is static, every ucFUW instance shows and edits the same words, and
        /// DoGetFUW clears and refills it for all of them.
        /// </summary>
        public static BindingList<WordData> WordList = new BindingList<WordData>(); // 単語表示用のブリンググリスト

        #endregion

        #region コンストラクタ処理
        /// <summary>
        /// ユーザーコントロールクラスのインスタンスを初期化します。
        /// </summary>
        public ucFUW()
        {
            this.InitializeComponent();

            // 単語表示用グリッドの初期化
            gridWord.ItemsSource = WordList;
        }
        #endregion
                
        #region コマンドのCanExecute判定

        /// <summary>
        /// 「追加」コマンドのCanExecuteイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExecute_AddCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is disabled at 100 words, and so is Copy.
            e.CanExecute = WordList.Count < 100;
        }

        /// <summary>
        /// 「上へ」コマンドのCanExecuteイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExecute_MoveUpCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            // Row 0 cannot move up, and a negative handle, which the click handlers treat as no
            // word selected, is excluded as well.
            e.CanExecute = tvWord.FocusedRowHandle > 0;
        }

        /// <summary>
        /// 「下へ」コマンドのCanExecuteイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExecute_MoveDownCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            // The last row cannot move down; with 3 words, rows 0 and 1 enable the command and row
            // 2 disables it.
            e.CanExecute = tvWord.FocusedRowHandle >= 0 && tvWord.FocusedRowHandle < WordList.Count - 1;
        }

        /// <summary>
        /// 「削除」コマンドのCanExecuteイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExecute_DeleteCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = tvWord.FocusedRowHandle >= 0;
        }

        /// <summary>
        /// 「コピー」コマンドのCanExecuteイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExecute_CopyCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copy needs a source row and must not push the list past the same 100-word limit that
            // Add uses.
            e.CanExecute = tvWord.FocusedRowHandle >= 0 && WordList.Count < 100;
        }

        /// <summary>
        /// 「変更」コマンドのCanExecuteイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExecute_ApplyCmd(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = tvWord.FocusedRowHandle >= 0;
        }

        #endregion
               
        #region 名称入力欄の変更イベント

        /// <summary>
        /// A null value and an empty string are both rejected, but a name made only of spaces still
        /// passes.
        /// </summary>
        private void txtFUWName_Validate(object sender, ValidationEventArgs e)
        {
            if (e.Value == null)
            {
                e.IsValid = false;
                e.ErrorContent = "名称を入力してください。";
            }
            else
            {
                string strName = e.Value.ToString();
                if (strName.Length == 0)
                {
                    e.IsValid = false;
                    e.ErrorContent = "名称を入力してください。";
                }
            }
        }

        #endregion

        #region 追加、削除、上へ、下へ、コピー、変更イベント
        /// <summary>
        /// 追加処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdAdd_Click(object sender, RoutedEventArgs e)
        {
            if (txtWordText.Text.Length == 0)
            {
                MessageBox.Show("単語を入力してください。", App.Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                txtWordText.Focus();
            }
            else
            {
                // Count is read before the Add, so the new word's WordID equals its 1-based
                // position; with 3 words it gets 4, and the focus then moves to that new last row.
                WordList.Add(new WordData { WordID = WordList.Count + 1, WordText = txtWordText.Text });
                gridWord.RefreshData();
                tvWord.FocusedRowHandle = WordList.Count - 1;
                OnDataChanged(null, null);
            }
        }
        
        /// <summary>
        /// 削除処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdDelete_Click(object sender, RoutedEventArgs e)
        {
            int intRow = tvWord.FocusedRowHandle;
            if (intRow >= 0)
            {
                MessageBoxResult result = MessageBox.Show("単語情報を削除しますか。", App.Title, MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    // Removing a row leaves a gap in the numbering; deleting the middle word of
                    // IDs 1, 2, 3 leaves 1, 3, which ReNumber turns into 1, 2.
                    WordList.RemoveAt(intRow);
                    ReNumber();
                    gridWord.RefreshData();
                    OnDataChanged(null, null);
                }
            }
            else
            {
                MessageBox.Show("削除する単語を選択してください。", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// 上へ処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdUp_Click(object sender, RoutedEventArgs e)
        {
            int intBaseRow = tvWord.FocusedRowHandle;
            int intSwapRow = intBaseRow - 1;
            if (intBaseRow >= 0)
            {
                if (intBaseRow > 0)
                {
                    // Swaps the focused word with the one above; ReNumber then makes WordID follow
                    // the new positions again, and the focus follows the moved word.
                    WordData wd = WordList[intSwapRow];
                    WordList[intSwapRow] = WordList[intBaseRow];
                    WordList[intBaseRow] = wd;
                    ReNumber();
                    gridWord.RefreshData();
                    tvWord.FocusedRowHandle = intSwapRow;
                    OnDataChanged(null, null);
                }
                else
                {
                    MessageBox.Show("これ以上上へ移動できません。", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("移動する単語を選択してください。", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        
        /// <summary>
        /// 下へ処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdDown_Click(object sender, RoutedEventArgs e)
        {
            int intBaseRow = tvWord.FocusedRowHandle;
            int intSwapRow = intBaseRow + 1;
            if (intBaseRow >= 0)
            {
                if (intBaseRow < WordList.Count - 1)
                {
                    // This mirrors the move-up case: with focus on row 1 of 3, the words in rows 1
                    // and 2 trade places and the focus follows to row 2.
                    WordData wd = WordList[intSwapRow];
                    WordList[intSwapRow] = WordList[intBaseRow];
                    WordList[intBaseRow] = wd;
                    ReNumber();
                    gridWord.RefreshData();
                    tvWord.FocusedRowHandle = intSwapRow;
                    OnDataChanged(null, null);
                }
                else
                {
                    MessageBox.Show("これ以上下へ移動できません。", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                MessageBox.Show("移動する単語を選択してください。", App.Title, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// コピー処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCopy_Click(object sender, RoutedEventArgs e)
        {
            int intRow = tvWord.FocusedRowHandle;
            // The copy is always appended at the end, not inserted after the source row.
            WordList.Add(new WordData { WordID = WordList.Count + 1, WordText = WordList[intRow].WordText });
            gridWord.RefreshData();
            OnDataChanged(null, null);
        }

        /// <summary>
        /// 変更処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdApply_Click(object sender, RoutedEventArgs e)
        {
            int intRow = tvWord.FocusedRowHandle;
            // This relies on CanExecute_ApplyCmd requiring a focused row. WordData has no change
            // notification, so the grid is refreshed explicitly to show the new text.
            WordList[intRow].WordText = txtWordText.Text;
            gridWord.RefreshData();
            OnDataChanged(null, null);
        }

        #endregion

        #region 系列番号の自動修正

        /// <summary>
        /// 系列番号の自動修正
        /// </summary>
        private void ReNumber()
        {
            // Sets each WordID to its index plus one, so the IDs run 1 to Count with no gaps after
            // a delete or swap. Callers refresh the grid afterwards because these property changes
            // do not notify it.
            for (int intRow = 0; intRow < WordList.Count; intRow++)
            {
                WordList[intRow].WordID = intRow + 1;
            }
        }

        #endregion

        #region フォーカスの変更イベント
        /// <summary>
        /// フォーカスの変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvWord_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            int intRow = tvWord.FocusedRowHandle;
            // The handle can be negative or beyond the list, so the guard protects the index.
            // Copying the text into the box lets the user edit it and then apply it to the same
            // row.
            if (intRow >= 0 && intRow < WordList.Count)
                txtWordText.Text = WordList[intRow].WordText;
        }

        #endregion

        #region 問候語のデータベースアクセス処理

        #region 取得
        /// <summary>
        /// 問候語の取得
        /// </summary>
        /// <param name="fuwID">問候語ID</param>
        public void DoGetFUW(int fuwID)
        {
            DocumentRecord objFUW = new DocumentRecord();
            objFUW.OpenById(fuwID);
            if (objFUW.ReadNext())
            {
                // If no record is read, the name box keeps whatever text it had before.
                txtFUWName.Text = objFUW.FUWName;
            }
            objFUW.CloseReader();
            objFUW = null;

            // The shared list is emptied before loading, and the stored WordID values are used as
            // they are, without renumbering.
            WordList.Clear();

            WordRecord objWord = new WordRecord();
            objWord.LoadAfterId(fuwID);
            while (objWord.ReadNext())
            {
                WordList.Add(new WordData
                {
                    WordID = objWord.WordID,
                    WordText = objWord.WordText
                });
            }
            objWord.CloseReader();
            objWord = null;
        }
        #endregion
        #region 保存
        /// <summary>
        /// 問候語の保存
        /// </summary>
        /// <param name="fuwID">問候語ID</param>
        public void DoSaveFUW(int fuwID)
        {
            DocumentRecord objFUW = new DocumentRecord();
            objFUW.OpenById(fuwID);
            if (objFUW.ReadNext())
            {
                objFUW.FUWName = txtFUWName.Text;
                objFUW.Save();
            }
            objFUW.CloseReader();
            objFUW = null;

            WordRecord objWord = new WordRecord();
            // ClearById runs once before the loop, and each word is then saved from a fresh record
            // marked as new.
            objWord.ClearById(fuwID);
            for (int intNumber = 0; intNumber < WordList.Count; intNumber++)
            {
                objWord = new WordRecord();
                objWord.SetIsNewRecord(true);
                objWord.FUWID = fuwID;
                // The number comes from the list position, not from WordData.WordID, so the saved
                // order always matches the order shown in the grid.
                objWord.WordID = intNumber + 1;
                objWord.WordText = WordList[intNumber].WordText;
                objWord.Save();
            }
            objWord = null;
        }


        #endregion

        #endregion

    }

    /// <summary>
    /// 単語データクラスです。
    /// </summary>
    public class WordData
    {
        /// <summary>
        /// The 1-based position in WordList, kept in step by ReNumber and by the add and copy
        /// handlers.
        /// </summary>
        public int WordID { get; set; } // 単語ID
        public string WordText { get; set; } // 語句
    }
}
