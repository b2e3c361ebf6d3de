namespace DocumentPrint
{
    using System;
    using System.Windows;
    using System.Data.SQLite;

    /// <summary>
    /// DocumentPrintアプリケーションのクラスです。
    /// </summary>
    public partial class App : Application
    {
        public static string Title; // アプリケーション名
        public static string Theme; // テーマ
        public static SQLiteConnection Connection; // データベース接続
        public static double MMperPixel; // ピクセルあたりのミリメートル数
        public static bool Registered; // 登録状態
        public static string LicensedEmail;

        static App()
        {
            // アプリケーション名
            Title = "文書印刷支援";

            // テーマ
            Theme = "";

            // ピクセルあたりのミリメートル数
            MMperPixel = 25.4 / 96;

            // 登録状態
            Registered = false;

            LicensedEmail = "";
        }

        #region 共通文字列に入っている年月日時分秒文字列の修正
        /// <summary>
        /// 共通文字列に入っている年月日時分秒文字列の修正
        /// </summary>
        /// <param name="strText">入力文字列</param>
        /// <returns>置き換え文字列</returns>
        public static string DoReplaceDate(string strText)
        {
            // Replacements run in a fixed order with longer patterns first, so "1999" is consumed
            // before "99" could match part of it, and "08" before "8".
            string strRet = strText;
            if (strRet.Contains("1999"))
            {
                // "D4" pads the year to four digits.
                strRet = strRet.Replace("1999", DateTime.Today.Year.ToString("D4"));
            }
            if (strRet.Contains("99"))
            {
                // "D2" on the full year does not shorten it, so the four-digit year is written
                // here too.
                strRet = strRet.Replace("99", DateTime.Today.Year.ToString("D2") );
            }
            if (strRet.Contains("08"))
            {
                strRet = strRet.Replace("08", DateTime.Today.Month.ToString("D2"));
            }
            if (strRet.Contains("8"))
            {
                // "D1" applies no padding, so month 3 becomes "3" and month 11 becomes "11".
                strRet = strRet.Replace("8", DateTime.Today.Month.ToString("D1"));
            }
            if (strRet.Contains("28"))
            {
                strRet = strRet.Replace("28", DateTime.Today.Day.ToString("D2"));
            }
            if (strRet.Contains("2"))
            {
                strRet = strRet.Replace("2", DateTime.Today.Day.ToString("D1"));
            }
            if (strRet.Contains("18"))
            {
                // Hour, minute and second come from DateTime.Now, not DateTime.Today, whose time
                // of day is midnight.
                strRet = strRet.Replace("18", DateTime.Now.Hour.ToString("D2"));
            }
            if (strRet.Contains("1"))
            {
                strRet = strRet.Replace("1", DateTime.Now.Hour.ToString("D1"));
            }
            if (strRet.Contains("38"))
            {
                strRet = strRet.Replace("38", DateTime.Now.Minute.ToString("D2"));
            }
            if (strRet.Contains("3"))
            {
                strRet = strRet.Replace("3", DateTime.Now.Minute.ToString("D1"));
            }

            if (strRet.Contains("58"))
            {
                strRet = strRet.Replace("58", DateTime.Now.Second.ToString("D2"));
            }
            if (strRet.Contains("5"))
            {
                strRet = strRet.Replace("5", DateTime.Now.Second.ToString("D1"));
            }
            return strRet;
        }
        #endregion
    }
}
