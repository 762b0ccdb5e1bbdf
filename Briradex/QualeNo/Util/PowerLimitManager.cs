/*
 * Keeps one manager per process, built by the first call to CreateInstance, which also fixes the
 * dispatcher that receives all later work. Windows power-mode and session-switch notifications are
 * only queued onto that dispatcher and passed to the explainer there. The explainer then raises
 * its started or ended events on that thread, and the manager stops or plays the registered
 * windows in response.
 */
namespace Briradex.QualeNo.Util
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Threading;
    using Microsoft.Win32;

    using PbCore;

    /// <summary>
    /// Stops the players of the registered windows (IPowerLimit) while Windows sleeps, is locked or
    /// switched to another user (UseActionExplainer), and plays again those that need it afterwards.
    /// </summary>
    public class PowerLimitManager
    {
        #region Fields

        /// <summary>
        /// Made lazily without locking, so the first CreateInstance call must come from the thread
        /// whose dispatcher should run the explainer.
        /// </summary>
        private static PowerLimitManager m_Instance = null;

        private List<IPowerLimit> m_PowerLimits = new List<IPowerLimit>();
        private UseActionExplainer m_Explainer = new UseActionExplainer();
        /// <summary>
        /// Captured when the instance is built, so it belongs to the thread that first called
        /// CreateInstance.
        /// </summary>
        private Dispatcher m_Dispatcher = Dispatcher.CurrentDispatcher;

        #endregion

        #region Constructor

        private PowerLimitManager()
        {
            this.m_Explainer.ExplainedStarted += new UserActionExplainedEventHandler(this.Explainer_ExplainedStarted);
            this.m_Explainer.ExplainedEnded += new UserActionExplainedEventHandler(this.Explainer_ExplainedEnded);
            this.m_Explainer.StartExplain();

            // SystemEvents may raise these on a thread of their own, which is why the handlers
            // below only queue the work.
            SystemEvents.PowerModeChanged += new PowerModeChangedEventHandler(this.SystemEvents_PowerModeChanged);
            SystemEvents.SessionSwitch += new SessionSwitchEventHandler(this.SystemEvents_SessionSwitch);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The manager (made on the UI thread at the first call)
        /// </summary>
        public static PowerLimitManager CreateInstance()
        {
            if (null == m_Instance)
            {
                m_Instance = new PowerLimitManager();
            }
            return m_Instance;
        }

        public void Register(IPowerLimit powerLimit)
        {
            // A second Register of the same window is ignored, so each event stops or plays it
            // once.
            if (!this.m_PowerLimits.Contains(powerLimit))
            {
                this.m_PowerLimits.Add(powerLimit);
            }
        }

        public void UnRegister(IPowerLimit powerLimit)
        {
            // Removing a window that was never registered does nothing.
            this.m_PowerLimits.Remove(powerLimit);
        }

        #endregion

        #region Event handlers

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            // Queued rather than run here, so the explainer only ever runs on the captured
            // dispatcher.
            this.m_Dispatcher.BeginInvoke(new Action<PowerModes>(this.m_Explainer.SetPowerModes), e.Mode);
        }

        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            this.m_Dispatcher.BeginInvoke(new Action<SessionSwitchReason>(this.m_Explainer.SetSessionSwitchReason), e.Reason);
        }

        private void Explainer_ExplainedStarted(object sender, UserActionExplainedEventArgs e)
        {
            // A copy is walked, so a Stop that registers or unregisters a window cannot break the
            // loop.
            foreach (IPowerLimit powerLimit in this.m_PowerLimits.ToArray())
            {
                if (powerLimit.HasPlayWindow)
                {
                    powerLimit.Stop();
                }
            }
        }

        private void Explainer_ExplainedEnded(object sender, UserActionExplainedEventArgs e)
        {
            foreach (IPowerLimit powerLimit in this.m_PowerLimits.ToArray())
            {
                // Only windows that report IsNeedResume play again, so a window stopped above does
                // not always resume.
                if (powerLimit.IsNeedResume)
                {
                    powerLimit.Play();
                }
            }
        }

        #endregion
    }
}
