using Talnonex.ConversionInterfaces.DataTypes;

namespace Talnonex.GUILibrary
{
    public static class AMUtils
    {
        private const int FirstItemImage = 10;
        internal const int WarningImage = 27;
        internal const int ErrorImage = 28;

        /// <summary>
        /// The image of a log row in the log's image list: a message's is the warning or the error
        /// image, an item's is the one of its kind and status (from 10 on, three for each kind).
        /// </summary>
        public static int GetImageIndex(ItemTypes itemType, Status status)
        {
            if (itemType == ItemTypes.FromBackLogMessage)
                return status == Status.Error ? ErrorImage : WarningImage;
            return FirstItemImage + 3 * (int)itemType + (int)status;
        }
    }
}
