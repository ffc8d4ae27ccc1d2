using Xunit;

// The graph is a WinForms library: its shared state (cached theme metrics, marker bitmaps) is
// used from one UI thread, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
