namespace Talnonex.ConversionInterfaces.DataTypes
{
    /// <summary>
    /// Kind of a row of the conversion log; FromBackLogMessage is a message of the item above.
    /// </summary>
    public enum ItemTypes
    {
        Style,
        Model,
        Piece,
        RuleTable,
        TalnonexFormat,
        FromBackLogMessage,
    }

    public enum Status
    {
        Ok,
        Warning,
        Error,
    }

    public enum MessageTypes
    {
        ErrorMessage,
        WarningMessage,
    }

    /// <summary>
    /// The export a log comes from: the OptionPage value of its format.
    /// </summary>
    public enum ExportOperationTypes
    {
    }
}
