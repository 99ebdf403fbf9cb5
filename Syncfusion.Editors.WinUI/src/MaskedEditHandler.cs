using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Syncfusion.UI.Xaml.Editors
{
    /// <summary>
    /// The mask rules of <see cref="SfMaskedTextBox"/>: parses the mask into <see cref="MaskProperties"/>,
    /// accepts or refuses typed characters, and gives the text and the value. It holds no WinUI object.
    /// </summary>
    /// <remarks>
    /// A simple mask gives one element for each position of the text, which holds the prompt character
    /// until a character is typed there. A regular-expression mask gives one element for each character,
    /// character class or escape with its repetition; its text holds the typed characters only.
    /// </remarks>
    internal class MaskedEditHandler
    {
        #region Fields

        private readonly List<MaskProperties> maskProperties;

        private readonly MaskedTextBoxMaskType maskType;

        private readonly char promptChar;

        private readonly CultureInfo culture;

        private readonly StringBuilder text = new StringBuilder();

        #endregion

        #region Constructor

        /// <summary>
        /// Parses the mask and fills the text with the literals and prompt characters.
        /// </summary>
        internal MaskedEditHandler(string mask, MaskedTextBoxMaskType maskType, char promptChar, CultureInfo culture)
        {
            this.maskType = maskType;
            this.promptChar = promptChar;
            this.culture = culture ?? CultureInfo.CurrentCulture;
            this.maskProperties = maskType == MaskedTextBoxMaskType.RegEx ? ParseRegEx(mask ?? string.Empty) : ParseSimple(mask ?? string.Empty, this.culture);
            if (maskType == MaskedTextBoxMaskType.Simple)
            {
                foreach (MaskProperties element in this.maskProperties)
                {
                    this.text.Append(element.IsLiteral ? element.MaskData[0] : promptChar);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the parsed mask elements.
        /// </summary>
        internal List<MaskProperties> MaskProperties
        {
            get { return this.maskProperties; }
        }

        /// <summary>
        /// Gets the text as shown: typed characters, literals and prompt characters.
        /// </summary>
        internal string Text
        {
            get { return this.text.ToString(); }
        }

        /// <summary>
        /// Gets a value indicating whether every required position is filled (simple mask) or the
        /// text matches the whole expression (regular-expression mask).
        /// </summary>
        internal bool IsMaskCompleted
        {
            get
            {
                if (this.maskType == MaskedTextBoxMaskType.RegEx)
                {
                    return this.maskProperties.Count == 0 ? this.text.Length == 0 : Regex.IsMatch(this.Text, this.maskProperties[0].CompleteExpression);
                }

                for (int i = 0; i < this.maskProperties.Count; i++)
                {
                    MaskProperties element = this.maskProperties[i];
                    if (!element.IsLiteral && !element.IsOptional && this.text[i] == this.promptChar)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        #endregion

        #region Parsing

        /// <summary>
        /// Parses a simple mask: 0 digit, 9 optional digit, # optional digit or sign, L letter,
        /// ? optional letter, A alphanumeric, a optional alphanumeric, &amp; any character,
        /// C optional character; . , : / $ are the culture's separators and currency symbol;
        /// &gt; and &lt; turn the following characters to upper or lower case and | ends it;
        /// \ escapes the next character; any other character is a literal.
        /// </summary>
        internal static List<MaskProperties> ParseSimple(string mask, CultureInfo culture)
        {
            List<MaskProperties> elements = new List<MaskProperties>();
            bool? upperCase = null;
            for (int i = 0; i < mask.Length; i++)
            {
                char c = mask[i];
                string literal = null;
                bool isEscape = false;
                MaskProperties element = new MaskProperties { MaskData = c.ToString(), IsUpperCase = upperCase, IsPromptChar = true };
                switch (c)
                {
                    case '>':
                        upperCase = true;
                        continue;
                    case '<':
                        upperCase = false;
                        continue;
                    case '|':
                        upperCase = null;
                        continue;
                    case '0':
                        element.IsDigit = true;
                        break;
                    case '9':
                        element.IsDigit = true;
                        element.IsOptional = true;
                        break;
                    case '#':
                        element.IsDigitWithSign = true;
                        element.IsOptional = true;
                        break;
                    case 'A':
                        element.IsAlphaNumeric = true;
                        break;
                    case 'a':
                        element.IsAlphaNumeric = true;
                        element.IsOptional = true;
                        break;
                    case 'L':
                    case '&':
                        break;
                    case '?':
                    case 'C':
                        element.IsOptional = true;
                        break;
                    case '.':
                        literal = culture.NumberFormat.NumberDecimalSeparator;
                        break;
                    case ',':
                        literal = culture.NumberFormat.NumberGroupSeparator;
                        break;
                    case ':':
                        literal = culture.DateTimeFormat.TimeSeparator;
                        break;
                    case '/':
                        literal = culture.DateTimeFormat.DateSeparator;
                        break;
                    case '$':
                        literal = culture.NumberFormat.CurrencySymbol;
                        break;
                    case '\\':
                        isEscape = i + 1 < mask.Length;
                        literal = isEscape ? mask[++i].ToString() : "\\";
                        break;
                    default:
                        literal = c.ToString();
                        break;
                }

                if (literal == null)
                {
                    element.StartIndex = element.EndIndex = elements.Count;
                    elements.Add(element);
                    continue;
                }

                foreach (char l in literal)
                {
                    elements.Add(new MaskProperties { MaskData = l.ToString(), IsLiteral = true, IsEscapeChar = isEscape, StartIndex = elements.Count, EndIndex = elements.Count });
                }
            }

            return elements;
        }

        /// <summary>
        /// Parses a regular-expression mask into its characters, character classes ([...], ., \d, \w, \s
        /// and their negations) and escaped literals, each with its repetition (?, *, +, {n}, {n,}, {n,m}).
        /// A leading ^ and a trailing $ are dropped. Groups and alternation are not split into elements.
        /// </summary>
        internal static List<MaskProperties> ParseRegEx(string mask)
        {
            List<MaskProperties> elements = new List<MaskProperties>();
            int first = mask.StartsWith('^') ? 1 : 0;
            int last = mask.EndsWith('$') && !mask.EndsWith("\\$") ? mask.Length - 1 : mask.Length;
            string complete = "^(?:" + mask.Substring(first, System.Math.Max(0, last - first)) + ")$";
            int i = 0;
            while (i < mask.Length)
            {
                char c = mask[i];
                if ((c == '^' && i == 0) || (c == '$' && i == mask.Length - 1))
                {
                    i++;
                    continue;
                }

                MaskProperties element = new MaskProperties { CompleteExpression = complete, StartIndex = i, MaskData = c.ToString() };
                if (c == '[')
                {
                    int end = i + 1;
                    while (end < mask.Length && mask[end] != ']')
                    {
                        end += mask[end] == '\\' ? 2 : 1;
                    }

                    element.RegularExpression = mask.Substring(i, System.Math.Min(end + 1, mask.Length) - i);
                    i = end + 1;
                }
                else if (c == '\\' && i + 1 < mask.Length)
                {
                    char next = mask[i + 1];
                    if ("dDwWsS".IndexOf(next) >= 0)
                    {
                        element.RegularExpression = mask.Substring(i, 2);
                    }
                    else
                    {
                        element.IsLiteral = true;
                        element.IsEscapeChar = true;
                        element.MaskData = next.ToString();
                    }

                    i += 2;
                }
                else
                {
                    element.RegularExpression = c == '.' ? "." : null;
                    element.IsLiteral = c != '.';
                    i++;
                }

                i = ReadRepetition(mask, i, element);
                element.IsOptional = element.MinimumRepetition == 0;
                element.MaxLength = element.MaximumRepetition;
                element.EndIndex = i - 1;
                elements.Add(element);
            }

            return elements;
        }

        /// <summary>
        /// Reads the quantifier at index into the element's repetition; returns the index after it.
        /// </summary>
        private static int ReadRepetition(string mask, int index, MaskProperties element)
        {
            if (index >= mask.Length)
            {
                return index;
            }

            switch (mask[index])
            {
                case '?':
                    element.MinimumRepetition = 0;
                    return index + 1;
                case '*':
                    element.MinimumRepetition = 0;
                    element.MaximumRepetition = int.MaxValue;
                    return index + 1;
                case '+':
                    element.MaximumRepetition = int.MaxValue;
                    return index + 1;
                case '{':
                    int end = mask.IndexOf('}', index);
                    string[] bounds = end < 0 ? null : mask.Substring(index + 1, end - index - 1).Split(',');
                    if (bounds == null || !int.TryParse(bounds[0], out int minimum))
                    {
                        return index;
                    }

                    element.MinimumRepetition = minimum;
                    element.MaximumRepetition = bounds.Length == 1 ? minimum : int.TryParse(bounds[1], out int maximum) ? maximum : int.MaxValue;
                    return end + 1;
                default:
                    return index;
            }
        }

        #endregion

        #region Characters

        /// <summary>
        /// Gets whether the element takes the character: a literal takes itself only.
        /// </summary>
        internal static bool IsAccepted(MaskProperties element, char c)
        {
            if (element.IsLiteral)
            {
                return element.MaskData == c.ToString();
            }

            if (element.RegularExpression != null)
            {
                return Regex.IsMatch(c.ToString(), "^" + element.RegularExpression + "$");
            }

            if (element.IsDigit)
            {
                return char.IsDigit(c);
            }

            if (element.IsDigitWithSign)
            {
                return char.IsDigit(c) || c == '+' || c == '-';
            }

            if (element.IsAlphaNumeric)
            {
                return char.IsLetterOrDigit(c);
            }

            switch (element.MaskData)
            {
                case "L":
                case "?":
                    return char.IsLetter(c);
                case "&":
                    return !char.IsWhiteSpace(c);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Turns a key code into the character it types, through the tables of
        /// <see cref="NumbersAndSpecialCharactersList"/>; null for a key that types nothing.
        /// </summary>
        internal static char? GetKeyChar(NumbersAndSpecialCharactersList lists, int keyCode, bool shift, bool capsLock, bool altOrControl)
        {
            string code = keyCode.ToString(CultureInfo.InvariantCulture);
            string value;
            if (altOrControl)
            {
                return lists.AltCtrlSpecialCharacterList.TryGetValue(code, out value) ? value[0] : null;
            }

            if (keyCode >= 65 && keyCode <= 90)
            {
                return shift ^ capsLock ? (char)keyCode : char.ToLowerInvariant((char)keyCode);
            }

            if (keyCode == 32)
            {
                return ' ';
            }

            if (lists.NumberPadCharacterList.TryGetValue(code, out value))
            {
                return value[0];
            }

            if (shift)
            {
                return lists.ShiftSpecialCharacterList.TryGetValue(code, out value) ? value[0] : null;
            }

            if (keyCode >= 48 && keyCode <= 57)
            {
                return (char)keyCode;
            }

            return lists.SpecialCharacterList.TryGetValue(code, out value) ? value[0] : null;
        }

        #endregion

        #region Editing

        /// <summary>
        /// Puts the character at the first input position from the caret on, skipping literals (a typed
        /// literal moves past its own); the prompt character empties the position. Returns the caret
        /// after it, or -1 when the character is refused.
        /// </summary>
        internal int Insert(int caret, char c)
        {
            if (this.maskType == MaskedTextBoxMaskType.RegEx)
            {
                return this.InsertRegEx(caret, c);
            }

            for (int i = caret; i < this.maskProperties.Count; i++)
            {
                MaskProperties element = this.maskProperties[i];
                if (element.IsLiteral)
                {
                    if (IsAccepted(element, c))
                    {
                        return i + 1;
                    }

                    continue;
                }

                if (c != this.promptChar && !IsAccepted(element, c))
                {
                    return -1;
                }

                this.text[i] = c == this.promptChar ? c : element.IsUpperCase == true ? char.ToUpper(c, this.culture) : element.IsUpperCase == false ? char.ToLower(c, this.culture) : c;
                return i + 1;
            }

            return -1;
        }

        /// <summary>
        /// Empties the last input position before the caret (removes the last typed character with a
        /// regular-expression mask); literals of the mask stay. Returns the new caret.
        /// </summary>
        internal int Back(int caret)
        {
            int[] owner = this.Owners(true);
            for (int i = caret - 1; i >= 0; i--)
            {
                if (!this.maskProperties[owner[i]].IsLiteral)
                {
                    this.Empty(i);
                    return i;
                }
            }

            return caret;
        }

        /// <summary>
        /// Empties the first input position from the caret on (removes the first typed character with a
        /// regular-expression mask); literals of the mask stay, and so does the caret.
        /// </summary>
        internal int Delete(int caret)
        {
            int[] owner = this.Owners(true);
            for (int i = caret; i < this.text.Length; i++)
            {
                if (!this.maskProperties[owner[i]].IsLiteral)
                {
                    this.Empty(i);
                    break;
                }
            }

            return caret;
        }

        /// <summary>
        /// Empties the input positions of a range (a selection).
        /// </summary>
        internal void Clear(int start, int length)
        {
            if (this.maskType == MaskedTextBoxMaskType.RegEx)
            {
                this.text.Remove(start, System.Math.Min(length, this.text.Length - start));
                return;
            }

            for (int i = start; i < start + length && i < this.text.Length; i++)
            {
                this.text[i] = this.maskProperties[i].IsLiteral ? this.text[i] : this.promptChar;
            }
        }

        /// <summary>
        /// Empties the text and types the value's characters in; refused characters are dropped, so a
        /// value with or without literals and prompt characters (or a whole text) gives the same text.
        /// </summary>
        internal void SetValue(string value)
        {
            this.Clear(0, this.text.Length);
            int caret = 0;
            foreach (char c in value ?? string.Empty)
            {
                int next = this.Insert(caret, c);
                caret = next < 0 ? caret : next;
            }
        }

        /// <summary>
        /// Gets the value in the given format.
        /// </summary>
        internal string GetValue(MaskedTextBoxMaskFormat format)
        {
            bool literals = format == MaskedTextBoxMaskFormat.IncludeLiterals || format == MaskedTextBoxMaskFormat.IncludePromptAndLiterals;
            bool prompts = format == MaskedTextBoxMaskFormat.IncludePrompt || format == MaskedTextBoxMaskFormat.IncludePromptAndLiterals;
            int[] owner = this.Owners(false);
            StringBuilder value = new StringBuilder();
            for (int i = 0; i < this.text.Length; i++)
            {
                bool isLiteral = this.maskProperties[owner[i]].IsLiteral;
                if (isLiteral ? literals : prompts || this.text[i] != this.promptChar || this.maskType == MaskedTextBoxMaskType.RegEx)
                {
                    value.Append(this.text[i]);
                }
            }

            return value.ToString();
        }

        /// <summary>
        /// Inserts into a regular-expression text when the text stays a beginning of a match; a
        /// refused character is tried once more after each literal of the mask.
        /// </summary>
        private int InsertRegEx(int caret, char c)
        {
            string current = this.Text;
            caret = System.Math.Min(caret, current.Length);
            if (this.IsPrefix(current.Insert(caret, c.ToString()), 0, 0, new int[current.Length + 1]))
            {
                this.text.Insert(caret, c);
                return caret + 1;
            }

            foreach (MaskProperties element in this.maskProperties)
            {
                string withLiteral = element.MaskData + c;
                if (element.IsLiteral && this.IsPrefix(current.Insert(caret, withLiteral), 0, 0, new int[current.Length + 2]))
                {
                    this.text.Insert(caret, withLiteral);
                    return caret + 2;
                }
            }

            return -1;
        }

        /// <summary>
        /// Gets the mask element each character of the text matched: its own position with a simple
        /// mask, else the element found by <see cref="IsPrefix"/>, with gaps or without.
        /// </summary>
        private int[] Owners(bool withGaps)
        {
            int[] owner = new int[this.text.Length];
            if (this.maskType == MaskedTextBoxMaskType.RegEx)
            {
                this.IsPrefix(this.Text, 0, 0, owner, withGaps);
            }
            else
            {
                for (int i = 0; i < owner.Length; i++)
                {
                    owner[i] = i;
                }
            }

            return owner;
        }

        /// <summary>
        /// Empties the input position at index: removes the character with a regular-expression mask,
        /// else puts the prompt character in its place.
        /// </summary>
        private void Empty(int index)
        {
            if (this.maskType == MaskedTextBoxMaskType.RegEx)
            {
                this.text.Remove(index, 1);
            }
            else
            {
                this.text[index] = this.promptChar;
            }
        }

        /// <summary>
        /// Gets whether the text from index on can be the beginning of a match of the elements from
        /// element on; owner receives the element each character matched. With gaps (typed characters
        /// removed), an element may also end short of its minimum where it cannot take the next character.
        /// </summary>
        private bool IsPrefix(string value, int element, int index, int[] owner, bool withGaps = false)
        {
            if (index == value.Length)
            {
                return true;
            }

            if (element == this.maskProperties.Count)
            {
                return false;
            }

            MaskProperties properties = this.maskProperties[element];
            for (int count = 0; ; count++)
            {
                if ((count >= properties.MinimumRepetition || (withGaps && !IsAccepted(properties, value[index + count]))) && this.IsPrefix(value, element + 1, index + count, owner, withGaps))
                {
                    return true;
                }

                if (count >= properties.MaximumRepetition || index + count >= value.Length || !IsAccepted(properties, value[index + count]))
                {
                    return false;
                }

                owner[index + count] = element;
                if (index + count + 1 == value.Length)
                {
                    return true;
                }
            }
        }

        #endregion
    }
}
