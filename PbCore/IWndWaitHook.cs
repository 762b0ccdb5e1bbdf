using System;


namespace PbCore
{
	/// <summary>
	/// IWndWaitHook
	/// </summary>
	public interface IWndWaitHook : IDisposable
	{
		/// <summary>
		/// Hwnd
		/// </summary>
		IntPtr Hwnd
		{
			// Extends IDisposable, so release it with a using block or by calling Dispose.
			get;
		}

		/// <summary>
		/// HOOKウインドウを無効かどうか設定
		/// </summary>
		/// <param name="IsEnable">有効ならtrue</param>
		void EnableHookWindow(Boolean IsEnable);

		/// <summary>
		/// カーソルの形を変える
		/// </summary>
		/// <param name="isWait">WAITカーソルに変更</param>
		void ChangeWaitCursor(Boolean isWait);

		/// <summary>
		/// HOOKウインドウの可否状態
		/// </summary>
		Boolean IsHookWindowEnabled
		{
			get;
		}

        /// <summary>
        /// IsWaitCursor
        /// </summary>
		Boolean IsWaitCursor
		{
			// IsWaitCursor is read-only, while IsAwaysWait has a setter.
			get;
		}

		/// <summary>
		/// IsAwaysWait
		/// </summary>
		Boolean IsAwaysWait
		{
			get;
			set;
		}
	}
}
