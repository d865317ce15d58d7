/*
 * Shows subtitles for a voiced line, timed against its audio. Show reads the localized string and
 * then takes one of two paths. Text with "[sXeY]" timecodes plays each segment against the audio
 * source's playback time. Plain text is split into line pairs with SplitText and spread over the
 * clip length by word or character count. Both coroutines write m_currentSubtitle and report it
 * through UpdateText, OnShow and OnHide. SplitText, AddLine and Flush share a line buffer, a
 * two-slot array of finished lines and a count of filled slots.
 */
using System.Text.RegularExpressions;
using System;
using Fentera.Effects;

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

public class Subtitle : MonoBehaviour
{
    public delegate void Delegate();
    public Delegate OnShow;
    public Delegate OnHide;

    public delegate void StringDelegate(string a_string);
    public StringDelegate OnUpdateText;

    private string m_currentSubtitle = string.Empty;
    private Coroutine m_processSubtitles;

    /// <summary>
    /// True while a piece is on screen, since both coroutines and Hide reset the text to empty
    /// whenever nothing is shown.
    /// </summary>
    public bool SubtitleInProgress
    {
        get { return !string.IsNullOrEmpty(m_currentSubtitle); }
    }

    public void Hide()
    {
        if (m_processSubtitles != null)
        {
            StopCoroutine(m_processSubtitles);
            m_processSubtitles = null;
        }

        m_currentSubtitle = string.Empty;

        if (OnHide != null)
        {
            OnHide();
        }
    }

    public void Show(IStringLibraryReader a_reader, StringLibrary a_lib, AudioSource a_audioSource)
    {        
        // The previous coroutine is stopped first so two runs never overwrite the same current
        // text.
        if (m_processSubtitles != null)
        {
            StopCoroutine(m_processSubtitles);
            m_processSubtitles = null;
        }

        string loc = a_reader.GetValue(a_lib);

        // If there are timecodes to the subtitle file (will start with [s1e2] where 1 is the start time and 2 is the end time, both are seconds)
        if (loc.StartsWith("[s"))
        {
            // Each match captures a start time, an end time and the text up to the next '['.
            // "[s0e2.5]Hello [s3e5]World" yields "Hello " from 0 to 2.5 seconds and "World" from 3
            // to 5. A time that fails to parse becomes 0, because TryParse writes zero on failure.
            Regex indicatorRegex = new Regex(@"\[s(\d*\.?\d*)e(\d*\.?\d*)\]([^[]*)", RegexOptions.Singleline);

            var lineMatches = indicatorRegex.Matches(loc);

            string[] splitText = new string[lineMatches.Count];
            float[] startTimes = new float[lineMatches.Count];
            float[] endTimes = new float[lineMatches.Count];

            for (int i = 0; i < lineMatches.Count; ++i)
            {
                var match = lineMatches[i];

                if (match.Success)
                {
                    // InvariantCulture makes "2.5" parse with a dot decimal whatever the device
                    // locale is.
                    float.TryParse(match.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out startTimes[i]);
                    splitText[i] = match.Groups[3].Value;
                    float.TryParse(match.Groups[2].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out endTimes[i]);
                }
            }

            m_processSubtitles = StartCoroutine(ProcessSubtitlesPreSplit(splitText, startTimes, endTimes, a_audioSource));
        }
        // Otherwise automatically split & time the lines (words split, so may not work in non-english langauges)
        else
        {
            List<string> splitText = SplitText(loc, LanguageManager.Instance.CurrentLanguage);

            // Here the clip length drives the timing, not the playback position, so the pieces are
            // spread over the whole clip from the moment Show runs.
            m_processSubtitles = StartCoroutine(ProcessSubtitles(splitText, a_audioSource.clip.length));
        }
    }

    public void UpdateText()
    {
        if (OnUpdateText != null)
        {
            OnUpdateText(m_currentSubtitle);
        }
    }

