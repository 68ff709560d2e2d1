/*
 * Gives names to the numeric status codes of the native share calls, so code 2118 can be reported
 * as NERR_DuplicateShare.
 */
namespace ShareErrors
{
    /// <summary>
    /// NetShareAdd 和 NetShareDel 返回的错误码
    /// </summary>
    public enum NetShareError : uint
    {
        ERROR_ACCESS_DENIED = 5,
        ERROR_NOT_ENOUGH_MEMORY = 8,
        ERROR_INVALID_PARAMETER = 87,
        ERROR_INVALID_NAME = 123,
        ERROR_INVALID_LEVEL = 124,
        NERR_UnknownDevDir = 2116,
        NERR_RedirectedPath = 2117,
        NERR_DuplicateShare = 2118,
        NERR_NetNameNotFound = 2310
    }
}
