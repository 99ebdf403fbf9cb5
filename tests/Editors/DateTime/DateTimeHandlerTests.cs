/*
 * Exercises DateTimeHandler's mask editing with no text box. Handler fills the field texts by
 * hand, and Layout recomputes positions and the display text, as the text box would. With that,
 * the tests step fields with Up and Down, move and click between fields, and commit the text
 * within MinDate and MaxDate. They also check the static helpers that expand, split and translate
 * format patterns. Several tests set CurrentUICulture to en-US before building patterns, and each
 * test makes its own handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syncfusion.UI.Xaml.Editors;
using Windows.System;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.DateTime
{
    public class DateTimeHandlerTests
    {
        /// <summary>
        /// A mask handler whose fields show the given texts, laid out as the picker's text box
        /// shows them (the display text itself needs the Windows formatter).
        /// </summary>
        private static DateTimeHandler Handler(string format, DateTimeOffset date, params string[] fields)
        {
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            // AllowNullValue and the widest MinDate and MaxDate keep the bounds out of the way
            // unless a test narrows them.
            var handler = new DateTimeHandler
            {
                FormatString = format,
                EditMode = DateTimeEditMode.Mask,
                CurrentDate = date,
                AllowNullValue = true,
                MinDate = DateTimeOffset.MinValue,
                MaxDate = DateTimeOffset.MaxValue,
            };
            int field = 0;
            // Only parts with a Pattern are fields; literals such as '/' keep their own text. The
            // fields array must give one text per field, in order, or the index runs past its end.
            foreach (var part in handler.DateTimeProperties.Where(p => p.Pattern != null))
            {
                part.Content = fields[field++];
            }

            Layout(handler);
            // MaskText is taken from the laid-out text, so the handler starts from the text it
            // shows.
            handler.MaskText = handler.DisplayText;
            return handler;
        }

        /// <summary>
        /// Recomputes the positions and the text, as the text box does after a field changes.
        /// </summary>
        private static void Layout(DateTimeHandler handler)
        {
            // Parts are laid out back to back: for "15/04/2024" the fields start at 0, 3 and 6,
            // and the separators sit at 2 and 5.
            int position = 0;
            foreach (var part in handler.DateTimeProperties)
            {
                part.StartPosition = position;
                part.Length = part.Content.Length;
                position += part.Length;
            }

            handler.DisplayText = string.Concat(handler.DateTimeProperties.Select(p => p.Content));
        }

        /// <summary>
        /// Steps the field under the caret as Up or Down does and returns the field's new text.
        /// </summary>
        private static string Step(DateTimeHandler handler, int caret, bool up)
        {
            handler.SelectionStart = caret;
            // The whole field starting at the caret is selected, so the caret must sit on a field
            // start; HandleUpDownKey must report that it handled the key.
            handler.SelectedText = handler.DateTimeProperties.First(p => p.StartPosition == caret && p.Pattern != null).Content;
            Assert.True(handler.HandleUpDownKey(up));
            // Layout runs again so DisplayText and the positions follow the stepped content.
            Layout(handler);
            return handler.SelectedText;
        }

        [Theory]
        [InlineData("d", "MM/dd/yyyy")]
        [InlineData("g", "MM/dd/yyyy HH:mm")]
        [InlineData(null, "MM/dd/yyyy HH:mm:ss")]
        [InlineData("%d", "d")]
        [InlineData("dd/MM", "dd/MM")]
        public void GetSpecificFormatExpandsStandardFormats(string format, string expected)
        {
            // With the invariant culture, "d" expands to MM/dd/yyyy, "g" adds HH:mm, and null
            // gives the full date and time; "%d" loses its prefix, and a custom pattern passes
            // through unchanged.
            Assert.Equal(expected, DateTimeHandler.GetSpecificFormat(format, CultureInfo.InvariantCulture.DateTimeFormat));
        }

        [Fact]
        public void CreateDateTimePatternSplitsFieldsAndLiterals()
        {
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            // The pattern splits into 15 parts, one for each specifier, space, colon and the
            // quoted literal; "of" keeps its text with no Pattern, the day name is read-only, and
            // the day number is editable.
            var parts = DateTimeHandler.CreateDateTimePattern("ddd dd 'of' MMMM yy hh:mm tt");

            Assert.Equal(
                new[] { DateTimeField.DayName, DateTimeField.Others, DateTimeField.Day, DateTimeField.Others, DateTimeField.Others, DateTimeField.Others, DateTimeField.MonthName, DateTimeField.Others, DateTimeField.Year, DateTimeField.Others, DateTimeField.Hour12, DateTimeField.Others, DateTimeField.Minute, DateTimeField.Others, DateTimeField.Meridiem },
                parts.Select(p => p.DateTimeField));
            Assert.Equal("of", parts[4].Content);
            Assert.Null(parts[4].Pattern);
            Assert.True(parts[0].IsReadOnly);
            Assert.False(parts[2].IsReadOnly);
            Assert.Equal("MMMM", parts[6].Pattern);

            // A lone "H" becomes one Hour24 part whose Pattern gains '%', because a single letter
            // alone would be read as a standard .NET format rather than a custom specifier.
            var single = Assert.Single(DateTimeHandler.CreateDateTimePattern("H"));
            Assert.Equal(DateTimeField.Hour24, single.DateTimeField);
            Assert.Equal("%H", single.Pattern);
        }

        [Theory]
        [InlineData("dd/MM/yyyy", "{day.integer(2)}/{month.integer(2)}/{year.abbreviated(4)}")]
        [InlineData("dddd, MMM d", "{dayofweek.full}, {month.abbreviated} {day.integer}")]
        [InlineData("hh:mm tt", "{hour.integer(2)}:{minute.integer(2)} {period.abbreviated}")]
        [InlineData("{hour.integer}", "{hour.integer}")]
        public void GetValidFormatConvertsToFormatterTemplates(string format, string expected)
        {
            CultureInfo.CurrentUICulture = CultureInfo.GetCultureInfo("en-US");
            // Two-letter numeric specifiers become integer(2) templates, yyyy becomes
            // year.abbreviated(4), names map to full or abbreviated forms, and text already in
            // template form passes through.
            Assert.Equal(expected, DateTimeHandler.GetValidFormat(format));
        }

        [Fact]
        public void IsValidDateParsesExactFormatThenCultureAndRejectsOthers()
        {
            var handler = Handler("dd/MM/yyyy", DateTimeOffset.Now, "01", "01", "2024");

            // The first element of the array is the bool result and the second is the parsed date.
            // "2024-04-16" fails the exact pattern but parses by culture, 31 April parses by
            // neither, and a fresh handler with none of these settings returns null.
            var exact = handler.IsValidDate("15/04/2024");
            Assert.True((bool)exact[0]);
            Assert.Equal(new System.DateTime(2024, 4, 15), ((DateTimeOffset)exact[1]).DateTime);
            Assert.True((bool)handler.IsValidDate("2024-04-16")[0]);
            Assert.False((bool)handler.IsValidDate("31/04/2024")[0]);
            Assert.Null(new DateTimeHandler().IsValidDate("15/04/2024"));
        }

        [Theory]
        [InlineData("dd", "30", true, "01")]
        [InlineData("dd", "01", false, "30")]
        [InlineData("MM", "12", true, "01")]
        [InlineData("hh", "12", true, "01")]
        [InlineData("HH", "00", false, "23")]
        [InlineData("mm", "59", true, "00")]
        [InlineData("yyyy", "2024", true, "2025")]
        [InlineData("yy", "25", true, "26")]
        [InlineData("yy", "05", false, "04")]
        [InlineData("yy", "99", true, "00")]
        public void UpDownStepsAndWrapsEachField(string format, string text, bool up, string expected)
        {
            // April has 30 days, so the day field wraps at 30.
            var handler = Handler(format, new DateTimeOffset(2024, 4, 15, 10, 30, 0, TimeSpan.Zero), text);

            // Each field wraps at its limit: day 30 goes up to 01 in April, 12 on a 12-hour field
            // goes to 01, 00 on a 24-hour field goes down to 23, and a two-digit year wraps 99 to
            // 00.
            Assert.Equal(expected, Step(handler, 0, up));
            Assert.Equal(expected, handler.DateTimeProperties[0].Content);
        }

        [Fact]
        public void UpDownWithCaretAtFieldStartAfterSeparatorStepsThatField()
        {
            var handler = Handler("dd/MM/yyyy", new DateTimeOffset(2024, 4, 15, 0, 0, 0, TimeSpan.Zero), "15", "04", "2024");

            // Caret 3 is the start of the month field after the '/', so Up turns 04 into 05 and
            // the day field keeps 15.
            Assert.Equal("05", Step(handler, 3, up: true));
            Assert.Equal("15", handler.DateTimeProperties[0].Content);
            Assert.Equal("05", handler.DateTimeProperties[2].Content);
        }

        [Fact]
        public void CommittingYearOf29FebruaryIntoCommonYearGives28February()
        {
            var handler = Handler("yyyy-MM-dd", new DateTimeOffset(2024, 2, 29, 0, 0, 0, TimeSpan.Zero), "2024", "02", "29");
            // Down on the year field turns 2024 into 2023 while the day text stays 29; committing
            // then gives February 28, the last day of February in 2023.
            Step(handler, 0, up: false);

            // ValidateDateTimeField with VirtualKey.None is how these tests commit the field text
            // into CurrentDate.
            handler.ValidateDateTimeField(VirtualKey.None);

            Assert.Equal(new System.DateTime(2023, 2, 28), handler.CurrentDate.Value.DateTime);
        }

        [Fact]
        public void CommittedValueIsHeldWithinMinAndMaxDate()
        {
            var date = new DateTimeOffset(2025, 6, 15, 0, 0, 0, TimeSpan.Zero);
            var handler = Handler("yyyy-MM-dd", date, "2025", "06", "15");
            handler.MaxDate = new DateTimeOffset(2025, 12, 31, 0, 0, 0, TimeSpan.Zero);
            handler.MinDate = new DateTimeOffset(2025, 1, 1, 0, 0, 0, TimeSpan.Zero);

            // Stepping the year up to 2026 and committing lands past the December 31 MaxDate, so
            // the value is held at MaxDate.
            Step(handler, 0, up: true);
            handler.ValidateDateTimeField(VirtualKey.None);
            Assert.Equal(handler.MaxDate, handler.CurrentDate);

            // As in Handler, MaskText is refreshed from the shown text before editing again; two
            // steps down and a commit then hold the value at MinDate.
            handler.MaskText = handler.DisplayText;
            Step(handler, 0, up: false);
            Step(handler, 0, up: false);
            handler.ValidateDateTimeField(VirtualKey.None);
            Assert.Equal(handler.MinDate, handler.CurrentDate);
        }

        [Fact]
        public void ClickInAFieldMakesItTheCurrentField()
        {
            var handler = Handler("hh:mm tt", DateTimeOffset.Now, "09", "05", "AM");
            var selections = new List<(int?, int?)>();
            handler.PropertyChanged += (s, e) => selections.Add((e.SelectionStart, e.SelectionEnd));
            handler.SelectedText = string.Empty;
            // Caret 4 lies inside the minutes field "05", which covers positions 3 and 4, so one
            // PropertyChanged reports start 3 and 2 for SelectionEnd, the field's length.
            handler.SelectionStart = 4;

            handler.HandleSelection();

            Assert.Equal(new (int?, int?)[] { (3, 2) }, selections);
        }

        [Fact]
        public void LeftRightMoveBetweenFieldsSkippingLiterals()
        {
            var handler = Handler("dd/MM/yyyy", DateTimeOffset.Now, "15", "04", "2024");
            var selections = new List<(int?, int?)>();
            handler.PropertyChanged += (s, e) => selections.Add((e.SelectionStart, e.SelectionEnd));
            handler.SelectedText = "15";

            // Right from the day selects the month at 3, Left from the month goes back to the day
            // at 0, and Right from the year, the last field, raises nothing, so only two
            // selections are recorded.
            handler.SelectionStart = 0;
            handler.HandleLeftRightKey(isLeft: false);
            handler.SelectionStart = 3;
            handler.HandleLeftRightKey(isLeft: true);
            handler.SelectionStart = 6;
            handler.HandleLeftRightKey(isLeft: false);

            Assert.Equal(new (int?, int?)[] { (3, 2), (0, 2) }, selections);
        }
    }
}
