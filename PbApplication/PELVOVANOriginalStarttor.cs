/*
 * Runs the setting wizard once through SettingWizardRef with an application name and a DisplayPage
 * value, then keeps the outcome for callers to read.
 */
using System.Text;
using PbResource;

namespace PbApplication
{
    public class PELVOVANOriginalStarttor
    {
        private bool m_IsStartUp;
        /// <summary>
        /// Defaults to the program name from the string resources and DisplayPage.All.
        /// </summary>
        public PELVOVANOriginalStarttor() :
            this(StringLoader.GlobalStringLoader.GetString("PB_CMMN_PROGRAM_NAME"),
                    DisplayPage.All)
        { }

        private string m_AppName = string.Empty;
        private DisplayPage m_displayPage = DisplayPage.All;
        /// <summary>
        /// Stays StartUpFail unless the Setting call returns a value.
        /// </summary>
        private PELVOVANOriginalResault m_Resault = PELVOVANOriginalResault.StartUpFail;

        public PELVOVANOriginalStarttor(string appName, DisplayPage displayPage)
        {
            m_AppName = appName;
            m_displayPage = displayPage;
        }



        public void Start()
        {
            try
            {
                using (SettingWizardRef settingWizardRef = new SettingWizardRef())
                {
                    // Set before Setting is called, so IsStartUp only says the wrapper was
                    // created, not that the wizard succeeded; swallowed exceptions leave Resault
                    // as it was.
                    m_IsStartUp = true;
                    m_Resault = settingWizardRef.Setting(m_AppName,
                        (int)m_displayPage);
                }
            }
            catch { }
        }

        public bool IsStartUp
        {
            get { return m_IsStartUp; }
        }

        public string AppName
        {
            get { return m_AppName; }
        }

        public DisplayPage DisplayPage
        {
            get { return m_displayPage; }
        }

        public PELVOVANOriginalResault Resault
        {
            get { return m_Resault; }
        }
    }
}