    /// <summary>
    /// Times are positions in the clip, so each wait is the target time minus audioSource.time at
    /// that moment. A line whose start has passed shows at once. A line whose end has passed stays
    /// until the next line replaces it. The loop ends early once Unity reports the source as
    /// destroyed.
    /// </summary>
    private IEnumerator ProcessSubtitlesPreSplit(string[] a_lines, float[] a_startTimes, float[] a_endTimes, AudioSource a_audioSource)
    {
        int lineIndex = 0;

        while (lineIndex < a_lines.Length && a_audioSource != null)
        {
            // With a start of 3 s and audio at 1.2 s, this waits 1.8 s with the subtitle hidden.
            var startWaitTime = a_startTimes[lineIndex] - a_audioSource.time;

            if (startWaitTime > 0)
            {
                if (OnHide != null) { OnHide(); }
                m_currentSubtitle = string.Empty;
                yield return new WaitForSeconds(startWaitTime);
            }

            m_currentSubtitle = a_lines[lineIndex];
            if (OnShow != null) { OnShow(); }

            UpdateText();

            // Checked again because the source can be destroyed while the coroutine was suspended.
            if (a_audioSource == null)
            {
                break;
            }

            var endWaitTime = a_endTimes[lineIndex] - a_audioSource.time;

            if (endWaitTime > 0)
            {
                yield return new WaitForSeconds(endWaitTime);
                if (OnHide != null) { OnHide(); }
                m_currentSubtitle = string.Empty;
            }

            ++lineIndex;
        }

        m_currentSubtitle = string.Empty;
        if (OnHide != null) { OnHide(); }
    }

    /// <summary>
    /// Each piece gets a weight. Japanese and Chinese count characters times 0.32 or 0.30, and
    /// other languages count whitespace-separated words times 0.43. The weights are then scaled to
    /// sum to the clip length. For example, "Hello there friend" weighs 1.29 and "Bye" weighs 0.43,
    /// 1.72 in total. An 8 s clip gives a scale of about 4.65, so the pieces last 6 s and 2 s.
    /// </summary>
    private IEnumerator ProcessSubtitles(List<string> a_subtitles, float a_clipLength)
    {
        if (OnShow != null) { OnShow(); }

        // Treat non-latin words/characters as if they are whole words as they typically aren't separated by spaces.
        List<float> subtitleLengths = new List<float>();
        float totalSubtitleLength = 0;

        foreach (var subtitle in a_subtitles)
        {
            int length = 0;
            float modifier;  // To make non-latin subtitle lengths nicer  

            switch (LanguageManager.Instance.CurrentLanguage)
            {
                case "ja": // Japanese
                    length = subtitle.Length;
                    modifier = 0.32f;
                    break;
                case "zh": // Mandarin Chinese
                    length = subtitle.Length;
                    modifier = 0.30f;
                    break;
                default:
                    if (!string.IsNullOrEmpty(subtitle))
                    {
                        length = subtitle.Split().Length;
                    }
                    modifier = 0.43f;
                    break;
            }

            float subtitleLength = length * modifier;

            subtitleLengths.Add(subtitleLength);
            totalSubtitleLength += subtitleLength;
        }

        // Scale our subtitle length's to match the entire audio clip length.
        float subtitleLengthScale = a_clipLength / totalSubtitleLength;

        for (int i = 0; i < a_subtitles.Count; ++i)
        {
            var subtitle = a_subtitles[i];
            var time = subtitleLengths[i] * subtitleLengthScale;

            m_currentSubtitle = subtitle;

            UpdateText();

            if (time > 0f)
            {
                yield return new WaitForSeconds(time);
            }            
        }

        // Hide stops this coroutine through the stored handle, clears the text and raises OnHide.
        Hide();
    }

