namespace DocumentPrint
{
    using System;
    using System.Text.RegularExpressions;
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
            // One pass over the text that tries the longer patterns first at each place, so
            // "1999" is taken whole before "99" could match part of it, "08" before "8", and
            // digits already written for one pattern are never replaced again by another.
            DateTime now = DateTime.Now;
            return Regex.Replace(strText, "1999|99|08|28|18|38|58|8|2|1|3|5", m =>
            {
                switch (m.Value)
                {
                    case "1999": return now.Year.ToString("D4");
                    case "99": return (now.Year % 100).ToString("D2");
                    case "08": return now.Month.ToString("D2");
                    // "D1" applies no padding, so month 3 becomes "3" and month 11 becomes "11".
                    case "8": return now.Month.ToString("D1");
                    case "28": return now.Day.ToString("D2");
                    case "2": return now.Day.ToString("D1");
                    case "18": return now.Hour.ToString("D2");
                    case "1": return now.Hour.ToString("D1");
                    case "38": return now.Minute.ToString("D2");
                    case "3": return now.Minute.ToString("D1");
                    case "58": return now.Second.ToString("D2");
                    default: return now.Second.ToString("D1");
                }
            });
        }
        #endregion
    }
}
