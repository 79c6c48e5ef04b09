#region Using Directives

using System;

#endregion // Using Directives

namespace TALDANEX.TALDANEXClient.ClientStorage
{
    /// <summary>
    /// The state of the product as read from the data store.
    /// </summary>
    public enum ProductState
    {
        Trial,
        ExpiredTrial,
        NoDataStore,
        ExpiredNoDataStore,
        Activated,
        Error
    }

    /// <summary>
    /// The data store's start date lies after the current time.
    /// </summary>
    [Serializable]
    public class DataStoreChronologyException : Exception
    {
        public DataStoreChronologyException(string s) : base(s) { }
    }

    /// <summary>
    /// The data store file could not be opened or read.
    /// </summary>
    [Serializable]
    public class DataStoreReadException : Exception
    {
        public DataStoreReadException(string s) : base(s) { }
    }

    /// <summary>
    /// The data store file could not be written.
    /// </summary>
    [Serializable]
    public class DataStoreWriteException : Exception
    {
        public DataStoreWriteException(string s) : base(s) { }
    }

    /// <summary>
    /// The unique machine ID could not be calculated.
    /// </summary>
    [Serializable]
    public class DataStoreUniqueMachineIDException : Exception
    {
        public DataStoreUniqueMachineIDException(string s, Exception innerE) : base(s, innerE) { }
    }

    /// <summary>
    /// A form cannot be used without a valid data store.
    /// </summary>
    [Serializable]
    public class DataStoreAppConfigException : Exception
    {
        public DataStoreAppConfigException(string s) : base(s) { }
    }
}
