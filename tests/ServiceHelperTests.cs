/*
 * Exercises service helpers against stub and real service objects: error-list grouping in
 * SystemErrorsHelper, X-axis scaling from amplitude-correction frequencies, mixer-band rows and
 * change notification through a dispatcher. Tests that read errors first register a fresh
 * MessageService with InstrumentServiceProvider and post to it. Only then do they build the helper
 * or call AmpCorUtil, and they read posted errors back from that same instance. Error expectations
 * are written as "Id x RptCount" strings, so one assertion checks both the order of entries and
 * their repeat counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Agilent.SA.InstInterfaces;
using Agilent.SAPhysics.ExternalMixing;
using InstrumentHost;
using Keysight.SA.Data;
using Xsa.Presentation;
using Xunit;

namespace Graph.Tests
{
    /// <summary>P2 error list, P3 amplitude-correction X axis, P4 external-mixer bands, P5 UI change notification.</summary>
    public class ServiceHelperTests
    {
        /// <summary>
        /// Minimal integer parameter whose Value is the selection handed to AmpCorUtil.ScaleXAxis.
        /// </summary>
        private class Selected : IIntParameter
        {
            public int Value { get; set; }
        }

        /// <summary>
        /// Serves as both the list array and its element. The indexer returns this for any index,
        /// so whatever selection ScaleXAxis applies, it reads the same Value sequence.
        /// </summary>
        private class Lists : IListParameterArray, IListParameter
        {
            public IEnumerable<double> Value { get; set; }
            public IListParameter this[int index] { get { return this; } }
        }

        /// <summary>
        /// Counts each action routed through it and runs the action at once on the calling thread.
        /// Notifications therefore arrive before the triggering call returns and can be counted
        /// right after it.
        /// </summary>
        private class Dispatcher : IUiDispatchService
        {
            public int Dispatched;
            public void ConditionalDispatch(Action action) { Dispatched++; action(); }
        }

        /// <summary>
        /// Exposes the adapter's subscription hooks as a flag and lets the test raise a change
        /// through ConditionalInvoke. The notification test expects that change to reach an
        /// attached handler by way of its dispatcher.
        /// </summary>
        private class Source : UiEventAdapterBase
        {
            public bool Subscribed;
            protected override void Subscribe() { Subscribed = true; }
            protected override void Unsubscribe() { Subscribed = false; }
            public void Change() { ConditionalInvoke(NotifyDataChanged); }
        }

        [Fact]
        public void TheErrorListCountsRepeats()
        {
            MessageService messages = new MessageService();
            InstrumentServiceProvider.AddService(typeof(IMessageService), messages);
            // Three errors, two of them identical, plus one advisory. The status list is expected
            // to end with an Id 0 entry for the advisory, while the history list leaves it out.
            messages.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "conflict");
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.PostAdvisoryMsg("done");

            SystemErrorsHelper helper = new SystemErrorsHelper();
            helper.UpdateErrorStatusItems();
            helper.UpdateErrorHistoryItems();

            Assert.Equal(new[] { "221x1", "232x1", "1232x1", "0x1" }, helper.ErrorStatusItems.Select(e => e.Item.Id + "x" + e.RptCount));
            Assert.Equal(new[] { "221x1", "232x1", "1232x1" }, helper.ErrorHistoryItems.Select(e => e.Item.Id + "x" + e.RptCount));
        }

        [Fact]
        public void AnErrorRepeatedTwiceIsCountedTwice()
        {
            MessageService messages = new MessageService();
            InstrumentServiceProvider.AddService(typeof(IMessageService), messages);
            // Three identical posts followed by a different one. The history is expected to hold
            // two entries for the repeated error, each with RptCount 2, ahead of a single entry
            // for the conflict.
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "conflict");

            SystemErrorsHelper helper = new SystemErrorsHelper();
            helper.UpdateErrorHistoryItems();

            Assert.Equal(new[] { "232x2", "1232x2", "221x1" }, helper.ErrorHistoryItems.Select(e => e.Item.Id + "x" + e.RptCount));
        }

        [Fact]
        public void AnErrorThatComesAgainAfterItsRepeatStaysInItsGroup()
        {
            MessageService messages = new MessageService();
            InstrumentServiceProvider.AddService(typeof(IMessageService), messages);
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "bad file");
            object[] history;
            // Rewrites the Id of the item at index 2 of the service's history to the bad-file
            // number before the helper first reads it.
            messages.GetShowErrorsItems(out history);
            ((MessageOrStatusItem)history[2]).Id = (int)ScpiStatusNumber.SaveRecallBadFile;

            SystemErrorsHelper helper = new SystemErrorsHelper();
            helper.UpdateErrorHistoryItems();
            // After that edit, the history is expected as two entries with count 1 rather than a
            // grouped repeat.
            Assert.Equal(new[] { "232x1", "1232x1" }, helper.ErrorHistoryItems.Select(e => e.Item.Id + "x" + e.RptCount));

            // A different error posted after the group adds its own entry at the end and leaves
            // the earlier entries as they were.
            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallExecutionError, "failed");
            helper.UpdateErrorHistoryItems();
            Assert.Equal(new[] { "232x1", "1232x1", "230x1" }, helper.ErrorHistoryItems.Select(e => e.Item.Id + "x" + e.RptCount));

            messages.PostErrorMsg(ScpiStatusNumber.SaveRecallBadFile, "bad file");
            messages.GetShowErrorsItems(out history);
            ((MessageOrStatusItem)history[4]).Id = 1000 + (int)ScpiStatusNumber.SaveRecallBadFile;
            helper.UpdateErrorHistoryItems();
            Assert.Equal(new[] { "232x1", "1232x1", "230x1", "1232x1" }, helper.ErrorHistoryItems.Select(e => e.Item.Id + "x" + e.RptCount));
        }

        [Fact]
        public void AnEmptyErrorListGivesNoItems()
        {
            InstrumentServiceProvider.AddService(typeof(IMessageService), new MessageService());
            SystemErrorsHelper helper = new SystemErrorsHelper();

            helper.UpdateErrorHistoryItems();

            // With nothing posted, the helper leaves ErrorHistoryItems null rather than empty, so
            // callers must check for null before enumerating.
            Assert.Null(helper.ErrorHistoryItems);
        }

        [Fact]
        public void TheCorrectionDataSetTheXAxisOrAConflictIsPosted()
        {
            MessageService messages = new MessageService();
            InstrumentServiceProvider.AddService(typeof(IMessageService), messages);
            FrequencyParameter start = new FrequencyParameter { Value = 1e6, MaxValue = 50e9 };
            FrequencyParameter stop = new FrequencyParameter { Value = 2e6, MaxValue = 50e9 };
            Lists corrections = new Lists { Value = new[] { 1e9, 2e9, 3e9 } };

            // The corrections span 1 GHz to 3 GHz, 2 GHz wide. The expected axis extends one
            // eighth of that span (0.25 GHz) beyond each end, giving 0.75 GHz to 3.25 GHz.
            AmpCorUtil.ScaleXAxis(new Selected { Value = 1 }, corrections, start, stop);
            Assert.Equal(0.75e9, start.Value);
            Assert.Equal(3.25e9, stop.Value);

            // Stop's MaxValue drops to 3 GHz and the data narrows to 1–2.9 GHz, so the same rule
            // asks for 2.9 + 1.9/8 = 3.1375 GHz, above the limit. Start is expected to stay put
            // and exactly one SettingsConflict to be posted.
            stop.MaxValue = 3e9;
            corrections.Value = new[] { 1e9, 2.9e9 };
            AmpCorUtil.ScaleXAxis(new Selected { Value = 1 }, corrections, start, stop);
            Assert.Equal(0.75e9, start.Value);
            object[] errors;
            messages.GetShowErrorsItems(out errors);
            Assert.Equal((int)ScpiStatusNumber.SettingsConflict, ((MessageOrStatusItem)errors.Single()).Id);
        }

        [Fact]
        public void EachUsedMixerBandGivesOneRow()
        {
            // The third band has zero frequency limits, and only the first two bands are expected
            // to become rows.
            MixerSetup setup = new MixerSetup
            {
                Harmonic = new[] { 6, 8, 10 },
                LODoubler = new[] { false, true, false },
                MinFreq = new[] { 18e9, 26.5e9, 0 },
                MaxFreq = new[] { 26.5e9, 40e9, 0 },
            };

            List<ExtMixData> rows = ExtMixDataUtil.GetExtMixDataList(setup);

            Assert.Equal(2, rows.Count);
            // Rows carry display text: the harmonic as a plain number, the doubler as On or Off,
            // and frequencies in GHz with two decimals.
            Assert.Equal(new[] { "6", "Off", "18.00 GHz", "26.50 GHz" }, new[] { rows[0].Harmonic, rows[0].LODoubler, rows[0].StartFreq, rows[0].StopFreq });
            Assert.Equal("On", rows[1].LODoubler);
        }

        [Fact]
        public void AnAttachedHandlerIsToldOfChangesThroughTheDispatcherUntilDetached()
        {
            Source source = new Source();
            Dispatcher dispatcher = new Dispatcher();
            int told = 0;
            EventHandler handler = (s, e) => told++;

            // Attaching the first handler is expected to subscribe the source and raise its
            // reference count to 1. The one change before Detach goes through the dispatcher
            // exactly once.
            source.Attach(handler, dispatcher);
            source.Change();
            Assert.True(source.Subscribed);
            Assert.Equal(1, ((IRefCountDiag)source).RefCount);
            // Detaching the only handler unsubscribes the source. The second change then reaches
            // neither the handler nor the dispatcher, which keeps both counts at 1.
            source.Detach(handler);
            source.Change();

            Assert.Equal(1, told);
            Assert.Equal(1, dispatcher.Dispatched);
            Assert.False(source.Subscribed);
        }

        [Fact]
        public void AnIndexProviderTellsOnlyOfRealChanges()
        {
            // The provider starts at 2, so assigning 2 again is not a change and raises nothing.
            // Only the move to 5 notifies, and Data reports the new index.
            SimpleUiIndexProvider index = new SimpleUiIndexProvider(2);
            int told = 0;
            index.Attach((s, e) => told++);

            index.Index = 2;
            index.Index = 5;

            Assert.Equal(1, told);
            Assert.Equal(5, index.Data);
        }
    }
}
