/*
 * Observable list of TemplateListItem that gives bindings change notifications; it adds nothing to
 * its base.
 */
using System.Collections.ObjectModel;

namespace Briradex.QualeNo.Area.TemplateView
{
    public class TemplateListList : ObservableCollection<TemplateListItem>
    {
        // public method

        public TemplateListList()
            : base()
        {
        }
    }
}
