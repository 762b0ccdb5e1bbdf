namespace PbCore
{
    /// <summary>
    /// Template_Image再生フラグの変換
    /// </summary>
    public static class TemplateImagePlayConverter
    {
        public const string PLAY_STRING = "1"; //再生
        public const string STOP_STRING = "0"; //停止

        /// <summary>
        /// PD保存用文字列をテンプレートイメージ再生フラグに変換
        /// </summary>
        /// <param name="templateImagePlay">読込文字列</param>
        /// <returns>テンプレートイメージ再生フラグ</returns>
        public static bool ConvertFromString(string templateImagePlay)
        {
            // Anything other than exactly "0" counts as play, including null, empty, "1" and
            // unknown text.
            bool isTemplateImagePlay = true; //指定無し or 指定有り かつ チェック

            if ((STOP_STRING == templateImagePlay) && (!string.IsNullOrEmpty(templateImagePlay)))
            { //指定有 かつ OFF
                isTemplateImagePlay = false;
            }
            return isTemplateImagePlay;
        }

        /// <summary>
        /// テンプレートイメージ再生フラグをPD保存用文字列に変換
        /// </summary>
        /// <param name="templateImagePlay">テンプレートイメージ再生フラグ</param>
        /// <returns>保存文字列</returns>
        public static string ConvertToString(bool templateImagePlay)
        {
            // Round trip: true gives "1" and back true; false gives "0" and back false.
            string templateImagePlayString = PLAY_STRING; //デフォルトはチェックONなので1

            if (!templateImagePlay)
            { //OFFのとき
                templateImagePlayString = STOP_STRING; //0
            }

            return templateImagePlayString;
        }
    }
}
