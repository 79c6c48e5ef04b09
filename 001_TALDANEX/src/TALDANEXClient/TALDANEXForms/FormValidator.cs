/*
 * Static helpers that test a WinForms control's text and show or clear an ErrorProvider icon for
 * it, plus a small immutable holder that pairs a validity flag with a message.
 */
namespace TALDANEX.TALDANEXClient.TALDANEXForms
{
	using System;
    using System.Windows.Forms;

	public sealed class FormValidator
	{
		private FormValidator() {}

		public static bool Fieldisvalid(ErrorProvider errnotifier, Control control,
			string errmessage, ControlValidator validator)
		{
			bool valid = false;

			// The error is cleared by setting an empty message, so a control that fails and then
			// passes loses its icon; the return value mirrors the validator's result.
			if (validator(control) == false) 
			{
				errnotifier.SetError(control, errmessage);
				valid = false;
			}
			else
			{
				errnotifier.SetError(control, "");
				valid = true;
			}	

			return valid;
		}

		public static bool Hastextvalidator(Control control)
		{
			return control.Text.Trim().Length > 0;
		}

		public static bool Isnumericvalidator()
		{
			return true;
		}

		public static bool Isemailvalidator(Control control)
		{
			if (control.Text.Length <= 0)
				return false;
			return control.Text.IndexOf("@", 0, control.Text.Length) >= 0;
		}

		public delegate bool ControlValidator(Control control);
	}

	public class Validationresult
	{
		private bool _isvalid;
		private string _errormessage;

		public Validationresult(bool isvalid, string errormessage)
		{
			_isvalid = isvalid;
			_errormessage = errormessage;
		}

		public string Errormessage
		{
			get{ return _errormessage; }
		}

		public bool Isvalid
		{
			get{ return _isvalid; }
		}
	}
}
