// Stands in for the account of the user at a web service of the native helper service (Qualeno.DataSource.WebData).
namespace Qualeno.DataSource.WebData
{
    /// <summary>Storage of the user at the service, in bytes</summary>
    public interface IUserInfo
    {
        double MaxStorage { get; }

        double UsedSpace { get; }
    }
}
