using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Syncfusion.WinUI.Tests.Calendar
{
    /// <summary>
    /// The calendar's default styles, read from where the library ships them, hold the parts and
    /// states its code looks up.
    /// </summary>
    public class CalendarViewsTests
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private static XElement StyleOf(string target)
        {
            var generic = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Syncfusion.Calendar.WinUI", "Themes", "Generic.xaml"));
            return generic.Descendants(Presentation + "Style").Single(s => (string)s.Attribute("TargetType") == "local:" + target);
        }

        private static XElement Named(XElement root, string name)
        {
            return root.Descendants().Single(e => (string)e.Attribute(X + "Name") == name);
        }

        [Fact]
        public void CalendarTemplateHoldsEachViewAndItsDisplayModeState()
        {
            // The views are found by name and shown by the state named after CalendarDisplayMode;
            // scrolling snapshots "<Mode>Grid" into the image beside it.
            var style = StyleOf("SfCalendar");
            foreach (var mode in Enum.GetNames(typeof(Syncfusion.UI.Xaml.Calendar.CalendarDisplayMode)))
            {
                Assert.Equal("ItemsRepeater", Named(style, mode + "View").Name.LocalName);
                Assert.Equal("VisualState", Named(style, mode).Name.LocalName);
                var image = mode == "Month" ? "MonthNavigationImage" : "YearNavigationImage";
                Assert.Contains(Named(style, mode + "Grid").Parent.Elements(), e => (string)e.Attribute(X + "Name") == image);
            }
        }

        [Theory]
        [InlineData("SfCalendarDatePicker")]
        [InlineData("SfCalendarDateRangePicker")]
        public void PickerTakesTheFieldAsItsFirstContentPresenter(string picker)
        {
            // The pickers find the text box through the first ContentPresenter of their tree.
            var first = StyleOf(picker).Descendants(Presentation + "ContentPresenter").First();
            Assert.Single(first.Descendants(Presentation + "TextBox"));
        }

        [Fact]
        public void RangeDropDownHoldsARangeCalendarAndTheSubmitButtons()
        {
            var style = StyleOf("DateRangeFlyoutPresenter");
            Assert.Equal("Range", (string)Named(style, "Calendar").Attribute("SelectionMode"));
            var host = Named(style, "AcceptDismissHostGrid");
            Assert.NotNull(Named(host, "OkButton"));
            Assert.NotNull(Named(host, "CancelButton"));
        }

        [Fact]
        public void CellStyleLeavesCellsFocusable()
        {
            // The calendar moves keyboard focus to a cell with Focus, which a cell that is no tab stop refuses.
            Assert.DoesNotContain(StyleOf("CalendarItem").Elements(Presentation + "Setter"), s => (string)s.Attribute("Property") == "IsTabStop");
        }

        [Fact]
        public void WeekDayNamesTakeTheColumnsOfTheDays()
        {
            // The layout adds a full-width week-number column before the seven days only while ShowWeekNumbers is on.
            var style = StyleOf("SfCalendar");
            var columns = Named(style, "WeekDayNames").Descendants(Presentation + "ColumnDefinition").Select(c => (string)c.Attribute("Width")).ToList();
            Assert.Equal(Enumerable.Repeat("*", 7), columns.Skip(1));
            Assert.Contains("ShowWeekNumbers", columns[0]);
            var converter = style.Document.Root.Elements().Single(e => columns[0].Contains("{StaticResource " + (string)e.Attribute(X + "Key") + "}"));
            Assert.Equal(new[] { "*", "0" }, converter.Descendants(Presentation + "GridLength").Select(g => g.Value));
        }
    }
}
