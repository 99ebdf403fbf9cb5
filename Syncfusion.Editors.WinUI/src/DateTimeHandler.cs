/*
 * Turns a .NET date/time format string into an ordered list of DateTimeProperties parts, renders
 * each part with the Windows DateTimeFormatter to build the display text, and drives masked
 * keyboard editing of that text one field at a time. Setting FormatString, or reading
 * DateTimeProperties lazily, builds the list through CreateDateTimePattern, which expands standard
 * one-letter formats, cuts the pattern into runs and classifies each run. CreateDisplayText then
 * fills each part's Content, StartPosition and Length. Key input enters through
 * HandlePreviewKeyDown and HandleKeyDown, while MatchWithMask handles typed digits. These write
 * SelectedText and the selected part's Content and KeyPressCount, and ValidateDateTimeField folds
 * that part back into CurrentDate, clamps it to MinDate and MaxDate and rebuilds the text. Results
 * reach the host through the PropertyChanged event, and selectedFieldIndex is the shared cursor
 * into the part list that most methods read and move.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml.Input;
using Windows.Globalization;
using Windows.System;
using Windows.UI.Core;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Class DateTimeHandler.
    /// </summary>
    internal class DateTimeHandler
    {
        #region Members

        /// <summary>
        /// Defines the selectedFieldIndex.
        /// </summary>
        private int selectedFieldIndex;

        /// <summary>
        /// Defines the dateTimeProperties.
        /// </summary>
        private ObservableCollection<DateTimeProperties> dateTimeProperties;

        /// <summary>
        /// Defines the shiftSpecialCharacterList.
        /// </summary>
        private Dictionary<string, string> shiftSpecialCharacterList = new Dictionary<string, string>();

        /// <summary>
        /// Defines the specialCharacterList.
        /// </summary>
        private Dictionary<string, string> specialCharacterList = new Dictionary<string, string>();

        /// <summary>
        /// Defines the numberPadCharacterList.
        /// </summary>
        private Dictionary<string, string> numberPadCharacterList = new Dictionary<string, string>();

        /// <summary>
        /// Defines the formatString.
        /// </summary>
        private string formatString;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeHandler" /> class.
        /// </summary>
        internal DateTimeHandler()
        {
            this.shiftSpecialCharacterList.Clear();
            this.specialCharacterList.Clear();
            this.numberPadCharacterList.Clear();

            // Special characters typed with Shift.
            this.shiftSpecialCharacterList.Add("186", ":");
            // Keys are the decimal text of a key code, because GetKeyCode looks them up with
            // key.ToString; each value is the single character produced while Shift is held.
            this.shiftSpecialCharacterList.Add("187", "+");
            this.shiftSpecialCharacterList.Add("188", "<");
            this.shiftSpecialCharacterList.Add("189", "_");
            this.shiftSpecialCharacterList.Add("190", ">");
            this.shiftSpecialCharacterList.Add("191", "?");
            this.shiftSpecialCharacterList.Add("192", "~");
            this.shiftSpecialCharacterList.Add("219", "{");
            this.shiftSpecialCharacterList.Add("220", "|");
            this.shiftSpecialCharacterList.Add("221", "}");
            this.shiftSpecialCharacterList.Add("222", "\"");

            // Special characters typed with Shift and a number key.
            this.shiftSpecialCharacterList.Add("48", ")");
            // Shift with a top-row digit key gives a symbol; without Shift these codes are not in
            // any table and fall through to Convert.ToChar, which yields the digit itself.
            this.shiftSpecialCharacterList.Add("49", "!");
            this.shiftSpecialCharacterList.Add("50", "@");
            this.shiftSpecialCharacterList.Add("51", "#");
            this.shiftSpecialCharacterList.Add("52", "$");
            this.shiftSpecialCharacterList.Add("53", "%");
            this.shiftSpecialCharacterList.Add("54", "^");
            this.shiftSpecialCharacterList.Add("55", "&");
            this.shiftSpecialCharacterList.Add("56", "*");
            this.shiftSpecialCharacterList.Add("57", "(");

            // Special characters.
            this.specialCharacterList.Add("186", ";");
            // Consulted only while Shift is up, before the Shift table is tried.
            this.specialCharacterList.Add("187", "=");
            this.specialCharacterList.Add("188", ",");
            this.specialCharacterList.Add("189", "-");
            this.specialCharacterList.Add("142", "-");
            this.specialCharacterList.Add("191", "/");
            this.specialCharacterList.Add("192", "'");
            this.specialCharacterList.Add("190", ".");
            this.specialCharacterList.Add("219", "[");
            this.specialCharacterList.Add("220", "\\");
            this.specialCharacterList.Add("221", "]");
            this.specialCharacterList.Add("222", "'");

            // Number pad characters.
            this.numberPadCharacterList.Add("96", "0");
            // Number pad codes are looked up whether or not Shift is held, so they always give the
            // digit or operator shown here.
            this.numberPadCharacterList.Add("97", "1");
            this.numberPadCharacterList.Add("98", "2");
            this.numberPadCharacterList.Add("99", "3");
            this.numberPadCharacterList.Add("100", "4");
            this.numberPadCharacterList.Add("101", "5");
            this.numberPadCharacterList.Add("102", "6");
            this.numberPadCharacterList.Add("103", "7");
            this.numberPadCharacterList.Add("104", "8");
            this.numberPadCharacterList.Add("105", "9");
            this.numberPadCharacterList.Add("107", "+");
            this.numberPadCharacterList.Add("109", "-");
            this.numberPadCharacterList.Add("110", ".");
            this.numberPadCharacterList.Add("111", "/");
        }

        #endregion

        #region Properties

        /// <summary>
        ///  Occurs when propertyvalue is changed.
        /// </summary>
        internal event EventHandler<DateTimePropertiesChangedEventArgs> PropertyChanged;

        /// <summary>
        /// Gets or sets the date time properties.
        /// </summary>
        internal ObservableCollection<DateTimeProperties> DateTimeProperties
        {
            get
            {
                // Builds the list lazily the first time it is read after a format has been set;
                // assigning null and reading again rebuilds it from FormatString with fresh,
                // unrendered parts.
                if (this.FormatString != null && this.dateTimeProperties == null)
                {
                    this.dateTimeProperties = CreateDateTimePattern(this.FormatString);
                }

                return this.dateTimeProperties;
            }

            set
            {
                // Replacing the list drops every StartPosition, Length and Content computed for
                // the old parts until CreateDisplayText runs again.
                if (this.dateTimeProperties != value)
                {
                    this.dateTimeProperties = value;
                }
            }
        }
        /// <summary>
        /// Gets or sets the edit mode of the Date Time editor. The two modes supported are Default and Mask.
        /// </summary>
        internal DateTimeEditMode? EditMode { get; set; }

        /// <summary>
        /// Gets or sets the date that is currently being edited.
        /// </summary>
        internal DateTimeOffset? CurrentDate { get; set; }

        /// <summary>
        /// Gets or sets the afformentioned display text.
        /// </summary>
        internal string DisplayText { get; set; }

        /// <summary>
        /// Gets or sets the current mask text.
        /// </summary>
        internal string MaskText { get; set; }

        /// <summary>
        /// Gets or sets the current selected text.
        /// </summary>
        internal string SelectedText { get; set; }

        /// <summary>
        /// Gets or sets the minimum date.
        /// </summary>
        internal DateTimeOffset MinDate { get; set; }

        /// <summary>
        /// Gets or sets the maximum date.
        /// </summary>
        internal DateTimeOffset MaxDate { get; set; }

        /// <summary>
        /// Gets or sets the language name.
        /// </summary>
        internal string Language { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether date time control allows null value to be assigned.
        /// </summary>
        internal bool AllowNullValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allows editing].
        /// </summary>
        /// <value><c>true</c> if [allows editing]; otherwise, <c>false</c>.</value>
        internal bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the format string.
        /// </summary>
        internal string FormatString
        {
            get
            {
                return this.formatString;
            }

            set
            {
                if (this.formatString != value)
                {
                    this.formatString = value;
                    // A null format keeps whatever list already exists, since neither this setter
                    // nor the lazy getter rebuilds it.
                    if (this.formatString != null)
                    {
                        // Each new format replaces the part list, so selectedFieldIndex may now
                        // point past its end or at a different kind of part.
                        this.DateTimeProperties = CreateDateTimePattern(this.formatString);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the input caret index.
        /// </summary>
        internal int SelectionStart { get; set; }

        /// <summary>
        /// Gets or sets the calendar identifier.
        /// </summary>
        internal string CalendarIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the clock identifier.
        /// </summary>
        internal string ClockIdentifier { get; set; }
#endregion
        #region Methods

        /// <summary>
        /// Creates the date time pattern.
        /// </summary>
        /// <param name="formatString">
        /// The format string.
        /// </param>
        /// <returns>
        /// Returns the observable collection.
        /// </returns>
        internal static ObservableCollection<DateTimeProperties> CreateDateTimePattern(string formatString)
        {
            // Steps: expand a standard format letter, cut the result into runs, then turn each run
            // into one part in left-to-right order.
            ObservableCollection<DateTimeProperties> dateTimeProperties = new ObservableCollection<DateTimeProperties>();

            // A one-letter standard format becomes the full culture pattern first, for example "d"
            // under en-US becomes "M/d/yyyy", so the parts describe real fields rather than one
            // letter.
            formatString = GetSpecificFormat(formatString, new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.Name).DateTimeFormat);
            // "M/d/yyyy" is cut into "M", "/", "d", "/", "yyyy", which become Month, a literal,
            // Day, a literal and Year.
            List<string> dateTimeFormatCollection = GetFormatCollection(formatString);
            foreach (var dateTimeField in dateTimeFormatCollection)
            {
                dateTimeProperties.Add(GetDatetimeProperties(dateTimeField));
            }

            return dateTimeProperties;
        }

        /// <summary>
        /// Gets the specific format.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <param name="info">
        /// The information.
        /// </param>
        /// <returns>
        /// Returns the string.
        /// </returns>
        internal static string GetSpecificFormat(string format, DateTimeFormatInfo info)
        {
            // An empty or null format is treated as "G", the short date followed by the long time.
            if (format == null || format.Length == 0)
            {
                format = "G";
            }

            if (info != null)
            {
                // Only one-character formats are expanded; anything longer is already a custom
                // pattern and is kept as given.
                if (format.Length == 1)
                {
                    // One-letter formats not listed here, such as "o" or "U", leave the switch and
                    // are returned unchanged.
                    switch (format[0])
                    {
                        case 'd':
                            return info.ShortDatePattern;
                        case 'D':
                            return info.LongDatePattern;
                        case 'f':
                            return info.LongDatePattern + " " + info.ShortTimePattern;
                        case 'F':
                            return info.FullDateTimePattern;
                        case 'g':
                            return info.ShortDatePattern + " " + info.ShortTimePattern;
                        case 'G':
                            return info.ShortDatePattern + " " + info.LongTimePattern;
                        case 'm':
                        case 'M':
                            return info.MonthDayPattern;
                        case 'R':
                        case 'r':
                            return info.RFC1123Pattern;
                        case 's':
                            return info.SortableDateTimePattern;
                        case 't':
                            return info.ShortTimePattern;
                        case 'T':
                            return info.LongTimePattern;
                        case 'u':
                            return info.UniversalSortableDateTimePattern;
                        case 'y':
                        case 'Y':
                            return info.YearMonthPattern;
                    }
                }
            }

            // A two-character "%x" loses its escape, so "%d" becomes "d"; expansion ran before
            // this step, so the result is not expanded again.
            if (format.Length == 2 && format[0] == '%')
            {
                format = format.Substring(1);
            }

            return format;
        }

        internal static CoreVirtualKeyStates GetVirtualKeyStates(VirtualKey virtualKey)
        {
            // Reads the key's state on the current thread at the moment of the call, not the state
            // recorded with a key event.
            return InputKeyboardSource.GetKeyStateForCurrentThread(virtualKey);
        }

        /// <summary>
        /// Gets the calendar.
        /// </summary>
        /// <param name="identifier">
        /// The identifier.
        /// </param>
        /// <returns>
        /// Returns the calendar.
        /// </returns>
        internal static System.Globalization.Calendar GetCalendar(string identifier)
        {
            System.Globalization.Calendar calendar = null;
            // The identifier is turned into a .NET type name; this one name differs from the type,
            // so it is renamed before the lookup.
            if (identifier == "ThaiCalendar")
            {
                identifier = "ThaiBuddhistCalendar";
            }

            // Resolves names such as "GregorianCalendar" in System.Globalization; a name with no
            // matching type gives null, and callers then skip calendar range checks.
            Type type = Type.GetType("System.Globalization." + identifier);
            if (type != null)
            {
                // The "as" cast leaves null when the type found is not a Calendar.
                calendar = Activator.CreateInstance(type) as System.Globalization.Calendar;
            }

            return calendar;
        }

        /// <summary>
        /// Gets the culture information.
        /// </summary>
        /// <param name="language">
        /// The language.
        /// </param>
        /// <param name="calendarIdentifier">
        /// The calendar identifier.
        /// </param>
        /// <returns>
        /// Returns the Culture Info.
        /// </returns>
        internal static CultureInfo GetCultureInfo(string language, string calendarIdentifier)
        {
            // Without both a language and a calendar identifier, the current UI culture is used
            // for month names and AM/PM designators.
            if (string.IsNullOrEmpty(language) || string.IsNullOrEmpty(calendarIdentifier))
            {
                return CultureInfo.CurrentUICulture;
            }

            // A formatter is built only to learn which language Windows resolved from the
            // requested one; "{day.integer}" is a minimal template and the region is the user's
            // home region.
            GeographicRegion gRegion = new GeographicRegion();
            Windows.Globalization.DateTimeFormatting.DateTimeFormatter format = new Windows.Globalization.DateTimeFormatting.DateTimeFormatter(GetValidFormat("{day.integer}"), new string[] { language }, gRegion.CodeTwoLetter, calendarIdentifier, ClockIdentifiers.TwelveHour);
            // The resolved language tag selects the .NET culture whose month names and designators
            // the edit methods compare against.
            CultureInfo culture = CultureInfo.GetCultureInfo(format.ResolvedLanguage);
            return culture;
        }

        /// <summary>
        /// Gets the valid format.
        /// </summary>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <returns>
        /// Returns the valid format.
        /// </returns>
        internal static string GetValidFormat(string format)
        {
            // Text already in brace-template form is returned unchanged, so a template can be
            // passed through again safely.
            if (format.StartsWith("{", StringComparison.Ordinal) || string.IsNullOrEmpty(format))
            {
                return format;
            }

            // A pattern with several parts is converted part by part; for example "d/M" becomes
            // "{day.integer}/{month.integer}", with literals copied as they are.
            ObservableCollection<DateTimeProperties> observableCollection = CreateDateTimePattern(format);
            if (observableCollection != null && observableCollection.Count > 1)
            {
                string str = string.Empty;
                foreach (var d in observableCollection)
                {
                    if (d.DateTimeField == DateTimeField.Others)
                    {
                        str += d.Content;
                    }
                    else
                    {
                        // Each part's Pattern carries a "%" before a single letter, which the next
                        // lines strip before mapping that letter.
                        str += GetValidFormat(d.Pattern);
                    }
                }

                return str;
            }

            // Only the first letter and the run length choose the template, so "dd" and "DD" map
            // the same way.
            var subFormat = format[0].ToString();
            if (subFormat == "%" && format.Length > 1)
            {
                format = format.Substring(1);
                subFormat = format[0].ToString();
            }

            // Three letters of d give the abbreviated weekday and four or more the full weekday.
            if (format.Length > 2 && (subFormat == "D" || subFormat == "d"))
            {
                format = format.Length > 3 ? "{dayofweek.full}" : "{dayofweek.abbreviated}";
            }
            else if (subFormat == "D" || subFormat == "d")
            {
                // "dd" asks for a two-digit day, a single "d" for the plain number.
                format = format.Length > 1 ? "{day.integer(2)}" : "{day.integer}";
            }
            else if (format.Length > 2 && subFormat == "M")
            {
                // "MMM" gives the abbreviated month name and "MMMM" or longer the full name.
                format = format.Length > 3 ? "{month.full}" : "{month.abbreviated}";
            }
            else if (subFormat == "M")
            {
                format = format.Length > 1 ? "{month.integer(2)}" : "{month.integer}";
            }
            else if (subFormat == "Y" || subFormat == "y")
            {
                // Three or more year letters give four digits; "y" and "yy" both give two.
                format = format.Length > 2 ? "{year.abbreviated(4)}" : "{year.abbreviated(2)}";
            }
            else if (subFormat == "h" || subFormat == "H")
            {
                // h and H map to the same template; the 12- or 24-hour result comes from the clock
                // identifier given to the formatter, which CreateDisplayText forces to 24 hours
                // for Hour24 parts.
                format = format.Length > 1 ? "{hour.integer(2)}" : "{hour.integer}";
            }
            else if (subFormat == "m")
            {
                format = format.Length > 1 ? "{minute.integer(2)}" : "{minute.integer}";
            }
            else if (subFormat == "S" || subFormat == "s")
            {
                format = format.Length > 1 ? "{second.integer(2)}" : "{second.integer}";
            }
            else if (subFormat == "T" || subFormat == "t")
            {
                // Any count of t letters gives the abbreviated AM/PM designator; letters with no
                // branch, such as "f" or "z", are returned unchanged.
                format = "{period.abbreviated}";
            }

            return format;
        }

        /// <summary>
        /// Converts a numeric key code into the character typed and a validity flag, returned as an
        /// object array holding a char and a bool.
        /// </summary>
        internal object[] GetKeyCode(int key)
        {
            bool isShiftPressed = false;
            CoreVirtualKeyStates state = CoreVirtualKeyStates.Down;
            // Shift is read live through GetVirtualKeyStates and counts as pressed when its state
            // includes Down.
            isShiftPressed = (DateTimeHandler.GetVirtualKeyStates(VirtualKey.Shift) & state) == state;
            char c;
            bool isValidKey = false;

            // Lookup order: unshifted symbols, shifted symbols, number pad, and only then a plain
            // character conversion of the code.
            if (!isShiftPressed && specialCharacterList.ContainsKey(key.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)))
            {
                c = specialCharacterList[key.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)].ToCharArray()[0];
                isValidKey = true;
            }
            else if (isShiftPressed && this.shiftSpecialCharacterList.ContainsKey(key.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)))
            {
                c = this.shiftSpecialCharacterList[key.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)].ToCharArray()[0];
                isValidKey = true;
            }
            else if (this.numberPadCharacterList.ContainsKey(key.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)))
            {
                c = this.numberPadCharacterList[key.ToString(CultureInfo.CurrentUICulture.DateTimeFormat)].ToCharArray()[0];
                isValidKey = true;
            }
            else
            {
                // Caps Lock inverts what Shift does, so code 65 with Caps Lock on and Shift held
                // gives 'a', and with Caps Lock off gives 'A'.
                if (IsKeyOn(VirtualKey.CapitalLock))
                {
                    c = isShiftPressed ? Convert.ToChar(key).ToString(CultureInfo.CurrentUICulture.DateTimeFormat).ToLower(CultureInfo.CurrentUICulture)[0] : Convert.ToChar(key).ToString(CultureInfo.CurrentUICulture.DateTimeFormat).ToUpper(CultureInfo.CurrentUICulture)[0];
                }
                else
                {
                    c = isShiftPressed ? Convert.ToChar(key).ToString(CultureInfo.CurrentUICulture.DateTimeFormat).ToUpper(CultureInfo.CurrentUICulture)[0] : Convert.ToChar(key).ToString(CultureInfo.CurrentUICulture.DateTimeFormat).ToLower(CultureInfo.CurrentUICulture)[0];
                }
            }

            // Codes 65 to 90 and 48 to 57, which Convert.ToChar turns into A to Z and 0 to 9, are
            // marked valid; this check runs after the lookup, so Shift with code 49 yields '!' and
            // is still marked valid.
            if ((key >= 65 && key <= 90) || (key >= 48 && key <= 57))
            {
                isValidKey = true;
            }

            return new object[] { c, isValidKey };
        }

        internal bool HandlePreviewKeyDown(KeyRoutedEventArgs e, string keyValue)
        {
            // Navigation and commit keys first fold the part being typed into CurrentDate before
            // the key is acted on.
            if (e != null && (e.Key == VirtualKey.Space || e.Key == VirtualKey.Left || e.Key == VirtualKey.Right || e.Key == VirtualKey.Up || e.Key == VirtualKey.Down || e.Key == VirtualKey.Enter || e.Key == VirtualKey.Tab || e.Key == VirtualKey.Escape || e.Key == VirtualKey.F4 || (e.KeyStatus.IsMenuKeyDown && e.Key == VirtualKey.Down)))
            {
                // ValidateDateTimeField returns false on every path, so e.Handled is set false
                // here and processing continues below.
                e.Handled = ValidateDateTimeField(e.Key);

                if (e.Handled)
                {
                    return false;
                }
            }

            int index = 0;

            // Typing the separator that follows the current part, such as "/" in the month of
            // "M/d/yyyy", commits the part and jumps to the next editable one.
            while (index < this.DateTimeProperties?.Count)
            {
                DateTimeProperties dateTimeProperty = this.DateTimeProperties[index];
                int nextIndex = index + 1;
                // The match needs the caret at a part's start and a following part that is not the
                // last one in the list.
                if (dateTimeProperty.StartPosition == SelectionStart && nextIndex < this.DateTimeProperties.Count - 1)
                {
                    dateTimeProperty = this.DateTimeProperties[nextIndex];
                    if (dateTimeProperty.DateTimeField == DateTimeField.Others && keyValue == dateTimeProperty.Content.ToString(CultureInfo.CurrentUICulture))
                    {
                        // Skips literal parts so the jump lands on a part that has a pattern.
                        while ((dateTimeProperty.DateTimeField == DateTimeField.None || dateTimeProperty.Pattern == null) && nextIndex < this.DateTimeProperties.Count - 1)
                        {
                            dateTimeProperty = this.DateTimeProperties[++nextIndex];
                        }

                        if (dateTimeProperty.Pattern != null)
                        {
                            ValidateDateTimeField(key: VirtualKey.None);
                            this.selectedFieldIndex = nextIndex;
                            // SelectionEnd is filled with the part's length, as in the other
                            // selection events raised here.
                            DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectionStart = dateTimeProperty.StartPosition, SelectionEnd = dateTimeProperty.Length };
                            this.PropertyChanged?.Invoke(this, dateTimeProps);
                        }

                        break;
                    }
                }

                index++;
            }

            // Runs even after a separator jump, so the key is still handled by HandleKeyDown.
            return this.HandleKeyDown(e, keyValue);
        }

        /// <summary>
        /// Handles the selection.
        /// </summary>
        internal void HandleSelection()
        {
            // The field under the caret becomes the current field, but only when
            // the text has not been edited since it was last built.
            if (this.DisplayText == this.MaskText)
            {
                // A null length reaches the listener when no branch below finds a part.
                int? length = null;
                // When the whole text is selected, the selection is narrowed to the part at
                // selectedFieldIndex.
                if (this.DateTimeProperties != null && this.SelectedText?.Length == this.DisplayText?.Length)
                {
                    this.SelectionStart = this.DateTimeProperties[this.selectedFieldIndex].StartPosition;
                    length = this.DateTimeProperties[this.selectedFieldIndex].Length;
                }

                if (this.DateTimeProperties != null && this.DateTimeProperties.Count > 0 && this.DisplayText?.Length != this.SelectedText?.Length)
                {
                    // A caret at the very end of the text selects the last part.
                    if (this.SelectionStart == this.DisplayText?.Length)
                    {
                        this.selectedFieldIndex = this.DateTimeProperties.Count - 1;
                        this.SelectionStart = this.DateTimeProperties[this.selectedFieldIndex].StartPosition;
                        length = this.DateTimeProperties[this.selectedFieldIndex].Length;
                    }
                    else
                    {
                        for (int i = 0; i < this.DateTimeProperties.Count; i++)
                        {
                            var dateTimeProperty = this.DateTimeProperties[i];
                            // Finds the part whose half-open range [StartPosition, StartPosition +
                            // Length) holds the caret.
                            if (dateTimeProperty.StartPosition <= this.SelectionStart && this.SelectionStart < dateTimeProperty.StartPosition + dateTimeProperty.Length)
                            {
                                // On a literal or a weekday name the caret is moved to an editable
                                // neighbour: the part just before it if that part has a field
                                // kind, otherwise the next part with a pattern.
                                if (dateTimeProperty.DateTimeField == DateTimeField.Others || dateTimeProperty.DateTimeField == DateTimeField.DayName)
                                {
                                    int index = i;
                                    if (index != 0 && this.DateTimeProperties[index - 1].DateTimeField != DateTimeField.Others && this.DateTimeProperties[index - 1].DateTimeField != DateTimeField.None)
                                    {
                                        dateTimeProperty = this.DateTimeProperties[index - 1];
                                    }
                                    else
                                    {
                                        if (index < this.DateTimeProperties.Count - 1)
                                        {
                                            while ((dateTimeProperty.DateTimeField == DateTimeField.None || dateTimeProperty.Pattern == null) && index < this.DateTimeProperties.Count - 1)
                                            {
                                                dateTimeProperty = this.DateTimeProperties[++index];
                                            }
                                        }

                                        // When the forward scan ended on a last part without a
                                        // pattern, the search turns back toward the start.
                                        if (dateTimeProperty.Pattern == null && (dateTimeProperty == this.DateTimeProperties[this.DateTimeProperties.Count - 1]))
                                        {
                                            while ((dateTimeProperty.DateTimeField == DateTimeField.None || dateTimeProperty.Pattern == null) && index > 0)
                                            {
                                                dateTimeProperty = this.DateTimeProperties[--index];
                                            }
                                        }
                                    }

                                    if (dateTimeProperty.Pattern != null)
                                    {
                                        if (index >= 0)
                                        {
                                            this.selectedFieldIndex = index;
                                        }

                                        this.SelectionStart = dateTimeProperty.StartPosition;
                                        length = dateTimeProperty.Length;
                                    }
                                }
                                else
                                {
                                    this.SelectionStart = dateTimeProperty.StartPosition;
                                    length = dateTimeProperty.Length;
                                    this.selectedFieldIndex = i;
                                }
                            }
                        }
                    }
                }

                // The host applies this start and length as the new selection.
                DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectionStart = this.SelectionStart, SelectionEnd = length };
                this.PropertyChanged?.Invoke(this, dateTimeProps);
            }
        }

        /// <summary>
        /// Handles the up down key.
        /// </summary>
        /// <param name="isUpKey">
        /// The is up key.
        /// </param>
        internal bool HandleUpDownKey(bool isUpKey)
        {
            // The part under the caret decides which field steps; with no such part the key is
            // reported handled and nothing changes.
            DateTimeProperties dateTimeEditProperties = this.GetDateTimeEditProperties();
            if (dateTimeEditProperties == null)
            {
                return true;
            }

            // -1 marks an unknown value until the part's text is read as a month name or a number.
            var value = -1;
            CultureInfo culture = GetCultureInfo(this.Language, this.CalendarIdentifier);
            if (dateTimeEditProperties.DateTimeField == DateTimeField.MonthName)
            {
                // Month names are matched case-insensitively against the culture's full or
                // abbreviated names; FindIndex gives -1 on no match, so value becomes 0.
                string[] monthNames = dateTimeEditProperties.Pattern == "MMM" || dateTimeEditProperties.Pattern == "{month.abbreviated}" || dateTimeEditProperties.Pattern == "{month.abbreviated(3)}" ? culture.DateTimeFormat.AbbreviatedMonthNames : culture.DateTimeFormat.MonthNames;
                value = Array.FindIndex(monthNames, new Predicate<string>(m => m.Equals(this.SelectedText?.ToString(CultureInfo.CurrentUICulture), StringComparison.OrdinalIgnoreCase))) + 1;
            }

            // Nothing steps without a date, or when a non-AM/PM part's text is neither a month
            // name nor an integer, for example a weekday name.
            if (this.CurrentDate == null || (dateTimeEditProperties.DateTimeField != DateTimeField.Meridiem && value <= 0 && !int.TryParse(this.SelectedText?.ToString(CultureInfo.CurrentUICulture), out value)))
            {
                return false;
            }

            // min and max stay -1 for AM/PM and any field kind not listed, so no wrapping applies
            // to them.
            int max = -1, min = -1;
            if (dateTimeEditProperties.DateTimeField == DateTimeField.Year)
            {
                min = 0;
                max = 9999;
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Month || dateTimeEditProperties.DateTimeField == DateTimeField.MonthName || dateTimeEditProperties.DateTimeField == DateTimeField.Hour12)
            {
                min = 1;
                max = 12;
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Day)
            {
                min = 1;
                // The day range follows the current date's month, for example 29 for February
                // 2024.
                max = DateTime.DaysInMonth(this.CurrentDate.Value.Year, this.CurrentDate.Value.Month);
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Minute)
            {
                min = 0;
                max = 59;
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Second)
            {
                min = 0;
                max = 59;
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Hour24)
            {
                min = 0;
                max = 23;
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Millisecond)
            {
                min = 0;
                max = 999;
            }

            // Steps one and wraps at the ends: minute 59 up becomes 0, and day 1 down in February
            // 2024 becomes 29.
            value = isUpKey ? value + 1 : value - 1;
            if (value < min && !isUpKey)
            {
                value = max;
            }
            else if (value > max && isUpKey)
            {
                value = min;
            }

            if (dateTimeEditProperties.DateTimeField == DateTimeField.MonthName)
            {
                if (dateTimeEditProperties.Pattern == "MMM" || dateTimeEditProperties.Pattern == "{month.abbreviated}" || dateTimeEditProperties.Pattern == "{month.abbreviated(3)}")
                {
                    // The stepped month number is shown again as a name in the part's own form.
                    this.SelectedText = culture.DateTimeFormat.GetAbbreviatedMonthName(value);
                }
                else
                {
                    this.SelectedText = culture.DateTimeFormat.GetMonthName(value);
                }
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Year)
            {
                if (dateTimeEditProperties.Pattern.ToLower(System.Globalization.CultureInfo.CurrentUICulture) == "yyyy" || dateTimeEditProperties.Pattern.ToLower(System.Globalization.CultureInfo.CurrentUICulture) == "yyy" || dateTimeEditProperties.Pattern == "{year.full}" || dateTimeEditProperties.Pattern == "{year.full(2)}" || dateTimeEditProperties.Pattern == "{year.abbreviated(4)}" || dateTimeEditProperties.Pattern == "{year.full(4)}")
                {
                    // Four-digit year forms show the full number, so 9999 up wraps to 0 and shows
                    // "0".
                    this.SelectedText = value.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);
                }
                else
                {
                    // A two-digit year holds only the last two digits, so the stepped value wraps
                    // within 00 to 99. For example, "25" up gives "26", and "00" down gives "99".
                    this.SelectedText = (value % 100).ToString("00", CultureInfo.CurrentUICulture.DateTimeFormat);
                }
            }
            else if (dateTimeEditProperties.DateTimeField == DateTimeField.Meridiem)
            {
                // Only SelectedText changes here; CurrentDate is moved later, when
                // ValidateDateTimeField reads the part's new content.
                var date = this.CurrentDate.Value;
                var text = date.ToString(dateTimeEditProperties.Pattern, culture.DateTimeFormat);
                // If both the shown text and the date are AM, the formatted result is 12 hours
                // later; if the shown text is not AM and the date is PM, 12 hours earlier. For
                // example 09:30 showing "AM" becomes "PM".
                if (this.SelectedText?[0] == culture.DateTimeFormat.AMDesignator[0] && text[0] == culture.DateTimeFormat.AMDesignator[0])
                {
                    date = date.AddHours(12);
                }
                else if (this.SelectedText?[0] != culture.DateTimeFormat.AMDesignator[0] && text[0] == culture.DateTimeFormat.PMDesignator[0])
                {
                    date = date.AddHours(-12);
                }

                this.SelectedText = date.ToString(dateTimeEditProperties.Pattern, culture.DateTimeFormat);
            }
            else
            {
                string text = value.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);
                // Two-digit forms get a leading zero, so minute 5 under "mm" shows "05" while "%m"
                // shows "5".
                if (text.Length == 1 && ShouldIncludeZeroText(dateTimeEditProperties))
                {
                    text = "0" + text;
                }

                this.SelectedText = text;
            }

            // The part record takes the new text so the next commit reads it as the field's value.
            dateTimeEditProperties.StartPosition = this.SelectionStart;
            dateTimeEditProperties.Length = this.SelectedText.Length;
            dateTimeEditProperties.Content = this.SelectedText;

            DateTimePropertiesChangedEventArgs dateTimePropertyStructure = new DateTimePropertiesChangedEventArgs()
            {
                SelectedText = this.SelectedText,
                SelectionStart = this.SelectionStart,
                SelectionEnd = this.SelectedText.Length
            };

            this.PropertyChanged?.Invoke(this, dateTimePropertyStructure);
            // A reset counter makes the next typed digit start a fresh entry instead of joining
            // the stepped value.
            dateTimeEditProperties.KeyPressCount = 0;
            return true;
        }

        /// <summary>
        /// Determines whether [is valid date] [the specified date time text].
        /// </summary>
        /// <param name="dateTimeText">
        /// The date time text.
        /// </param>
        /// <returns>
        /// Returns the array.
        /// </returns>
        internal object[] IsValidDate(string dateTimeText)
        {
            // Without a format there is nothing to check against, and null is returned instead of
            // an array.
            if (this.FormatString == null)
            {
                return null;
            }

            DateTimeOffset result;
            // The text is parsed strictly against the expanded pattern first, then loosely with
            // the same culture if that fails.
            bool isValid = DateTimeOffset.TryParseExact(dateTimeText, GetSpecificFormat(this.FormatString, CultureInfo.CurrentUICulture.DateTimeFormat), CultureInfo.CurrentUICulture.DateTimeFormat, DateTimeStyles.None, out result);
            if (!isValid)
            {
                isValid = DateTimeOffset.TryParse(dateTimeText, CultureInfo.CurrentUICulture.DateTimeFormat, DateTimeStyles.None, out result);
                if (isValid)
                {
                    result = DateTimeOffset.Parse(dateTimeText, CultureInfo.CurrentUICulture.DateTimeFormat);
                }
            }

            // Returns the success flag and the parsed value; on failure the value is whatever
            // TryParse left in it.
            return new object[] { isValid, result };
        }

        /// <summary>
        /// Updates the display text.
        /// </summary>
        internal void UpdateDisplayText()
        {
            // The selected index is kept across the rebuild so the same field stays selected.
            int index = this.selectedFieldIndex;
            int? length = null;
            // The text is built when a language and a date exist, or always when null is not
            // allowed, in which case the current time fills a missing date.
            if ((this.Language != null && this.CurrentDate != null) || !this.AllowNullValue)
            {
                // CreateDisplayText gives null when the language, calendar or clock identifier is
                // missing, and parsing null then fails.
                this.DisplayText = this.CreateDisplayText(this.Language);
                DateTimeOffset currentDate;
                // The parsed date is used as NewDateTime only when CurrentDate is null.
                bool isValid = DateTimeOffset.TryParse(this.DisplayText, out currentDate);
                // With no date and unparsable text the method stops before MaskText or the event
                // are updated, though DisplayText has already been replaced.
                if (this.CurrentDate == null && !isValid)
                {
                    return;
                }

                // While Tab is held the selection is left alone, so focus can move without a field
                // being reselected.
                if (!(DateTimeHandler.GetVirtualKeyStates(VirtualKey.Tab)).HasFlag(CoreVirtualKeyStates.Down))
                {
                    // In Mask mode a selection on a literal moves forward to the next part that
                    // has a pattern.
                    if (this.DateTimeProperties != null && this.EditMode == DateTimeEditMode.Mask && index > -1 && index < this.DateTimeProperties.Count)
                    {
                        DateTimeProperties field = this.DateTimeProperties[index];
                        while ((field.DateTimeField == DateTimeField.None || field.Pattern == null) && index < this.DateTimeProperties.Count - 1)
                        {
                            field = this.DateTimeProperties[++index];
                            this.selectedFieldIndex = index;
                        }
                    }

                    // EditMode is nullable, so an unset mode also passes this test and the
                    // selection is placed on the part.
                    if (index > -1 && this.DateTimeProperties != null && this.EditMode != DateTimeEditMode.None && index < this.DateTimeProperties.Count)
                    {
                        this.SelectionStart = this.DateTimeProperties[index].StartPosition;
                        length = this.DateTimeProperties[index].Length;
                    }

                    this.selectedFieldIndex = index;
                }

                // MaskText records the freshly built text; HandleSelection and
                // ValidateDateTimeField compare DisplayText against it to tell whether typing has
                // happened since.
                this.MaskText = this.DisplayText;
                DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { NewDateTime = this.CurrentDate == null ? currentDate : this.CurrentDate, Text = this.DisplayText, SelectionStart = this.SelectionStart, SelectionEnd = length };
                this.PropertyChanged?.Invoke(this, dateTimeProps);
            }
        }

        /// <summary>
        /// Validates the date time field.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        internal bool ValidateDateTimeField(VirtualKey key)
        {
            // Outside Mask mode nothing is folded back into the date.
            if (this.EditMode != DateTimeEditMode.Mask)
            {
                return false;
            }

            bool isSelectedText = false;

            // When the whole text is selected, Up and Down may commit, and the full selection is
            // restored afterwards.
            if (this.SelectedText == this.DisplayText)
            {
                isSelectedText = true;
            }

            // A commit needs a date, parts, an editable control, Up or Down only with the whole
            // text selected, non-empty texts, and DisplayText differing from the MaskText saved at
            // the last rebuild.
            if (this.CurrentDate != null && this.DateTimeProperties != null && !string.IsNullOrEmpty(this.CurrentDate.ToString()) && !this.IsReadOnly && (key != VirtualKey.Up && key != VirtualKey.Down || (isSelectedText && (key == VirtualKey.Up || key == VirtualKey.Down))) && !string.IsNullOrEmpty(this.DisplayText) && !string.IsNullOrEmpty(this.MaskText) && this.DisplayText != this.MaskText)
            {
                DateTimeOffset? currentDate = this.CurrentDate;
                // All components start from the current date and only the selected field's
                // component is replaced.
                int value = -1, month = currentDate.Value.Month, day = currentDate.Value.Day, hour = currentDate.Value.Hour, year = currentDate.Value.Year, minute = currentDate.Value.Minute, second = currentDate.Value.Second;
                DateTimeProperties selectedFieldProperty = this.DateTimeProperties[this.selectedFieldIndex];
                CultureInfo culture = GetCultureInfo(this.Language, this.CalendarIdentifier);
                if (selectedFieldProperty.DateTimeField == DateTimeField.MonthName)
                {
                    string[] monthNames = selectedFieldProperty.Pattern == "MMM" || selectedFieldProperty.Pattern == "{month.abbreviated}" || selectedFieldProperty.Pattern == "{month.abbreviated(3)}" ? culture.DateTimeFormat.AbbreviatedMonthNames : culture.DateTimeFormat.MonthNames;
                    // A month name becomes its number, 1 to 12, or 0 when the name is not found.
                    value = Array.FindIndex(monthNames, new Predicate<string>(m => m.Equals(selectedFieldProperty.Content.ToString(CultureInfo.CurrentUICulture), StringComparison.OrdinalIgnoreCase))) + 1;
                }
                else
                {
                    // Numeric content becomes an integer, or -1 when it cannot be parsed.
                    value = ConvertDirect(selectedFieldProperty.Content.ToString(CultureInfo.CurrentUICulture));
                }

                // Content that is not a number stops the commit, except for AM/PM, whose content
                // is text.
                if (value < 0 && selectedFieldProperty.DateTimeField != DateTimeField.Meridiem)
                {
                    return false;
                }

                if (selectedFieldProperty.DateTimeField == DateTimeField.Year)
                {
                    // The year path rebuilds month and day as well, since February 29 may have
                    // become February 28.
                    DateTimeOffset? validatedDate = ValidateYearField(currentDate.Value, selectedFieldProperty);
                    year = validatedDate.Value.Year;
                    month = validatedDate.Value.Month;
                    day = validatedDate.Value.Day;
                    hour = currentDate.Value.Hour;
                    minute = currentDate.Value.Minute;
                    second = currentDate.Value.Second;
                }
                else if (selectedFieldProperty.DateTimeField == DateTimeField.Day)
                {
                    // A typed day of 0 counts as 1 before it is checked against the month length.
                    day = value == 0 ? 1 : value;
                    this.ValidateDayField(ref month, ref day, ref year, this.selectedFieldIndex);
                }
                else if (selectedFieldProperty.DateTimeField == DateTimeField.Hour12)
                {
                    // A 12-hour value keeps the current half of the day: with the date in PM, 3
                    // becomes 15 and 12 stays 12; in AM, 12 becomes 0 and other values stay.
                    hour = value == 0 ? 1 : value;
                    var date = this.CurrentDate.Value;
                    // The half of the day is read from the date's own "tt" text and matched on its
                    // first character with the PM designator.
                    var text = date.ToString("tt", CultureInfo.CurrentUICulture.DateTimeFormat);
                    if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(CultureInfo.CurrentUICulture.DateTimeFormat.PMDesignator) && CultureInfo.CurrentUICulture.DateTimeFormat.PMDesignator[0] == text[0])
                    {
                        hour = hour + 12 == 24 ? 12 : hour + 12;
                    }
                    else
                    {
                        hour = hour - 12 == 0 ? 0 : hour;
                    }
                }
                else if (selectedFieldProperty.DateTimeField == DateTimeField.Hour24)
                {
                    // A 24-hour value is used as typed.
                    hour = value;
                }
                else if (selectedFieldProperty.DateTimeField == DateTimeField.Minute)
                {
                    minute = value;
                }
                else if (selectedFieldProperty.DateTimeField == DateTimeField.Second)
                {
                    second = value;
                }
                else if (selectedFieldProperty.DateTimeField == DateTimeField.Month || selectedFieldProperty.DateTimeField == DateTimeField.MonthName)
                {
                    // A typed month of 0 counts as 1; ValidateMonthField then fits the day to the
                    // new month.
                    month = value == 0 ? 1 : value;
                    this.ValidateMonthField(ref month, ref day, ref year, this.selectedFieldIndex);
                }
                else if (selectedFieldProperty.DateTimeField == DateTimeField.Meridiem)
                {
                    var text = selectedFieldProperty.Content.ToString(culture);
                    // The first letter of the AM/PM content, compared case-insensitively, decides
                    // the half; for example 14:00 with "AM" becomes 2:00, and 9:00 with "PM"
                    // becomes 21:00.
                    if (!string.IsNullOrEmpty(culture.DateTimeFormat.AMDesignator) && !string.IsNullOrEmpty(text) && culture.DateTimeFormat.AMDesignator.ToLower(culture)[0] == (text.ToLower(culture))[0])
                    {
                        hour = hour >= 12 ? hour - 12 : hour;
                    }
                    else if (!string.IsNullOrEmpty(culture.DateTimeFormat.PMDesignator) && !string.IsNullOrEmpty(text) && culture.DateTimeFormat.PMDesignator.ToLower(culture)[0] == (text.ToLower(culture))[0])
                    {
                        hour = hour < 12 ? hour + 12 : hour;
                    }
                }
                else
                {
                    // Other field kinds, such as weekday names, are not folded back into the date.
                    return false;
                }

                DateTime dateTime = new DateTime(year, month, day, hour, minute, second, currentDate.Value.Millisecond);
                // The new DateTime has no kind, so ToUniversalTime treats it as local time before
                // comparing with the DateTimeOffset limits.
                if (dateTime.ToUniversalTime() <= DateTimeOffset.MinValue.UtcDateTime)
                {
                    currentDate = DateTimeOffset.MinValue.UtcDateTime;
                }
                else if (dateTime.ToUniversalTime() >= DateTimeOffset.MaxValue.UtcDateTime)
                {
                    currentDate = DateTimeOffset.MaxValue.UtcDateTime;
                }
                else
                {
                    // The original offset is kept, so only the clock fields change.
                    currentDate = new DateTimeOffset(dateTime, currentDate.Value.Offset);
                }

                this.CurrentDate = currentDate;
                // The result is tested against MinDate and MaxDate and replaced by whichever limit
                // it passes.
                if (this.CurrentDate != null)
                {
                    // Comparing the DateTime parts compares clock times and ignores the offsets.
                    if (this.CurrentDate.Value.DateTime < this.MinDate.DateTime)
                    {
                        this.CurrentDate = this.MinDate;
                    }
                    else if (this.CurrentDate.Value.DateTime > this.MaxDate.DateTime)
                    {
                        this.CurrentDate = this.MaxDate;
                    }
                }

                // Rebuilding also resets MaskText to the new text, so this edit counts as
                // committed.
                this.UpdateDisplayText();

                if (isSelectedText)
                {
                    DateTimePropertiesChangedEventArgs dateTimePropertyStructure = new DateTimePropertiesChangedEventArgs() { SelectionStart = 0, SelectionEnd = this.DisplayText.Length };
                    this.PropertyChanged?.Invoke(this, dateTimePropertyStructure);
                }

                // The counter is reset so the next key starts a new entry in this field.
                selectedFieldProperty.KeyPressCount = 0;
            }

            return false;
        }

        /// <summary>
        /// Creates the display text.
        /// </summary>
        /// <param name="language">
        /// The language.
        /// </param>
        /// <returns>
        /// Returns the display text.
        /// </returns>
        internal string CreateDisplayText(string language)
        {
            // Without a language, calendar and clock there is no formatter to build, so null is
            // returned.
            if (string.IsNullOrEmpty(language) || this.CalendarIdentifier == null || this.ClockIdentifier == null)
            {
                return null;
            }

            // An empty string is returned when there are no parts, or when null is allowed and the
            // date is null.
            string displayText = string.Empty;

            if (this.DateTimeProperties != null && (this.CurrentDate != null || !this.AllowNullValue))
            {
                // The date is clamped into the calendar's supported range and written back to
                // CurrentDate; an unknown calendar name gives null and skips the clamp.
                System.Globalization.Calendar calendar = GetCalendar(this.CalendarIdentifier);
                if (calendar != null && this.CurrentDate != null)
                {
                    if (this.CurrentDate.Value.DateTime < calendar.MinSupportedDateTime)
                    {
                        this.CurrentDate = calendar.MinSupportedDateTime;
                    }
                    else if (this.CurrentDate.Value.DateTime > calendar.MaxSupportedDateTime)
                    {
                        this.CurrentDate = calendar.MaxSupportedDateTime;
                    }
                }

                for (int i = 0; i < this.DateTimeProperties.Count; i++)
                {
                    DateTimeProperties dateTimeProperty = this.DateTimeProperties[i];
                    // Literal parts add their fixed text and record where it sits.
                    if (dateTimeProperty.Pattern == null)
                    {
                        this.DateTimeProperties[i].StartPosition = displayText.Length;
                        this.DateTimeProperties[i].Length = dateTimeProperty.Content.Length;
                        displayText += dateTimeProperty.Content;
                    }
                    else
                    {
                        // The current time stands in for a missing date, which happens only when
                        // null is not allowed.
                        DateTimeOffset? date = DateTimeOffset.Now;
                        if (this.CurrentDate != null)
                        {
                            date = this.CurrentDate;
                        }

                        // Positions are measured on the text built so far, so if the month renders
                        // as "3", the "/" after it starts at 1 and the day at 2.
                        this.DateTimeProperties[i].StartPosition = displayText.Length;
                        string clockIdentifier = this.ClockIdentifier;
                        // Hour24 parts need a 24-hour clock because "H" and "h" map to the same
                        // template.
                        if (dateTimeProperty.DateTimeField == DateTimeField.Hour24)
                        {
                            clockIdentifier = ClockIdentifiers.TwentyFourHour;
                        }

                        // Each pattern part gets its own formatter with its template, the
                        // language, home region, calendar and clock.
                        var dateTimeFormatter = new Windows.Globalization.DateTimeFormatting.DateTimeFormatter(GetValidFormat(dateTimeProperty.Pattern), new string[] { language }, new Windows.Globalization.GeographicRegion().CodeTwoLetter, this.CalendarIdentifier, clockIdentifier);
                        dateTimeProperty.Content = dateTimeFormatter.Format(date.Value.DateTime);
                        // The rendered length may differ from the pattern length, which is why
                        // every later StartPosition depends on this value.
                        this.DateTimeProperties[i].Length = dateTimeProperty.Content.Length;
                        displayText += dateTimeProperty.Content;
                    }
                }
            }

            return displayText;
        }

        internal bool MatchWithMask(string text)
        {
            // With no text or no parts there is nothing to apply, and the input is reported
            // handled.
            if (text == null || this.DateTimeProperties == null || this.DateTimeProperties.Count <= 0)
            {
                return true;
            }

            string originalText = text;
            CultureInfo culture = GetCultureInfo(this.Language, this.CalendarIdentifier);
            // The field's current text as a number, or -1; it is the first digit when a second key
            // arrives.
            var number = ConvertDirect(this.SelectedText?.ToString(culture));

            DateTimeProperties dateTimeProperties = this.DateTimeProperties[this.selectedFieldIndex];

            // Year, month and day have their own handlers; minute, hour and second are handled
            // inline below.
            if (dateTimeProperties.IsReadOnly == false && dateTimeProperties.DateTimeField == DateTimeField.Year)
            {
                this.MatchWithYearField(dateTimeProperties, text);
                return true;
            }
            else if (dateTimeProperties.DateTimeField == DateTimeField.Month || dateTimeProperties.DateTimeField == DateTimeField.MonthName)
            {
                this.MatchWithMonthField(dateTimeProperties, text);
                return true;
            }
            else if (dateTimeProperties.DateTimeField == DateTimeField.Day)
            {
                this.MatchWithDayField(dateTimeProperties, text);
                return true;
            }
            else if (dateTimeProperties.DateTimeField == DateTimeField.Minute)
            {
                if (dateTimeProperties.KeyPressCount > 0)
                {
                    // The second key appends to the first, so "3" then "7" gives "37"; the first
                    // value goes through an integer, so "03" contributes "3".
                    text = number.ToString() + text;
                }

                var newNumber = ConvertDirect(text);
                // A positive value, or any second key onto a non-zero first digit, is shown in the
                // field.
                if (newNumber > 0 || (dateTimeProperties.KeyPressCount > 0 && number > 0))
                {
                    // A single digit is padded for two-digit forms, so "4" under "mm" shows "04".
                    if (newNumber.ToString(CultureInfo.CurrentUICulture.DateTimeFormat).Length == 1 && ShouldIncludeZeroText(dateTimeProperties))
                    {
                        text = "0" + text;
                    }

                    this.InvokePropertyChangedEvent(dateTimeProperties, dateTimeProperties.KeyPressCount, text);
                }
                else if (newNumber == 0)
                {
                    // A zero as the first key shows "00" or "0" instead of a value.
                    this.ValidateZeroInput(dateTimeProperties, isReset: false);
                }

                dateTimeProperties.KeyPressCount++;
                // The field commits and moves right after two keys, or after a first digit above
                // 5, since no minute can start with 6 to 9.
                if (dateTimeProperties.KeyPressCount == 2 || ConvertDirect(text) > 5)
                {
                    ValidateDateTimeField(key: VirtualKey.None);
                    dateTimeProperties.KeyPressCount = 0;
                    this.HandleLeftRightKey(isLeft: false);
                }

                return true;
            }
            else if (dateTimeProperties.DateTimeField == DateTimeField.Hour24 || dateTimeProperties.DateTimeField == DateTimeField.Hour12)
            {
                if (dateTimeProperties.KeyPressCount > 0)
                {
                    text = number.ToString() + text;
                }

                var newNumber = ConvertDirect(text);
                // A combined value above the hour limit keeps only the last digit, so "1" then "5"
                // in a 12-hour field becomes "5".
                if (newNumber > ((dateTimeProperties.DateTimeField == DateTimeField.Hour12) ? 12 : 23) || (int.Parse(originalText, CultureInfo.CurrentUICulture.DateTimeFormat) > 0 && dateTimeProperties.KeyPressCount == 0 && text.Length > 1))
                {
                    text = text.Substring(text.Length - 1, 1);
                }

                newNumber = ConvertDirect(text);
                if (newNumber > 0 || (dateTimeProperties.KeyPressCount > 0 && number > 0))
                {
                    if (newNumber.ToString(CultureInfo.CurrentUICulture.DateTimeFormat).Length == 1 && ShouldIncludeZeroText(dateTimeProperties))
                    {
                        text = "0" + text;
                    }

                    this.InvokePropertyChangedEvent(dateTimeProperties, dateTimeProperties.KeyPressCount, text);
                }
                else if (newNumber == 0)
                {
                    this.ValidateZeroInput(dateTimeProperties, isReset: false);
                }

                dateTimeProperties.KeyPressCount++;
                // A 12-hour field commits after a first digit above 1 and a 24-hour field after
                // one above 2, since no hour can continue from them.
                if (dateTimeProperties.KeyPressCount == 2 || (dateTimeProperties.DateTimeField == DateTimeField.Hour12 && ConvertDirect(text) > 1) || (dateTimeProperties.DateTimeField == DateTimeField.Hour24 && ConvertDirect(text) > 2))
                {
                    ValidateDateTimeField(key: VirtualKey.None);
                    dateTimeProperties.KeyPressCount = 0;
                    this.HandleLeftRightKey(isLeft: false);

                }

                return true;
            }
            else if (dateTimeProperties.DateTimeField == DateTimeField.Second)
            {
                if (dateTimeProperties.KeyPressCount > 0)
                {
                    text = number.ToString() + text;
                }

                var newNumber = ConvertDirect(text);
                if (newNumber > 0 || (dateTimeProperties.KeyPressCount > 0 && number > 0))
                {
                    if (newNumber.ToString(CultureInfo.CurrentUICulture.DateTimeFormat).Length == 1 && ShouldIncludeZeroText(dateTimeProperties))
                    {
                        text = "0" + text;
                    }

                    this.InvokePropertyChangedEvent(dateTimeProperties, dateTimeProperties.KeyPressCount, text);
                }
                else if (newNumber == 0)
                {
                    this.ValidateZeroInput(dateTimeProperties, isReset: false);
                }

                dateTimeProperties.KeyPressCount++;
                // Seconds follow the same rule as minutes: two keys, or a first digit above 5, end
                // the entry.
                if (dateTimeProperties.KeyPressCount == 2 || ConvertDirect(text) > 5)
                {
                    ValidateDateTimeField(key: VirtualKey.None);
                    dateTimeProperties.KeyPressCount = 0;
                    this.HandleLeftRightKey(isLeft: false);
                }

                return true;
            }

            // Other field kinds ignore typed digits.
            return true;
        }

        /// <summary>
        /// Handles the left right key.
        /// </summary>
        /// <param name="isLeft">
        /// The is left.
        /// </param>
        internal bool HandleLeftRightKey(bool isLeft)
        {
            // -1 means no move unless a current part is found below.
            int index = -1;

            for (int i = 0; i < this.DateTimeProperties?.Count; i++)
            {
                DateTimeProperties dateTimeProperty = this.DateTimeProperties[i];
                // A part matches when the caret lies in it or at its end; later parts override
                // earlier ones, so a caret on a boundary picks the following editable part.
                if (dateTimeProperty.StartPosition <= this.SelectionStart && !((dateTimeProperty.StartPosition + dateTimeProperty.Length) < this.SelectionStart))
                {
                    // Literals do not become the selection here, while weekday names do.
                    if (dateTimeProperty.IsReadOnly == false || dateTimeProperty.DateTimeField == DateTimeField.DayName)
                    {
                        this.selectedFieldIndex = i;
                    }

                    // With the whole text selected, Left selects the first field and stops, while
                    // Right starts from the first part and moves to the next editable one.
                    if (this.DisplayText != null && this.SelectedText?.Length == this.DisplayText?.Length)
                    {
                        this.selectedFieldIndex = 0;
                        if (isLeft)
                        {
                            this.UpdateSelection(isUpdateSelection: true);
                            this.DateTimeProperties[this.selectedFieldIndex].KeyPressCount = 0;
                            return true;
                        }
                        else
                        {
                            this.UpdateSelection(false);
                        }
                    }
                }
            }

            if (this.selectedFieldIndex >= 0 && this.selectedFieldIndex < this.DateTimeProperties?.Count)
            {
                index = isLeft ? this.selectedFieldIndex - 1 : this.selectedFieldIndex + 1;
            }

            // Read-only parts are skipped; if no editable part lies in that direction, nothing
            // changes and the key still counts as handled.
            while (index >= 0 && index < this.DateTimeProperties?.Count)
            {
                if (this.DateTimeProperties[index].IsReadOnly == false)
                {
                    this.selectedFieldIndex = index;
                    this.DateTimeProperties[index].KeyPressCount = 0;
                    this.NavigateSelectionToNextField(index);
                    return true;
                }

                index = isLeft ? index - 1 : index + 1;
            }

            return true;
        }

        #region Internal method

        /// <summary>
        /// Gets the datetime properties.
        /// </summary>
        /// <param name="dateTimeField">
        /// The date time field.
        /// </param>
        /// <returns>
        /// Returns the datetimeproperties.
        /// </returns>
        private static DateTimeProperties GetDatetimeProperties(string dateTimeField)
        {
            DateTimeProperties dateTimeProperty = new DateTimeProperties();
            string dateTimePatternExpression = dateTimeField;
            // For .NET patterns only the first letter decides the field kind, while brace
            // templates are compared whole.
            if (!dateTimePatternExpression.StartsWith("{", StringComparison.Ordinal))
            {
                dateTimePatternExpression = dateTimeField[0].ToString(CultureInfo.CurrentUICulture);
            }

            // A quoted run becomes a read-only literal holding the text between the quotes, so
            // "'at'" gives "at"; Length here is provisional until CreateDisplayText measures it.
            if (dateTimePatternExpression[0] == '"' || dateTimePatternExpression[0] == '\'')
            {
                int lastIndex = dateTimeField.IndexOf(dateTimeField[0], 1);
                dateTimeProperty.IsReadOnly = true;
                dateTimeProperty.DateTimeField = DateTimeField.Others;
                dateTimeProperty.Length = 1;
                dateTimeProperty.Content = dateTimeField.Substring(1, Math.Max(1, lastIndex - 1)).ToString(CultureInfo.CurrentUICulture);
            }
            else if ((dateTimeField.Length > 2 && (dateTimePatternExpression == "D" || dateTimePatternExpression == "d")) || dateTimePatternExpression == "{dayofweek.full}" || dateTimePatternExpression == "{dayofweek.abbreviated}" || dateTimePatternExpression == "{dayofweek.abbreviated(3)}")
            {
                dateTimeProperty.DateTimeField = DateTimeField.DayName;
                // A lone letter gets "%" so .NET formatting and GetValidFormat treat it as a
                // custom field rather than a standard format; "d" alone would otherwise mean the
                // whole short date.
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = true;
            }
            else if (dateTimePatternExpression == "D" || dateTimePatternExpression == "d" || dateTimePatternExpression == "{day.integer}" || dateTimePatternExpression == "{day.integer(2)}")
            {
                dateTimeProperty.DateTimeField = DateTimeField.Day;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if ((dateTimeField.Length > 2 && dateTimePatternExpression == "M") || dateTimePatternExpression == "{month.full}" || dateTimePatternExpression == "{month.abbreviated}" || dateTimePatternExpression == "{month.abbreviated(3)}")
            {
                // Three or more M letters give an editable month name; one or two give a numeric
                // month.
                dateTimeProperty.DateTimeField = DateTimeField.MonthName;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if (dateTimePatternExpression == "M" || dateTimePatternExpression == "{month.integer}" || dateTimePatternExpression == "{month.integer(2)}")
            {
                dateTimeProperty.DateTimeField = DateTimeField.Month;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if (dateTimePatternExpression == "Y" || dateTimePatternExpression == "y" || dateTimePatternExpression == "{year.full}" || dateTimePatternExpression == "{year.full(2)}" || dateTimePatternExpression == "{year.full(4)}" || dateTimePatternExpression == "{year.abbreviated(4)}" || dateTimePatternExpression == "{year.abbreviated(2)}" || dateTimePatternExpression == "{year.abbreviated}")
            {
                dateTimeProperty.DateTimeField = DateTimeField.Year;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if (dateTimePatternExpression == "h" || dateTimePatternExpression == "{hour.integer}" || dateTimePatternExpression == "{hour.integer(2)}")
            {
                // Lowercase h and the hour templates map to the 12-hour field.
                dateTimeProperty.DateTimeField = DateTimeField.Hour12;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if (dateTimePatternExpression == "H")
            {
                // Only the .NET "H" form gives a 24-hour field.
                dateTimeProperty.DateTimeField = DateTimeField.Hour24;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if (dateTimePatternExpression == "m" || dateTimePatternExpression == "{minute.integer}" || dateTimePatternExpression == "{minute.integer(2)}")
            {
                dateTimeProperty.DateTimeField = DateTimeField.Minute;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if (dateTimePatternExpression == "S" || dateTimePatternExpression == "s" || dateTimePatternExpression == "{second.integer}" || dateTimePatternExpression == "{second.integer(2)}")
            {
                // "S" is accepted as seconds as well as "s".
                dateTimeProperty.DateTimeField = DateTimeField.Second;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else if (dateTimePatternExpression == "T" || dateTimePatternExpression == "t" || dateTimePatternExpression == "{period.abbreviated}")
            {
                dateTimeProperty.DateTimeField = DateTimeField.Meridiem;
                dateTimeProperty.Pattern = dateTimeField.Length == 1 ? "%" + dateTimeField : dateTimeField;
                dateTimeProperty.IsReadOnly = false;
            }
            else
            {
                // Any other run becomes a read-only literal holding its first character, so "fff"
                // shows as "f"; an unknown brace template is kept whole.
                dateTimeProperty.DateTimeField = DateTimeField.Others;
                dateTimeProperty.Content = dateTimePatternExpression.ToString(CultureInfo.CurrentUICulture);
                dateTimeProperty.IsReadOnly = true;
            }

            return dateTimeProperty;
        }

        /// <summary>
        /// Gets the format collection.
        /// </summary>
        /// <param name="formatString">
        /// The format string.
        /// </param>
        /// <returns>
        /// Returns the format collection.
        /// </returns>
        private static List<string> GetFormatCollection(string formatString)
        {
            List<string> dateTimeFormatCollection = new List<string>();
            // Each pass removes one run from the front until the pattern is used up.
            while (formatString.Length > 0)
            {
                int length = GetGroupLengthByMask(formatString);
                // A quoted run reaches through its closing quote, so "HH 'h' mm" gives "HH", " ",
                // "'h'", " ", "mm"; with no closing quote only the quote itself is taken.
                if (formatString[0] == '"' || formatString[0] == '\'')
                {
                    int lastIndex = formatString.IndexOf(formatString[0], 1);
                    length = Math.Max(1, lastIndex + 1);
                }

                string pattern = formatString.Substring(0, length);
                dateTimeFormatCollection.Add(pattern);
                formatString = formatString.Substring(length);
            }

            return dateTimeFormatCollection;
        }

        /// <summary>
        /// Converts the direct.
        /// </summary>
        /// <param name="input">
        /// The input.
        /// </param>
        /// <returns>
        /// Returns the converted int.
        /// </returns>
        private static int ConvertDirect(string input)
        {
            int result;
            // Parsing uses the current culture; -1 means not a number, which cannot be told apart
            // from a parsed "-1".
            if (int.TryParse(input, out result))
            {
                return result;
            }

            return -1;
        }

        /// <summary>
        /// Checks the leap year.
        /// </summary>
        /// <param name="selectedText">
        /// The selected text.
        /// </param>
        /// <returns>
        /// Returns true if gets leap year else false.
        /// </returns>
        private static bool CheckLeapYear(int selectedText)
        {
            // Gregorian leap-year rule: 2024 and 2000 are leap years, 1900 is not.
            if ((selectedText % 4 == 0 && selectedText % 100 != 0) || selectedText % 400 == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the length by mask.
        /// </summary>
        /// <param name="mask">
        /// The mask.
        /// </param>
        /// <returns>
        /// Returns the length by mask.
        /// </returns>
        private static int GetGroupLengthByMask(string mask)
        {
            // A brace template reaches through its first closing brace; without one the length
            // falls back to the run rule below.
            if (mask.StartsWith("{", StringComparison.Ordinal))
            {
                for (int i = 0; i < mask.Length; i++)
                {
                    if (mask[i].ToString() == "}")
                    {
                        return i + 1;
                    }
                }
            }

            // Otherwise the run is the span of repeats of the first character, so "yyyy/MM" gives
            // 4.
            for (int i = 1; i < mask.Length; i++)
            {
                if (mask[i] != mask[0])
                {
                    return i;
                }
            }

            return mask.Length;
        }

        /// <summary>
        /// Determines whether [is include zero text] [the specified date time property].
        /// </summary>
        /// <param name="dateTimeProperty">
        /// The date time property.
        /// </param>
        /// <returns>
        /// Returns include zero text.
        /// </returns>
        private static bool ShouldIncludeZeroText(DateTimeProperties dateTimeProperty)
        {
            // True means two digits with a leading zero; the listed single-digit forms return
            // false, and any other pattern, such as "dd" or "%y", returns true.
            if (dateTimeProperty.Pattern != "%d" && dateTimeProperty.Pattern != "{day.integer}" && dateTimeProperty.Pattern != "%M" && dateTimeProperty.Pattern != "{month.integer}" && dateTimeProperty.Pattern != "%s" && dateTimeProperty.Pattern != "{second.integer}" && dateTimeProperty.Pattern != "%m" && dateTimeProperty.Pattern != "{minute.integer}" && dateTimeProperty.Pattern != "%h" && dateTimeProperty.Pattern != "%H" && dateTimeProperty.Pattern != "{hour.integer}")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Validates the year field.
        /// </summary>
        /// <param name="currentDate">
        /// The current date.
        /// </param>
        /// <param name="selectedFieldProperty">
        /// The selected field property.
        /// </param>
        /// <returns>
        /// Returns the current date.
        /// </returns>
        private static DateTimeOffset? ValidateYearField(DateTimeOffset currentDate, DateTimeProperties selectedFieldProperty)
        {
            int newyear;
            // Content that does not parse as a number leaves the date unchanged.
            if (int.TryParse(selectedFieldProperty.Content.ToString(CultureInfo.CurrentUICulture), out newyear))
            {
                // February 29 moves back to February 28 when the new year is not a leap year.
                if (!CheckLeapYear(newyear) && currentDate.Month == 2 && currentDate.Day > 28)
                {
                    currentDate = currentDate.AddDays(-1);
                }

                // The date is written as "M/d/yyyy" in the invariant culture, its last four
                // characters are dropped, and the typed year is appended, so "2/28/2024" with
                // "2023" becomes "2/28/2023".
                string monthday = currentDate.ToString("M/d/yyyy", CultureInfo.InvariantCulture);
                monthday = monthday.Remove(monthday.Length - 4, 4);
                if (newyear == 0)
                {
                    // A year of zero is appended as "0".
                    monthday = monthday.Insert(monthday.Length, newyear.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    monthday = monthday.Insert(monthday.Length, selectedFieldProperty.Content.ToString(CultureInfo.CurrentUICulture));
                }

                // Parsing uses the invariant culture, so a two-digit year such as "25" is read by
                // that culture's two-digit year rule.
                DateTimeOffset.TryParse(monthday.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.None, out currentDate);
            }

            return currentDate;
        }

        /// <summary>
        /// Determines whether [is key on] [the specified key].
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// Returns true if key is on else false.
        /// </returns>
        private static bool IsKeyOn(VirtualKey key)
        {
            bool isOn = false;
            // Only the exact Locked value counts as on; any other state, including Locked together
            // with Down, gives false.
            CoreVirtualKeyStates state = DateTimeHandler.GetVirtualKeyStates(key);

            switch (state)
            {
                case CoreVirtualKeyStates.Locked:
                    isOn = true;
                    break;
                case CoreVirtualKeyStates.Down:
                    isOn = false;
                    break;
                case CoreVirtualKeyStates.None:
                    isOn = false;
                    break;
            }

            return isOn;
        }

        /// <summary>
        /// Validates the leap year.
        /// </summary>
        /// <param name="month">
        /// The month.
        /// </param>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <param name="year">
        /// The year.
        /// </param>
        /// <param name="validateYearField">
        /// The validate year field.
        /// </param>
        private void ValidateLeapYear(ref int month, ref int day, ref int year, bool validateYearField)
        {
            if (validateYearField)
            {
                // Finds the latest leap year at or before MaxDate's year, used as the turning
                // point below.
                int tempMaxYear = this.MaxDate.Year;
                while (!CheckLeapYear(tempMaxYear))
                {
                    tempMaxYear--;
                }

                // The year moves one at a time until the day fits, upward while at or below that
                // leap year and downward past it; for example February 29 in 2023 becomes 2024.
                while (day > DateTime.DaysInMonth(year, month))
                {
                    if (year <= tempMaxYear)
                    {
                        year += 1;
                    }
                    else
                    {
                        year -= 1;
                    }
                }
            }
            else
            {
                // Without the year search the day is only reduced by one.
                day = day - 1;
            }
        }

        /// <summary>
        /// Gets the date time edit properties.
        /// </summary>
        /// <returns>
        /// Returns the date time edit properties.
        /// </returns>
        private DateTimeProperties GetDateTimeEditProperties()
        {
            for (int i = 0; i < this.DateTimeProperties?.Count; i++)
            {
                DateTimeProperties dateTimeProperty = this.DateTimeProperties[i];
                // The caret may sit at the end of a field and still count as inside it. A
                // read-only part under the caret returns the last selected field instead.
                // A read-only part that ends at the caret gives way to the part that starts there.
                if (dateTimeProperty.StartPosition <= this.SelectionStart && !(this.SelectionStart > dateTimeProperty.StartPosition + dateTimeProperty.Length) && !(dateTimeProperty.IsReadOnly && this.SelectionStart == dateTimeProperty.StartPosition + dateTimeProperty.Length && i < this.DateTimeProperties.Count - 1))
                {
                    // An editable part under the caret becomes the selected field before it is
                    // returned.
                    if (dateTimeProperty.IsReadOnly == false)
                    {
                        if (i >= 0)
                        {
                            this.selectedFieldIndex = i;
                        }
                    }

                    dateTimeProperty = this.DateTimeProperties[this.selectedFieldIndex];
                    return dateTimeProperty;
                }
            }

            // Null means no part covers the caret, for example when the list is empty.
            return null;
        }

        /// <summary>
        /// Matches with year field.
        /// </summary>
        /// <param name="dateTimeProperties">
        /// The date time properties.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        private void MatchWithYearField(DateTimeProperties dateTimeProperties, string text)
        {
            int? length = null;
            // Remembers how many digits were typed before this key.
            int startPos = dateTimeProperties.KeyPressCount;
            if (dateTimeProperties.KeyPressCount == 0)
            {
                // The first key clears the year text so digits build up from nothing, and the host
                // is told.
                this.SelectedText = string.Empty;
                DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectedText = SelectedText };
                this.PropertyChanged?.Invoke(this, dateTimeProps);
            }

            if (this.DisplayText != null)
            {
                string displayText = this.DisplayText;
                if (displayText != null && this.SelectedText?.Length < 4)
                {
                    // The typed digit goes into DisplayText at the field's start plus the digit
                    // count, so DisplayText no longer equals MaskText and the later commit
                    // proceeds.
                    displayText = displayText.Insert(dateTimeProperties.StartPosition + dateTimeProperties.KeyPressCount, text);
                }
                this.DisplayText = displayText;
            }

            if (dateTimeProperties.KeyPressCount < 4)
            {
                this.SelectionStart = dateTimeProperties.StartPosition;
                // The selection covers the digits typed so far, including this one.
                length = dateTimeProperties.KeyPressCount + 1;
            }
            DateTimePropertiesChangedEventArgs dateTimePropertyStructure = new DateTimePropertiesChangedEventArgs() { Text = DisplayText, SelectionStart = this.SelectionStart, SelectionEnd = length };
            this.PropertyChanged?.Invoke(this, dateTimePropertyStructure);

            if (this.SelectedText != null)
            {
                // The field takes its content from SelectedText, and the counter advances only
                // when SelectedText is set.
                dateTimeProperties.Content = this.SelectedText;
                dateTimeProperties.Length = this.SelectedText.Length;
                dateTimeProperties.KeyPressCount = startPos + 1;
            }

            // Two-digit year forms commit after two keys; every other year form after four.
            if (dateTimeProperties.KeyPressCount == 2 && (dateTimeProperties.Pattern.ToLower(CultureInfo.CurrentUICulture) == "yy" || dateTimeProperties.Pattern.ToLower(CultureInfo.CurrentUICulture) == "%y" || dateTimeProperties.Pattern == "{year.abbreviated(2)}" || dateTimeProperties.Pattern == "{year.abbreviated}"))
            {
                ValidateDateTimeField(key: VirtualKey.None);
                dateTimeProperties.KeyPressCount = 0;
                this.HandleLeftRightKey(isLeft: false);
            }
            else if (dateTimeProperties.KeyPressCount == 4)
            {
                ValidateDateTimeField(key: VirtualKey.None);
                dateTimeProperties.KeyPressCount = 0;
                this.HandleLeftRightKey(isLeft: false);
            }
        }

        /// <summary>
        /// Matches with day field.
        /// </summary>
        /// <param name="dateTimeProperties">
        /// The date time properties.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        private void MatchWithDayField(DateTimeProperties dateTimeProperties, string text)
        {
            int newNumber;
            DateTimeOffset? currentDate = this.CurrentDate;
            // The current day text as a number, or -1.
            int number = ConvertDirect(this.SelectedText?.ToString(CultureInfo.CurrentUICulture));

            if (dateTimeProperties.KeyPressCount > 0 && number > 0)
            {
                // A second key appends to a non-zero first digit, so "2" then "9" gives "29".
                text = number.ToString() + text;
            }

            bool dayUpdated = true;
            int nextIndex = this.selectedFieldIndex + 1;

            // A day too long for the current month is kept when a later year field might make
            // February leap, or a later month field could hold it because it fits January's 31
            // days.
            while (ConvertDirect(text) > DateTime.DaysInMonth(currentDate.Value.Year, currentDate.Value.Month) && nextIndex < this.DateTimeProperties?.Count)
            {
                var nextProperty = this.DateTimeProperties[nextIndex];
                var textAsString = text.ToString();
                if (nextProperty.DateTimeField == DateTimeField.Year && currentDate.Value.Month == 2 && ConvertDirect(textAsString[0].ToString(CultureInfo.CurrentUICulture)) < 3)
                {
                    dayUpdated = false;
                }
                else if (nextProperty.DateTimeField == DateTimeField.Month || nextProperty.DateTimeField == DateTimeField.MonthName)
                {
                    if (ConvertDirect(text) <= DateTime.DaysInMonth(currentDate.Value.Year, 1))
                    {
                        dayUpdated = false;
                    }
                }

                nextIndex++;
            }

            if (dayUpdated && ConvertDirect(text) > DateTime.DaysInMonth(currentDate.Value.Year, currentDate.Value.Month))
            {
                // Otherwise only the last digit is kept, so "35" becomes "5".
                text = text.Substring(text.Length - 1, 1);
            }

            newNumber = ConvertDirect(text);
            if (newNumber > 0 || (dateTimeProperties.KeyPressCount > 0 && number > 0))
            {
                if (newNumber.ToString(CultureInfo.CurrentUICulture.DateTimeFormat).Length == 1 && ShouldIncludeZeroText(dateTimeProperties))
                {
                    text = "0" + text;
                }

                this.InvokePropertyChangedEvent(dateTimeProperties, dateTimeProperties.KeyPressCount, text);
            }
            else if (newNumber == 0)
            {
                this.ValidateZeroInput(dateTimeProperties, isReset: false);
            }

            dateTimeProperties.KeyPressCount++;
            var monthIsUpdated = false;
            // Finds whether a month field follows the day, meaning the month can still change.
            for (var index = 0; index < this.DateTimeProperties?.Count; index++)
            {
                var property = this.DateTimeProperties[index];

                if (index > this.selectedFieldIndex && (property.DateTimeField == DateTimeField.Month || property.DateTimeField == DateTimeField.MonthName))
                {
                    monthIsUpdated = true;
                }
            }

            // The day commits after two keys, after a first digit above 3, or in February with no
            // month field to come after a first digit above 2.
            if (dateTimeProperties.KeyPressCount == 2 || ConvertDirect(text) > 3 || (!monthIsUpdated && this.CurrentDate != null && this.CurrentDate.Value.Month == 2 && ConvertDirect(text) > 2))
            {
                ValidateDateTimeField(key: VirtualKey.None);
                dateTimeProperties.KeyPressCount = 0;
                this.HandleLeftRightKey(isLeft: false);
            }
        }

        /// <summary>
        /// Matches with month field.
        /// </summary>
        /// <param name="dateTimeProperties">
        /// The date time properties.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        private void MatchWithMonthField(DateTimeProperties dateTimeProperties, string text)
        {
            int number;
            int value = -1;
            CultureInfo culture = GetCultureInfo(this.Language, this.CalendarIdentifier);
            // The current month is read as a number from its name or digits, or stays -1.
            if (this.SelectedText != null && dateTimeProperties.DateTimeField == DateTimeField.MonthName)
            {
                string[] monthNames = dateTimeProperties.Pattern == "MMM" || dateTimeProperties.Pattern == "{month.abbreviated}" || dateTimeProperties.Pattern == "{month.abbreviated(3)}" ? culture.DateTimeFormat.AbbreviatedMonthNames : culture.DateTimeFormat.MonthNames;
                value = Array.FindIndex(monthNames, new Predicate<string>(m => m.Equals(this.SelectedText.ToString(culture), StringComparison.OrdinalIgnoreCase))) + 1;
            }
            else if (this.SelectedText != null)
            {
                value = ConvertDirect(this.SelectedText.ToString(culture));
            }

            if (dateTimeProperties.KeyPressCount > 0 && value > 0)
            {
                // A second key appends to the first, so "1" then "2" gives "12".
                text = value.ToString() + text;
            }

            number = ConvertDirect(text);
            if (dateTimeProperties.KeyPressCount > 0 && number > 12)
            {
                // A combined value above 12 keeps only the last digit, so "1" then "5" becomes
                // "5".
                text = text.Substring(text.Length - 1, 1);
            }

            number = ConvertDirect(text);
            if (number > 0 || (dateTimeProperties.KeyPressCount > 0 && value > 0))
            {
                // Name fields show the month's name in the field's own form rather than the
                // digits.
                if (dateTimeProperties.DateTimeField == DateTimeField.MonthName)
                {
                    if (dateTimeProperties.Pattern == "MMM" || dateTimeProperties.Pattern == "{month.abbreviated}" || dateTimeProperties.Pattern == "{month.abbreviated(3)}")
                    {
                        text = culture.DateTimeFormat.GetAbbreviatedMonthName(number);
                    }
                    else
                    {
                        text = culture.DateTimeFormat.GetMonthName(number);
                    }
                }

                if (dateTimeProperties.DateTimeField != DateTimeField.MonthName && number.ToString(CultureInfo.CurrentUICulture.DateTimeFormat).Length == 1 && ShouldIncludeZeroText(dateTimeProperties))
                {
                    text = "0" + text;
                }

                this.InvokePropertyChangedEvent(dateTimeProperties, dateTimeProperties.KeyPressCount, text);
            }
            else if (number == 0)
            {
                this.ValidateZeroInput(dateTimeProperties, isReset: false);
            }

            dateTimeProperties.KeyPressCount++;
            // The month commits after two keys, or after a first digit above 1, since 2 to 9
            // cannot start a two-digit month.
            if (dateTimeProperties.KeyPressCount == 2 || number > 1)
            {
                ValidateDateTimeField(key: VirtualKey.None);
                dateTimeProperties.KeyPressCount = 0;
                this.HandleLeftRightKey(isLeft: false);
            }
        }

        /// <summary>
        /// Handles the alpha keys.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        private bool HandleAlphaKeys(VirtualKey key)
        {
            // Letters act only on a month-name field; for any other part they are reported handled
            // and change nothing.
            DateTimeProperties dateTimeProperty = this.DateTimeProperties?[this.selectedFieldIndex];
            if (dateTimeProperty?.DateTimeField == DateTimeField.MonthName)
            {
                DateTimeOffset? date = this.CurrentDate;
                if (date == null)
                {
                    return true;
                }

                int month = date.Value.Month;
                int index = month;
                // The key's enum name, lower-cased, gives the typed letter.
                string keyValue = key.ToString();
                keyValue = keyValue.ToLower(System.Globalization.CultureInfo.CurrentUICulture);
                CultureInfo culture = GetCultureInfo(this.Language, this.CalendarIdentifier);
                // The search starts with the month after the current one and wraps from December
                // to January.
                index = index >= 12 ? 1 : index + 1;
                bool foundMonth = false;
                // Matches on the first letter of the full month name, so in en-US January then J
                // gives June, J again gives July, and then January.
                while (index <= 12 && index > 0)
                {
                    if (keyValue[0] == culture.DateTimeFormat.GetMonthName(index).ToLower(culture)[0])
                    {
                        month = index;
                        foundMonth = true;
                        break;
                    }

                    index++;
                }

                // Continues from January when the first scan ran past December without a match.
                while ((index > 12 || (!foundMonth && index < 12)))
                {
                    if (index > 12)
                    {
                        index = 1;
                    }

                    if (keyValue[0] == culture.DateTimeFormat.GetMonthName(index).ToLower(culture)[0])
                    {
                        month = index;
                        break;
                    }

                    index++;
                    if (index >= 12)
                    {
                        break;
                    }
                }

                if (month > 0)
                {
                    // The date moves by the month difference; AddMonths caps the day at the new
                    // month's length, so January 31 to June gives June 30.
                    month -= date.Value.Month;
                    date = date.Value.AddMonths(month);
                }

                // The letter changes CurrentDate directly and rebuilds the text instead of waiting
                // for a commit.
                this.CurrentDate = date;
                this.UpdateDisplayText();
                dateTimeProperty.KeyPressCount = 0;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Handles the key down.
        /// </summary>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        /// <param name="keyValue">
        /// The key value.
        /// </param>
        private bool HandleKeyDown(KeyRoutedEventArgs eventArgs, string keyValue)
        {
            if (this.DateTimeProperties != null)
            {
                DateTimeProperties selectedProperty = this.DateTimeProperties[this.selectedFieldIndex];
                // These checks apply only while the caret is at the start of a part with a
                // pattern.
                if (selectedProperty.Pattern != null && selectedProperty.StartPosition == this.SelectionStart)
                {
                    if (selectedProperty.DateTimeField == DateTimeField.Meridiem && this.CurrentDate != null && !string.IsNullOrEmpty(this.CurrentDate.ToString()))
                    {
                        CultureInfo culture = GetCultureInfo(this.Language, this.CalendarIdentifier);
                        var format = culture.DateTimeFormat;
                        var dateTime = this.CurrentDate;
                        // Acts only when the typed letter differs from the first letter now shown
                        // in the AM/PM part.
                        if (format != null && dateTime != null && (!string.IsNullOrEmpty(dateTime.Value.ToString(culture.DateTimeFormat)) && !string.IsNullOrEmpty(keyValue) && keyValue.ToLower(culture) != selectedProperty.Content[0].ToString(culture).ToLower(culture)))
                        {
                            if (keyValue.ToLower(culture) == format.AMDesignator[0].ToString(culture).ToLower(culture))
                            {
                                // The AM letter moves the date back 12 hours and the PM letter
                                // forward, so 14:00 with "a" becomes 02:00.
                                dateTime = dateTime.Value.AddHours(-12);
                            }
                            else if (keyValue.ToLower(culture) == format.PMDesignator[0].ToString(culture).ToLower(culture))
                            {
                                dateTime = dateTime.Value.AddHours(12);
                            }

                            if (this.CurrentDate != dateTime)
                            {
                                this.CurrentDate = dateTime;
                                this.UpdateDisplayText();
                            }
                        }
                    }
                    else if (eventArgs != null && eventArgs.Key == VirtualKey.Escape && selectedProperty.KeyPressCount > 0)
                    {
                        // Escape drops a partly typed entry, so the next digit starts fresh.
                        selectedProperty.KeyPressCount = 0;
                    }
                }
            }

            // Ctrl+A is read live from the keyboard and selects the whole text.
            if ((DateTimeHandler.GetVirtualKeyStates(VirtualKey.LeftControl).HasFlag(CoreVirtualKeyStates.Down) || DateTimeHandler.GetVirtualKeyStates(VirtualKey.RightControl).HasFlag(CoreVirtualKeyStates.Down)) && DateTimeHandler.GetVirtualKeyStates(VirtualKey.A).HasFlag(CoreVirtualKeyStates.Down))
            {
                DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectionStart = 0, SelectionEnd = this.DisplayText?.Length };
                this.PropertyChanged?.Invoke(this, dateTimeProps);
                return true;
            }

            if (eventArgs == null)
            {
                return true;
            }

            if (eventArgs.Key >= VirtualKey.A && eventArgs.Key <= VirtualKey.Z)
            {
                return this.HandleAlphaKeys(eventArgs.Key);
            }
            else
            {
                // While Alt is held, keys other than letters are not acted on but are still
                // reported handled.
                if (!eventArgs.KeyStatus.IsMenuKeyDown)
                {
                    switch (eventArgs.Key)
                    {
                        case VirtualKey.Back:
                        case VirtualKey.Delete:
                            if (string.IsNullOrEmpty(this.DisplayText))
                            {
                                return true;
                            }

                            var dateTimeProperty = this.DateTimeProperties?[this.selectedFieldIndex];
                            // With the whole text selected, Back and Delete only move the
                            // selection to the first field.
                            if (this.SelectedText?.Length == this.DisplayText.Length)
                            {
                                this.HandleLeftRightKey(isLeft: true);
                            }
                            else if (dateTimeProperty != null && dateTimeProperty.DateTimeField != DateTimeField.Meridiem && dateTimeProperty.DateTimeField != DateTimeField.Others)
                            {
                                dateTimeProperty.KeyPressCount = 0;
                                // Otherwise the field is reset to its lowest value, "1" or "01"
                                // for month, 12-hour and day, and zero for the rest.
                                this.ValidateZeroInput(dateTimeProperty, isReset: true);
                            }

                            return true;
                        case VirtualKey.Left:
                            return this.HandleLeftRightKey(isLeft: true);
                        case VirtualKey.Up:
                            return this.HandleUpDownKey(isUpKey: true);
                        case VirtualKey.Right:
                        case VirtualKey.Space:
                            return this.HandleLeftRightKey(isLeft: false);
                        case VirtualKey.Tab:
                            // Tab returns false, which leaves the key unhandled so focus can move
                            // on.
                            return false;
                        case VirtualKey.Down:
                            return this.HandleUpDownKey(isUpKey: false);
                        case VirtualKey.PageUp:
                        case VirtualKey.PageDown:
                            this.HandlePageUpDownKey(eventArgs.Key);
                            return true;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Navigates the selection to next field.
        /// </summary>
        /// <param name="index">
        /// The index.
        /// </param>
        private void NavigateSelectionToNextField(int index)
        {
            DateTimeProperties property = this.DateTimeProperties?[index];
            // Literals and parts without a field kind raise no selection.
            if (property != null && property.DateTimeField != DateTimeField.None && property.Pattern != null)
            {
                DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectionStart = property.StartPosition, SelectionEnd = property.Length };
                this.PropertyChanged?.Invoke(this, dateTimeProps);
            }
        }

        /// <summary>
        /// Updates the selection.
        /// </summary>
        /// <param name="isUpdateSelection">
        /// The is update selection.
        /// </param>
        private void UpdateSelection(bool isUpdateSelection)
        {
            // Only Mask mode with some text moves the selection.
            if (this.EditMode == DateTimeEditMode.Mask && !string.IsNullOrEmpty(this.DisplayText) && this.selectedFieldIndex >= 0)
            {
                int index = this.selectedFieldIndex;
                if (this.DateTimeProperties != null)
                {
                    DateTimeProperties field = this.DateTimeProperties[this.selectedFieldIndex];
                    // A selection on a literal moves forward to the next part with a pattern,
                    // updating selectedFieldIndex as it goes.
                    while ((field.DateTimeField == DateTimeField.None || field.Pattern == null) && index < this.DateTimeProperties.Count - 1)
                    {
                        field = this.DateTimeProperties[++index];
                        this.selectedFieldIndex = index;
                    }

                    // The host is told only when asked, which lets HandleLeftRightKey move on
                    // before announcing a selection.
                    if (isUpdateSelection)
                    {
                        DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectionStart = field.StartPosition, SelectionEnd = field.Length };
                        this.PropertyChanged?.Invoke(this, dateTimeProps);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the zero input.
        /// </summary>
        /// <param name="fieldProperty">
        /// The field property.
        /// </param>
        /// <param name="isReset">
        /// The is reset.
        /// </param>
        private void ValidateZeroInput(DateTimeProperties fieldProperty, bool isReset)
        {
            // Acts only before any digit has been typed in the field, and only when a language and
            // calendar are known.
            if (this.Language != null && this.CalendarIdentifier != null && fieldProperty.KeyPressCount == 0)
            {
                CultureInfo culture = GetCultureInfo(this.Language, this.CalendarIdentifier);
                if (ShouldIncludeZeroText(fieldProperty) && fieldProperty.DateTimeField != DateTimeField.MonthName && fieldProperty.DateTimeField != DateTimeField.Year)
                {
                    // Month, 12-hour and day have no zero value, so a reset shows "01", while a
                    // typed zero shows "00".
                    if ((fieldProperty.DateTimeField == DateTimeField.Month || fieldProperty.DateTimeField == DateTimeField.Hour12 || fieldProperty.DateTimeField == DateTimeField.Day) && isReset)
                    {
                        this.SelectedText = "01";
                    }
                    else
                    {
                        this.SelectedText = "00";
                    }
                }
                else if (fieldProperty.DateTimeField == DateTimeField.MonthName && isReset)
                {
                    // On reset a month-name field shows January in the field's form.
                    if (fieldProperty.Pattern == "MMM" || fieldProperty.Pattern == "{month.abbreviated}" || fieldProperty.Pattern == "{month.abbreviated(3)}")
                    {
                        this.SelectedText = culture.DateTimeFormat.GetAbbreviatedMonthName(1);
                    }
                    else
                    {
                        this.SelectedText = culture.DateTimeFormat.GetMonthName(1);
                    }
                }
                else
                {
                    // Single-digit forms and a typed zero in a month-name or year field show "0",
                    // or "1" on reset of month, 12-hour and day.
                    if ((fieldProperty.DateTimeField == DateTimeField.Month || fieldProperty.DateTimeField == DateTimeField.Hour12 || fieldProperty.DateTimeField == DateTimeField.Day) && isReset)
                    {
                        this.SelectedText = "1";
                    }
                    else
                    {
                        this.SelectedText = "0";
                    }
                }

                // The field's content follows the new text so a later commit reads it.
                fieldProperty.Content = this.SelectedText;
                fieldProperty.Length = this.SelectedText.Length;
                DateTimePropertiesChangedEventArgs dateTimePropertyStructure = new DateTimePropertiesChangedEventArgs() { SelectedText = this.SelectedText };

                this.PropertyChanged?.Invoke(this, dateTimePropertyStructure);
            }
        }

        /// <summary>
        /// Validates the day field.
        /// </summary>
        /// <param name="month">
        /// The month.
        /// </param>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <param name="year">
        /// The year.
        /// </param>
        /// <param name="selectedIndex">
        /// The selected index.
        /// </param>
        private void ValidateDayField(ref int month, ref int day, ref int year, int selectedIndex)
        {
            // The day's text is used only for its first digit, which decides whether a leap year
            // could help.
            string nextPattern = day.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);

            // Check day is valid depending on the updated month and year.
            int nextIndex = selectedIndex + 1;
            while (day > DateTime.DaysInMonth(year, month) && nextIndex < this.DateTimeProperties?.Count)
            {
                var nextProperty = this.DateTimeProperties[nextIndex];
                // February with a year field later and a day starting below 3 moves the year to
                // one where the day fits.
                if (nextProperty.DateTimeField == DateTimeField.Year && month == 2 && ConvertDirect(nextPattern[0].ToString(CultureInfo.CurrentUICulture)) < 3)
                {
                    this.ValidateLeapYear(ref month, ref day, ref year, true);
                }
                else if (nextProperty.DateTimeField == DateTimeField.Month || nextProperty.DateTimeField == DateTimeField.MonthName)
                {
                    // A later month field and a day that fits January reset the month to 1, so day
                    // 31 in April becomes January 31.
                    if (day <= DateTime.DaysInMonth(year, 1))
                    {
                        month = 1;
                    }
                }

                nextIndex++;
            }

            // A day still too long for its month is capped at the month's length, so 31 in April
            // becomes 30.
            var currentMonthDays = DateTime.DaysInMonth(year, month);
            if (day > currentMonthDays)
            {
                day = currentMonthDays;
            }
        }

        /// <summary>
        /// Validates the month field.
        /// </summary>
        /// <param name="month">
        /// The month.
        /// </param>
        /// <param name="day">
        /// The day.
        /// </param>
        /// <param name="year">
        /// The year.
        /// </param>
        /// <param name="selectedIndex">
        /// The selected index.
        /// </param>
        private void ValidateMonthField(ref int month, ref int day, ref int year, int selectedIndex)
        {
            int nextIndex = selectedIndex + 1;
            string nextPattern = day.ToString(CultureInfo.CurrentUICulture.DateTimeFormat);

            // Check day is valid depending on the updated month and year.
            while (month > 0 && day > DateTime.DaysInMonth(year, month) && nextIndex < this.DateTimeProperties?.Count)
            {
                var nextProperty = this.DateTimeProperties[nextIndex];
                // A later day field is capped at the new month's length, so January 31 changed to
                // February becomes February 28 or 29.
                if (nextProperty.DateTimeField == DateTimeField.Day && day > DateTime.DaysInMonth(year, month))
                {
                    day = DateTime.DaysInMonth(year, month);
                }
                else if (nextProperty.DateTimeField == DateTimeField.Year && month == 2 && int.Parse(nextPattern[0].ToString(CultureInfo.CurrentUICulture), CultureInfo.CurrentUICulture.DateTimeFormat) < 3)
                {
                    this.ValidateLeapYear(ref month, ref day, ref year, true);
                }

                nextIndex++;
            }

            // A day still too long after the loop is capped at the month's length.
            var currentMonthDays = DateTime.DaysInMonth(year, month);
            if (day > currentMonthDays)
            {
                day = currentMonthDays;
            }
        }

        /// <summary>
        /// Handles the page up down key.
        /// </summary>
        /// <param name="virtualKey">
        /// The virtual key.
        /// </param>
        private void HandlePageUpDownKey(VirtualKey virtualKey)
        {
            // Any pending typed value is committed first.
            this.ValidateDateTimeField(key: VirtualKey.None);
            if (this.DateTimeProperties != null && this.DateTimeProperties.Any())
            {
                DateTimeProperties property = null;
                // PageUp selects the first part with a pattern and PageDown the last; only the
                // selection event is raised and selectedFieldIndex is not changed.
                if (virtualKey == VirtualKey.PageUp)
                {
                    int index = 0;
                    property = this.DateTimeProperties[index];
                    while ((property.DateTimeField == DateTimeField.None || property.Pattern == null) && index < this.DateTimeProperties.Count - 1)
                    {
                        property = this.DateTimeProperties[++index];
                    }
                }
                else
                {
                    if (this.DateTimeProperties.Count - 1 >= 0 && this.DateTimeProperties.Count > this.DateTimeProperties.Count - 1)
                    {
                        int index = this.DateTimeProperties.Count - 1;
                        property = this.DateTimeProperties[index];
                        while ((property.DateTimeField == DateTimeField.None || property.Pattern == null) && index >= 0)
                        {
                            property = this.DateTimeProperties[--index];
                        }
                    }
                }

                if (property == null)
                {
                    return;
                }

                DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectionStart = property.StartPosition, SelectionEnd = property.Length };
                this.PropertyChanged?.Invoke(this, dateTimeProps);
            }
        }

        /// <summary>
        /// Invokes the property property changed event.
        /// </summary>
        /// <param name="dateTimeProperties">
        /// The date time properties.
        /// </param>
        /// <param name="keyPressCount">
        /// The key press count.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        private void InvokePropertyChangedEvent(DateTimeProperties dateTimeProperties, int keyPressCount, string text)
        {
            // The caret moves to the field's start only while fewer digits have been typed than
            // the field is long.
            if (keyPressCount < dateTimeProperties.Length)
            {
                this.SelectionStart = dateTimeProperties.StartPosition;
            }

            // Later parts' positions are not shifted here; they are recomputed on the next
            // CreateDisplayText.
            dateTimeProperties.Content = text;
            dateTimeProperties.Length = text.Length;
            // The host receives the new text and a selection covering it.
            DateTimePropertiesChangedEventArgs dateTimeProps = new DateTimePropertiesChangedEventArgs() { SelectedText = text, SelectionStart = this.SelectionStart, SelectionEnd = text.Length };
            this.PropertyChanged?.Invoke(this, dateTimeProps);
        }

        #endregion

        #endregion
    }
}
