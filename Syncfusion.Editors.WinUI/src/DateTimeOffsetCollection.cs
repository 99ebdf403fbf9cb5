using System;
using System.Collections.ObjectModel;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Represents the collection of the <see cref="DateTimeOffset"/> objects.
    /// </summary>
    public class DateTimeOffsetCollection : ObservableCollection<DateTimeOffset>
    {
    }
}
