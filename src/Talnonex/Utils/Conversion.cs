namespace Talnonex.Utils
{
    /// <summary>
    /// A unit of length, with its size in millimetres.
    /// </summary>
    public class Unit
    {
        public Unit(string unitName, string abbreviation, double millimetres)
        {
            UnitName = unitName;
            Abbreviation = abbreviation;
            Millimetres = millimetres;
        }

        public string UnitName { get; private set; }

        public string Abbreviation { get; private set; }

        public double Millimetres { get; private set; }
    }

    public static class Conversion
    {
        /// <summary>
        /// The units an options page offers; the first is the plot reference unit.
        /// </summary>
        public static Unit[] UnitsShortVersion
        {
            get { return new Unit[] { new Unit("Inches", "in", 25.4), new Unit("Centimeters", "cm", 10) }; }
        }

        /// <summary>
        /// Element [i, j] is the factor from units[i] to units[j]: 10 inches times [in, cm] (2.54)
        /// is 25.4 centimetres.
        /// </summary>
        public static double[,] CreateDataMatrix(Unit[] units)
        {
            double[,] matrix = new double[units.Length, units.Length];
            for (int i = 0; i < units.Length; i++)
                for (int j = 0; j < units.Length; j++)
                    matrix[i, j] = units[i].Millimetres / units[j].Millimetres;
            return matrix;
        }
    }
}
