/*
 * Reads a single registry value through direct advapi32 calls, choosing the 32-bit or 64-bit
 * registry view with WOW64 access flags. ReadRegistry asks the 32-bit view first. It falls back to
 * the 64-bit view only when the key or value is missing there, so a value present in both views is
 * taken from the 32-bit one. Each read opens the key and probes the value's type and byte size
 * with an empty query. It then queries again with a matching buffer and converts strings,
 * expandable strings, DWORDs or binary data into a .NET object.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace FenveTix
{
    /// <summary>
    /// Read registry values from the 32-bit or 64-bit section.
    /// </summary>
    public class PDRegHelper
    {
        /// <summary>
        /// The constant exceeds int.MaxValue, so unchecked reinterprets it as a negative int; the
        /// IntPtr int constructor then sign-extends it in 64-bit processes, matching how Windows
        /// defines the predefined hive handles.
        /// </summary>
        static readonly IntPtr HKEY_CLASSES_ROOT = new IntPtr(unchecked((int)0x80000000));
        static readonly IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((int)0x80000001));
        static readonly IntPtr HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));
        static readonly IntPtr HKEY_USERS = new IntPtr(unchecked((int)0x80000003));

        private const int READ_CONTROL = 0x00020000;
        private const int STANDARD_RIGHTS_READ = READ_CONTROL;
        private const int SYNCHRONIZE = 0x00100000;
        private const int KEY_QUERY_VALUE = 0x0001;
        private const int KEY_ENUMERATE_SUB_KEYS = 0x0008;
        private const int KEY_NOTIFY = 0x0010;
        private const int KEY_WOW64_64KEY = 0x0100;
        private const int KEY_WOW64_32KEY = 0x0200;
        /// <summary>
        /// Works out to 0x20019; _ReadRegistryObject ORs one WOW64 flag onto it, for example giving
        /// 0x20219 for the 32-bit view.
        /// </summary>
        private const int KEY_READ = KEY_NOTIFY | KEY_ENUMERATE_SUB_KEYS | KEY_QUERY_VALUE | STANDARD_RIGHTS_READ;

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegOpenKeyEx(
            IntPtr keyBase,
            String keyName,
            IntPtr reserved,
            int access,
            out IntPtr keyHandle);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegCloseKey(
            IntPtr keyHandle);

        private enum RegistryType
        {
            String = 1,
            EnvironmentString = 2,
            Binary = 3,
            Dword = 4,
            StringArray = 7
        }

        /// <summary>
        /// Probe overload: with a zero data pointer the call writes only the value's type and its
        /// required byte count into dataSize.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegQueryValueEx(
            IntPtr keyBase,
            String valueName,
            IntPtr reserved,
            ref RegistryType type,
            IntPtr zero,
            ref int dataSize);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegQueryValueEx(
            IntPtr keyBase,
            String valueName,
            IntPtr reserved,
            ref RegistryType type,
            byte[] data,
            ref int dataSize);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int RegQueryValueEx(
            IntPtr keyBase,
            String valueName,
            IntPtr reserved,
            ref RegistryType type,
            ref int data,
            ref int dataSize);

        /// <summary>
        /// Allocates exactly size bytes and queries again; size is a by-value copy, so any updated
        /// length the API writes stays local and the caller receives the whole buffer.
        /// </summary>
        private static int GetBinaryValue(
            IntPtr handle,
            String name,
            RegistryType type,
            out byte[] data,
            int size)
        {
            byte[] tmpData = new byte[size];
            int result = RegQueryValueEx(handle, name, IntPtr.Zero, ref type, tmpData, ref size);
            data = tmpData;
            return result;
        }
        private static IntPtr _GetRegistryHive(RegistryHive inputHive)
        {
            if (inputHive == RegistryHive.ClassesRoot)
            {
                return HKEY_CLASSES_ROOT;
            }
            else if (inputHive == RegistryHive.CurrentUser)
            {
                return HKEY_CURRENT_USER;
            }
            else if (inputHive == RegistryHive.LocalMachine)
            {
                return HKEY_LOCAL_MACHINE;
            }
            else if (inputHive == RegistryHive.Users)
            {
                return HKEY_USERS;
            }

            return new IntPtr(0);
        }

        /// <summary>
        /// These numbers are only identifiers; _GetRegistryHive maps each one to its predefined
        /// hive handle.
        /// </summary>
        public enum RegistryHive
        {
            ClassesRoot = 1,
            CurrentUser = 2,
            LocalMachine = 3,
            Users = 4
        }

        public static string ReadRegString(RegistryHive inputHive, string keyName, string valueName)
        {
            // The as cast turns non-string results, such as a DWORD boxed as int or a byte array,
            // into null instead of throwing.
            object regVal = ReadRegistry(inputHive, keyName, valueName);
            string strRegVal = regVal as string;
            return strRegVal;
        }

        private enum RegType6432
        {
            /// <summary>
            /// Members hold the WOW64 access flags themselves, so casting to int adds them to the
            /// access mask with no lookup.
            /// </summary>
            Wow64 = KEY_WOW64_64KEY,
            Wow32 = KEY_WOW64_32KEY

        }

        public static object ReadRegistry(RegistryHive inputHive, string keyName, string valueName)
        {
            // Null means a missing key or value, so only then is the 64-bit view tried; an
            // exception from the 32-bit read propagates without any fallback.
            object obj = _Read32Registry(inputHive, keyName, valueName);
            if (obj == null)
            {
                obj = _Read64Registry(inputHive, keyName, valueName);
            }
            return obj;
        }

        private static object _Read32Registry(RegistryHive inputHive, string keyName, string valueName)
        {
            return _ReadRegistryObject(inputHive, keyName, valueName, RegType6432.Wow32);
        }

        private static object _Read64Registry(RegistryHive inputHive, string keyName, string valueName)
        {
            return _ReadRegistryObject(inputHive, keyName, valueName, RegType6432.Wow64);
        }

        private static object _ReadRegistryObject(RegistryHive inputHive, string keyName, string valueName, RegType6432 regType6432)
        {
            IntPtr keyHandle;
            IntPtr hive = _GetRegistryHive(inputHive);

            // The access mask selects the view; a failed open returns or throws before the try
            // block, so no handle is closed in that case.
            int result = RegOpenKeyEx(hive, keyName, IntPtr.Zero, (KEY_READ | (int)regType6432), out keyHandle);

            // A missing key is treated as an absent value rather than an error, which lets
            // ReadRegistry try the other view.
            if (result == Win32ResultCode.FileNotFound)
            {
                return null;
            }

            if (result != Win32ResultCode.Success)
            {
                throw new ApplicationException("Error opening RegKey (Error Code: " + result + ")");
            }

            try
            {
                RegistryType type = 0;
                int dataSize = 0;
                object retVal = null;

                // Size probe: ERROR_MORE_DATA or success both mean type and dataSize are now
                // known; for a string, dataSize counts the terminating null, in bytes.
                result = RegQueryValueEx(keyHandle, valueName, IntPtr.Zero, ref type, IntPtr.Zero, ref dataSize);

                if (result == Win32ResultCode.FileNotFound)
                {
                    return null;
                }

                if ((result != Win32ResultCode.MoreData) && (result != Win32ResultCode.Success))
                {
                    throw new ApplicationException("Error quering value (Error Code: " + result + ")");
                }

                if (type == RegistryType.String)
                {
                    byte[] binData;
                    result = GetBinaryValue(keyHandle, valueName, type, out binData, dataSize);

                    string strVal = System.Text.Encoding.Unicode.GetString(binData);

                    // Removes every null character, the trailing terminator and any embedded ones
                    // alike; for example, 8 bytes holding abc plus its terminator decode to four
                    // characters and leave abc.
                    strVal = strVal.Replace("\0", "");

                    retVal = strVal;
                }
                else if (type == RegistryType.EnvironmentString)
                {
                    byte[] binData;
                    result = GetBinaryValue(keyHandle, valueName, type, out binData, dataSize);

                    string strVal = System.Text.Encoding.Unicode.GetString(binData);

                    // EnvironmentString might include Path variables like
                    // [%ProgramFiles%]. We should use ExpandEnvironmentVariables
                    // to convert path to real path
                    strVal = strVal.Replace("\0", "");
                    strVal = Environment.ExpandEnvironmentVariables(strVal);
                    retVal = strVal;
                }
                else if (type == RegistryType.Dword)
                {
                    int dwordVal = 0;
                    // Reuses the probed dataSize, four bytes for a DWORD, as the buffer length for
                    // the int.
                    result = RegQueryValueEx(keyHandle, valueName, IntPtr.Zero, ref type, ref dwordVal, ref dataSize);
                    retVal = dwordVal;
                }
                else if (type == RegistryType.Binary)
                {
                    byte[] binData;
                    result = GetBinaryValue(keyHandle, valueName, type, out binData, dataSize);
                    retVal = binData;
                }
                else if (type == RegistryType.StringArray)
                {
                    throw new ApplicationException("Not implemented");
                }
                else
                {
                    // Any other type, such as a QWORD, ends the read with an exception rather than
                    // a null result.
                    throw new ApplicationException("Value type is not a string");
                }
                return retVal;
            }
            finally
            {
                // Runs after every return or throw inside the try, so the handle opened above is
                // released on each path.
                RegCloseKey(keyHandle);
            }
        }
    }
}
