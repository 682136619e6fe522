/*
 * Joins validation messages, given as plain strings or as FluentValidation failures, into one text
 * block with each message on its own line after "* ". For example ["A", "B"] becomes "* A\n* B",
 * and an empty list gives an empty string.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FluentValidation.Results;

namespace Swan.Public.Api.Trading.Client.v001.UI.Extensions
{
    public static class ValidationExtensions
    {
        public static string ToErrorMessage(this ObservableCollection<string> validationErrorMessages)
        {
            return FormatErrorMessages(validationErrorMessages);
        }

        public static string ToErrorMessage(this IList<ValidationFailure> errors)
        {
            return FormatErrorMessages(errors.Select(s => s.ToString()));
        }

        private static string FormatErrorMessages(IEnumerable<string> messages)
        {
            return string.Join("\n", messages.Select(s => "* " + s));
        }
    }
}
