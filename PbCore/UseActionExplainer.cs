/*
 * Turns streams of power-mode and session-switch notifications into start and end events for three
 * user actions: switching user, locking Windows and sleeping. While started, each value is
 * appended to its list, and Explain re-reads both lists to decide whether the sequence so far
 * marks an action starting or ending. When an end is reported, the lists are cleared to begin a
 * new sequence. StartExplain must be called first, because both setters ignore input while
 * stopped.
 */
using System.Collections.Generic;
using Microsoft.Win32;

namespace PbCore
{
    /// <summary>
    /// ユーザーの変更を説明するクラス
    /// </summary>
    internal class UseActionExplainer
    {
        /// <summary>
        /// 説明中かどうか
        /// </summary>
        private bool m_IsStart;

        /// <summary>
        /// スリープ・シャットダウンの情報を保持するリスト
        /// </summary>
        private List<PowerModes> m_powerModeList;

        /// <summary>
        /// Windowsロック・ログオフの情報を保持するリスト
        /// </summary>
        private List<SessionSwitchReason> m_reasonList;

        /// <summary>
        /// Windowsロックの開始を通知済みかどうか
        /// </summary>
        private bool m_IsLockStarted;

        /// <summary>
        /// A capacity of 10 is only the starting size; the lists grow as needed.
        /// </summary>
        internal UseActionExplainer()
        {
            // スリープ・シャットダウンの情報を保持するリストを生成する
            m_powerModeList = new List<PowerModes>(10);
            // Windowsロック・ログオフの情報を保持するリストを生成する
            m_reasonList = new List<SessionSwitchReason>(10);
        }

        /// <summary>
        /// 説明を開始するメソッド
        /// </summary>
        public void StartExplain()
        {
            // Starting clears anything left from an earlier run, so each session begins with empty
            // lists.
            m_IsStart = true;
            ClearCache();
        }

        /// <summary>
        /// 説明を終了するメソッド
        /// </summary>
        public void StopExplain()
        {
            // The lists are kept here; they are cleared on the next StartExplain.
            m_IsStart = false;
        }

        /// <summary>
        /// リストに保存しているデータを削除するメソッド
        /// </summary>
        private void ClearCache()
        {
            m_powerModeList.Clear();
            m_reasonList.Clear();
            // The lock flag is reset together with the lists, because it belongs to the sequence
            // being cleared.
            m_IsLockStarted = false;
        }
        
        /// <summary>
        /// ユーザーの操作を説明するメソッド
        /// 
        /// PowerModeList、ReasonListにデータが保存される
        /// ことにより、このメソッドは呼ばれます。
        /// </summary>
        public void Explain()
        {
            // The first session reason decides a start. ConsoleDisconnect starts a user switch.
            // SessionLock starts a lock only when no power mode has been recorded, because a
            // suspend that arrives first is treated as sleep.
            if (m_reasonList.Count == 1)
            {
                switch (m_reasonList[0])
                {
                    case SessionSwitchReason.ConsoleDisconnect:
                        OnExplainedStarted(UserAction.WinSwitchUser);
                        break;
                    case SessionSwitchReason.SessionLock:
                        // Windowsバグのため、スリープをロックとして判定しないこと
                        if (m_powerModeList.Count == 0)
                        {
                            OnExplainedStarted(UserAction.WinLock);
                            // Remembered so that the matching SessionUnlock is reported as the end
                            // of a lock, not of a sleep.
                            m_IsLockStarted = true;
                        }
                        break;
                }
            }

            // Ends are judged by the newest session reason. ConsoleConnect ends a user switch only
            // when exactly two reasons are held, for example [ConsoleDisconnect, ConsoleConnect].
            if (m_reasonList.Count > 1)
            {
                switch (m_reasonList[m_reasonList.Count - 1])
                {
                    case SessionSwitchReason.ConsoleConnect:
                        if (m_reasonList.Count == 2)
                        {
                            OnExplainedEnded(UserAction.WinSwitchUser);
                            ClearCache();
                        }
                        break;
                    case SessionSwitchReason.SessionUnlock:
                        // Trace for sleep: Suspend arrives and sleep starts; SessionLock adds no
                        // lock start because a power mode exists; Resume arrives with one reason
                        // held, so nothing ends; SessionUnlock then finds no lock started and
                        // Suspend first, so sleep ends. Any other unlock ends a lock.
                        if (!m_IsLockStarted && m_powerModeList.Count > 0
                            && m_powerModeList[0] == PowerModes.Suspend)
                        {
                            OnExplainedEnded(UserAction.WinSleep);
                        }
                        else
                        {
                            OnExplainedEnded(UserAction.WinLock);
                        }
                        ClearCache();
                        break;
                }
            }

            // A lone Suspend with no session reasons starts sleep.
            if (m_powerModeList.Count == 1)
            {
                PowerModes powerMode = m_powerModeList[0];

                if (powerMode == PowerModes.Suspend
                    && m_reasonList.Count == 0)
                {
                    OnExplainedStarted(UserAction.WinSleep);
                }
            }

            // Resume as the newest power mode ends sleep only if no session reasons were seen;
            // otherwise the end waits for SessionUnlock.
            if (m_powerModeList.Count > 1)
            {
                PowerModes powerMode = m_powerModeList[m_powerModeList.Count - 1];

                if (powerMode == PowerModes.Resume)
                {
                    if (m_reasonList.Count == 0)
                    {
                        OnExplainedEnded(UserAction.WinSleep);
                        ClearCache();
                    }
                }
            }
        }