    /// <summary>
    /// Splits at whitespace that follows sentence-ending punctuation (Latin or full-width) and
    /// comes before an uppercase letter. "Hi. there" stays whole, but "Hi. There" becomes "Hi." and
    /// "There".
    /// </summary>
    private static readonly Regex s_defaultSentenceSplitter = new Regex(@"(?<=[.?!;。？！；])\s+(?=\p{Lu})");
    /// <summary>
    /// Needs no whitespace or capital: it splits right after each mark and keeps the mark with the
    /// sentence before it.
    /// </summary>
    private static readonly Regex s_chineseSentenceSplitter = new Regex(@"(?<=[.?!;。？！；])");
    /// <summary>
    /// Splits after ¶, commas and semicolons, keeping the mark on the left piece. AddLine later
    /// strips ¶, so it marks a break point that is never displayed.
    /// </summary>
    private static readonly Regex s_sentencePartSplitter = new Regex(@"(?<=[¶,;，])");

    /// <summary>
    /// Builds subtitle pieces of at most two lines joined by "\n". Whole sentences are packed into
    /// the current line first. A sentence that doesn't fit is split at clause marks, and a clause
    /// that still doesn't fit is cut at spaces or ¶ into chunks near 34 characters. 45 and 68 are
    /// the per-line and per-pair limits. Empty input yields one empty piece.
    /// </summary>
    public static List<string> SplitText(string a_loc, string a_languageCode = "en")
    {
        List<string> splitText = new List<string>();
        var line = new StringBuilder();
        var lines = new string[2];         //two lines to make up a pair
        int lineIndex = 0;

        Regex sentenceSplitter;
        bool addSpaces = true;

        switch (a_languageCode)
        {
            case "zh": // Mandarin Chinese
                sentenceSplitter = s_chineseSentenceSplitter;
                addSpaces = false;
                break;
            default: // English (en) is also the default
                sentenceSplitter = s_defaultSentenceSplitter;
                break;
        }

        // Separate text into basic sentences.    
        string[] sentences = sentenceSplitter.Split(a_loc);

        foreach (string sentence in sentences)
        {
            // Get whole sentence on one line if it's shorter.
            if (AddLine(sentence, 45, 68, ref line, ref lineIndex, splitText, ref lines, false, addSpaces))
            {
                continue;
            }            

            // The partly filled line is emitted before splitting, so the parts start a fresh
            // piece. Flush also resets the slot count to zero.
            if (line.Length > 0)
            {
                Flush(ref line, ref lineIndex, splitText, ref lines);
            }

            // Attempt to split the sentence into parts.
            string[] sentenceParts = s_sentencePartSplitter.Split(sentence);

            foreach (string sentencePart in sentenceParts)
            {
                // Get whole sentence part on one line if it's shorter.
                if (AddLine(sentencePart, 45, 68, ref line, ref lineIndex, splitText, ref lines, false, false))
                {
                    continue;
                }

                int startIndex = 0;
                while (startIndex < sentencePart.Length)
                {
                    // Split the sentence into smaller parts by word.                                    
                    int charactersRemaining = sentencePart.Length - startIndex;
                    // An 80-character part needs ceil(80/34) = 3 lines, so lineLength is 26 and
                    // indices 1 to 26 are searched. A space at 24 cuts characters 0 to 23. The
                    // next pass starts at 24 with 56 characters left, 2 lines and length 28.
                    int minLinesRequired = Mathf.CeilToInt(charactersRemaining / 34f);

                    string trimmedSentence;
                    if (minLinesRequired > 1)
                    {
                        int lineLength = charactersRemaining / minLinesRequired;

                        // LastIndexOf searches backward from startIndex + lineLength over
                        // lineLength characters and returns absolute indices. If both searches
                        // return -1, there is no break point and the rest is taken whole.
                        int nextSpaceIndex = sentencePart.LastIndexOf(' ', startIndex + lineLength, lineLength);
                        int nextPreventNewlineIndex = sentencePart.LastIndexOf('¶', startIndex + lineLength, lineLength);                        

                        int actualLength = Mathf.Max(nextSpaceIndex, nextPreventNewlineIndex);
                        if (actualLength > 0)
                        {
                            trimmedSentence = sentencePart.Substring(startIndex, actualLength - startIndex);
                            startIndex = actualLength;
                        }
                        else
                        {
                            trimmedSentence = sentencePart.Substring(startIndex);
                            startIndex = sentencePart.Length;
                        }
                    }
                    else
                    {
                        trimmedSentence = sentencePart.Substring(startIndex);
                        startIndex = sentencePart.Length;
                    }

                    // Add the last subtitle part even if it is longer.
                    AddLine(trimmedSentence, 45, 68, ref line, ref lineIndex, splitText, ref lines, true, false);
                }
            }
        }

        // tie up any loose ends
        Flush(ref line, ref lineIndex, splitText, ref lines);

        return splitText;
    }

