/*
 * Wraps a native shell proxy for reading music properties by MusicInfoPropertyID, and releases
 * that proxy on dispose or finalization.
 */
using System;

namespace Qualeno.FileSelect
{
    public class CMusicInfo : IDisposable
    {
        unsafe CShellProxy* m_pShellProxy = null;
        private String m_StrFilename = null;
        
        ~CMusicInfo()
        {
           DestoryCreateObject();
        }
        /// <summary>
        /// Calls CShellProxy_Final before delete, then nulls the field, so repeated calls do
        /// nothing.
        /// </summary>
        private unsafe void DestoryCreateObject()
        {

            CShellProxy* pCreateObject = m_pShellProxy;
            if (null != pCreateObject)
            {
                Module1.CShellProxy_Final(pCreateObject);
                Module1.delete(pCreateObject);
                m_pShellProxy = null;
            }
        }


        /// <summary>
        /// Returns whatever the native lookup gives; without a proxy it returns string.Empty, so a
        /// missing proxy looks like an empty value.
        /// </summary>
        public unsafe object GetProperty(MusicInfoPropertyID propertyID)
        {
            CShellProxy* pCreateObject = m_pShellProxy;
            if (null != pCreateObject)
            {
                return Module1.CShellProxy_GetItemField(pCreateObject, propertyID);
            }
            return string.Empty;
        }


        protected unsafe virtual new void Dispose(bool bDisposing)
        {
            // Both branches perform the same release as DestoryCreateObject.
            if (bDisposing)
            {
                CShellProxy* pCreateObject = m_pShellProxy;
                if (null != pCreateObject)
                {
                    Module1.CShellProxy_Final(pCreateObject);
                    Module1.delete(pCreateObject);
                    m_pShellProxy = null;
                }    
            }
            else
            {
                DestoryCreateObject();
            }     
        }
        
        public new void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
