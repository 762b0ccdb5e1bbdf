// Stands in for what the Sony PMB picture database of the native helper service knows of a file
// (Qualeno.DataSource.PMBData). PMB is not installed, so the helper gives none.
namespace Qualeno.DataSource.PMBData
{
    /// <summary>What the PMB database knows of a file</summary>
    public interface IPMBInfo
    {
        string Comment { get; }

        string DateTime { get; }
    }
}
