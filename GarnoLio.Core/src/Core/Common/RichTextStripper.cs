/*
 * Converts RTF to plain text in one left-to-right pass over the characters, with no separate
 * tokenizer or tree. Braces save and restore whether the current group's text is dropped. A
 * control word either switches dropping on, appends its character, or adds nothing. Plain
 * characters are copied unless the group is dropped or they serve as a Unicode fallback. The only
 * state is the output builder, the stack of saved drop flags, the current drop flag and a count of
 * fallback characters still to skip.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace GarnoLio.Core.Common
{
    /// <summary>
    /// Turns Rich Text Format (RTF) into plain text.
    /// </summary>
    public static class RichTextStripper
    {
        /// <summary>
        /// Destinations whose contents are not text of the document.
        /// </summary>
        private static readonly HashSet<string> IgnoredDestinations = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "header", "footer", "headerl", "headerr",
            "footerl", "footerr", "listtable", "listoverridetable", "rsidtbl", "generator", "xmlnstbl",
            "themedata", "colorschememapping", "latentstyles", "datastore", "object", "filetbl", "revtbl",
        };

        /// <summary>
        /// The text of the RTF with its control words and groups removed: \par and \line become
        /// line breaks, \tab a tab, \'hh and \uN their characters. Text without RTF markup comes
        /// back unchanged.
        /// </summary>
        public static string StripRichTextFormat(string inputRtf)
        {
            // Null and empty input come back as they are.
            if (string.IsNullOrEmpty(inputRtf))
                return inputRtf;

            var text = new StringBuilder();
            // Each '{' saves the enclosing group's drop flag and the matching '}' restores it, so
            // a destination such as \fonttbl hides text only up to the end of its own group.
            var groupIgnorable = new Stack<bool>();
            bool ignorable = false;
            int skipChars = 0;
            int i = 0;

            // Each branch advances i itself: by 1 for braces and plain characters, 2 for control
            // symbols, 4 for \'hh, and past the letters, optional minus sign and digits for
            // control words.
            while (i < inputRtf.Length)
            {
                char c = inputRtf[i];

                if (c == '{')
                {
                    groupIgnorable.Push(ignorable);
                    i++;
                }
                else if (c == '}')
                {
                    // A '}' with nothing on the stack resets to not dropping instead of throwing.
                    ignorable = groupIgnorable.Count > 0 ? groupIgnorable.Pop() : false;
                    i++;
                }
                else if (c == '\\' && i + 1 < inputRtf.Length)
                {
                    char next = inputRtf[i + 1];
                    // A letter after the backslash starts a control word; any other character is a
                    // hex escape or a control symbol, handled below.
                    if (char.IsLetter(next))
                    {
                        int start = i + 1;
                        i = start;
                        while (i < inputRtf.Length && char.IsLetter(inputRtf[i]))
                            i++;
                        // Example: in "\fs24 Hello" word is "fs" and param "24", and the single
                        // space is consumed so the text starts at "Hello".
                        string word = inputRtf.Substring(start, i - start);

                        int paramStart = i;
                        if (i < inputRtf.Length && inputRtf[i] == '-')
                            i++;
                        while (i < inputRtf.Length && char.IsDigit(inputRtf[i]))
                            i++;
                        string param = inputRtf.Substring(paramStart, i - paramStart);

                        // One space after a control word only ends it.
                        if (i < inputRtf.Length && inputRtf[i] == ' ')
                            i++;

                        // Checked before the drop flag, so a destination word turns dropping on
                        // for the rest of its group wherever it stands, until that group's '}'
                        // pops the flag back.
                        if (IgnoredDestinations.Contains(word))
                        {
                            ignorable = true;
                        }
                        else if (!ignorable && skipChars == 0)
                        {
                            // Words not listed, such as formatting words like \b or \fs, add
                            // nothing to the text.
                            switch (word)
                            {
                                case "par":
                                case "line":
                                    text.Append(Environment.NewLine);
                                    break;
                                case "tab":
                                    text.Append('\t');
                                    break;
                                case "emdash":
                                    text.Append('\u2014');
                                    break;
                                case "endash":
                                    text.Append('\u2013');
                                    break;
                                case "bullet":
                                    text.Append('\u2022');
                                    break;
                                case "lquote":
                                    text.Append('\u2018');
                                    break;
                                case "rquote":
                                    text.Append('\u2019');
                                    break;
                                case "ldblquote":
                                    text.Append('\u201C');
                                    break;
                                case "rdblquote":
                                    text.Append('\u201D');
                                    break;
                                case "u":
                                    if (int.TryParse(param, NumberStyles.Integer, CultureInfo.InvariantCulture, out var code))
                                    {
                                        text.Append((char)(code < 0 ? code + 65536 : code));
                                        // The character that follows is the stand-in for readers without Unicode.
                                        skipChars = 1;
                                    }
                                    break;
                            }
                        }
                        else if (skipChars > 0)
                        {
                            skipChars--;
                        }
                    }
                    else if (next == '\'' && i + 3 < inputRtf.Length)
                    {
                        // The two characters after \' are read as a hex byte and decoded as
                        // Latin-1, e.g. \'e9 gives byte 233, which is é.
                        string hex = inputRtf.Substring(i + 2, 2);
                        // Moves past the backslash, the quote and both hex digits.
                        i += 4;
                        if (skipChars > 0)
                            skipChars--;
                        else if (!ignorable && int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var b))
                            text.Append(Encoding.Latin1.GetString(new[] { (byte)b }));
                    }
                    else
                    {
                        i += 2;
                        // \* marks the rest of the group as an optional destination, dropped like
                        // the listed ones.
                        if (next == '*')
                            ignorable = true;
                        else if (!ignorable)
                        {
                            // Escaped braces and backslashes are literal text; \~ is written as a
                            // plain space and \_ as '-'.
                            if (next == '\\' || next == '{' || next == '}')
                                text.Append(next);
                            else if (next == '~')
                                text.Append(' ');
                            else if (next == '_')
                                text.Append('-');
                            else if (next == '\r' || next == '\n')
                                text.Append(Environment.NewLine);
                        }
                    }
                }
                else
                {
                    i++;
                    if (skipChars > 0)
                    {
                        skipChars--;
                    }
                    else if (!ignorable && c != '\r' && c != '\n' || !ignorable && groupIgnorable.Count == 0)
                    {
                        // Outside any group (a plain text fragment) line breaks are the text's own.
                        text.Append(c);
                    }
                }
            }

            return text.ToString();
        }
    }
}
