using System.Collections.ObjectModel;

namespace PbCore
{
    /// <summary>
    /// The templates of the template list
    /// </summary>
    public class TemplateAdvanceCollection : ObservableCollection<TemplateAdvance>
    {
    }
}
