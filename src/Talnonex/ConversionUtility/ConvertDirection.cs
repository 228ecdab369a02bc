namespace Talnonex.ConversionUtility.DataTypes
{
    /// <summary>
    /// Direction of a conversion: the options pages use Import, Export and ToDesignFormat, the
    /// conversion log uses cdImport and cdExport.
    /// </summary>
    public enum ConvertDirection
    {
        Import,
        Export,
        ToDesignFormat,
        cdImport,
        cdExport,
    }

    /// <summary>
    /// Which plot parameter a name box holds.
    /// </summary>
    public enum PlotParameter
    {
        PIECE_ONLY,
        MARKER_ONLY,
    }
}
