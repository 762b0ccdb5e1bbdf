/*
 * Event arguments for a project save; they carry no data beyond EventArgs.
 */
using System;

using System.Runtime.CompilerServices;
using Qualeno.DataSource;


using Qualeno.DataSource.ProjectData;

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
