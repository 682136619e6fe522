/*
 * Holds one label and value pair for display, both set once in the constructor and read-only from
 * outside.
 */
using Swan.CodeGeneration.Bcl;
using Swan.Public.Api.Trading.Client.v001.UI.Extensions;
using Swan.Public.Api.Trading.Client.v001.UI.Services;
using Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Base;
using Swan.Public.Api.Trading.Model.v001.Booking;
using Swan.Public.Api.Trading.Model.v001.Interfaces.Booking;

namespace Swan.Public.Api.Trading.Client.v001.UI.ViewModels.Booking
{
    public class ConfirmationItem
    {
        public string Field { get; private set; }
        public string Value { get; private set; }

        /// <summary>
        /// Arguments are stored as given, so a null field or value stays null.
        /// </summary>
        public ConfirmationItem(string field, string value)
        {
            Value = value;
            Field = field;
        }
    }
}