    /// <summary>
    /// Places one piece of text. If the line stays under 45 and the pair, counting a finished first
    /// line, stays under 68, the text is appended. Otherwise, when forced or when the text fits
    /// alone, the current line moves into the next slot and the text starts a new line. Two full
    /// slots are first emitted as one "first\nsecond" piece. False tells the caller to split
    /// smaller.
    /// </summary>
    public static bool AddLine(string sentence, int lineCharacterLength, int maxPairCharacters, ref StringBuilder line, ref int lineIndex, List<string> splitText, ref string[] lines, bool forceAdd, bool addSpace)
    {        
        // ¶ only marks split points, so it is removed before any length is measured.
        sentence = sentence.Replace("¶", string.Empty);

        int pairLength = line.Length;
        if (lineIndex == 1)
        {
            pairLength += lines[0].Length;
        }

        // For a 12-char line and a 40-char sentence, 52 is not under 45. But 40 < 45 and 12 + 40 <
        // 68, so the branch below stores the line in lines[0] and starts anew with the sentence.
        if (line.Length + sentence.Length < lineCharacterLength && pairLength + sentence.Length < maxPairCharacters)
        {
            // Add line separator (space) if required.
            if (addSpace && line.Length > 0)
            {
                line.Append(" ");
            }

            line.Append(sentence);
            return true;
        }

        if (forceAdd || (sentence.Length < lineCharacterLength && pairLength + sentence.Length < maxPairCharacters))
        {
            if (lineIndex == 2)
            {
                StringBuilder subPair = new StringBuilder();
                subPair.Append(lines[0] + "\n");
                subPair.Append(lines[1]);
                splitText.Add(subPair.ToString());
                lineIndex = 0;
            }

            string trimmedLine = line.ToString().Trim();
            // An empty current line is not stored, so the slot count only advances for real text.
            if (!string.IsNullOrEmpty(trimmedLine))
            {
                lines[lineIndex++] = trimmedLine;
            }
            // The new line keeps the text untrimmed; Flush trims it when it is emitted.
            line = new StringBuilder(sentence);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Emits all pending text. Two finished lines become one piece and the current line becomes
    /// another. One finished line is paired with the current line. Otherwise the current line goes
    /// alone, even when empty. Then the buffer and count are reset.
    /// </summary>
    public static void Flush(ref StringBuilder line, ref int lineIndex, List<string> splitText, ref string[] lines)
    {
        if (lineIndex == 2)
        {
            StringBuilder subPair = new StringBuilder();
            subPair.Append(lines[0] + "\n");
            subPair.Append(lines[1]);
            splitText.Add(subPair.ToString());

            splitText.Add(line.ToString().Trim());
        }
        else if (lineIndex == 1)
        {
            StringBuilder subPair = new StringBuilder();
            subPair.Append(lines[0] + "\n");
            subPair.Append(line.ToString().Trim());
            splitText.Add(subPair.ToString());
        }
        else
        {
            splitText.Add(line.ToString().Trim());
        }

        line = new StringBuilder();
        lineIndex = 0;
    }
}
