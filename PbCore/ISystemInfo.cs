#region Using Directives

using System;
using System.Windows.Forms;
using System.Windows.Media;



#endregion


namespace PbCore
{
	/// <summary>
	/// システム情報インターフェース
	/// </summary>
	public interface ISystemInfo
	{
        /// <summary>
        /// NumberOfProcessors
        /// </summary>
		int NumberOfProcessors
		{
			get;
		}

        /// <summary>
        /// Version
        /// </summary>
		OS_VERSION Version
		{
			get;
		}

		/// <summary>
		/// DPIValue
		/// </summary>
		int DPIValue
		{
			// Both values are ints, so dividing one by the other needs a floating cast. For
			// example, 144 / 96 in int gives 1, not 1.5.
			get;
		}

		/// <summary>
		/// DefaultDPIValue
		/// </summary>
		int DefaultDPIValue
		{
			get;
		}

        /// <summary>
        /// メッセージイコンを取得する
        /// </summary>
		ImageSource GetMessageBoxIcon(MessageBoxIcon icon);

        /// <summary>
        /// パーのイコンを取得する
        /// </summary>
        /// <param name="strpath">パス</param>
        /// <param name="bsmall">小さいイコン</param>
        ImageSource GetIcon(String strpath, Boolean bsmall);
		
        /// <summary>
		/// GetIcon
		/// </summary>
		/// <param name="imagePtr">アイコンのIntPtr</param>
		ImageSource GetIcon(IntPtr imagePtr);
	}
}
