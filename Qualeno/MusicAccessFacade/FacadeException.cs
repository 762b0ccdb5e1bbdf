/*
 * Exception carrying a music-library error code, which is POOL_USER_ERROR_UNKNOWN until the
 * thrower sets one, and optional error details.
 */
using System;

namespace Qualeno.MusicAccessFacade
{
    /// <summary>
    /// 音楽データアクセスの例外
    /// </summary>
    public class FacadeException : Exception
    {
        /// <summary>
        /// Null until a caller sets Param.
        /// </summary>
        private IErrorEventArgs m_Param;
        private ErrorId m_ErrorID = ErrorId.POOL_USER_ERROR_UNKNOWN;

        /// <summary>
        /// エラー情報
        /// </summary>
        public IErrorEventArgs Param
        {
            get { return m_Param; }
            set { m_Param = value; }
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public ErrorId ErrorID
        {
            get { return m_ErrorID; }
            set { m_ErrorID = value; }
        }
    }
}
