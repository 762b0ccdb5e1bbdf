using System;
using System.Globalization;
using PbResource;
using Xunit;

namespace PbApplication.Tests
{
    public class StringLoaderTests
    {
        // The text comes from the string table shipped next to the program.
        [Fact]
        public void GivesTheTableTextOfAKey()
        {
            // This pins the shipped table's exact wording, so editing that entry breaks this test.
            Assert.Equal("This program cannot be used with a guest account.",
                StringLoader.GlobalStringLoader.GetString("PB_MSG_GUEST_CANNOT_USE"));
        }

        // Callers pass the text straight to string.Format and Trim: never null.
        [Fact]
        public void AnswersTheKeyForAnUnknownKeyAndEmptyForNone()
        {
            // A fresh StringLoader answers like the global one: a missing entry shows its own key.
            Assert.Equal("NO_SUCH_KEY", new StringLoader().GetString("NO_SUCH_KEY"));
            Assert.Equal(string.Empty, StringLoader.GlobalStringLoader.GetString(null));
        }

        // TimeStringConverter.ConvertFullTime puts both formats into one "{0:date time}" item.
        [Fact]
        public void GivesTheTableLanguageAndItsDateAndTimeFormats()
        {
            string format = "{0:" + LanguageLoader.GetLanguageShortDateFormateString() + " "
                + LanguageLoader.GetLanguageShortTimeFormateString() + "}";

            Assert.Equal("en-US", LanguageLoader.GetLanguageName());
            // InvariantCulture leaves the output to the table's patterns alone: month first,
            // 12-hour clock, seconds dropped.
            Assert.Equal("1/2/2010 3:04 PM", string.Format(CultureInfo.InvariantCulture, format, new DateTime(2010, 1, 2, 15, 4, 5)));
        }
    }
}
