/*
 * Exercises MaskedEditHandler on simple and regular-expression masks. Parsing is tested directly,
 * and editing goes through Insert, Back, Delete and Clear, which return the new caret position or
 * -1 when a key is rejected. The tests read the results back through Text, GetValue and
 * IsMaskCompleted. Typed plays a key string into a handler from position 0, the way a user types.
 */
using System.Globalization;
using Syncfusion.UI.Xaml.Editors;
using Xunit;

namespace Syncfusion.WinUI.Tests.Editors.Masked
{
    public class MaskedEditHandlerTests
    {
        /// <summary>
        /// Builds a simple-mask handler with '_' as the prompt and the invariant culture, so
        /// separators stay as written.
        /// </summary>
        private static MaskedEditHandler Simple(string mask) => new MaskedEditHandler(mask, MaskedTextBoxMaskType.Simple, '_', CultureInfo.InvariantCulture);

        /// <summary>
        /// Returns the same handler so calls can be chained. Typing always starts from position 0
        /// and overwrites earlier input.
        /// </summary>
        private static MaskedEditHandler Typed(MaskedEditHandler handler, string keys)
        {
            int caret = 0;
            foreach (char c in keys)
            {
                int next = handler.Insert(caret, c);
                // A rejected key returns a negative value and leaves the caret in place, so the
                // next key tries the same position.
                caret = next < 0 ? caret : next;
            }

            return handler;
        }

        [Fact]
        public void SimpleMaskParsesIntoElementKinds()
        {
            // The mask has 13 characters but gives 10 elements, because '>', '|' and the escaping
            // backslash produce no element of their own.
            var elements = MaskedEditHandler.ParseSimple(@"(0)9#A>L|?\0&", CultureInfo.InvariantCulture);

            Assert.Equal(10, elements.Count);
            Assert.True(elements[0].IsLiteral);
            Assert.True(elements[1].IsDigit && !elements[1].IsOptional);
            Assert.True(elements[3].IsDigit && elements[3].IsOptional);
            Assert.True(elements[4].IsDigitWithSign);
            Assert.True(elements[5].IsAlphaNumeric);
            Assert.True(elements[6].IsUpperCase);
            Assert.Null(elements[7].IsUpperCase);
            Assert.True(elements[7].IsOptional);
            Assert.True(elements[8].IsLiteral && elements[8].IsEscapeChar && elements[8].MaskData == "0");
            // StartIndex counts element positions in the text, not mask characters, so the last
            // element starts at 9 rather than 12.
            Assert.Equal(9, elements[9].StartIndex);
        }

        [Fact]
        public void CultureGivesTheSeparators()
        {
            var handler = new MaskedEditHandler("00/00.0$", MaskedTextBoxMaskType.Simple, '_', new CultureInfo("de-DE"));

            // Under de-DE, '/' becomes '.', '.' becomes ',' and '$' becomes '€', while each digit
            // slot shows the prompt.
            Assert.Equal("__.__,_€", handler.Text);
        }

        [Fact]
        public void CharactersAreCheckedCasedAndLiteralsSkipped()
        {
            var handler = Simple("00-<L>L");

            // Position 0 takes a digit, so a letter is rejected.
            Assert.Equal(-1, handler.Insert(0, 'a'));
            // After "12", the 'A' skips the literal '-' and lands at position 3, where the '<'
            // marker lowers it.
            Assert.Equal("12-a_", Typed(handler, "12A").Text);
            // Typing the literal itself at its own position just moves the caret past it.
            Assert.Equal(3, handler.Insert(2, '-'));
            Assert.Equal(-1, handler.Insert(4, '5'));
            // Overwriting from the start: "12-" fills the first three positions, 'a' stays lower,
            // and the last slot raises 'b' to 'B'.
            Assert.Equal("12-aB", Typed(handler, "12-ab").Text);
            // Position 5 is past the end of the five-character text, so nothing is accepted.
            Assert.Equal(-1, handler.Insert(5, 'c'));
        }

        [Fact]
        public void BackAndDeletePutThePromptBack()
        {
            var handler = Typed(Simple("00-00"), "1234");

            // The caret at 3 sits just after the literal, so backspace skips the '-' and clears
            // the digit at 1, returning 1.
            Assert.Equal(1, handler.Back(3));
            Assert.Equal("1_-34", handler.Text);
            // Position 2 is the literal, so Delete clears the digit at 3, and the returned caret
            // stays at 2.
            Assert.Equal(2, handler.Delete(2));
            Assert.Equal("1_-_4", handler.Text);
            handler.Clear(0, 5);
            Assert.Equal("__-__", handler.Text);
        }

        [Fact]
        public void ValueFollowsTheFormat()
        {
            // After typing, the text is "(12) 3_", with the second optional digit still holding
            // the prompt.
            var handler = Typed(Simple("(00) 99"), "12 3");

            Assert.Equal("123", handler.GetValue(MaskedTextBoxMaskFormat.ExcludePromptAndLiterals));
            Assert.Equal("123_", handler.GetValue(MaskedTextBoxMaskFormat.IncludePrompt));
            // With literals but no prompt, the trailing empty slot is dropped rather than shown as
            // a blank.
            Assert.Equal("(12) 3", handler.GetValue(MaskedTextBoxMaskFormat.IncludeLiterals));
            Assert.Equal("(12) 3_", handler.GetValue(MaskedTextBoxMaskFormat.IncludePromptAndLiterals));
        }

