// Stands in for the description of a web video service of the native helper service (Qualeno.DataSource.WebData).
namespace Qualeno.DataSource.WebData
{
    /// <summary>A web service the movie can be uploaded to, and its limits</summary>
    public interface IServicesInfo
    {
        string ServiceId { get; }

        string Name { get; }

        /// <summary>Kinds of content taken ("video" ...)</summary>
        string ContentType { get; }

        /// <summary>Place in the list of services</summary>
        int Order { get; }

        /// <summary>Longest movie, in seconds</summary>
        uint MaxDuration { get; }

        /// <summary>Largest file, in bytes</summary>
        double MaxSize { get; }

        /// <summary>Widest movie in pixels (0: no limit)</summary>
        int MaxWidth { get; }

        /// <summary>Highest movie in pixels (0: no limit)</summary>
        int MaxHeight { get; }
    }
}
