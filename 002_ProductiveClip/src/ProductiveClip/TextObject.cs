/*
 * Holds a plain-text string with an optional RTF form, marked serializable so instances can pass
 * through .NET serialization.
 */
using System;
namespace ProductiveClip
{
    [Serializable]
    class TextObject
    {
        private string m_text;
        private string m_rtf;

        public TextObject(string text, string rtf)
        {
            this.m_text = text;
            this.m_rtf = rtf;
        }

        internal string GetText()
        {
            return this.m_text;
        }

        internal string GetRTF()
        {
            return this.m_rtf;
        }

        internal bool DoesRTFExist()
        {
            return !String.IsNullOrEmpty(this.m_rtf);
        }


        /// <summary>
        /// Replaces every \fsN font-size tag with \fs plus size, so \fs20 becomes \fs24 for size 24
        /// (RTF sizes are half-points); returns null without RTF.
        /// </summary>
        internal string GetSizedRtf(int size)
        {
            if (DoesRTFExist())
                return System.Text.RegularExpressions.Regex.Replace(m_rtf, @"\\fs\d+", @"\fs" + size.ToString());
            else
                return null;
        }
    }
}
