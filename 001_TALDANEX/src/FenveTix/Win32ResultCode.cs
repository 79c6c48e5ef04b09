/*
 * Win32 error codes compared against registry API results; the registry reader uses Success,
 * FileNotFound and MoreData to decide between returning null, continuing or throwing.
 */
namespace FenveTix
{
    class Win32ResultCode
    {
        public const int Success = 0/*ERROR_SUCCESS*/;
        public const int FileNotFound = 2/*ERROR_FILE_NOT_FOUND*/;
        public const int AccessDenied = 5/*ERROR_ACCESS_DENIED*/;
        public const int InvalidParameter = 87/*ERROR_INVALID_PARAMETER*/;
        public const int MoreData = 234/*ERROR_MORE_DATA*/;
        public const int NoMoreEntries = 259/*ERROR_NO_MORE_ITEMS*/;
    }
}
