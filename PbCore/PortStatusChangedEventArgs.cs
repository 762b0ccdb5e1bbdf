/*
 * Carries the connection state raised with PortStatusChanged: false when a used path is lost, and
 * true after ShowDisconnectInfo confirms recovery.
 */
using System;

namespace PbCore
{
    public class PortStatusChangedEventArgs : EventArgs
    {
        private bool m_isConnect;
        public PortStatusChangedEventArgs(bool isConnect)
        {
            m_isConnect = isConnect;
        }
        /// <summary>
        /// 判读端口是否连接
        /// </summary>
        public bool IsConnect
        {
            get { return m_isConnect; }
        }
    }
}
