using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;

namespace Syncfusion.UI.Xaml.Calendar
{
    /// <summary>
    /// Represents the template selector for Calendar Items.
    /// </summary>
    public class CalendarItemTemplateSelector:DataTemplateSelector
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CalendarItemTemplateSelector"/> class.
        /// </summary>
        public CalendarItemTemplateSelector() : base()
        {
            // Fallback template that shows the item's DisplayText centered on a single line,
            // trimmed with an ellipsis.
            string xaml = @"<DataTemplate xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""><TextBlock Text=""{Binding DisplayText}"" Margin=""0,-3,0,0"" TextAlignment =""Center"" HorizontalAlignment =""Center"" VerticalAlignment = ""Center"" TextWrapping = ""NoWrap"" TextTrimming = ""CharacterEllipsis"" /></DataTemplate>";
            // The shared static field is parsed again in every constructor, and each new instance
            // replaces it.
            defaultTemplate = XamlReader.Load(xaml) as DataTemplate;
        }

        /// <summary>
        /// A static field to hold the default template of the CalendarItemTemplateSelector class.
        /// </summary>
        static DataTemplate defaultTemplate;

        /// <summary>
        /// Gets or sets the Data Template which is used to display days
        /// </summary>
        public DataTemplate DayTemplate
        {
            get;set;
        }

        /// <summary>
		/// Gets or sets the Data Template which is used to display months
		/// </summary>
		public DataTemplate MonthTemplate
        {
            get;set;
        }

        /// <summary>
		/// Gets or sets the Data Template which is used to display years
		/// </summary>
		public DataTemplate YearTemplate
        {
            get;set;
        }

        /// <summary>
		/// Gets or sets the Data Template which is used to display decades
		/// </summary>
		public DataTemplate DecadeTemplate
        {
            get;set;
        }

        /// <summary>
		/// Gets or sets the Data Template which is used to display week names
		/// </summary>
		public DataTemplate WeekNameTemplate
        {
            get;
            set;
        }

        /// <summary>
		/// Gets or sets the Data Template which is used to display week numbers
		/// </summary>
		public DataTemplate WeekNumberTemplate
        {
            get;
            set;
        }

		protected override DataTemplate SelectTemplateCore(object item)
        {
            var navItem = item as CalendarItemInfo;
            // Items that are not CalendarItemInfo, and unknown item types, use the default
            // template.
            if (navItem != null && defaultTemplate != null)
            {
                switch (navItem.ItemType)
                {
                    case CalendarItemType.Day:
                        // A template left null falls back to the default one for that item type.
                        return DayTemplate == null ? defaultTemplate : DayTemplate;
                    case CalendarItemType.Month:
                        return MonthTemplate == null ? defaultTemplate : MonthTemplate;
                    case CalendarItemType.Year:
                        return YearTemplate == null ? defaultTemplate : YearTemplate;
                    case CalendarItemType.Decade:
                        return DecadeTemplate == null ? defaultTemplate : DecadeTemplate;
                    case CalendarItemType.Week:
                        return WeekNameTemplate == null ? defaultTemplate : WeekNameTemplate;
                    case CalendarItemType.WeekNumber:
                        return WeekNumberTemplate == null ? defaultTemplate : WeekNumberTemplate;
                    default:
                        break;
                }
            }

            return defaultTemplate;
        }

		/// <summary>
		/// The container is ignored, so the choice depends only on the item's type.
		/// </summary>
		protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
        {
            return SelectTemplateCore(item);
        }
    }
}
