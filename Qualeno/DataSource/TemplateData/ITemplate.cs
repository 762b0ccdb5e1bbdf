namespace Qualeno.DataSource.TemplateData
{
    /// <summary>A template: the movie, music and picture that frame the materials, and its titles</summary>
    public interface ITemplate
    {
        /// <summary>Id of the template in its category</summary>
        string Id { get; }

        /// <summary>Number of the template, for the usage log</summary>
        uint ID { get; }

        /// <summary>Id of the category</summary>
        string CategoryId { get; }

        /// <summary>The template's movie file</summary>
        string MovieFile { get; }

        /// <summary>"true" for a 3D template</summary>
        string Stereoscopic { get; }

        /// <summary>Number of titles</summary>
        int Count { get; }

        /// <summary>The title at the index</summary>
        ITitle this[int index] { get; }
    }
}
