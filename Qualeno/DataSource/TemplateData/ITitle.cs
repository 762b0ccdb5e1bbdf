namespace Qualeno.DataSource.TemplateData
{
    /// <summary>A title of a template, or the comment of a clip</summary>
    public interface ITitle
    {
        /// <summary>
        /// Text members can be set here; TitleEx can only be changed in place.
        /// </summary>
        string Id { get; set; }

        string Name { get; set; }

        /// <summary>The text shown</summary>
        string Description { get; set; }

        string Font { get; set; }

        /// <summary>How the title is drawn and where it stands</summary>
        TitleEx TitleEx { get; }
    }
}
