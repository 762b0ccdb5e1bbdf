using System;

using System.Runtime.CompilerServices;
using Qualeno.DataSource;


using Qualeno.DataSource.ProjectData;
using Qualeno.DataSource.PresentationSetting;
using Qualeno.DataSource.Lyric;
using PbHelper;
using Qualeno.DataSource.TMRWriter;
using Qualeno.DataSource.TMR;

namespace PbCore
{
    public class SaveProjectEventArgs : EventArgs
    {
        public SaveProjectEventArgs()
            : base()
        {
            
        }
    }
}
