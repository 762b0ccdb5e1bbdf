/*
 * An object reporting property changes that supplies its presentation-time ranges as an observable
 * list, takes a new value for them as a string, and can be released.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Qualeno.DataSource.ProjectData;


namespace PbCore
{
    /// <summary>
    /// IPresentationTimeTarget
    /// </summary>
    public interface IPresentationTimeTarget : INotifyPropertyChanged
    {
        string PresentationTimeListProperty
        {
            get;
        }

        void ChangedPresentationTimeProperty(String newValue);

        ObservableCollection<IRange> GetPresentationTimeList();

        void Release();
    }
}
