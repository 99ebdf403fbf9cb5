/*
 * Templated content control for the calendar header; its default style is looked up by its own
 * type.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;

namespace Syncfusion.UI.Xaml.Calendar
{
    public class CalendarHeader : ContentControl
    {
        public CalendarHeader()
        {
            DefaultStyleKey = typeof(CalendarHeader);
        }

        /// <summary>
        /// Sets the template, content template, data context and content to null, so the header
        /// stops holding references to them.
        /// </summary>
        internal void Dispose()
        {
            if (ContentTemplate != null)
            {
                ContentTemplate = null;
            }
            if (Template != null)
            {
                Template = null;
            }
            if (DataContext != null)
            {
                DataContext = null;
            }
            if (Content != null)
            {
                Content = null;
            }
            GC.SuppressFinalize(this);
        }
    }
}
