using System.Collections.Generic;
using Microsoft.UI.Xaml.Input;
using System.Collections.ObjectModel;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// Holds the parsed settings for a single mask token. Every property is a plain field accessor
    /// with no validation, so range and consistency rules are left to the code that fills it. For
    /// example, StartIndex is not checked to be at most EndIndex, and MinimumRepetition is not
    /// checked to be at most MaximumRepetition.
    /// </summary>
    internal class MaskProperties
    {
        /// <summary>
        /// Gets or sets mask data.
        /// </summary>
        internal string MaskData
        {
            get { return maskData; }
            set { maskData = value; }
        }

        /// <summary>
        /// Gets or sets start index of mask.
        /// </summary>
        internal int StartIndex
        {
            get { return startIndex; }
            set { startIndex = value; }
        }

        /// <summary>
        /// Gets or sets end index of mask.
        /// </summary>
        internal int EndIndex
        {
            get { return endIndex; }
            set { endIndex = value; }
        }

        /// <summary>
        ///  Gets or sets whether the data is digit or not.
        /// </summary>
        internal bool IsDigit
        {
            get { return isDigit; }
            set { isDigit = value; }
        }

        /// <summary>
        ///  Gets or sets whether the data is digit with sign or not.
        /// </summary>
        internal bool IsDigitWithSign
        {
            get { return isDigitWithSign; }
            set { isDigitWithSign = value; }
        }

        /// <summary>
        ///  Gets or sets whether the data is escape character or not.
        /// </summary>
        internal bool IsEscapeChar
        {
            get { return isEscapeChar; }
            set { isEscapeChar = value; }
        }

        /// <summary>
        ///  Gets or sets whether the data is alpha numeric or not.
        /// </summary>
        internal bool IsAlphaNumeric
        {
            get { return isAlphaNumeric; }
            set { isAlphaNumeric = value; }
        }

        /// <summary>
        ///  Gets or sets whether the data is literal or not.
        /// </summary>
        internal bool IsLiteral
        {
            get { return isLiteral; }
            set { isLiteral = value; }
        }

        /// <summary>
        ///  Gets or sets whether the data is prompt character or not.
        /// </summary>
        internal bool IsPromptChar
        {
            get { return isPromptChar; }
            set { isPromptChar = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines the character is in uppercase or lowercase.
        /// </summary>
        internal bool? IsUpperCase
        {
            get { return isUpperCase; }
            set { isUpperCase = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines the character is optional or not.
        /// </summary>
        internal bool IsOptional
        {
            get { return isOptional; }
            set { isOptional = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines the character is regular expression or not.
        /// </summary>
        internal string RegularExpression
        {
            get { return regularExpression; }
            set { regularExpression = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines the complete expression or not.
        /// </summary>
        internal string CompleteExpression
        {
            get { return completeExpression; }
            set { completeExpression = value; }
        }

        /// <summary>
        /// Gets or sets a value for split expression value.
        /// </summary>
        internal ObservableCollection<string> SplitExpressions
        {
            get { return splitExpressions; }
            set { splitExpressions = value; }
        }

        /// <summary>
        /// Gets or sets a value for minimum repetition value.
        /// </summary>
        internal int MinimumRepetition
        {
            get { return minimumrepetition; }
            set { minimumrepetition = value; }
        }

        /// <summary>
        ///  Gets or sets a value for maximum repetition value.
        /// </summary>
        internal int MaximumRepetition
        {
            get { return maximumrepetition; }
            set { maximumrepetition = value; }
        }

        /// <summary>
        /// Gets or sets a value for current repetition value.
        /// </summary>
        internal int CurrentRepetition
        {
            get { return currentRepetition; }
            set { currentRepetition = value; }
        }

        /// <summary>
        ///  Gets or sets a value for input count.
        /// </summary>
        internal int InputCount
        {
            get { return inputCount; }
            set { inputCount = value; }
        }

        /// <summary>
        /// Gets or sets a value for maximum length.
        /// </summary>
        internal int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines the character is a negative look ahead character or not.
        /// </summary>
        internal bool IsNegativeLookAhead
        {
            get { return isNegativeLookAhead; }
            set { isNegativeLookAhead = value; }
        }

        /// <summary>
        ///  Gets or sets a value for the negative look ahead expression.
        /// </summary>
        internal List<string> NegativeLookAheadExpressionList
        {
            get { return negativeLookAheadExpressionList; }
            set { negativeLookAheadExpressionList = value; }
        }

        /// <summary>
        /// Gets or sets a value that determines the character is a positive look ahead character or not.
        /// </summary>
        internal bool IsPositiveLookAhead
        {
            get { return isPositiveLookAhead; }
            set { isPositiveLookAhead = value; }
        }

        #region Fields

        /// <summary>
        /// MaskData starts as an empty string, never null, unless the setter is given null.
        /// </summary>
        string maskData = string.Empty;
        /// <summary>
        /// -1 marks an index that has not been assigned yet. Code reading StartIndex or EndIndex
        /// must handle -1 before using it as a position.
        /// </summary>
        int startIndex = -1;
        int endIndex = -1;
        bool isDigit = false;
        bool isDigitWithSign = false;
        bool isEscapeChar = false;
        bool isAlphaNumeric = false;
        bool isLiteral = false;
        bool isPromptChar = false;
        /// <summary>
        /// Three states: null leaves the typed character's case unchanged, while true or false
        /// selects upper or lower case.
        /// </summary>
        bool? isUpperCase = null;
        bool isOptional = false;
        /// <summary>
        /// This stays null until assigned, and so do completeExpression, splitExpressions and
        /// negativeLookAheadExpressionList. Readers must check for null before use.
        /// </summary>
        string regularExpression;
        string completeExpression = null;
        ObservableCollection<string> splitExpressions = null;
        /// <summary>
        /// With both minimum and maximum repetition at 1, a token accepts exactly one occurrence
        /// unless these are changed. currentRepetition counts upward from 0.
        /// </summary>
        int minimumrepetition = 1;
        int maximumrepetition = 1;
        int currentRepetition = 0;
        int inputCount = 0;
        /// <summary>
        /// By default a token holds one character. This is separate from InputCount, which starts
        /// at 0.
        /// </summary>
        int maxLength = 1;
        bool isNegativeLookAhead = false;
        List<string> negativeLookAheadExpressionList = null;
        bool isPositiveLookAhead = false;

        #endregion

        #region Methods

        /// <summary>
        /// <para>
        /// Disposes an instance. 
        /// </para>
        /// </summary>
        internal void Dispose()
        {
            // The setter stores the caller's collection reference as is. Clearing here therefore
            // also empties that collection for any other holder. Calling Dispose twice is harmless
            // because the null checks skip already released lists.
            if (SplitExpressions != null)
            {
                SplitExpressions.Clear();
                SplitExpressions = null;
            }

            if (NegativeLookAheadExpressionList != null)
            {
                NegativeLookAheadExpressionList.Clear();
                NegativeLookAheadExpressionList = null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Lookup tables that turn key codes into the characters a masked text box should insert. They
    /// are chosen by modifier state: shifted, unshifted, number pad, and Alt/Ctrl.
    /// </summary>
    internal class NumbersAndSpecialCharactersList
    {
        #region Properties
        internal Dictionary<string, string> ShiftSpecialCharacterList { get; set; } = new Dictionary<string, string>();

        internal Dictionary<string, string> SpecialCharacterList { get; set; } = new Dictionary<string, string>();

        internal Dictionary<string, string> NumberPadCharacterList { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// This table is created empty and the constructor adds nothing to it.
        /// </summary>
        internal Dictionary<string, string> AltCtrlSpecialCharacterList { get; set; } = new Dictionary<string, string>();

        #endregion

        #region constructor
        public NumbersAndSpecialCharactersList()
        {
            // Keys are decimal key codes stored as strings, so lookups must pass the string form,
            // such as "186" and not 186. The same code may sit in more than one table, and the
            // table consulted decides the character: "186" gives ":" here but ";" in
            // SpecialCharacterList.
            ShiftSpecialCharacterList.Add("186", ":");

            ShiftSpecialCharacterList.Add("187", "+");

            ShiftSpecialCharacterList.Add("188", "<");

            ShiftSpecialCharacterList.Add("189", "_");

            ShiftSpecialCharacterList.Add("190", ">");

            ShiftSpecialCharacterList.Add("191", "?");

            ShiftSpecialCharacterList.Add("192", "~");

            ShiftSpecialCharacterList.Add("219", "{");

            ShiftSpecialCharacterList.Add("220", "|");

            ShiftSpecialCharacterList.Add("221", "}");

            ShiftSpecialCharacterList.Add("222", "\"");

            SpecialCharacterList.Add("186", ";");

            SpecialCharacterList.Add("187", "=");

            SpecialCharacterList.Add("188", ",");

            SpecialCharacterList.Add("189", "-");

            // "142" has no shifted counterpart, so a lookup for it in ShiftSpecialCharacterList
            // finds nothing.
            SpecialCharacterList.Add("142", "-");

            SpecialCharacterList.Add("191", "/");

            SpecialCharacterList.Add("192", "'");

            SpecialCharacterList.Add("190", ".");

            SpecialCharacterList.Add("219", "[");

            SpecialCharacterList.Add("220", "\\");

            SpecialCharacterList.Add("221", "]");

            // Both "192" and "222" map to the same character in this table, so a reverse lookup
            // from character to code is not unique.
            SpecialCharacterList.Add("222", "'");

            // Digit-row codes appear only in the shifted table, so an unshifted digit key has no
            // entry in any of these tables. Dictionary.Add throws ArgumentException on a duplicate
            // key, so each code may be added to a given table only once.
            ShiftSpecialCharacterList.Add("48", ")");

            ShiftSpecialCharacterList.Add("49", "!");

            ShiftSpecialCharacterList.Add("50", "@");

            ShiftSpecialCharacterList.Add("51", "#");

            ShiftSpecialCharacterList.Add("52", "$");

            ShiftSpecialCharacterList.Add("53", "%");

            ShiftSpecialCharacterList.Add("54", "^");

            ShiftSpecialCharacterList.Add("55", "&");

            ShiftSpecialCharacterList.Add("56", "*");

            ShiftSpecialCharacterList.Add("57", "(");

            // Number-pad codes differ from the digit-row codes, so number-pad input is resolved
            // through this table alone. "108" is not present.
            NumberPadCharacterList.Add("96", "0");

            NumberPadCharacterList.Add("97", "1");

            NumberPadCharacterList.Add("98", "2");

            NumberPadCharacterList.Add("99", "3");

            NumberPadCharacterList.Add("100", "4");

            NumberPadCharacterList.Add("101", "5");

            NumberPadCharacterList.Add("102", "6");

            NumberPadCharacterList.Add("103", "7");

            NumberPadCharacterList.Add("104", "8");

            NumberPadCharacterList.Add("105", "9");

            NumberPadCharacterList.Add("106", "*");

            NumberPadCharacterList.Add("107", "+");

            NumberPadCharacterList.Add("109", "-");

            NumberPadCharacterList.Add("110", ".");

            NumberPadCharacterList.Add("111", "/");
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Each table is cleared and then set to null. Any caller still holding a reference to one
        /// of these dictionaries sees it emptied. A second call does nothing because of the null
        /// checks. After disposal the properties return null, so lookups must not follow it.
        /// </summary>
        internal void Dispose()
        {
            if (ShiftSpecialCharacterList != null)
            {
                ShiftSpecialCharacterList.Clear();
                ShiftSpecialCharacterList = null;
            }

            if (SpecialCharacterList != null)
            {
                SpecialCharacterList.Clear();
                SpecialCharacterList = null;
            }

            if (NumberPadCharacterList != null)
            {
                NumberPadCharacterList.Clear();
                NumberPadCharacterList = null;
            }

            if (AltCtrlSpecialCharacterList != null)
            {
                AltCtrlSpecialCharacterList.Clear();
                AltCtrlSpecialCharacterList = null;
            }
        }
        #endregion
    }
}
