using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Talnonex.ConversionUtility.DataTypes;
using Talnonex.RegistryKit;

namespace Talnonex.Options
{
    /// <summary>
    /// Base of every options page. Each value control on the page (check box, radio button, text
    /// box, combo box) is kept under its Name in the page's own registry area; the values the
    /// page was designed with are its defaults.
    /// </summary>
    public class GUIOptions : UserControl
    {
        public const string OptionsRegistryFolder = @"Software\Talnonex\Conversion\Options\";

        public delegate void TransformValuesDelegate();

        /// <summary>
        /// Raised after SaveChanges has written the page's values.
        /// </summary>
        public event TransformValuesDelegate TransformValues;

        private readonly string m_RegistryPath;
        private Dictionary<string, string> m_DesignedValues;
        private Dictionary<string, string> m_ReadValues;

        protected GUIOptions(string name)
        {
            m_RegistryPath = OptionsRegistryFolder + name;
        }

        /// <summary>
        /// The control OptionsForm puts into the page's tab.
        /// </summary>
        public virtual GUIOptions Export
        {
            get { return this; }
        }

        public ConvertDirection ConvertType { get; set; }

        /// <summary>
        /// Shows the registry's values, or the designed ones where it holds none. The first call
        /// keeps the designed values for RestoreDefaultValues.
        /// </summary>
        protected void ReadValues()
        {
            if (m_DesignedValues == null)
                m_DesignedValues = GetValues();
            foreach (Control control in ValueControls())
            {
                string value = RegistryWorker.GetRegistryStringValue(m_RegistryPath, control.Name);
                SetValue(control, value ?? m_DesignedValues[control.Name]);
            }
            m_ReadValues = GetValues();
        }

        /// <summary>
        /// Shows the designed values; they reach the registry only through SaveChanges.
        /// </summary>
        protected void RestoreDefaultValues()
        {
            foreach (Control control in ValueControls())
                SetValue(control, m_DesignedValues[control.Name]);
        }

        /// <summary>
        /// Called when the page's tab is selected: reads the registry again unless the page holds
        /// changes not saved yet.
        /// </summary>
        public void LoadOnInit()
        {
            if (m_ReadValues == null || !GetValues().Except(m_ReadValues).Any())
                ReadValues();
        }

        public void SaveChanges()
        {
            Dictionary<string, string> values = GetValues();
            foreach (KeyValuePair<string, string> value in values)
                RegistryWorker.SetRegistryStringValue(m_RegistryPath, value.Key, value.Value, true);
            m_ReadValues = values;
            if (TransformValues != null)
                TransformValues();
        }

        public void CancelChanges()
        {
            ReadValues();
        }

        /// <summary>
        /// The value controls, text boxes last: a combo box may convert the text boxes when its
        /// selection changes, so they must be set after it.
        /// </summary>
        private IEnumerable<Control> ValueControls()
        {
            return AllControls(this).Where(c => c is CheckBox || c is RadioButton || c is TextBox || c is ComboBox)
                                    .OrderBy(c => c is TextBox).ToList();
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in AllControls(control))
                    yield return child;
            }
        }

        private Dictionary<string, string> GetValues()
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (Control control in ValueControls())
            {
                if (control is CheckBox)
                    values[control.Name] = ((CheckBox)control).Checked.ToString();
                else if (control is RadioButton)
                    values[control.Name] = ((RadioButton)control).Checked.ToString();
                else
                    values[control.Name] = control.Text;
            }
            return values;
        }

        private static void SetValue(Control control, string value)
        {
            if (control is CheckBox)
                ((CheckBox)control).Checked = bool.Parse(value);
            else if (control is RadioButton)
                ((RadioButton)control).Checked = bool.Parse(value);
            else if (control is ComboBox)
                ((ComboBox)control).SelectedIndex = ((ComboBox)control).FindStringExact(value);
            else
                control.Text = value;
        }
    }
}
