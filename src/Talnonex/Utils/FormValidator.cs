using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Talnonex.ConversionUtility.DataTypes;

namespace Talnonex.Utils
{
    /// <summary>
    /// Checks the input of options pages: bad input gets the error mark with a message and keeps
    /// the focus, good input clears the mark.
    /// </summary>
    public static class FormValidator
    {
        // Characters a storage item's name cannot hold, as in a file name.
        private static readonly char[] InvalidNameChars = "\\/:*?\"<>|".ToCharArray();

        /// <summary>
        /// Takes a real number within [lower, upper] and writes it back through the mask.
        /// </summary>
        public static void ValidateFormRealNumberInput(TextBox textBox, string mask, double lower, double upper, ErrorProvider errorProvider, CancelEventArgs e)
        {
            double value;
            if (!double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) || value < lower || value > upper)
            {
                SetError(textBox, string.Format("Enter a number from {0} to {1}.", string.Format(mask, (decimal)lower), string.Format(mask, (decimal)upper)), errorProvider, e);
                return;
            }
            textBox.Text = string.Format(mask, (decimal)value);
            errorProvider.SetError(textBox, string.Empty);
        }

        public static void ValidatePlotParameterInput(TextBox textBox, ErrorProvider errorProvider, CancelEventArgs e, bool required, ConvertDirection direction, PlotParameter plotParameter)
        {
            ValidateName(textBox, errorProvider, e);
        }

        /// <summary>
        /// An empty box takes the default name where one is given.
        /// </summary>
        public static void ValidateAnnotationInput(TextBox textBox, string defaultName, ErrorProvider errorProvider, CancelEventArgs e, bool required, ConvertDirection direction, bool marker)
        {
            if (textBox.Text.Length == 0 && !string.IsNullOrEmpty(defaultName))
                textBox.Text = defaultName;
            ValidateName(textBox, errorProvider, e);
        }

        private static void ValidateName(TextBox textBox, ErrorProvider errorProvider, CancelEventArgs e)
        {
            if (textBox.Text.IndexOfAny(InvalidNameChars) >= 0)
                SetError(textBox, "A name cannot hold any of these characters: " + new string(InvalidNameChars), errorProvider, e);
            else
                errorProvider.SetError(textBox, string.Empty);
        }

        private static void SetError(TextBox textBox, string message, ErrorProvider errorProvider, CancelEventArgs e)
        {
            errorProvider.SetError(textBox, message);
            e.Cancel = true;
        }
    }
}
