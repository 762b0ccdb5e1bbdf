/*
 * Chooses the item template for a background-music list from the MusicType of each BgmListItem.
 * Both templates are read from static fields on BgmListView, so those fields must be set before
 * the list renders its items.
 */
using System.Windows;
using System.Windows.Controls;

namespace Briradex.QualeNo.Area.BackgroundMusic
{
    public class BgmTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate frameworkTemplate = null;

            BgmListItem bi = item as BgmListItem;
            if (bi != null)
            {
                // Default and recommended music share one template. Other MusicType values, items
                // that are not a BgmListItem, or a static template that is still null all leave
                // frameworkTemplate null and fall through to the base selector.
                switch (bi.MusicType)
                {
                    case MusicType.DefaultMusic: //for "Default Music"
                    case MusicType.RecommendedMusic: // for "Recommended Music"
                        //set the DataTemplate for "Default Music"
                        frameworkTemplate = BgmListView.DefaultMusicDataTemplate;
                        break;
                    case MusicType.SelectedMusic: //for selected user music
                        //set the DataTemplate for "Selected Music"
                        frameworkTemplate = BgmListView.SelectedMusicDataTemplate;
                        break;
                }
            }
            if (null == frameworkTemplate)
            {
                frameworkTemplate = base.SelectTemplate(item, container);
            }
            return frameworkTemplate;
        }
    }
}
