/*
 * Observable list of TemporaryTitle items that raises change notifications on add and remove.
 */
using System.Collections.ObjectModel;
using Qualeno.DataSource.TemplateData;


namespace PbCore
{
    public class TemporaryTitleCollection : ObservableCollection<TemporaryTitle>
    {
    }
}