        [Fact]
        public void ValueWithOrWithoutLiteralsGivesTheSameText()
        {
            var handler = Simple("00-CC");

            // SetValue accepts the value with or without its literals; the literal is put back at
            // position 2 in both cases.
            handler.SetValue("12-ab");
            Assert.Equal("12-ab", handler.Text);
            handler.SetValue("12ab");
            Assert.Equal("12-ab", handler.Text);
            // Prompt characters in the value stay as empty slots.
            handler.SetValue("1_-a_");
            Assert.Equal("1_-a_", handler.Text);
        }

        [Fact]
        public void MaskIsCompletedWhenTheRequiredPositionsAreFilled()
        {
            // Only the two '0' positions are required, so one typed digit leaves the mask
            // incomplete.
            var handler = Typed(Simple("00-99"), "1");

            Assert.False(handler.IsMaskCompleted);
            handler.Insert(1, '2');
            // The optional '9' positions are still empty, but the mask now counts as complete.
            Assert.True(handler.IsMaskCompleted);
        }

        [Fact]
        public void RegExMaskParsesIntoElementsWithRepetition()
        {
            // The anchors ^ and $ produce no element, leaving \d{2,3}, '-', [A-Z]+ and x?.
            var elements = MaskedEditHandler.ParseRegEx(@"^\d{2,3}-[A-Z]+x?$");

            Assert.Equal(4, elements.Count);
            Assert.Equal(@"\d", elements[0].RegularExpression);
            Assert.Equal(2, elements[0].MinimumRepetition);
            Assert.Equal(3, elements[0].MaximumRepetition);
            Assert.True(elements[1].IsLiteral);
            Assert.Equal("[A-Z]", elements[2].RegularExpression);
            // A '+' leaves the maximum repetition unbounded.
            Assert.Equal(int.MaxValue, elements[2].MaximumRepetition);
            Assert.True(elements[3].IsOptional);
            // The whole pattern is wrapped in an anchored non-capturing group.
            Assert.Equal(@"^(?:\d{2,3}-[A-Z]+x?)$", elements[0].CompleteExpression);
        }

        [Fact]
        public void RegExMaskAcceptsPrefixesAndPutsInLiterals()
        {
            var handler = new MaskedEditHandler(@"\d{2}-[A-Z]+", MaskedTextBoxMaskType.RegEx, '_', CultureInfo.InvariantCulture);

            // Without anchors the mask still has to match from the start, so a letter cannot come
            // first.
            Assert.Equal(-1, handler.Insert(0, 'A'));
            Typed(handler, "12");
            // \d{2} is already full, so a third digit is rejected.
            Assert.Equal(-1, handler.Insert(2, '3'));
            // A letter at 2 makes the handler insert the '-' literal itself, putting the caret at
            // 4 after "12-A".
            Assert.Equal(4, handler.Insert(2, 'A'));
            Assert.Equal("12-A", handler.Text);
            // One letter satisfies [A-Z]+, so the mask is complete.
            Assert.True(handler.IsMaskCompleted);
            Assert.Equal("12A", handler.GetValue(MaskedTextBoxMaskFormat.ExcludePromptAndLiterals));
            Assert.Equal("12-A", handler.GetValue(MaskedTextBoxMaskFormat.IncludeLiterals));
            // Removing the only letter returns the caret to 3, just after the literal, and the
            // mask is incomplete again.
            Assert.Equal(3, handler.Back(4));
            Assert.False(handler.IsMaskCompleted);
        }

        [Fact]
        public void RegExBackAndDeleteKeepTheMaskLiterals()
        {
            var handler = Typed(new MaskedEditHandler(@"\d{2}-[A-Z]+", MaskedTextBoxMaskType.RegEx, '_', CultureInfo.InvariantCulture), "12AB");

            // Backspace from just after the '-' removes the '2' before it and keeps the literal,
            // giving "1-AB".
            Assert.Equal(1, handler.Back(3));
            Assert.Equal("1-AB", handler.Text);
            // Deleting at the literal removes the letter after it, and the caret stays at 1.
            Assert.Equal(1, handler.Delete(1));
            Assert.Equal("1-B", handler.Text);
        }

        [Fact]
        public void KeysTurnIntoCharactersThroughTheTables()
        {
            var lists = new NumbersAndSpecialCharactersList();

            // The three flags change the result: code 65 gives 'a', 'A' with the first flag set,
            // 'a' again with the first two set, and null with the third.
            Assert.Equal('a', MaskedEditHandler.GetKeyChar(lists, 65, false, false, false));
            Assert.Equal('A', MaskedEditHandler.GetKeyChar(lists, 65, true, false, false));
            Assert.Equal('a', MaskedEditHandler.GetKeyChar(lists, 65, true, true, false));
            Assert.Equal('5', MaskedEditHandler.GetKeyChar(lists, 53, false, false, false));
            Assert.Equal('%', MaskedEditHandler.GetKeyChar(lists, 53, true, false, false));
            Assert.Equal('7', MaskedEditHandler.GetKeyChar(lists, 103, true, false, false));
            Assert.Equal('-', MaskedEditHandler.GetKeyChar(lists, 189, false, false, false));
            Assert.Null(MaskedEditHandler.GetKeyChar(lists, 65, false, false, true));
            // A code that has no entry in the tables gives null.
            Assert.Null(MaskedEditHandler.GetKeyChar(lists, 37, false, false, false));
        }
    }
}
