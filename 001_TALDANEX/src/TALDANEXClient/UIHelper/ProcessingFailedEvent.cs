/*
 * Event arguments describing a failed operation, carried as a FailureInfo record, a message string
 * or an exception, optionally with the form involved. Each constructor sets only the fields it
 * takes, so a handler must check which of FailureInformation, Message and FailureException is
 * non-null. Only FailureInformation can be changed after construction.
 */
using System;
using System.Windows.Forms;

namespace TALDANEX.TALDANEXClient.UIHelper
{
    public class ProcessingFailedEvent : System.EventArgs
    {
        private FailureInfo failureInfo = null;
        private string message = null;
        private Form formReference = null;
        private System.Exception exception = null;

        public ProcessingFailedEvent()
            : base() { }

        public ProcessingFailedEvent(string str, Form form)
            : base()
        {
            this.message = str;
            this.formReference = form;
        }
        public ProcessingFailedEvent(FailureInfo failure, Form form)
            : base()
        {
            this.failureInfo = failure;
            this.formReference = form;
        }
        public ProcessingFailedEvent(FailureInfo failure)
            : base()
        {
            this.failureInfo = failure;
        }
        public ProcessingFailedEvent(System.Exception ex)
            : base()
        {
            this.exception = ex;
        }
        /// <summary>
        /// The public setter lets a handler attach or replace failure details on an event built
        /// from a message or an exception.
        /// </summary>
        public FailureInfo FailureInformation
        {
            get { return this.failureInfo; }
            set { this.failureInfo = value; }
        }
        public string Message
        {
            get { return this.message; }
        }
        public Form FormReference
        {
            get { return this.formReference; }
        }
        public System.Exception FailureException
        {
            get { return this.exception; }
        }
    }
}
