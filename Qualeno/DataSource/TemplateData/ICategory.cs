namespace Qualeno.DataSource.TemplateData
{
    /// <summary>A category of templates</summary>
    public interface ICategory
    {
        /// <summary>
        /// Compared case-sensitively by CategoryCollection.FindTemplate to find a template.
        /// </summary>
        string Id { get; }

        string Name { get; }

        /// <summary>Number of templates</summary>
        int Count { get; }

        /// <summary>The template at the index</summary>
        Template this[int index] { get; }
    }
}
