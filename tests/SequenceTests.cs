/*
 * Drives Sequence.Begin with steps that log their name when begun and keep the callback in Done.
 * Each test therefore decides when a step finishes and can read the order of starts and the final
 * callback from one log.
 */
using System;
using System.Collections.Generic;
using Xunit;

public class SequenceTests
{
    private class Step : ISequencable
    {
        private readonly string m_name;
        private readonly bool m_valid;
        private readonly List<string> m_log;
        public Action Done;

        public Step(string a_name, bool a_valid, List<string> a_log)
        {
            m_name = a_name;
            m_valid = a_valid;
            m_log = a_log;
        }

        public void Begin(Action a_callback)
        {
            m_log.Add(m_name);
            Done = a_callback;
        }

        public bool IsValid()
        {
            return m_valid;
        }
    }

    [Fact]
    public void StepsRunOneAtATimeSkippingInvalidOnesAndCallBackOnce()
    {
        List<string> log = new List<string>();
        Step first = new Step("first", true, log);
        Step skipped = new Step("skipped", false, log);
        Step last = new Step("last", true, log);
        // Only first begins at once. Because skipped is invalid, finishing first begins last, and
        // done is logged only after last finishes.
        Sequence.Begin(new[] { first, skipped, last }, () => log.Add("done"));
        Assert.Equal(new[] { "first" }, log);

        first.Done();
        Assert.Equal(new[] { "first", "last" }, log);
        last.Done();
        Assert.Equal(new[] { "first", "last", "done" }, log);
    }

    [Fact]
    public void WithNoValidStepsTheCallbackRunsAtOnce()
    {
        List<string> log = new List<string>();
        // An empty array and an array of only invalid steps both call back during Begin itself.
        Sequence.Begin(new ISequencable[0], () => log.Add("empty done"));
        Sequence.Begin(new[] { new Step("invalid", false, log) }, () => log.Add("invalid done"));
        Assert.Equal(new[] { "empty done", "invalid done" }, log);
    }
}
