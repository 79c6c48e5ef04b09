#region Using Directives

using System;

#endregion // Using Directives

namespace TALDANEX.TALDANEXClient.UIHelper
{
    #region WebServiceConnection exception

    /// <summary>
    /// Web Service Connection exception.
    /// </summary>
    [Serializable]
    public class Webserviceconnectionexception : Exception
    {
        # region .Ctors

        /// <summary>
        /// WebserviceConnectionexception ctor.
        /// </summary>
        public Webserviceconnectionexception() { }

        /// <summary>
        /// WebserviceConnectionexception ctor.
        /// </summary>
        /// <param name="s">The message to post.</param>
        public Webserviceconnectionexception(string s) : base(s) { }

        /// <summary>
        /// WebserviceConnectionexception ctor.
        /// </summary>
        /// <param name="s">The message to post.</param>
        /// <param name="innerE">The exception thrown.</param>
        public Webserviceconnectionexception(string s, Exception innerE) : base(s, innerE) { }

        /// <summary>
        /// WebserviceConnectionexception ctor.
        /// </summary>
        protected Webserviceconnectionexception ( System.Runtime.Serialization.SerializationInfo si,
            System.Runtime.Serialization.StreamingContext c ) : base ( si, c ) { }

        #endregion // .Ctors
    }

    #endregion

    #region WebServiceCanceled exception

    /// <summary>
    /// Web Service canceled exception.
    /// </summary>
    [Serializable]
    public class Webservicecancelledexception : Exception
    {
        # region .Ctors

        /// <summary>
        /// Webservicecancelledexception ctor.
        /// </summary>
        public Webservicecancelledexception() { }

        /// <summary>
        /// Webservicecancelledexception ctor.
        /// </summary>
        /// <param name="s">The message to post.</param>
        public Webservicecancelledexception ( string s ) : base ( s ) { }

        /// <summary>
        /// Webservicecancelledexception ctor.
        /// </summary>
        /// <param name="s">The message to post.</param>
        /// <param name="innerE">The exception thrown.</param>
        public Webservicecancelledexception ( string s, Exception innerE ) : base ( s, innerE ) { }

        /// <summary>
        /// Webservicecancelledexception ctor.
        /// </summary>
        protected Webservicecancelledexception ( System.Runtime.Serialization.SerializationInfo si,
            System.Runtime.Serialization.StreamingContext c ) : base ( si, c ) { }

        #endregion // .Ctors
    }

    #endregion
}
