/*
 * Error codes from -5 to -1, assigned by ErrorNotifyHandler to FacadeException.ErrorID.
 */
namespace Qualeno.FileSelect
{
    public enum ErrorId
    {
        PB_MSG_UNEXPECTED_ERROR = -5,
        PB_MSG_LOAD_FILE_MANAGER_ERROR = -4,
        PB_MSG_CHANGE_DIRECTORY_ERROR = -3,
        PB_MSG_FILE_FILTER_ERROR = -2,
        PB_MSG_SEARCH_FILE_ERROR = -1,
    };
}