        /// <summary>
        /// PowerMode情報を設定するメソッド
        /// </summary>
        /// <param name="mode"></param>
        public void SetPowerModes(PowerModes mode)
        {
            // Input is dropped while stopped, so nothing is stored between StopExplain and
            // StartExplain.
            if (!m_IsStart)
            {
                return;
            }

            // Each value is stored before Explain runs, so Explain sees it as the newest entry.
            m_powerModeList.Add(mode);
            Explain();
        }

        /// <summary>
        /// Reason情報を設定するメソッド
        /// </summary>
        /// <param name="reason"></param>
        public void SetSessionSwitchReason(SessionSwitchReason reason)
        {
            if (!m_IsStart)
            {
                return;
            }

            m_reasonList.Add(reason);
            Explain();
        }

        /// <summary>
        /// 開始情報を管理するイベント
        /// </summary>
        public event UserActionExplainedEventHandler ExplainedStarted;

        /// <summary>
        /// 開始情報を発火するメソッド
        /// </summary>
        /// <param name="action"></param>
        private void OnExplainedStarted(UserAction action)
        {
            // Wraps the action in event arguments for the protected overload, which raises the
            // event.
            UserActionExplainedEventArgs e = new UserActionExplainedEventArgs(action);
            OnExplainedStarted(e);
        }

        /// <summary>
        /// 開始情報を発火するメソッド
        /// 
        /// イベントを発火する
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnExplainedStarted(UserActionExplainedEventArgs e)
        {
            // With no subscribers the event is skipped.
            if (ExplainedStarted != null)
            {
                ExplainedStarted(this, e);
            }
        }
        
        /// <summary>
        /// 終了情報を管理するイベント
        /// </summary>
        public event UserActionExplainedEventHandler ExplainedEnded;

        /// <summary>
        /// 終了情報を発火するメソッド
        /// </summary>
        /// <param name="action"></param>
        private void OnExplainedEnded(UserAction action)
        {
            // Wraps the action in event arguments for the protected overload, which raises the
            // event.
            UserActionExplainedEventArgs e = new UserActionExplainedEventArgs(action);
            OnExplainedEnded(e);
        }

        /// <summary>
        /// 終了情報を発火するメソッド
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnExplainedEnded(UserActionExplainedEventArgs e)
        {
            // With no subscribers the event is skipped.
            if (ExplainedEnded != null)
            {
                ExplainedEnded(this, e);
            }
        }
    }
}
