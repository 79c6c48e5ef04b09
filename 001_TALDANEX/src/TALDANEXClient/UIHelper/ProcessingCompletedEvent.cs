/*
 * Event arguments that carry the outcome of a finished operation to a handler, either as an
 * arbitrary payload object or as a message paired with the form it concerns. Each constructor
 * fills only its own fields and leaves the rest null. The Message and FormReference setters are
 * protected so that derived result types can fill them.
 */
using System;
using TALDANEX.TaldanexWebService;
using System.Windows.Forms;

namespace TALDANEX.TALDANEXClient.UIHelper
{
    public class ProcessingCompletedEvent : System.EventArgs
    {
        private string message = null;
        private Form formReference = null;
        private object _object = null;

        public ProcessingCompletedEvent() : base() { }

        public ProcessingCompletedEvent(Object argsObject)
            : base()
        {
            this._object = argsObject;
        }

        public ProcessingCompletedEvent(string str, Form form)
            : base()
        {
            this.message = str;
            this.formReference = form;
        }
        public string Message
        {
            get { return this.message; }
            protected set { this.message = value; }
        }
        public Form FormReference
        {
            get { return this.formReference; }
            protected set { this.formReference = value; }
        }
        public object ArgsObject
        {
            get { return this._object; }
        }
    }
}
