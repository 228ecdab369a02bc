/*
 * Exposes read-only, application-scoped defaults through one shared instance,
 * OptionsDefault.Default. Each property reads its value by name from the settings store and falls
 * back to its DefaultSettingValue attribute when the configuration gives none.
 */
using System.Configuration;

namespace Talnonex.Properties
{
    /// <summary>
    /// Default values of the options pages. The character-size limits are in PlotReferenceUnits.
    /// </summary>
    internal sealed class OptionsDefault : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that settings access from several threads is
        /// serialised.
        /// </summary>
        private static OptionsDefault defaultInstance = (OptionsDefault)Synchronized(new OptionsDefault());

        public static OptionsDefault Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Piece plot sizes range from 0.05 to 2, and marker plot sizes from 0.05 to 4, both in
        /// PlotReferenceUnits (inches by default). In centimetres, 0.05 and 2 inches become 0.127
        /// and 5.08.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("0.05")]
        public double PiecePlotCharacterSizeMin
        {
            get { return (double)this["PiecePlotCharacterSizeMin"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("2")]
        public double PiecePlotCharacterSizeMax
        {
            get { return (double)this["PiecePlotCharacterSizeMax"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("0.05")]
        public double MarkerPlotCharacterSizeMin
        {
            get { return (double)this["MarkerPlotCharacterSizeMin"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("4")]
        public double MarkerPlotCharacterSizeMax
        {
            get { return (double)this["MarkerPlotCharacterSizeMax"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("in")]
        public string PlotReferenceUnits
        {
            get { return (string)this["PlotReferenceUnits"]; }
        }

        /// <summary>
        /// The format allows at most three decimals and drops trailing zeros, so 0.635 prints as
        /// 0.635, 2.0 as 2 and 2.00787 as 2.008.
        /// </summary>
        [ApplicationScopedSetting, DefaultSettingValue("{0:0.###}")]
        public string CharacterSizeMask
        {
            get { return (string)this["CharacterSizeMask"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("DEFAULT")]
        public string PieceAnnotationDefault
        {
            get { return (string)this["PieceAnnotationDefault"]; }
        }

        [ApplicationScopedSetting, DefaultSettingValue("GUIOptions")]
        public string OptionType
        {
            get { return (string)this["OptionType"]; }
        }
    }
}
